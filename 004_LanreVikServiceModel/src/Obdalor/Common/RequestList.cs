/*
 * Paging, sorting and filtering options sent with list requests. The generic form adds a LINQ
 * predicate over an entity that has an int Id.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ServiceStack;
using ServiceStack.Model;

namespace Obdalor.Common
{
    public class RequestList 
    {
        /// <summary>
        /// The lists start empty rather than null, so callers can add options without a null check.
        /// </summary>
        public RequestList()
        {
            SortOptions = new List<SortOption>();
            FilterOptions = new List<FilterOption>();
        }
        public int Skip { get; set; }
        public int Take { get; set; }
        public List<SortOption> SortOptions { get; set; }
        public List<FilterOption> FilterOptions { get; set; }
        public string GroupOptions { get; set; }
    }
    public class RequestList<T> : RequestList where T : IHasId<int>
    {
        /// <summary>
        /// The base constructor runs first, so the lists already exist. A null Where means there is
        /// no initial filter.
        /// </summary>
        public RequestList(Expression<Func<T, bool>> intialWhere = null)
        {
            Where = intialWhere;
        }
        public Expression<Func<T, bool>> Where { get; set; }
    }
}
