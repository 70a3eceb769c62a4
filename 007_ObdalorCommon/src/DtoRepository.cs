/*
 * Provides a generic data-access base over OrmLite that reads rows of one entity table and
 * projects them into select DTOs, and that creates, updates and deletes rows from separate insert
 * and update DTOs. Every read starts from GetFromExpression, so a subclass that overrides it
 * changes the query behind lookups, listings, paging and the cached list together. Each public
 * method that takes no connection opens one from the factory and delegates to an overload that
 * takes an IDbConnection, which callers can use to share a connection. Writes clear the in-memory
 * cache that backs GetAllCachedAsync, and subclasses hook in through the FillDefaultValues,
 * FillUpdateValues and DeleteChildren methods.
 */
using System.Data;
using Obdalor.Common.Interfaces;
using ServiceStack;
using ServiceStack.Caching;
using ServiceStack.Data;
using ServiceStack.Model;
using ServiceStack.OrmLite;

namespace Obdalor.Common
{
    public abstract class DtoRepository<TEntity, TDtoForSelect, TDtoForInsert, TDtoForUpdate> : IDtoRepository<TDtoForSelect, TDtoForInsert, TDtoForUpdate>
            where TEntity: IHasId<int>, new()
            where TDtoForSelect: IHasId<int>, new()
            where TDtoForInsert : new()
            where TDtoForUpdate: IHasId<int>, new()
    {
        /// <summary>
        /// Lifetime of the cached full list, which GetAllCachedAsync passes to the cache.
        /// </summary>
        private static TimeSpan cachingTimeSpan = TimeSpan.FromMinutes(5);
#region Properties & Constructor
        public ICacheClient memCache { get; set; }
        /// <summary>
        /// One cache per repository instance; ClearCache empties it after each insert, update and
        /// delete.
        /// </summary>
        protected Obdalor.Common.Caching.WaitToFinishMemoryCache<List<TDtoForSelect>> waitToFinishMemoryCache = new Obdalor.Common.Caching.WaitToFinishMemoryCache<List<TDtoForSelect>>();

        public DtoRepository(IDbConnectionFactory connectionFactory)
        {
            factory = connectionFactory;
        }

        public IDbConnectionFactory factory { get; private set; }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Base query that every read in this class builds on, so filters or joins added by an
        /// override apply to all of them.
        /// </summary>
        public virtual SqlExpression<TEntity> GetFromExpression(IDbConnection db)
        {
            return db.From<TEntity>();
        }

        public virtual async Task<TDtoForSelect?> GetByIdAsync(int id)
        {
            using (var db = factory.Open())
            {
                return await GetByIdAsync(id, db).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Filters the base query on Id and returns the first projected row, or null when there is
        /// no match.
        /// </summary>
        public virtual async Task<TDtoForSelect?> GetByIdAsync(int id, IDbConnection db)
        {
            SqlExpression<TEntity> expression = GetFromExpression(db).Where(e => e.Id == id);
            return (await db.SelectAsync<TDtoForSelect>(expression).ConfigureAwait(false)).FirstOrDefault();
        }

        public virtual void ClearCache()
        {
            this.waitToFinishMemoryCache.ClearCache();
        }
        public virtual List<TDtoForSelect> GetAll()
        {
            using (var db = factory.Open())
            {
                return GetAll(db);
            }
        }

        public virtual List<TDtoForSelect> GetAllCached() => Task.Run(async () => await GetAllCachedAsync()).Result;

        public virtual async Task<List<TDtoForSelect>> GetAllAsync()
        {
            using (var db = factory.Open())
            {
                return await GetAllAsync(db);
            }
        }

        public virtual async Task<ResponseList<TDtoForSelect>> GetSelectionAsync(RequestList request)
        {
            using (var db = factory.Open())
            {
                return await GetSelectionAsync(request, db).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The count uses the same filtered query as the page, before Take and Skip are applied.
        /// For example, with 25 matching rows, Skip 20 and Take 10, take stays 10 and the call
        /// returns 5 items with TotalCount 25. With Skip 30, the early branch returns no items with
        /// TotalCount 0.
        /// </summary>
        public virtual async Task<ResponseList<TDtoForSelect>> GetSelectionAsync(RequestList request, IDbConnection db)
        {
            SqlExpression<TEntity> select = GetFromExpression(db);
            if (request.FilterOptions != null && !request.FilterOptions.IsNullOrEmpty())
            {
                select = select.SetWhere(request.FilterOptions);
            }

            long count = await db.CountAsync(select).ConfigureAwait(false);

            if (count == 0 || request.Skip >= count)
            {
                return new ResponseList<TDtoForSelect>()
                {
                    Items = new List<TDtoForSelect>(),
                    TotalCount = 0
                };
            }

            // Caps take at the total row count. A Take of zero or less leaves the query unlimited,
            // because the next check skips it.
            int take = request.Take <= count ? request.Take : Convert.ToInt32(count);

            if (request.Take > 0)
            {
                select = select.Take(take);
            }
            if (request.Skip > 0)
            {
                select = select.Skip(request.Skip);
            }

            if (request.SortOptions != null && !request.SortOptions.IsNullOrEmpty())
            {
                select = select.SetOrderBy(request.SortOptions);
            }

            System.Collections.Generic.List<TDtoForSelect> items = await db.SelectAsync<TDtoForSelect>(select).ConfigureAwait(false);
            return new ResponseList<TDtoForSelect>
            {
                Items = items,
                TotalCount = count
            };
        }


        protected virtual async Task<List<TDtoForSelect>> GetSelectionAsync(SqlExpression<TEntity> expression)
        {
            using (var db = factory.Open())
            {
                return await GetSelectionAsync(expression, db).ConfigureAwait(false);
            }
        }

        protected virtual async Task<List<TDtoForSelect>> GetSelectionAsync(SqlExpression<TEntity> expression, IDbConnection db)
        {
            return await db.SelectAsync<TDtoForSelect>(expression);
        }

        /// <summary>
        /// Orders by Id so the result order is stable.
        /// </summary>
        public List<TDtoForSelect> GetAll(IDbConnection db)
        {
            return db.Select<TDtoForSelect>(GetFromExpression(db).OrderBy(a => a.Id));
        }

        public virtual async Task<List<TDtoForSelect>> GetAllAsync(IDbConnection db)
        {
            SqlExpression<TEntity> expression = GetFromExpression(db).OrderBy(a => a.Id);
            return await db.SelectAsync<TDtoForSelect>(expression).ConfigureAwait(false);
        }

        public virtual async Task<List<TDtoForSelect>> GetAllCachedAsync()
        {
            // Builds the key from the runtime type's full name, so each concrete repository gets
            // its own entry.
            string key = ServiceStack.UrnId.CreateWithParts(this.GetType().FullName, "GetAll");
            // The factory runs only when the key has no entry; it loads the list through
            // GetAllAsync on its own connection.
            return await waitToFinishMemoryCache.GetOrCreateAsync(key, async () =>
            {
                return await GetAllAsync();
                
            }, cachingTimeSpan);
        }

        #endregion

        #region RestfulMethod
        public virtual async Task<TDtoForSelect?> InsertAsync(TDtoForInsert entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            using (var db = factory.Open())
            {
                return await InsertAsync(entity, db).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// FillDefaultValues runs before PopulateWith, so any property that PopulateWith copies
        /// from the DTO overwrites the value the hook set there. After SaveAsync the entity's Id is
        /// used to read the row back through GetByIdAsync. That way the caller receives the select
        /// projection rather than the inserted entity.
        /// </summary>
        public virtual async Task<TDtoForSelect> InsertAsync(TDtoForInsert entity, IDbConnection db)
        {
            var entityToInsert = new TEntity();
            FillDefaultValues(entityToInsert, entity, db);
            entityToInsert.PopulateWith(entity);
            await db.SaveAsync(entityToInsert);
            TDtoForSelect? hm = await GetByIdAsync(entityToInsert.Id, db).ConfigureAwait(false);
            ClearCache();
            return hm;
        }

        /// <summary>
        /// Hook for setting entity values that the insert DTO does not carry; the base version
        /// calls the overload without the DTO, and that overload does nothing.
        /// </summary>
        protected virtual void FillDefaultValues(TEntity entity, TDtoForInsert dtoForInsert, IDbConnection db)
        {
            FillDefaultValues(entity, db);
        }

        protected virtual void FillDefaultValues(TEntity entity, IDbConnection db)
        {

        }

        public virtual async Task<TDtoForSelect?> UpdateAsync(TDtoForUpdate entity)
        {
            using (var db = factory.Open())
            {
                return await UpdateAsync(entity, db).ConfigureAwait(false);
            }
        }

        protected virtual void FillUpdateValues(TEntity entity, TDtoForUpdate dtoForUpdate, IDbConnection db)
        {
            FillUpdateValues(entity, db);
        }

        protected virtual void FillUpdateValues(TEntity entity, IDbConnection db)
        {
        }

        /// <summary>
        /// Loads the stored row and returns default when no row has the DTO's Id. Otherwise it
        /// overlays the DTO's values and then runs FillUpdateValues, so values set by the hook win
        /// over the DTO's. It then saves the row, clears the cache and re-reads the row as a select
        /// DTO.
        /// </summary>
        public virtual async Task<TDtoForSelect?> UpdateAsync(TDtoForUpdate entity, IDbConnection db)
        {
            var entityUpdate = await db.SingleByIdAsync<TEntity>(entity.Id);
            if (entityUpdate == null)
                return default;
            entityUpdate = entityUpdate.PopulateWith(entity);
            FillUpdateValues(entityUpdate, entity, db);
            await db.UpdateAsync(entityUpdate).ConfigureAwait(false);
            ClearCache();
            return await GetByIdAsync(entity.Id, db).ConfigureAwait(false);
        }

        /// <summary>
        /// Deletes dependent rows first, then the row itself, on one connection inside a
        /// transaction. Any exception rolls back both steps and is rethrown.
        /// </summary>
        public virtual async Task DeleteAsync(int id)
        {
            using (var db = factory.Open())
            using (var trans = db.OpenTransaction())
            {
                try
                {
                    await DeleteChildren(id, db).ConfigureAwait(false);
                    await DeleteAsync(id, db).ConfigureAwait(false);
                    trans.Commit();
                }
                catch (System.Exception)
                {
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Hook for removing dependent rows before the parent is deleted; the base version does
        /// nothing.
        /// </summary>
        protected virtual Task<bool> DeleteChildren(int id, IDbConnection db)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// This overload opens no transaction of its own; the wrapping with children and rollback
        /// happens only in the overload that takes just an id.
        /// </summary>
        public virtual async Task DeleteAsync(int id, IDbConnection db)
        {
            await db.DeleteByIdAsync<TEntity>(id).ConfigureAwait(false);
            ClearCache();
        }
        #endregion
    }
}
