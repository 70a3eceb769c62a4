/*
 * One page of results together with the full match count.
 */
using System.Collections.Generic;

namespace Obdalor.Common
{
    public class ResponseList<T> : ResponseBase
    {
        public long TotalCount { get; set; }
        public List<T> Items { get; set; }

        /// <summary>
        /// Returns a non-null empty Items list with TotalCount 0.
        /// </summary>
        public static ResponseList<T> Empty()
        {
            return new ResponseList<T> {Items = new List<T>(), TotalCount = 0};
        }
    }
}
