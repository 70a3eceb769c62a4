/*
 * ServiceStack request DTO: a GET on /composite/spot/{Reference} binds Reference from the path and
 * returns CompositeSpotInfo.
 */
using ServiceStack;
using LanreVik.ServiceModel.DTO;

namespace LanreVik.ServiceModel
{
    [Route("/composite/spot/{Reference}", Verbs = "GET", Summary = "Get composite spot info by reference")]
    public class CompositeSpotByReferenceRequest : IReturn<CompositeSpotInfo>
    {
        public string Culture { get; set; }
        public string Reference { get; set; }
    }
}
