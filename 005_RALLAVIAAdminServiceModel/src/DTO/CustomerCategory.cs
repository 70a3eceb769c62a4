/*
 * Company-specific customer category with a code and description, scheduling permissions, a
 * login-by-customer-code switch, a default marker and an optional linked article id.
 */
using ServiceStack;
using ServiceStack.Model;
using ServiceStack.DataAnnotations;
using RALLAVIA.Admin.ServiceModel.ReferenceData;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CustomerCategory : IHasId<int>
    {
        public int Id { get; set; }

        public int IdCompany { get; set; }
        public string Code { get; set; }

        public string Description { get; set; }

        public bool IsSchedulingByCustomerAllowed { get; set; }

        public bool IsReschedulingByCustomerAllowed { get; set; }

        public bool UseCustomerCodeForLogin { get; set; }

        public bool IsDefault { get; set; }

        /// <summary>
        /// Null when no article is linked to the category.
        /// </summary>
        public int? IdArticle { get; set; }

        public bool AllowMultipleRegionsPerDay { get; set; }

    }
}
