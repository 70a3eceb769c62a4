/*
 * Pairs a login URL with the User it belongs to.
 */
namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class LoginLink
    {
        public string Url { get; set; }
        public User User { get; set; }
    }
}
