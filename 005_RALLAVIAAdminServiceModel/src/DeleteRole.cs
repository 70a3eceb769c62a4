/*
 * POST request that deletes a role. The Id can come from the request body or from the
 * /role/delete/{Id} path.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/role/delete", Verbs = "POST", Summary = "Rol verwijderen")]
    [Route("/role/delete/{Id}", Verbs = "POST", Summary = "Rol verwijderen")]
    public class DeleteRole : IReturn<ResponseBase>
    {
        public int Id { get; set; }
    }
}
