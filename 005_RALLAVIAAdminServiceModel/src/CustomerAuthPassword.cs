using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    // customerauth services voor het wijzigen van het passwoord

    /// <summary>
    /// Service voor wachtwoord wijzigen
    /// </summary>
    [Route("/customerauth/updatepassword", Verbs = "POST", Summary = "Wachtwoord wizjigen")]
    public class CustomerAuthUpdatePassword : IReturn<CustomerAuthUpdatePasswordResponse>
    {
        /// <summary>
        /// The new password is sent as plain text in the body; this contract has no validator, so
        /// an empty NewPassword is not rejected here.
        /// </summary>
        public string UserAuthId { get; set; }
        public string NewPassword { get; set; }
    }

    public class CustomerAuthUpdatePasswordResponse : IHasResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
    }
}
