/*
 * Generic paged list contract: convert a request model plus user session into a RequestList, then
 * count, select, or collect distinct field values.
 */
using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel.Interfaces
{
    public interface IRequestListRepository<TRequest, TResponse> 
    {
        long GetSelectionCount(RequestList request);

        RequestList ConvertToRequestList(TRequest model, AuthUserSession userSession);

        System.Collections.Generic.HashSet<string> GetUniqueValues(RequestList request, string fieldName, int? take);

        /// <summary>
        /// totalCount is optional, so callers can pass a count already obtained from
        /// GetSelectionCount.
        /// </summary>
        ResponseList<TResponse> GetSelection(RequestList request, long? totalCount = null);
    }
}
