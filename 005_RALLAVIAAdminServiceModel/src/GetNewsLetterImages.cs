/*
 * GET request that lists the images of the newsletter IdNewsLetter. Because the route has no
 * placeholder, the id comes from the query string. The reply adds Items to ResponseBase.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/newsletterimage/list", "GET", Summary = "Opvragen lijst met nieuwsbrief afbeeldingen")]
    public class GetNewsLetterImagesRequest : IReturn<GetNewsLetterImagesResponse>
    {
        public int IdNewsLetter { get; set; }
    }

    public class GetNewsLetterImagesResponse : ResponseBase
    {
        public List<NewsLetterImage> Items { get; set; }
    }
}
