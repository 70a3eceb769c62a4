/*
 * Basic synchronous CRUD contract for int-keyed entities, where reads return a separate TSelect
 * shape.
 */
using ServiceStack.Model;
using System.Collections.Generic;

namespace Obdalor.Common.Interfaces;

public interface IRepository<T, TSelect> where T : IHasId<int>, new()
    where TSelect : IHasId<int>, new()
{
    TSelect GetById(int id);

    List<TSelect> GetAll();

    T Insert(T entity);
    T Update(T entity);

    /// <summary>
    /// Deletion works either from the entity itself or from its id alone.
    /// </summary>
    void Delete(T entity);

    void Delete(int id);
}
