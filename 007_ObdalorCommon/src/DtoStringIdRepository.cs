/*
 * Generic OrmLite repository for entities with string Ids, mapping one entity table to separate
 * DTO types for reading, inserting and updating. Each public operation has an overload that opens
 * a connection from the factory, disposes it afterwards and delegates to a virtual overload taking
 * an IDbConnection, so callers can share one connection. Every read starts from GetFromExpression
 * and is projected into TDtoForSelect. Inserts and updates finish by re-reading the row through
 * GetByIdAsync, and deletes remove children first inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ServiceStack;
using ServiceStack.OrmLite;
namespace Obdalor.Common;
public abstract class DtoStringIdRepository<TEntity, TDtoForSelect, TDtoForInsert, TDtoForUpdate> : Interfaces.IDtoStringIdRepository<TDtoForSelect, TDtoForInsert, TDtoForUpdate>
    where TEntity : Interfaces.IHasReadWriteStringId, new()
    where TDtoForSelect : Interfaces.IHasReadWriteStringId, new()
    where TDtoForInsert : Interfaces.IHasReadWriteStringId, new()
    where TDtoForUpdate : Interfaces.IHasReadWriteStringId, new()
{
    public DtoStringIdRepository( ServiceStack.Data.IDbConnectionFactory connectionFactory)
    {
        factory = connectionFactory;
    }

    public ServiceStack.Data.IDbConnectionFactory factory { get; private set; }

    public ServiceStack.Caching.ICacheClient cacheClient { get; set;}

    /// <summary>
    /// All reads here build on this query, so an override that adds joins or filters changes every
    /// select, count and re-read after a save.
    /// </summary>
    public virtual SqlExpression<TEntity> GetFromExpression(IDbConnection db)
    {
        return OrmLiteReadExpressionsApi.From<TEntity>(db);
    }

    public async Task<TDtoForSelect?> GetByIdAsync(string id)
    {
        using (var db = factory.OpenDbConnection())
        {
            return await GetByIdAsync(id, db);
        }
    }

    public virtual async Task<TDtoForSelect?> GetByIdAsync(string id, IDbConnection db)
    {

        var whereExpression = GetFromExpression(db).Where(a => a.Id == id);

        // The select returns a list, so FirstOrDefault yields null when no row has the Id.
        var result = await db.SelectAsync<TDtoForSelect>(whereExpression);

        return result.FirstOrDefault();
    }

    public async Task<List<TDtoForSelect>> GetAllAsync()
    {
        using (var db = factory.OpenDbConnection())
        {
            return await GetAllAsync(db);
        }
    }

    public async Task<ResponseList<TDtoForSelect>?> GetSelectionAsync(RequestList request)
    {
        using (var db = factory.OpenDbConnection())
        {
            return await GetSelectionAsync(request, db);
        }
    }

    /// <summary>
    /// Counts the filtered rows before paging. For example, with 25 matching rows, Skip 20 and Take
    /// 10 returns five rows with TotalCount 25. Skip 30 returns an empty list with TotalCount 0,
    /// and Take 0 applies no limit.
    /// </summary>
    public virtual async Task<ResponseList<TDtoForSelect>?> GetSelectionAsync(RequestList request, IDbConnection db)
    {
        var whereExpression = GetFromExpression(db);
        if (!request.FilterOptions.IsNullOrEmpty())
            whereExpression = whereExpression.SetWhere(request.FilterOptions);

        var totalCount = await db.CountAsync(whereExpression);
        if (totalCount == 0 || request.Skip >= totalCount)
            return new ResponseList<TDtoForSelect>() { Items = new List<TDtoForSelect>(), TotalCount = 0 };

        // Clamps the page size to the row count, which fits in an int here because Take itself is
        // an int.
        var pageSize = request.Take <= totalCount ? request.Take : Convert.ToInt32(totalCount);

        if (request.Take > 0)
            whereExpression = whereExpression.Take(pageSize);
        if (request.Skip > 0)
            whereExpression = whereExpression.Skip(request.Skip);
        if (!request.SortOptions.IsNullOrEmpty())
            whereExpression = whereExpression.SetOrderBy(request.SortOptions);

        var result = await db.SelectAsync<TDtoForSelect>(whereExpression);
        return new ResponseList<TDtoForSelect>()
        {
            Items = result,
            TotalCount = totalCount
        };
    }

    protected async Task<List<TDtoForSelect>?> GetSelectionAsync(SqlExpression<TEntity> expression)
    {
        using (var db = factory.OpenDbConnection())
        {
            return await GetSelectionAsync(expression, db);
        }
    }

    protected virtual async Task<List<TDtoForSelect>?> GetSelectionAsync(SqlExpression<TEntity> expression, IDbConnection db)
    {
        // Runs the caller's expression as given, with no paging or ordering added.
        return await db.SelectAsync<TDtoForSelect>(expression);
    }

    public virtual async Task<List<TDtoForSelect>?> GetAllAsync(IDbConnection db)
    {
        // Ordering by Id keeps the full listing in a stable order.
        var whereExpression = GetFromExpression(db).OrderBy(a => a.Id);
        var result = await db.SelectAsync<TDtoForSelect>(whereExpression);
        return result;
    }

    public async Task<TDtoForSelect?> InsertAsync(TDtoForInsert entity)
    {
        if (entity is null)
        {
            throw new ArgumentNullException(nameof(entity));
        }

        using (var db = factory.OpenDbConnection())
        {
            return await InsertAsync(entity, db);
        }
    }

    public virtual async Task<TDtoForSelect?> InsertAsync(TDtoForInsert dtoForInsert, IDbConnection db)
    {
        // Defaults are filled before PopulateWith, so values from the DTO, including the Id
        // generated for it, are copied over the entity's defaults.
        TEntity entity = new TEntity();

        FillDefaultValues(entity, dtoForInsert, db);
        entity.PopulateWith(dtoForInsert);

        // SaveAsync writes the entity built from the defaults and the DTO.
        await db.SaveAsync(entity);

        // Re-reads through GetByIdAsync so the caller gets the stored row in the select shape, or
        // null if the query cannot find it.
        return await GetByIdAsync(entity.Id, db);
    }

    protected virtual void FillDefaultValues(TEntity entity, TDtoForInsert dtoForInsert, IDbConnection db)
    {
        // Replaces any Id the caller supplied with a fresh Guid in base 62, which PopulateWith
        // then carries onto the entity.
        dtoForInsert.Id = Extensions.GuidExtensions.ToBase62(Guid.NewGuid());

        FillDefaultValues(entity, db);
    }

    protected virtual void FillDefaultValues(TEntity entity, IDbConnection db)
    {
        entity.Id = "";
    }



    public async Task<TDtoForSelect?> UpdateAsync(TDtoForUpdate entity)
    {
        using (var db = factory.OpenDbConnection())
        {
            return await UpdateAsync(entity, db);
        }
    }

    /// <summary>
    /// Hook run on the loaded entity before the update DTO is copied onto it, so the DTO's values
    /// win where both set a property.
    /// </summary>
    protected virtual void FillUpdateValues(TEntity entity, TDtoForUpdate dtoForUpdate, IDbConnection db)
    {
        FillUpdateValues(entity, db);
    }

    protected virtual void FillUpdateValues(TEntity entity, IDbConnection db)
    {

    }

    public virtual async Task<TDtoForSelect?> UpdateAsync(TDtoForUpdate entity, IDbConnection db)
    {
        // Loads the current row first; a missing Id returns null without writing anything.
        var result = await db.SingleByIdAsync<TEntity>(entity.Id!);
        if (result == null)
            return default;

        FillUpdateValues(result, entity, db);
        result = result.PopulateWith(entity);

        await db.UpdateAsync(result);

        return await GetByIdAsync(entity.Id, db);
    }

    public async Task DeleteAsync(string id)
    {
        using (var db = factory.Open())
        {
            // Child rows and the row itself are deleted in one read-committed transaction; any
            // exception rolls both back and is rethrown to the caller.
            using (var trans = db.OpenTransaction(IsolationLevel.ReadCommitted))
            {
                try
                {
                    await DeleteChildren(id, db);
                    await DeleteAsync(id, db);
                    trans.Commit();
                }
                catch (Exception)
                {
                    trans.Rollback();
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// By default there are no children to remove; the returned flag is not checked by DeleteAsync.
    /// </summary>
    protected virtual Task<bool> DeleteChildren(string id, IDbConnection db)
    {
        return Task.FromResult(true);
    }

    public virtual async Task DeleteAsync(string id, IDbConnection db)
    {
        // Deletes only the entity row; removing related rows is left to DeleteChildren.
        await db.DeleteByIdAsync<TEntity>(id);
    }
}
