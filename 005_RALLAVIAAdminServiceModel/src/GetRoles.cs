/*
 * GET or POST request for a list of roles, taking its list parameters from RequestList.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;


namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/role/list", Verbs = "GET, POST", Summary = "Opvragen lijst met rollen")]
    public class GetRoles : RequestList, IReturn<ResponseList<Role>>
    {
    }
}
