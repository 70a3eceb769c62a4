using RALLAVIA.Admin.ServiceModel.DTO;
using ServiceStack;
using ServiceStack.FluentValidation;
using ServiceStack.FluentValidation.Validators;

namespace RALLAVIA.Admin.ServiceModel
{
    // service voor het uitgeven van authenticatiegegevens van een customer

    /// <summary>
    /// Service voor wijzigen van een account
    /// </summary>
    [Route("/customerauth/save", Verbs = "POST")]
    public class SaveCustomerUserAuth : CustomerUserAuth, IReturn<SaveCustomerUserAuthResponse>
    {
    }

    /// <summary>
    /// Every response type here implements IHasResponseStatus so ServiceStack can fill
    /// ResponseStatus with error details when a request fails, instead of the caller receiving no
    /// structured error.
    /// </summary>
    public class SaveCustomerUserAuthResponse : IHasResponseStatus
    {
        public CustomerUserAuth CustomerUserAuth { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Service voor het opvragen van persoonlijke gegevens vsn customeruserauth
    /// </summary>
    [Route("/customerauth/byid", Verbs = "GET")]
    public class GetCustomerAuthById : IReturn<GetCustomerAuthByIdResponse>
    {
        /// <summary>
        /// Id is an int, so a request without it binds as zero rather than null.
        /// </summary>
        public int Id { get; set; }
    }

    public class GetCustomerAuthByIdResponse : IHasResponseStatus
    {
        public CustomerUserAuth CustomerUserAuth { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Service voor het opvragen van de gegevens van een CustomerUserAuth op basis van een email (username)
    /// </summary>
    [Route("/customerauth/byusername", Verbs = "GET")]
    public class GetCustomerAuthByUserName : IReturn<GetCustomerAuthByUserNameResponse>
    {
        public string UserName { get; set; }
    }

    public class GetCustomerAuthByUserNameResponse : IHasResponseStatus
    {
        public CustomerUserAuth CustomerUserAuth { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Service voor aanmaken van een nieuw account
    /// </summary>
    [Route("/customerauth/create", Verbs = "POST")]
    public class CustomerAuthCreate : NewCustomerAccount, IReturn<CustomerAuthCreateResponse>
    {
    }

    public class CustomerAuthCreateResponse : IHasResponseStatus
    {
        public CustomerUserAuth CustomerUserAuth { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Service voor bijwerken van persoonsgegevens
    /// </summary>
    [Route("/customerauth/{id}/updatepersonaldata", Verbs = "POST, PATCH")]
    public class CustomerAuthUpdatePersonalData : CustomerAuthPersonalData, IReturn<CustomerAuthUpdatePersonalDataResponse>
    {
    }

    public class CustomerAuthUpdatePersonalDataResponse : IHasResponseStatus
    {
        public CustomerUserAuth CustomerUserAuth { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Custom login voor de Admin site
    /// </summary>
    [Route("/customerauth/tryauthenticate", Verbs = "POST")]
    public class CustomerTryAuthenticate : IReturn<CustomerTryAuthenticateResponse>
    {
        /// <summary>
        /// The password travels in the request body, which is why this route only accepts POST.
        /// </summary>
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class CustomerTryAuthenticateResponse : IHasResponseStatus
    {
        public CustomerUserAuth CustomerUserAuth { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Validatie voor bijwerken van persoonsgegevens
    /// </summary>
    public class CustomerAuthUpdatePersonalDataValidator : AbstractValidator<CustomerAuthUpdatePersonalData>
    {
        /// <summary>
        /// Only the names are checked here; a request with empty LastName and FirstName fails
        /// validation before the service runs.
        /// </summary>
        public CustomerAuthUpdatePersonalDataValidator()
        {
            // WithErrorCode sets the code clients receive, so renaming "lastNameRequired" changes
            // the contract.
            RuleFor(r => r.LastName).NotEmpty().WithErrorCode("lastNameRequired");
            RuleFor(r => r.FirstName).NotEmpty().WithErrorCode("firstNameRequired");
        }
    }


    /// <summary>
    /// Validatie voor aanmaken van nieuwe klant
    /// </summary>
    public class CustomerAuthCreateValidator : AbstractValidator<CustomerAuthCreate>
    {
        /// <summary>
        /// Unlike the personal-data validator, creation also requires an e-mail address.
        /// </summary>
        public CustomerAuthCreateValidator()
        {
            RuleFor(r => r.LastName).NotEmpty().WithErrorCode("lastNameRequired");
            RuleFor(r => r.FirstName).NotEmpty().WithErrorCode("firstNameRequired");
            // EmailAddress only runs a format check in AspNetCoreCompatible mode, which accepts
            // any string with a single @ that is not at either end. For example "a@b" passes even
            // without a domain suffix.
            RuleFor(r => r.Email).NotEmpty().WithErrorCode("emailRequired").EmailAddress(EmailValidationMode.AspNetCoreCompatible);
        }
    }
}
