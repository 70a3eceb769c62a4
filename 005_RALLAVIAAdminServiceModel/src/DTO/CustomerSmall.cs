/*
 * Minimal customer reference holding only the id and display name.
 */
using RALLAVIA.Admin.ServiceModel.ReferenceData;
using ServiceStack;
using ServiceStack.Auth;
using ServiceStack.DataAnnotations;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class CustomerSmall
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
    }
}
