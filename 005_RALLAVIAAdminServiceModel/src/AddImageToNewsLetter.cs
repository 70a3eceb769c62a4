/*
 * POST request that attaches an advertisement image to a newsletter. ServiceStack binds the
 * {idNewsLetter} path segment to IdNewsLetter without regard to case.
 */
using ServiceStack;
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/newsletter/{idNewsLetter}/images/add", "POST", Summary = "Afbeelding toevoegen aan nieuwsbrief")]
    public class AddImageToNewsLetter : IReturn<ResponseBase>
    {
        public int IdAdvertisementImage { get; set; }
        public int IdNewsLetter { get; set; }
     }
}
