using System.Collections.Generic;
using LanreVik.ServiceModel.DTO;
using ServiceStack;

namespace LanreVik.ServiceModel
{
    /// <summary>
    /// The active partners, whose adverts the app shows between pages of dive logs.
    /// </summary>
    [Route("/partners", "GET", Summary = "Get the active partners")]
    public class PartnerListRequest : IReturn<List<Partner>>
    {
    }
}
