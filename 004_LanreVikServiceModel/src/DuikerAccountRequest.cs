/*
 * Request and response DTOs for login, registration, profile, password reset, email confirmation,
 * last update and account termination. Registration and update take their body fields from
 * NewCustomerAccount and CustomerAuthPersonalData. Most responses carry a ResponseStatus, either
 * through IHasResponseStatus directly or through ResponseBase; ServiceStack fills it with error
 * details when a call fails. AccountProfileResponse instead extends the public ProfileResponse.
 */
using System;
using System.Collections.Generic;
using LanreVik.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using ServiceStack.Auth;

namespace LanreVik.ServiceModel
{
    /// <summary>
    /// POST keeps UserName and Password in the body. LoginResponse returns a bearer token and a
    /// refresh token, together with display data, roles and a Meta string dictionary.
    /// </summary>
    [Route("/account/login", "POST")]
    public class LoginRequest : IReturn<LoginResponse>
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
    public class LoginResponse : ResponseBase
    {
        public string BearerToken { get; set; }
        public string RefreshToken { get; set; }
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string ProfileUrl { get; set; }
        public List<string> Roles { get; set; }
        public Dictionary<string,string> Meta { get; set; }
    }
    [Route("/account/register", "POST")]
    public class AccountRegister : NewCustomerAccount, IReturn<AccountRegisterResponse>
    {
    }
    public class AccountRegisterResponse : IHasResponseStatus
    {
        /// <summary>
        /// Exposes the new user as ServiceStack's IUserAuth record.
        /// </summary>
        public IUserAuth UserAuth { get; set; }
        public string Redirect { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/account/update", "POST")]
    public class AccountUpdate : CustomerAuthPersonalData, IReturn<AccountUpdateResponse>
    {
    }
    public class AccountUpdateResponse : IHasResponseStatus
    {
        public Profile Profile { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/account/profile", "GET")]
    public class AccountProfile : IReturn<AccountProfileResponse>
    {
    }

    [Route("/account/profile", "GET")]
    public class AccountProfileRequest : IReturn<AccountProfileResponse>
    {
    }
    /// <summary>
    /// Adds account-only fields such as Id, Email and Roles to the public ProfileResponse.
    /// CustomerId is nullable, so an account may have no customer.
    /// </summary>
    public class AccountProfileResponse : ProfileResponse
    {
        public int Id { get; set; }
        public int? CustomerId { get; set; }
        public int AmbassadorOf { get; set; }
        public string Email { get; set; }
        public List<string> Roles { get; set; }

    }

    /// <summary>
    /// Request all images from a specific customer
    /// </summary>
    public class ProfileMediaRequest : IReturn
    {
        public string IdCustomer { get; set; }
    }
    /// <summary>
    /// Request the rotation or flip of a specific cdn image
    /// </summary>
    public class ProfileMediaFlipRotateRequest : IReturn
    {
        public string IdCustomer { get; set; }
        public string Filename { get; set; }
        public string Action { get; set; }
    }

    /// <summary>
    /// Priority = 1 raises this route in ServiceStack's ranking when several routes match the same
    /// path.
    /// </summary>
    [Route("/account/forgotpassword", "POST", Summary = "Aanvragen e-mail voor het resetten van een wachtwoord", Priority = 1)]
    public class AccountForgotPassword : IReturn<AccountForgotPasswordResponse>
    {
        [ApiMember(Name = "Email", Description = "E-mailadres van de klant die het wachtwoord is vergeten", DataType = "string", IsRequired = true)]
        public string Email { get; set; }

        /// <summary>
        /// ApiAllowableValues documents ResetLink and Code. The initializer keeps ResetLink when a
        /// client omits the field.
        /// </summary>
        [ApiMember(Name = "ResetMethod", Description = "Wachtwoord reset via link of via code?", DataType = "string", IsRequired = false)]
        [ApiAllowableValues("Action", Values = new[] { "ResetLink", "Code" })]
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
        /// Nullable, so an account with no recorded update can return null.
        /// </summary>
        public DateTime? LastUpdated { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/account/terminate", "POST")]
    public class AccountTerminateRequest : IReturn<AccountTerminateResponse>
    {
    }
    public class AccountTerminateResponse : ResponseBase
    {
        /// <summary>
        /// A plain bool, so it reads false unless the service sets it.
        /// </summary>
        public bool IsTerminated { get; set; }
    }
}
