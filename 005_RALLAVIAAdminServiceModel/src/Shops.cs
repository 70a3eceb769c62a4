using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/shop", Verbs = "GET")]
    public class GetShop : IReturn<GetShopResponse>
    {
        /// <summary>
        /// Het id van het bedrijf waarvoor alle settings opgevraagd moeten worden
        /// </summary>
        public int Id { get; set; }
    }

    /// <summary>
    /// Both GET and POST are routed, so the paging fields from RequestList can be sent in a query
    /// or a body.
    /// </summary>
    [Route("/shop/list", Verbs = "GET, POST")]
    public class GetShops : RequestList, IReturn<ResponseList<Shop>>
    {
        /// <summary>
        /// Indicator of alleen actieve bedrijven moeten worden opgevraagd.
        /// </summary>
        public bool ActiveOnly { get; set; }
    }

    /// <summary>
    /// Reply to GetShop; a failed lookup is reported through ResponseStatus.
    /// </summary>
    public class GetShopResponse : IHasResponseStatus
    {
        /// <summary>
        /// De settings van het gevraagde bedrijf
        /// </summary>
        public Shop Shop { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
