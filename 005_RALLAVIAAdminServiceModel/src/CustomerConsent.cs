using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using ServiceStack.FluentValidation;

namespace RALLAVIA.Admin.ServiceModel
{
    //-------- Toestemming van een customer ophalen -----

    /// <summary>
    /// Opvragen customerConsent
    /// </summary>
    [Route("/customerconsent", Verbs = "GET")]
    public class GetCustomerConsent : IReturn<GetCustomerConsentResponse>
    {
        /// <summary>
        /// Id van de customerConsent welke moet worden opgevraagd
        /// </summary>
        public int Id { get; set; }
    }
    /// <summary>
    /// The Id of the get request is an int, so an omitted Id arrives as zero.
    /// </summary>
    public class GetCustomerConsentResponse : IHasResponseStatus
    {
        /// <summary>
        /// Opgehaalde customerConsent
        /// </summary>
        public CustomerConsent CustomerConsent { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    //-------- Lijst met toestemmingen van een customer ophalen -----

    /// <summary>
    /// Opvragen lijst met custermConsents
    /// </summary>
    [Route("/customerconsent/list", Verbs = "GET, POST")]
    public class GetCustomerConsents : IReturn<ResponseList<CustomerConsent>>
    {
        /// <summary>
        /// Filter op customerConsents van een bepaalde customer
        /// </summary>
        public int IdCustomer { get; set; }
    }

    //-------- Customer consent opslaan -----
    [Route("/customerconsent/create", Verbs = "POST", Summary = "CustomerConsent vastleggen")]
    public class CreateCustomerConsent: IReturn<CreateCustomerConsentResponse>
    {
        /// <summary>
        /// The validator below requires IdCustomer, ConsentTypeCode and Payload; for an int,
        /// NotEmpty rejects zero.
        /// </summary>
        public int IdCustomer { get; set; }
        public string ConsentTypeCode { get; set; }
        public string Payload { get; set; }
    }

    /// <summary>
    /// This response derives from ResponseBase rather than declaring its own ResponseStatus like
    /// the other responses in these files.
    /// </summary>
    public class CreateCustomerConsentResponse : ResponseBase
    {
        public CustomerConsent CustomerConsent { get; set; }
    }

    //-------- Customer consent verwijderen -----
    [Route("/customerconsent/delete", Verbs = "POST", Summary = "CustomerConsent verwijderen")]
    public class DeleteCustomerConsent : IReturn<ResponseBase>
    {
        /// <summary>
        /// A consent is deleted by the pair of customer and consent type, not by its own Id.
        /// </summary>
        public int IdCustomer { get; set; }
        public string ConsentTypeCode { get; set; }
    }

    /// <summary>
    /// Validatie voor opslaan van een customerConsent
    /// </summary>
    public class CustomerConsentValidator : AbstractValidator<CreateCustomerConsent>
    {
        public CustomerConsentValidator()
        {
            // WithMessage sets the message text, not the error code, unlike the auth validators
            // that use WithErrorCode.
            RuleFor(r => r.IdCustomer).NotEmpty().WithMessage("idCustomerRequired");
            RuleFor(r => r.ConsentTypeCode).NotEmpty().WithMessage("consentTypeCodeRequired");
            // An empty Payload fails validation, so each consent has to carry some content.
            RuleFor(r => r.Payload).NotEmpty().WithMessage("payloadRequired");
        }

    }

    /// <summary>
    /// Validatie voor verwijderen van een customerConsent
    /// </summary>
    public class DeleteCustomerConsentValidator : AbstractValidator<DeleteCustomerConsent>
    {
        public DeleteCustomerConsentValidator()
        {
            // Both values are needed because together they identify the consent to delete.
            RuleFor(r => r.IdCustomer).NotEmpty().WithMessage("idCustomerRequired");
            RuleFor(r => r.ConsentTypeCode).NotEmpty().WithMessage("consentTypeCodeRequired");
        }

    }
}
