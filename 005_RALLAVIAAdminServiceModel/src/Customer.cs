using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel
{
    /// <summary>
    /// Opvragen details van een klant
    /// </summary>
    [Route("/customer", "GET", Summary = "Opvragen details van een klant", Priority = 1)]
    [Route("/customer/{Id}", "GET", Summary = "Opvragen details van een klant", Priority = 2)]
    public class GetCustomer : IReturn<GetCustomerResponse>
    {
        /// <summary>
        /// Id is nullable so the plain "/customer" route can find a customer by Email alone, while
        /// "/customer/{Id}" fills the Id from the path.
        /// </summary>
        public int? Id { get; set; }
        public string Email { get; set; }
    }

    public class GetCustomerResponse : IHasResponseStatus
    {
        public Customer Customer { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Opvragen default gegevens van een nieuwe klant
    /// </summary>
    [Route("/customer/new", Verbs = "GET", Summary = "Opvragen van een nieuwe klant", Priority = 1)]
    public class GetNewCustomer : IReturn<GetNewCustomerResponse>
    {
    }

    public class GetNewCustomerResponse : IHasResponseStatus
    {
        public Customer Customer { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Opvragen lijst met customers
    /// </summary>
    [Route("/customer/list", Verbs = "GET, POST", Summary = "Opvragen lijst met klanten")]
    public class GetCustomers : RequestList, IReturn<ResponseList<Customer>>
    {
    }

    /// <summary>
    /// Service voor opslaan van een customer
    /// </summary>
    [Route("/customer/save", Verbs = "POST", Summary = "Klantgegevens opslaan")]
    public class SaveCustomer: Customer, IReturn<SaveCustomerResponse>
    {
    }

    public class SaveCustomerResponse : IHasResponseStatus
    {
        public Customer Customer { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Service voor wijzigen van de anti-spam status van een customer
    /// </summary>
    [Route("/customer/updateantispamstate", Verbs = "POST", Summary = "Anti-spam status wijzigen")]
    public class CustomerUpdateAntiSpamState : IReturn<ResponseBase>
    {
        /// <summary>
        /// The anti-spam state is set by an id number, not by a name.
        /// </summary>
        public int Id { get; set; }
        public int IdAntiSpamState { get; set; }
    }


    /// <summary>
    /// Service voor het opvragen van een e-mail waarmee een klant een wachtwoord kan wijzigen
    /// </summary>
    [Route("/customer/passwordreset", Verbs = "POST", Summary = "Aanvragen e-mail voor het resetten van een wachtwoord", Priority = 1)]
    public class CustomerPasswordReset : IReturn<CustomerPasswordResetResponse>
    {
        /// <summary>
        /// E-mail van de klant
        /// </summary>
        [ApiMember(Name = "Email", Description = "E-mailadres van de klant die het wachtwoord is vergeten", DataType = "string", IsRequired = true)]
        public string Email { get; set; }

        /// <summary>
        /// Wachtwoord reset via link of via code?
        /// </summary>
        [ApiMember(Name = "ResetMethod", Description = "Wachtwoord reset via link of via code?", DataType = "string", IsRequired = false)]
        [ApiAllowableValues("Action", Values = new string[] { "ResetLink", "Code" })]
        public string ResetMethod { get; set; } = "ResetLink";
    }

    /// <summary>
    /// A reset request reports only success or error details; no customer data comes back.
    /// </summary>
    public class CustomerPasswordResetResponse : IHasResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Service voor het opvragen van een e-mail waarmee een klant zijn e-mailadres kan bevestigen
    /// </summary>
    [Route("/customer/sendconfirmation", Verbs = "POST", Summary = "Aanvragen e-mail voor het bevestigen van een e-mailadres", Priority = 1)]
    public class CustomerSendConfirmEmail : IReturnVoid
    {
        /// <summary>
        /// Bevestigingsemail van deze klant verzenden
        /// </summary>
        public int IdCustomer { get; set; }

        /// <summary>
        /// Reminder nummer van de e-mail
        /// </summary>
        public int ReminderNumber { get; set; }
    }

    /// <summary>
    /// Service voor het opvragen van een e-mail waarmee een klant wordt uitgenodigd
    /// </summary>
    [Route("/customer/sendinvitation", Verbs = "POST", Summary = "Aanvragen e-mail voor het uitnodigen van een klant", Priority = 1)]
    public class CustomerSendInvitationEmail : IReturnVoid
    {
        /// <summary>
        /// Uitnodngandmail van deze klant verzenden
        /// </summary>
        public int IdCustomer { get; set; }

        /// <summary>
        /// Reminder nummer van de e-mail
        /// </summary>
        public int ReminderNumber { get; set; } 
    }

    /// <summary>
    /// Opvragen klant op basis van een passwordreset key
    /// </summary>
    [Route("/customer/bypasswordresetkey", Verbs = "GET", Summary = "Opvragen klant op basis van een passwordreset key", Priority = 1)]
    public class GetCustomerByPasswordResetKey : IReturn<GetCustomerByPasswordResetKeyResponse>
    {
        /// <summary>
        /// The customer is found by the key from the reset e-mail, not by an id.
        /// </summary>
        public string PasswordResetKey { get; set; }
    }

    public class GetCustomerByPasswordResetKeyResponse : IHasResponseStatus
    {
        public Customer Customer { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }


    /// <summary>
    /// Request voor het bevestigen van een klant email adres
    /// </summary>
    [Route("/customer/confirmemailbykey", Verbs = "POST", Summary = "Confirm email address of a customer by using a confirmation key", Priority = 1)]
    public class CustomerConfirmEmailAddress : IReturn<CustomerConfirmEmailAddressResponse>
    {
        /// <summary>
        /// De ingeven code code
        /// </summary>
        public string ConfirmationKey { get; set; }
    }

    /// <summary>
    /// The confirmed customer is returned so the caller can show the updated state right away.
    /// </summary>
    public class CustomerConfirmEmailAddressResponse : IHasResponseStatus
    {
        public Customer Customer { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    // Krijgt aantallen advertenties van een klant
    [Route("/customer/advertisementcount", "GET", Summary = "Opvragen aantallen advertenties van een klant")]
    public class GetCustomerAdvertisementCount : IReturn<GetCustomerAdvertisementCountResponse>
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// This response and the other count and conversation responses below do not implement
    /// IHasResponseStatus, so they have no ResponseStatus field to carry error details.
    /// </summary>
    public class GetCustomerAdvertisementCountResponse
    {
        public List<AdvertisementCount> AdvertisementCounts { get; set; }
    }

    /// <summary>
    /// The path uses "{id}" in lower case, while the property is Id; ServiceStack matches route
    /// variables to properties without regard to case.
    /// </summary>
    [Route("/customer/{id}/conversations", "GET", Summary = "Opvragen conversaties van de actieve advertenties van een klant")]
    public class GetCustomerConversations : IReturn<GetCustomerConversationsResponse>
    {
        public int Id { get; set; }
    }

    public class GetCustomerConversationsResponse
    {
        public List<Conversation> Conversations { get; set; }
    }

    // Krijgt datum van laatste wijziging (nieuwe advertentie of nieuw bericht) van een klant
    [Route("/customer/{id}/lastupdate", "GET", Summary = "Opvragen laatste wijzigingsdatum t.b.v. advertenties en berichten")]
    public class GetCustomerLastUpdate : IReturn<GetCustomerLastUpdateResponse>
    {
        public int Id { get; set; }
    }

    public class GetCustomerLastUpdateResponse
    {
        /// <summary>
        /// Nullable, so a customer with no ads or messages can yield no date at all.
        /// </summary>
        public System.DateTime? LastUpdated { get; set; }
    }
        
    /// <summary>
    /// Service die het aantal customers van een company opvraagt
    /// </summary>
    [Route("/customer/{IdCompany}/count", "GET", Summary = "Opvragen aantal customers van een company")]
    public class GetCustomerCount : IReturn<GetCustomerCountResponse>
    {
        /// <summary>
        /// The route places the company id where other "/customer/{id}" routes put a customer id.
        /// </summary>
        public int IdCompany { get; set; }
    }

    public class GetCustomerCountResponse
    {
        public int Count { get; set; }
    }
}
