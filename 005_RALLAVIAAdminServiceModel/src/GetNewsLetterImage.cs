/*
 * GET request for one newsletter image. Id comes either from the query string on /newsletterimage
 * or from the /newsletterimage/{Id} path, with priorities 1 and 2. The reply adds one
 * NewsLetterImage to the common ResponseBase fields.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/newsletterimage", "GET", Summary = "Opvragen details van een nieuwsbrief afbeelding", Priority = 1)]
    [Route("/newsletterimage/{Id}", "GET", Summary = "Opvragen details van een nieuwsbrief afbeelding", Priority = 2)]
    public class GetNewsLetterImageRequest : IReturn<GetNewsLetterImageResponse>
    {
        public int Id { get; set; }
    }

    public class GetNewsLetterImageResponse : ResponseBase
    {
        public NewsLetterImage NewsLetterImage { get; set; }
    }
}
