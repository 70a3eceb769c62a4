/*
 * GET request for one newsletter's details. Id comes either from the query string on /newsletter
 * or from the /newsletter/{Id} path, with the two routes given priorities 1 and 2. The response
 * holds one NewsLetter and a ResponseStatus.
 */
using ServiceStack;
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/newsletter", "GET", Summary = "Opvragen details van een nieuwsbrief", Priority = 1)]
    [Route("/newsletter/{Id}", "GET", Summary = "Opvragen details van een nieuwsbrief", Priority = 2)]
    public class GetNewsLetter : IReturn<GetNewsLetterResponse>
    {
        public int Id { get; set; }
    }

    public class GetNewsLetterResponse : IHasResponseStatus
    {
        public NewsLetter NewsLetter { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
