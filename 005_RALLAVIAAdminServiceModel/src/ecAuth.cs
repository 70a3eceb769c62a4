/*
 * Defines account DTOs. GetProfile fetches a Profile, and SendLoginEmail asks for a login e-mail
 * to be sent to the given address. Each response carries a ResponseStatus for errors.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel {
    /// <summary>
    /// Has no fields, so the user whose profile is returned can only be identified from the request
    /// context.
    /// </summary>
    [Route("/account/profile", Verbs = "GET", Summary = "Opvragen profiel van een ingelogde gebruiker", Priority = 1)]
    public class GetProfile : IReturn<GetProfileResponse> {

    }

    public class GetProfileResponse : IHasResponseStatus {
        public Profile Profile { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/account/emaillogin", Verbs = "POST", Summary = "Versturen login e-mail", Priority = 1)]
    public class SendLoginEmail : IReturn<SendLoginEmailResponse> {
        public string Email { get; set; }
    }

    public class SendLoginEmailResponse : IHasResponseStatus {
        public ResponseStatus ResponseStatus { get; set; }
    }
}
