/*
 * Request and response DTOs for account operations; each routed request names its response type
 * through IReturn<T>, so a ServiceStack client can send it and deserialize the matching response,
 * and every response carries a ResponseStatus for errors.
 */
using RALLAVIA.Common.DTO;
using ServiceStack;
using System;

namespace RALLAVIA.Common.ServiceModel
{
    /// <summary>
    /// No request in this file names it through IReturn, so nothing here links it to a route.
    /// </summary>
    public class AccountUpdateResponse : IHasResponseStatus
    {
        public Profile Profile { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Carries no fields, so sending it only selects the GET profile route.
    /// </summary>
    [Route("/account/profile", "GET")]
    public class AccountProfile : IReturn<AccountProfileResponse>
    {
    }

    public class AccountProfileResponse : IHasResponseStatus
    {
        public Profile Profile { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Implements the untyped IReturn and has no Route attribute, so this file declares neither a
    /// response type nor a path for it.
    /// </summary>
    public class ProfileMediaRequest : IReturn
    {
        public string IdCustomer { get; set; }
    }

    public class ProfileMediaFlipRotateRequest : IReturn
    {
        public string IdCustomer { get; set; }

        public string Filename { get; set; }

        public string Action { get; set; }
    }

    /// <summary>
    /// The Summary and the ApiMember descriptions below are API documentation metadata.
    /// </summary>
    [Route("/account/forgotpassword", "POST", Summary = "Aanvragen e-mail voor het resetten van een wachtwoord", Priority = 1)]
    public class AccountForgotPassword : IReturn<AccountForgotPasswordResponse>
    {
        [ApiMember(Name = "Email", Description = "E-mailadres van de klant die het wachtwoord is vergeten", DataType = "string", IsRequired = true)]
        public string Email { get; set; }

        /// <summary>
        /// The allowable values are only documented here, not checked; a request that omits the
        /// field keeps the ResetLink default.
        /// </summary>
        [ApiMember(Name = "ResetMethod", Description = "Wachtwoord reset via link of via code?", DataType = "string", IsRequired = false)]
        [ApiAllowableValues("Action", Values = new string[] { "ResetLink", "Code" })]
        public string ResetMethod { get; set; } = "ResetLink";
    }

    public class AccountForgotPasswordResponse : IHasResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/account/updatepassword", "POST")]
    public class AccountUpdatePassword : IReturn<AccountUpdatePasswordResponse>
    {
        public string Key { get; set; }

        public string NewPassword { get; set; }
    }

    public class AccountUpdatePasswordResponse : IHasResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/account/confirmemail", "POST")]
    public class AccountConfirmEmail : IReturn<AccountConfirmEmailResponse>
    {
        public string Key { get; set; }
    }

    public class AccountConfirmEmailResponse : IHasResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/account/lastupdate", "GET")]
    public class AccountLastUpdateRequest : IReturn<AccountLastUpdateResponse>
    {
    }

    public class AccountLastUpdateResponse : IHasResponseStatus
    {
        /// <summary>
        /// Nullable, so the response can come back without a timestamp.
        /// </summary>
        public DateTime? LastUpdated { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/account/terminate", "POST")]
    public class AccountTerminateRequest : IReturn<AccountTerminateResponse>
    {
    }

    public class AccountTerminateResponse : IHasResponseStatus
    {
        /// <summary>
        /// A plain string in the response body; the service decides what it holds.
        /// </summary>
        public string Redirect { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }
}
