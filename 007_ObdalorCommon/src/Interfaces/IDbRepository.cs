/*
 * Extends IRepository with the same operations in forms that take an IDbConnection, so several
 * calls can share one connection that the caller supplies.
 */
using ServiceStack.Model;
using System.Collections.Generic;
using System.Data;

namespace Obdalor.Common.Interfaces;

public interface IDbRepository<T, TSelect> : IRepository<T, TSelect>
    where T : IHasId<int>, new()
    where TSelect : IHasId<int>, new()
{
    TSelect GetById(int id, IDbConnection db);

    List<TSelect> GetAll(IDbConnection db);

    /// <summary>
    /// Insert and Update return a T, which lets the caller read back the stored entity.
    /// </summary>
    T Insert(T entity, IDbConnection db);
    T Update(T entity, IDbConnection db);

    void Delete(T entity, IDbConnection db);

    void Delete(int id, IDbConnection db);
}
