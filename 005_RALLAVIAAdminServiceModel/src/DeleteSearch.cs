using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    /// <summary>
    /// Only POST is routed, so a plain GET to this path never deletes a search.
    /// </summary>
    [Route("/search/delete", Verbs = "POST", Summary = "Zoekopdracht verwijderen")]
    public class DeleteSearch : IReturn<ResponseBase>
    {
        /// <summary>
        /// Het id van de zoekopdracht die verwijderd moet worden
        /// </summary>
        public int Id { get; set; }
    }
}
