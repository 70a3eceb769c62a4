/*
 * Callback url registered for a company, with its own id that callbacks refer to.
 */
using ServiceStack;
using ServiceStack.Model;
using ServiceStack.DataAnnotations;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CallbackUrl : IHasId<int>
    {
        public int Id { get; set; }

        public int IdCompany { get; set; }

        public string Url { get; set; }
    }
}
