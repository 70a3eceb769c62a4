/*
 * GET request with no parameters for the data of a new newsletter. Priority = 1 ranks this fixed
 * path among routes under /newsletter. The response holds one NewsLetter and a ResponseStatus.
 */
using ServiceStack;
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/newsletter/new", "GET", Summary = "Opvragen gegevens nieuwe nieuwsbrief", Priority = 1)]
    public class GetNewNewsLetter : IReturn<GetNewNewsLetterResponse>
    {
    }

    public class GetNewNewsLetterResponse : IHasResponseStatus
    {
        public NewsLetter NewsLetter { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
