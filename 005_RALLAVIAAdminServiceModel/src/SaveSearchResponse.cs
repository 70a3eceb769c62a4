/*
 * Response to a search save: the stored Search, plus the ServiceStack status used to report
 * errors.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    public class SaveSearchResponse : IHasResponseStatus
    {
        /// <summary>
        /// Het opgeslagen search object
        /// </summary>
        public Search Search { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
