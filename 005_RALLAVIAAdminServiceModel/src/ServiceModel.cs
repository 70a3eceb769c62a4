/*
 * Declares the ServiceStack request and response contracts for the admin API, along with
 * FluentValidation validators for some of the request types. The contracts cover customers, push
 * registrations, custom texts and their types, delivery types, outgoing email, domain events,
 * favourite advertisements, advertisement search and groups. Each request either implements
 * IReturn<T>, which ties it to its response type for typed clients, or IReturnVoid, and Route
 * attributes map it to HTTP paths and verbs. Most validators check only the request itself.
 * CustomerValidator also reads stored customers through an ICustomerRepository resolved from the
 * host container.
 */
using ServiceStack;
using ServiceStack.FluentValidation;
using ServiceStack.FluentValidation.Validators;
using System.Collections.Generic;
using System.Linq.Expressions;
using ServiceStack.DataAnnotations;
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using RALLAVIA.Admin.ServiceModel.Interfaces;
using static Obdalor.Common.DTO.Email;

namespace RALLAVIA.Admin.ServiceModel
{
    #region Customer
    /// <summary>
    /// Unlike most responses here, this one extends ResponseBase instead of declaring its own
    /// ResponseStatus, so any error details come from that base type.
    /// </summary>
    public class AddCustomerToMailingListResponse : ResponseBase
    {
        public string Result { get; set; }
    }

    /// <summary>
    /// The request is IReturnVoid and has no Route attribute, so it gets no custom REST path, and
    /// typed callers receive no AddCustomerToMailingListResponse from it.
    /// </summary>
    public class AddCustomerToMailingList : IReturnVoid
    {
        #region Public Properties

        [ApiMember(Name = "Id", Description = "Id van de klant", DataType = "int", IsRequired = true)]
        public int Id { get; set; }

        /// <summary>
        /// ApiAllowableValues takes its list of permitted values from the MailingLists enum, while
        /// DataType advertises the value as an int in the API metadata.
        /// </summary>
        [ApiMember(Name = "MailingList", Description = "Aanduiding van de mailinglist waaraan de klant moet worden toegevoegd", DataType = "int", IsRequired = true)]
        [ApiAllowableValues("MailingList", typeof(MailingLists))]
        public MailingLists MailingList { get; set; }
        #endregion
    }
    #endregion

    #region Customer
    public class AddCustomerPushRegistrationResponse : ResponseBase
    {
        public CustomerPushRegistration PushRegistration { get; set; }
    }

    /// <summary>
    /// The {idCustomer} path segment binds to the IdCustomer property, because ServiceStack matches
    /// route variables to properties without regard to case.
    /// </summary>
    [Route("/customer/{idCustomer}/push/register", "POST", Summary = "Registreer push endpoint voor klant")]
    public class AddCustomerPushRegistration : IReturn<AddCustomerPushRegistrationResponse> //API
    {
        public int IdCustomer { get; set; }

        /// <summary>
        /// The endpoint is sent in the POST body, and the path supplies only the customer id.
        /// </summary>
        public string EndPoint { get; set; }
    }

    public class GetCustomerPushRegistrationPayloadResponse : ResponseBase
    {
        public PushPayload Payload { get; set; }
    }

    /// <summary>
    /// On this GET route only IdCustomer comes from the path; EndPoint has to be supplied as a
    /// query-string value.
    /// </summary>
    [Route("/customer/{idCustomer}/push/payload", "GET", Summary = "Ophalen push-payload endpoint voor klant")]
    public class GetCustomerPushRegistrationPayload : IReturn<GetCustomerPushRegistrationPayloadResponse> //API
    {
        public int IdCustomer { get; set; }
        public string EndPoint { get; set; }
    }
    #endregion

    #region SaveCustomer
    /// <summary>
    /// This validator guards SaveCustomer in three steps: LastName must not be empty, a non-empty
    /// Email must be well formed, and Email must not already belong to another customer of the same
    /// company.
    /// </summary>
    public class CustomerValidator : AbstractValidator<SaveCustomer>
    {
        public CustomerValidator()
        {
            // With Stop cascade, validation ends at the first failing rule: a missing LastName is
            // reported alone and the Email rules are not evaluated.
            CascadeMode = CascadeMode.Stop;
            RuleFor(r => r.LastName).NotEmpty().WithErrorCode("lastNameRequired");
            // The When clause skips the format check when Email is null or empty, so a customer
            // may be saved without an email address.
            RuleFor(r => r.Email).EmailAddress(EmailValidationMode.AspNetCoreCompatible)
                   .When(r => !string.IsNullOrEmpty(r.Email))
                   .WithErrorCode("emailInvalid");
            // This uniqueness rule has no When clause of its own. The lambda receives the whole
            // request together with the email, because the lookup needs IdCompany and the
            // comparison needs Id.
            RuleFor(r => r.Email).Must((SaveCustomer cus, string email) =>
            {
                // The repository is resolved on every evaluation from the static HostContext, so
                // this validator works only inside a running AppHost that has ICustomerRepository
                // registered.
                var userRepository = HostContext.Resolve<ICustomerRepository>();
                var db = userRepository.GetByIdCompanyAndEmail(cus.IdCompany, email);
                // A match on the customer's own Id is allowed. For example, saving customer 5 with
                // the email it already holds passes, while the same email held by customer 8
                // fails. A new customer whose Id is still 0 fails whenever any stored customer in
                // that company has the address.
                if (db != null && db.Id != cus.Id)
                {
                    return false;
                }
                return true;
            }).WithMessage("Er bestaat al een customer met dit e-mailadres").WithErrorCode("EmailAlreadyExists");
        }
    }
    #endregion

    #region CustomerPasswordRequest
    public class CustomerPasswordResetValidator : AbstractValidator<CustomerPasswordReset>
    {
        public CustomerPasswordResetValidator()
        {
            // Each WithErrorCode applies to the validator just before it, so an empty value
            // reports emailRequired and a malformed one reports emailInvalid.
            RuleFor(r => r.Email).NotEmpty().WithErrorCode("emailRequired").EmailAddress(EmailValidationMode.AspNetCoreCompatible).WithErrorCode("emailInvalid");
        }
    }
    #endregion

    #region Texter
    public class GetCustomTextResponse : IHasResponseStatus
    {
        public CustomText CustomText { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Id is nullable, so the text can be looked up either by Id or by Code plus IdLanguage. This
    /// contract alone does not fix which one wins when both are sent.
    /// </summary>
    [Route("/customtext", "GET", Summary = "Opvragen details van een tekst", Priority = 1)]
    public class GetCustomText : IReturn<GetCustomTextResponse> //API
    {
        public int? Id { get; set; }

        public string Code { get; set; }

        public int IdLanguage { get; set; }
    }

    public class GetNewCustomTextResponse : IHasResponseStatus
    {
        public CustomText CustomText { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Returns the starting data for a text that has not been saved yet, based on a text type and a
    /// language. Priority 1 is the same as on /customtext.
    /// </summary>
    [Route("/customtext/new", "GET", Summary = "Opvragen gegevens nieuwe tekst", Priority = 1)]
    public class GetNewCustomText : IReturn<GetNewCustomTextResponse> //API
    {
        public int IdCustomTextType { get; set; }

        public int IdLanguage { get; set; }
    }

    /// <summary>
    /// Paging and filtering come from RequestList, and IdLanguage adds an optional filter by
    /// language.
    /// </summary>
    [Route("/customtext/list", "GET, POST", Summary = "Opvragen lijst met teksten")]
    public class GetCustomTexts : RequestList, IReturn<ResponseList<CustomText>> //API
    {
        public int? IdLanguage { get; set; }
    }

    public class SaveCustomTextResponse : IHasResponseStatus
    {
        public CustomText CustomText { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// The request inherits every property of CustomText, so the posted body is the text entity
    /// itself and a service can pass it on as that entity.
    /// </summary>
    [Route("/customtext/save", "POST", Summary = "Tekst opslaan")]
    public class SaveCustomText : CustomText, IReturn<SaveCustomTextResponse> { }


    /// <summary>
    /// With two routes the Id can come either from the body or from the path segment.
    /// </summary>
    [Route("/customtext/delete", "POST", Summary = "Tekst verwijderen")]
    [Route("/customtext/delete/{Id}", "POST", Summary = "Tekst verwijderen")]
    public class DeleteCustomText : IReturn<ResponseBase>
    {
        public int Id { get; set; }
    }
    #endregion

    #region CustomText
    /// <summary>
    /// IdCustomTextType is an int, so NotEmpty rejects its default value 0. The key is set with
    /// WithMessage rather than WithErrorCode, so it appears as the error message while the error
    /// code keeps its default.
    /// </summary>
    public class CustomTextValidator : AbstractValidator<SaveCustomText>
    {
        public CustomTextValidator()
        {
            CascadeMode = CascadeMode.Stop;
            RuleFor(r => r.IdCustomTextType).NotEmpty().WithMessage("idCustomTextTypeRequired");
        }
    }
    #endregion

    #region CustomTextType
    public class GetCustomTextTypeResponse : IHasResponseStatus
    {
        public CustomTextType CustomTextType { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// The declared return type is GetCustomTextTypeResponse; clients typed on this contract get a
    /// CustomTextType property.
    /// </summary>
    [Route("/customtexttype", "GET")]
    public class GetCustomTextType : IReturn<GetCustomTextTypeResponse> //API
    {
        public int Id { get; set; }
    }

    public class GetCustomTextTypeListResponse : IHasResponseStatus
    {
        /// <summary>
        /// Unlike GetCustomTextTypes, which returns a ResponseList, this response carries the list
        /// in its own Items property.
        /// </summary>
        public List<CustomTextType> Items { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// The generic RequestList&lt;CustomTextType&gt; base ties the list request to the element
    /// type. The route path and verbs are the same as those declared on GetCustomTextTypes.
    /// </summary>
    [Route("/customtexttype/list", "GET, POST", Summary = "Lijst met teksttypes")]
    public class GetCustomTextTypeList : RequestList<CustomTextType>, IReturn<GetCustomTextTypeListResponse> { }


    /// <summary>
    /// The request carries no Id; whatever matching decides between add and update has to use other
    /// fields, such as Code.
    /// </summary>
    [Route("/customtexttype/addorupdate", "POST", Summary = "Toevoegen of wijzigen teksttype")]
    public class AddOrUpdateCustomTextType : IReturn<AddOrUpdateCustomTextTypeResponse>
    {
        public string Code { get; set; }

        public string Description { get; set; }

        public bool IsActive { get; set; }

        public bool IsEmail { get; set; }

        public bool IsSystemText { get; set; }

        /// <summary>
        /// Each entry holds the default content of the type for one language: plain text, HTML and
        /// a subject.
        /// </summary>
        public List<DefaultText> DefaultTexts { get; set; }
    }

    public class DefaultText
    {
        public int IdLanguage { get; set; }

        public string PlainText { get; set; }

        public string Html { get; set; }

        public string Subject { get; set; }
    }

    public class AddOrUpdateCustomTextTypeResponse : ResponseBase
    {
        public CustomTextType CustomTextType { get; set; }
    }

    /// <summary>
    /// ActiveOnly is a bool, so a client that omits it sends false.
    /// </summary>
    [Route("/customtexttype/list", "GET, POST", Summary = "Opvragen lijst met teksttypes")]
    public class GetCustomTextTypes : RequestList, IReturn<ResponseList<CustomTextType>> //API
    {
        public bool ActiveOnly { get; set; }
    }

    public class GetNewCustomTextTypeResponse : IHasResponseStatus
    {
        public CustomTextType CustomTextType { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/customtexttype/new", "GET", Summary = "Opvragen gegevens nieuw teksttype", Priority = 1)]
    public class GetNewCustomTextType : IReturn<GetNewCustomTextTypeResponse> { }

    public class SaveCustomTextTypeResponse : IHasResponseStatus
    {
        public CustomTextType CustomTextType { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/customtexttype/save", "POST", Summary = "Teksttype opslaan")]
    public class SaveCustomTextType : CustomTextType, IReturn<SaveCustomTextTypeResponse> { }


    /// <summary>
    /// Same two-route pattern as DeleteCustomText: the Id comes from the body or the path.
    /// </summary>
    [Route("/customtexttype/delete", "POST", Summary = "Teksttype verwijderen")]
    [Route("/customtexttype/delete/{Id}", "POST", Summary = "Teksttype verwijderen")]
    public class DeleteCustomTextType : IReturn<ResponseBase>
    {
        public int Id { get; set; }
    }
    #endregion

    #region CustomTextTypeCompany
    public class GetUnmappedCompaniesListResponse : IHasResponseStatus
    {
        public List<RefCode> Items { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }


    /// <summary>
    /// Id is the id of the text type whose unlinked companies are requested, and each result comes
    /// back as a RefCode.
    /// </summary>
    [Route("/customtexttype/companies/unmapped", "GET", Summary = "Lijst met niet aan het teksttype gekoppelde bedrijven")]
    public class GetUnmappedCompaniesList : IReturn<GetUnmappedCompaniesListResponse> //API
    {
        public int Id { get; set; }
    }

    public class GetCustomTextTypeCompaniesResponse : ResponseBase
    {
        public List<CustomTextTypeCompany> Items { get; set; }
    }

    [Route("/customtexttype/companies/list", "GET", Summary = "Opvragen lijst met bedrijven voor een teksttype")]
    public class GetCustomTextTypeCompanies : IReturn<GetCustomTextTypeCompaniesResponse> //API
    {
        public int IdCustomTextType { get; set; }
    }

    /// <summary>
    /// Links several companies in one call; CompanyIds holds the company ids for the type given by
    /// IdCustomTextType.
    /// </summary>
    [Route("/customtexttype/companies/add", "POST", Summary = "Toevoegen bedrijven aan een teksttype")]
    public class AddCustomTextTypeCompanies : IReturn<ResponseBase>
    {
        public int IdCustomTextType { get; set; }

        public List<int> CompanyIds { get; set; }
    }

    /// <summary>
    /// Id here identifies a single link record, as returned in
    /// GetCustomTextTypeCompaniesResponse.Items, and neither a company nor a text type.
    /// </summary>
    [Route("/customtexttype/companies/delete", "POST", Summary = "Bedrijf ontkoppelen van teksttype")]
    public class DeleteCustomTextTypeCompany : IReturn<ResponseBase>
    {
        public int Id { get; set; }
    }
    #endregion

    #region DeliveryTypes
    public class GetDeliveryTypeResponse : IHasResponseStatus
    {
        public DeliveryType DeliveryType { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/deliverytype", "GET")]
    public class GetDeliveryType : IReturn<GetDeliveryTypeResponse> //API
    {
        public int Id { get; set; }
    }

    [Route("/deliverytype/list", "GET, POST")]
    public class GetDeliveryTypes : RequestList, IReturn<ResponseList<DeliveryType>> //API
    {
        public bool ActiveOnly { get; set; }
    }
    #endregion

    #region EmailAdditional
    /// <summary>
    /// The recipient is passed as a complete User object instead of an id, together with the code
    /// of the email to send.
    /// </summary>
    [Route("/email/touser", "POST", Summary = "Send an email to a user")]
    public class SendEmailToUser : IReturnVoid
    {
        public string EmailCode { get; set; }

        public User User { get; set; }

        public List<AdditionalValue> AdditionalValues { get; set; }
    }

    /// <summary>
    /// Besides the customer id, the request can carry an advertisement id, extra template values,
    /// free-form AdditionalData, attachments, a reply-to address and Bcc recipients. Each of these
    /// is optional by type: a nullable int, an object or a list.
    /// </summary>
    [Route("/email/tocustomer", "POST", Summary = "Send an email to a customer")]
    public class SendEmailToCustomer : IReturnVoid
    {
        public string EmailCode { get; set; }

        public string TemplateCode { get; set; }

        public EmailAddress ReplyTo { get; set; }

        public int IdCustomer { get; set; }

        public int? IdAdvertisement { get; set; }

        public List<AdditionalValue> AdditionalValues { get; set; }

        public object AdditionalData { get; set; }

        public int? IdCustomerLogDataType { get; set; }

        public List<string> Attachments { get; set; }

        public Customer CustomerOfCustomer { get; set; }

        public List<EmailAddress> Bcc { get; set; }
    }

    /// <summary>
    /// Carries only the advertisement id, with no route, so the sender is expected to be other
    /// server code rather than an HTTP client.
    /// </summary>
    public class SendEmailForAdvertisementToInterestedCustomers : IReturnVoid
    {
        public int IdAdvertisement { get; set; }
    }
    #endregion

    #region Events
    //Events
    public class OnCustomerCreated : IReturnVoid
    {
        public int IdCustomer { get; set; }
    }

    /// <summary>
    /// Holding both snapshots lets handlers compare OldCustomer with NewCustomer to find what
    /// changed. IdUser is nullable for updates with no user attached.
    /// </summary>
    public class OnCustomerUpdated : IReturnVoid
    {
        public int? IdUser { get; set; }

        public Customer OldCustomer { get; set; }

        public Customer NewCustomer { get; set; }
    }

    public class OnAdvertisementCreated : IReturnVoid
    {
        public int IdAdvertisement { get; set; }
    }

    public class OnAdvertisementUpdated : IReturnVoid
    {
        public int? IdUser { get; set; }

        public Advertisement OldAdvertisement { get; set; }

        public Advertisement NewAdvertisement { get; set; }
    }

    public class OnBidCreated : IReturnVoid
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// Unlike the customer and advertisement update events, this one has no IdUser field.
    /// </summary>
    public class OnBidUpdated : IReturnVoid
    {
        public Bid OldBid { get; set; }

        public Bid NewBid { get; set; }
    }
    #endregion

    #region FavoriteAdvertisement

    [Route("/favoriteadvertisement/list", "GET, POST", Summary = "Opvragen lijst met favoriete advertenties")]
    public class GetFavoriteAdvertisements : RequestList, IReturn<ResponseList<FavoriteAdvertisementForSelect>> //API
    {
        public int? IdCustomer { get; set; }

        public int? IdAdvertisement { get; set; }
    }

    /// <summary>
    /// The two routes read Id from the query string or from the path, and Priority orders them when
    /// several routes match.
    /// </summary>
    [Route("/favoriteadvertisement", "GET", Summary = "Opvragen details van een favoriere advertentie", Priority = 1)]
    [Route("/favoriteadvertisement/{Id}", "GET", Summary = "Opvragen details van een favoriere advertentie", Priority = 2)]
    public class GetFavoriteAdvertisementRequest : IReturn<GetFavoriteAdvertisementResponse>
    {
        public int Id { get; set; }
    }

    public class GetFavoriteAdvertisementResponse : ResponseBase
    {
        public FavoriteAdvertisementForSelect FavoriteAdvertisement { get; set; }
    }

    [Route("/favoriteadvertisement/save", "POST")]
    public class SaveFavoriteAdvertisementRequest : FavoriteAdvertisement, IReturn<SaveFavoriteAdvertisementResponse> { }


    [Route("/favoriteadvertisement/delete", "POST")]
    public class DeleteFavoriteAdvertisementRequest : IReturnVoid

    {
        public int Id { get; set; }
    }

    public class SaveFavoriteAdvertisementResponse : ResponseBase
    {
        public FavoriteAdvertisement FavoriteAdvertisement { get; set; }
    }

    /// <summary>
    /// Returns only advertisement ids. Take and Skip are nullable paging values, and the request
    /// does not show what happens when either is left out.
    /// </summary>
    [Route("/favoriteadvertisement/idlist/{IdCustomer}", "GET", Summary = "Opvragen lijst met advertentie ids van favorieten van een klant")]
    public class GetFavoriteAdvertisementIds : IReturn<ResponseList<int>> //API
    {
        public int IdCustomer { get; set; }

        public int? Take { get; set; }

        public int? Skip { get; set; }
    }
    #endregion

    /// <summary>
    /// Both paths map to the same request and return matching advertisement ids, not full records.
    /// Paging comes from RequestList.
    /// </summary>
    [Route("/find/items", "GET", Summary = "Search for Advertisements", Priority = 1)]
    [Route("/find/advertisements", "GET", Summary = "Search for Advertisements", Priority = 1)]
    public class AdvertisementSearchRequest : RequestList, IReturn<ResponseList<int>>
    {
        public string Term { get; set; }

        public int? Category { get; set; }

        public int? MaxDistance { get; set; }

        public string Location { get; set; }
    }

    [Route("/group", "GET", Summary = "Opvragen details van een groep", Priority = 1)]
    [Route("/group/{Id}", "GET", Summary = "Opvragen details van een groep", Priority = 2)]
    public class GetGroup : IReturn<GetGroupResponse>
    {
        public int Id { get; set; }
    }

    public class GetGroupResponse : IHasResponseStatus
    {
        public Group Group { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Returns the starting data for a new group, in the same shape as GetGroupResponse.
    /// </summary>
    [Route("/group/new", "GET", Summary = "Opvragen gegevens nieuwe groep", Priority = 1)]
    public class GetNewGroup : IReturn<GetNewGroupResponse> { }

    public class GetNewGroupResponse : IHasResponseStatus
    {
        public Group Group { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/group/list", "GET, POST", Summary = "Opvragen lijst met groepen")]
    public class GetGroups : RequestList, IReturn<ResponseList<Group>> { }

    /// <summary>
    /// Like SaveCustomText, the request inherits every entity property, so the group is posted as
    /// is and checked by GroupValidator.
    /// </summary>
    [Route("/group/save", "POST", Summary = "Groep opslaan")]
    public class SaveGroup : Group, IReturn<SaveGroupResponse> { }

    public class SaveGroupResponse : IHasResponseStatus
    {
        public Group Group { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/group/delete", "POST", Summary = "Groep verwijderen")]
    [Route("/group/delete/{Id}", "POST", Summary = "Groep verwijderen")]
    public class DeleteGroup : IReturn<ResponseBase>
    {
        public int Id { get; set; }
    }

    #region Group

    /// <summary>
    /// Both Code and Description must be non-empty strings. As in CustomTextValidator, the error
    /// keys are set as messages rather than as error codes.
    /// </summary>
    public class GroupValidator : AbstractValidator<SaveGroup>
    {
        public GroupValidator()
        {
            CascadeMode = CascadeMode.Stop;
            RuleFor(r => r.Code).NotEmpty().WithMessage("codeRequired");
            RuleFor(r => r.Description).NotEmpty().WithMessage("descriptionRequired");
        }
    }

    #endregion Group

    #region GroupUser

    /// <summary>
    /// IdGroup selects the group, and the response lists users who are not yet linked to it.
    /// </summary>
    [Route("/group/users/unmapped", "GET", Summary = "Opvragen lijst met niet gekoppelde gebruikers van een groep")]
    public class GetUnmappedGroupUsers : IReturn<GetUnmappedGroupUsersResponse>
    {
        public int IdGroup { get; set; }
    }

    #endregion
}
