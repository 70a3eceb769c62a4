/*
 * Push endpoint registered for a customer, with an active flag and its own id.
 */
using ServiceStack;
using ServiceStack.Model;
using ServiceStack.DataAnnotations;
using RALLAVIA.Admin.ServiceModel.ReferenceData;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CustomerPushRegistration : IHasId<int>
    {
        public int Id { get; set; }

        public int IdCustomer { get; set; }

        public string EndPoint { get; set; }

        public bool IsActive { get; set; }
    }
}
