/*
 * Gives responses a ServiceStack status, and ResponseList adds a page of items with an overall
 * count.
 */
using System.Collections.Generic;
using ServiceStack;

namespace Obdalor.Common
{
    public class ResponseBase:IHasResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
    }
    public class ResponseList<T>:ResponseBase
    {
        public long TotalCount { get; set; }
        public List<T> Items { get; set; }

        /// <summary>
        /// Returns a non-null empty list with TotalCount zero.
        /// </summary>
        public static ResponseList<T> Empty()
        {
            return new ResponseList<T>() { Items = new List<T>(), TotalCount = 0};
        }
    }
}
