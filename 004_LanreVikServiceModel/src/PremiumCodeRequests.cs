using ServiceStack;
using LanreVik.ServiceModel.DTO;

namespace LanreVik.ServiceModel
{
    /// <summary>
    /// Registers a device under a premium code for the signed-in user, as
    /// IPremiumCodeRegistrationRepository.RegisterDevice does; a device already registered under the
    /// code gets its registration back. Refused with CodeInvalidException (no such code),
    /// CodeDoesNotBelongToUserException, CodeNotActiveException or RegistrationsExceededException.
    /// </summary>
    [Route("/account/premiumcodes", "POST", Summary = "Register a device under a premium code")]
    public class AccountPremiumCodeRegisterRequest : IReturn<PremiumCodeRegistration>
    {
        public string Code { get; set; }
        public string DeviceTag { get; set; }
    }

    /// <summary>
    /// Removes a registration from one of the signed-in user's premium codes.
    /// </summary>
    [Route("/account/premiumcodes/registrations/{Id}", "DELETE", Summary = "Remove a device from a premium code")]
    public class AccountPremiumCodeRegistrationDeleteRequest : IReturn<bool>
    {
        public int Id { get; set; }
    }
}
