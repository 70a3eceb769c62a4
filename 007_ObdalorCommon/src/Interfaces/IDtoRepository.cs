/*
 * Data-access contract built on three DTO shapes: one returned by every read, insert and update,
 * one accepted for inserts and one for updates, which must carry an int Id. Most operations come
 * in pairs, one without a connection and one that takes an IDbConnection the caller supplies.
 * Cached variants of GetAll sit beside ClearCache.
 */
using ServiceStack.Data;
using ServiceStack.Model;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Obdalor.Common.Interfaces;

public interface IDtoRepository<TDtoForSelect, TDtoForInsert, TDtoForUpdate> 
    where TDtoForSelect : IHasId<int>, new()
    where TDtoForInsert: new()
    where TDtoForUpdate : IHasId<int>, new()
{
    /// <summary>
    /// Exposes the connection factory, which the connection-less overloads can use.
    /// </summary>
    IDbConnectionFactory factory { get; }

    Task DeleteAsync(int id);
    Task DeleteAsync(int id, IDbConnection db);
    
    List<TDtoForSelect> GetAll();
    List<TDtoForSelect> GetAll(IDbConnection db);
    List<TDtoForSelect> GetAllCached();


    Task<List<TDtoForSelect>> GetAllAsync();

    Task<List<TDtoForSelect>> GetAllAsync(IDbConnection db);

    Task<List<TDtoForSelect>> GetAllCachedAsync();

    Task<ResponseList<TDtoForSelect>> GetSelectionAsync(RequestList request);

    Task<ResponseList<TDtoForSelect>> GetSelectionAsync(RequestList request, IDbConnection db);

    Task<TDtoForSelect> GetByIdAsync(int id);
    
    Task<TDtoForSelect> GetByIdAsync(int id, IDbConnection db);

    /// <summary>
    /// Insert and update both return the select shape, not the DTO passed in.
    /// </summary>
    Task<TDtoForSelect> InsertAsync(TDtoForInsert entity);
    
    Task<TDtoForSelect> InsertAsync(TDtoForInsert entity, IDbConnection db);
    
    Task<TDtoForSelect> UpdateAsync(TDtoForUpdate entity);
    
    Task<TDtoForSelect> UpdateAsync(TDtoForUpdate entity, IDbConnection db);

    void ClearCache();
}
