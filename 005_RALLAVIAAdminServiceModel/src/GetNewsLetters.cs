/*
 * GET or POST request for a list of newsletters, taking its list parameters from RequestList.
 */
using ServiceStack;
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/newsletter/list", "GET, POST", Summary = "Opvragen lijst met nieuwsbrieven")]
    public class GetNewsLetters : RequestList, IReturn<ResponseList<NewsLetter>>
    {
    }
}
