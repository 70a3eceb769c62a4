using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using ServiceStack.FluentValidation;

namespace RALLAVIA.Admin.ServiceModel
{
    // gebruikersactiviteiten (customerlog) ophalen

    /// <summary>
    /// Opvragen cusomerLog
    /// </summary>
    [Route("/customerlog", Verbs = "GET")]
    public class GetCustomerLog : IReturn<GetCustomerLogResponse>
    {
        /// <summary>
        /// Id van de customerLog welke moet worden opgevraagd
        /// </summary>
        public int Id { get; set; }
    }

    /// <summary>
    /// The Id of the get request is an int, so an omitted Id arrives as zero.
    /// </summary>
    public class GetCustomerLogResponse : IHasResponseStatus
    {
        /// <summary>
        /// Opgehaalde customerLog
        /// </summary>
        public CustomerLog CustomerLog { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }


    // gebruikersactiviteiten (customerlog) met paging ophalen

    /// <summary>
    /// Opvragen lijst met custerm Logs
    /// </summary>
    [Route("/customerlog/list", Verbs = "GET, POST")]
    public class GetCustomerLogs : RequestList, IReturn<ResponseList<CustomerLog>>
    {
        /// <summary>
        /// Filter op customerLogs van een bepaalde customer
        /// </summary>
        public int? IdCustomer { get; set; }

        /// <summary>
        /// Filteren op customerLogs van een bepaalde advertenties
        /// </summary>
        public int? IdAdvertisement { get; set; }

        /// <summary>
        /// Conversaties (event) niet opvragen
        /// </summary>
        public bool ExcludeConversations { get; set; }

        /// <summary>
        /// Eventueel extra data niet meesturen
        /// </summary>
        public bool ExcludeAdditionalData { get; set; }
    }

    /// <summary>
    /// Opvragen van default waarden voor een nieuwe customerLog
    /// </summary>
    [Route("/customerlog/new", Verbs = "GET", Summary = "Opvragen gegevens nieuwe customerLog", Priority = 1)]
    public class GetNewCustomerLog : IReturn<GetNewCustomerLogResponse>
    {
    }


    /// <summary>
    /// The returned CustomerLog holds default values for a new record and is not yet stored.
    /// </summary>
    public class GetNewCustomerLogResponse : IHasResponseStatus
    {
        public CustomerLog CustomerLog { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Customerlog opslaan
    /// </summary>
    public class SaveCustomerLog : CustomerLog, IReturnVoid
    {
    }

    /// <summary>
    /// Service voor verwijderen van een customerlog
    /// </summary>
    [Route("/customerlog/delete", Verbs = "POST", Summary = "CustomerLog verwijderen")]
    public class DeleteCustomerLog : IReturn<ResponseBase>
    {
        /// <summary>
        /// Deletion goes through POST rather than the DELETE verb.
        /// </summary>
        public int Id { get; set; }
    }

    /// <summary>
    /// Validatie voor opslaan van een customerLogklant
    /// </summary>
    public class CustomerLogValidator : AbstractValidator<SaveCustomerLog>
    {
        /// <summary>
        /// SaveCustomerLog has no Route attribute, but this validator still applies wherever the
        /// request is handled.
        /// </summary>
        public CustomerLogValidator()
        {
            // For the int IdCustomer, NotEmpty rejects zero, so a log always has to belong to a
            // customer.
            RuleFor(r => r.IdCustomer).NotEmpty().WithMessage("idCustomerRequired");
            // An empty EventCode fails validation.
            RuleFor(r => r.EventCode).NotEmpty().WithMessage("eventCodeRequired");
        }

    }

}
