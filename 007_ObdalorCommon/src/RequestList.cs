/*
 * Carries paging, sorting, filtering and grouping settings for a list request. The generic form
 * adds a predicate expression over types with an integer id.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using ServiceStack.Model;

namespace Obdalor.Common
{
    public class RequestList
    {
        /// <summary>
        /// Both lists start empty, so callers can add options without a null check.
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

    public class RequestList<T>:RequestList where T:IHasId<int>
    {
        /// <summary>
        /// The default null leaves Where unset, meaning no initial predicate.
        /// </summary>
        public RequestList(Expression<System.Func<T, bool>> intialWhere=null)
        {
            Where = intialWhere;
        }
        public Expression<System.Func<T, bool>> Where { get; set; }
        
    }

}
