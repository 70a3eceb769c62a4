/*
 * The same repository shape keyed by string ids, with no cached reads and no ClearCache. Every
 * operation comes as a pair, one without a connection and one that takes an IDbConnection.
 */
using ServiceStack.Data;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Obdalor.Common.Interfaces;

/// <summary>
/// DTOs that will insert/update a db class with IHasStringId need to have read write properties
/// </summary>
public interface IHasReadWriteStringId : ServiceStack.Model.IHasId<string>
{
    /// <summary>
    /// Redeclares Id with a setter, because the base IHasId&lt;string&gt; exposes only a getter;
    /// this lets inserts and updates assign the key.
    /// </summary>
    string Id { get; set; }
}

/// <summary>
/// Unlike the int-keyed repository, the insert DTO must also carry a string Id, so the insert shape
/// holds its own key.
/// </summary>
public interface IDtoStringIdRepository<TDtoForSelect, TDtoForInsert, TDtoForUpdate> 
where TDtoForSelect : IHasReadWriteStringId, new()
where TDtoForInsert : IHasReadWriteStringId, new()
where TDtoForUpdate : IHasReadWriteStringId, new()
{
    IDbConnectionFactory factory { get; }

    Task DeleteAsync(string id);

    Task DeleteAsync(string id, IDbConnection db);

    Task<List<TDtoForSelect>> GetAllAsync();

    Task<List<TDtoForSelect>> GetAllAsync(IDbConnection db);

    Task<ResponseList<TDtoForSelect>> GetSelectionAsync(RequestList request);

    Task<ResponseList<TDtoForSelect>> GetSelectionAsync(RequestList request, IDbConnection db);

    Task<TDtoForSelect> GetByIdAsync(string id);

    Task<TDtoForSelect> GetByIdAsync(string id, IDbConnection db);

    /// <summary>
    /// Inserts and updates hand back the select shape, not the input DTO.
    /// </summary>
    Task<TDtoForSelect> InsertAsync(TDtoForInsert entity);

    Task<TDtoForSelect> InsertAsync(TDtoForInsert entity, IDbConnection db);

    Task<TDtoForSelect> UpdateAsync(TDtoForUpdate entity);

    Task<TDtoForSelect> UpdateAsync(TDtoForUpdate entity, IDbConnection db);
}
