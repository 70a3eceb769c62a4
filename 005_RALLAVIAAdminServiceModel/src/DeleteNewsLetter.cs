/*
 * POST request that deletes a newsletter. The Id can come from the request body or from the
 * /newsletter/delete/{Id} path.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/newsletter/delete", "POST", Summary = "Nieuwsbrief verwijderen")]
    [Route("/newsletter/delete/{Id}", "POST", Summary = "Nieuwsbrief verwijderen")]
    public class DeleteNewsLetter : IReturn<ResponseBase>
    {
        public int Id { get; set; }
    }
}
