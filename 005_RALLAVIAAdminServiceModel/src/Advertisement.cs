/*
 * Defines the ServiceStack request and response DTOs for advertisements: fetching, creating,
 * saving, searching and listing them, the review flow that confirms, rejects or resets new ads and
 * proposed changes, messaging between customers and advertisers, and extending an ad's run. Each
 * routed request is bound to its verbs twice, once under /advertisement and once under /items, so
 * both prefixes reach the same service. IReturn<T> ties a request to the response type that typed
 * clients deserialize. Responses implementing IHasResponseStatus let ServiceStack fill
 * ResponseStatus with error details.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using ServiceStack.DataAnnotations;
using System;
using System.Collections.Generic;

namespace RALLAVIA.Admin.ServiceModel {
    /// <summary>
    /// The bare paths take Id or Code from the query string, while the {Id} forms bind the path
    /// segment to Id. Their higher Priority ranks them above the bare forms. Both fields default to
    /// null so the service can tell which identifier was supplied; for example, GET /items/42 sets
    /// Id = 42 and leaves Code null.
    /// </summary>
    [Route("/items", Verbs = "GET", Summary = "Opvragen details van een advertentie", Priority = 1)]
    [Route("/items/{Id}", Verbs = "GET", Summary = "Opvragen details van een advertentie", Priority = 2)]
    [Route("/advertisement", Verbs = "GET", Summary = "Opvragen details van een advertentie", Priority = 1)]
    [Route("/advertisement/{Id}", Verbs = "GET", Summary = "Opvragen details van een advertentie", Priority = 2)]
    public class GetAdvertisement : IReturn<GetAdvertisementResponse> {
        /// <summary>
        /// Id van de gevraagde advertentie
        /// </summary>
        public int? Id { get; set; } = null;
        /// <summary>
        /// Unieke identificatiecode van de gevraagde advertentie
        /// </summary>
        public string Code { get; set; } = null;
    }

    /// <summary>
    /// Wraps the single Advertisement that was found; on an error ServiceStack fills
    /// ResponseStatus.
    /// </summary>
    public class GetAdvertisementResponse : IHasResponseStatus {
        public Advertisement Advertisement { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// Carries no input, so whatever Advertisement comes back is built by the service alone.
    /// </summary>
    [Route("/items/new", Verbs = "GET", Summary = "Opvragen van een nieuwe advertentie", Priority = 1)]
    [Route("/advertisement/new", Verbs = "GET", Summary = "Opvragen van een nieuwe advertentie", Priority = 1)]
    public class GetNewAdvertisement : IReturn<GetNewAdvertisementResponse> {
    }

    public class GetNewAdvertisementResponse : IHasResponseStatus {
        public Advertisement Advertisement { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// The advertisement is chosen by Code. IsRequired in ApiMember only documents the field in the
    /// API metadata and does not reject a request that lacks it.
    /// </summary>
    [Route("/advertisement/confirm", Verbs = "POST", Summary = "Bevestigen van een advertentie")]
    [Route("/items/confirm", Verbs = "POST", Summary = "Bevestigen van een advertentie")]
    public class ConfirmAdvertisement : IReturn<ConfirmAdvertisementResponse> {
        [ApiMember(Name = "Code", Description = "Unieke identificatiecode van een advertentie", DataType = "string", IsRequired = true)]
        public string Code { get; set; }

        /// <summary>
        /// IdCategoryParent and IdCategory are plain ints, so a client that omits them sends 0
        /// rather than null.
        /// </summary>
        public int IdCategoryParent { get; set; }

        public int IdCategory { get; set; }
    }

    public class ConfirmAdvertisementResponse : IHasResponseStatus {
        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// Addresses a pending change by its own IdAdvertisementChange, the value that
    /// GetAdvertisementChangeToBeConfirmedResponse hands out, not by the advertisement's Id or
    /// Code. The non-generic IReturn declares no typed response.
    /// </summary>
    [Route("/advertisement/confirmchange", Verbs = "POST", Summary = "Bevestigen van een advertentiewijziging")]
    [Route("/items/confirmchange", Verbs = "POST", Summary = "Bevestigen van een advertentiewijziging")]
    public class ConfirmAdvertisementChange : IReturn {
        public int IdAdvertisementChange { get; set; }
    }



    /// <summary>
    /// Same shape as ConfirmAdvertisementChange; only the request type and its route decide between
    /// confirming and rejecting.
    /// </summary>
    [Route("/advertisement/rejectchange", Verbs = "POST", Summary = "Afwijzen van een advertentiewijziging")]
    [Route("/items/rejectchange", Verbs = "POST", Summary = "Afwijzen van een advertentiewijziging")]
    public class RejectAdvertisementChange : IReturn {
        public int IdAdvertisementChange { get; set; }
    }



    /// <summary>
    /// Sends just an Id with a new Title and Description; no other advertisement fields travel with
    /// this request.
    /// </summary>
    [Route("/advertisement/savechange", Verbs = "POST", Summary = "Opslaan van een advertentiewijziging")]
    [Route("/items/savechange", Verbs = "POST", Summary = "Opslaan van een advertentiewijziging")]
    public class SaveAdvertisementChange : IReturn {
        public int Id { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }
    }



    /// <summary>
    /// Identifies the advertisement by Code only, like ConfirmAdvertisement but without the
    /// category ids.
    /// </summary>
    [Route("/advertisement/reject", Verbs = "POST", Summary = "Afwijzen van een advertentie")]
    [Route("/items/reject", Verbs = "POST", Summary = "Afwijzen van een advertentie")]
    public class RejectAdvertisement : IReturn<ConfirmAdvertisementResponse> {
        [ApiMember(Name = "Code", Description = "Unieke identificatiecode van een advertentie", DataType = "string", IsRequired = true)]
        public string Code { get; set; }
    }

    public class RejectAdvertisementResponse : IHasResponseStatus {
        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// Returns an advertisement, addressed by Code, to its state from before a confirmation or
    /// rejection.
    /// </summary>
    [Route("/advertisement/resetState", Verbs = "POST", Summary = "Advertentie status terugzetten na bevestiging of afwijzing")]
    [Route("/items/resetState", Verbs = "POST", Summary = "Advertentie status terugzetten na bevestiging of afwijzing")]
    public class ResetAdvertisementState : IReturn<ResetAdvertisementStateResponse> {
        [ApiMember(Name = "Code", Description = "Unieke identificatiecode van een advertentie", DataType = "string", IsRequired = true)]
        public string Code { get; set; }
    }

    public class ResetAdvertisementStateResponse : IHasResponseStatus {
        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// Inherits RequestList and answers with a ResponseList&lt;Advertisement&gt;. Every filter is
    /// optional: Category and Distance are nullable, the text fields default to null, and
    /// TitleAndDesc is false when omitted. HouseNumber is a string here, unlike the int on
    /// AddAdvertisement.
    /// </summary>
    [Route("/advertisement/search", Verbs = "GET", Summary = "Search for Advertisements", Priority = 1)]
    [Route("/items/search", Verbs = "GET", Summary = "Search for Advertisements", Priority = 1)]
    public class SearchAdvertisements : RequestList, IReturn<ResponseList<Advertisement>> {
        /// <summary>
        /// Zoekterm.
        /// </summary>
        public string Term { get; set; }
        /// <summary>
        /// Zoek binnen een categorie. Zoek en uitzendingen zijn unit entiteiten. Ieder unit heeft een lijst met meerdere categorien.
        /// </summary>
        /// <value>The category.</value>
        public int? Category { get; set; }
        /// <summary>
        /// Zoek vanaf een postcode.
        /// </summary>
        public string PostalCode { get; set; }
        /// <summary>
        /// Huisnummer gebruikt voor het zoeken.
        /// </summary>
        /// <value>The house number.</value>
        public string HouseNumber { get; set; }
        /// <summary>
        /// Zoek binnen een straal in kilometers.
        /// Wordt gevraagd vanaf Postcode.
        /// </summary>
        public int? Distance { get; set; }
        /// <summary>
        /// Zoek alleen in Titel / Description.
        /// </summary>
        public bool TitleAndDesc { get; set; }

        /// <summary>
        /// Postcode 1000 AA tot 9999 ZZ en Huisnummer 100.
        /// Valt terug op Location indien een of beiden parameters niet zijn gezet.
        /// </summary>
        public string Location { get; set; }
    }



    /// <summary>
    /// Accepts GET or POST, so the GetAdvertisementsBase filters can also travel in a request body.
    /// Shares those filters with GetAdvertisementIds; this variant returns full Advertisement
    /// objects.
    /// </summary>
    [Route("/advertisement/list", Verbs = "GET, POST",  Summary = "Opvragen lijst met advertenties")]
    [Route("/items/list", Verbs = "GET, POST", Summary = "Opvragen lijst met advertenties")]
    public class GetAdvertisements : GetAdvertisementsBase, IReturn<ResponseList<Advertisement>> {
        /// <summary>
        /// Defaults to true; a caller must send false explicitly to switch it off.
        /// </summary>
        public bool UseCache { get; set; } = true;
    }


    /// <summary>
    /// Same filters as GetAdvertisements, but the answer is a ResponseList&lt;int&gt; of ids only,
    /// and there is no UseCache flag.
    /// </summary>
    [Route("/advertisement/idlist", Verbs = "GET, POST", Summary = "Opvragen lijst met advertenties")]
    [Route("/items/idlist", Verbs = "GET, POST", Summary = "Opvragen lijst met advertenties")]
    public class GetAdvertisementIds : GetAdvertisementsBase, IReturn<ResponseList<int>> {
    }


    /// <summary>
    /// Looks up the neighbours of advertisement Id among the advertisements selected by
    /// CategoryIds. ActiveOnly defaults to true, so non-active ads are left out unless the caller
    /// sends false. Id is a plain int and becomes 0 if it is omitted.
    /// </summary>
    [Route("/advertisement/prevnext", Verbs = "GET", Summary = "Opvragen vorige en volgende advertentie")]
    [Route("/items/prevnext", Verbs = "GET", Summary = "Opvragen vorige en volgende advertentie")]
    public class GetPrevAndNextAdvertisement : IReturn<GetPrevAndNextAdvertisementResponse> {
        /// <summary>
        /// Id van een huidige advertentie.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Hiermee wordt bepaald welke advertenties worden opgehaald.
        /// </summary>
        public List<int> CategoryIds { get; set; }

        /// <summary>
        /// Geef terug alleen advertenties met AdvertisementState Active.
        /// </summary>
        public bool ActiveOnly { get; set; } = true;
    }

    public class GetPrevAndNextAdvertisementResponse {
        /// <summary>
        /// De vorige advertentie.
        /// </summary>
        public Advertisement PreviousAdvertisement { get; set; }

        /// <summary>
        /// De volgende advertentie.
        /// </summary>
        public Advertisement NextAdvertisement { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// Fetches the next advertisement awaiting review together with the total still pending.
    /// SkippedIds lets a reviewer pass items over; for example, sending [12, 15] asks for the next
    /// pending ad other than 12 and 15. GET and POST are both allowed, so the list can travel in a
    /// body instead of the URL.
    /// </summary>
    [Route("/advertisement/tobeconfirmed", Verbs = "GET, POST", Summary = "Opvragen eerstvolgend te keuren advertentie (plus totaal)")]
    [Route("/items/tobeconfirmed", Verbs = "GET, POST", Summary = "Opvragen eerstvolgend te keuren advertentie (plus totaal)")]
    public class GetAdvertisementToBeConfirmed : IReturn<ResponseList<Advertisement>> {
        /// <summary>
        /// Lijst met te keuren advertenties die ijs zijn overgeslagen.
        /// </summary>
        [ApiMember(Name = "SkippedIds", Description = "Lijst met te keuren advertenties die ijn overgeslagen", IsRequired = false)]
        public List<int> SkippedIds { get; set; }
    }

    /// <summary>
    /// Pairs one Advertisement with TotalCount, a long that holds the number still waiting for
    /// review.
    /// </summary>
    public class GetAdvertisementToBeConfirmedResponse {
        public Advertisement Advertisement { get; set; }

        public long TotalCount { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// Counterpart of GetAdvertisementToBeConfirmed for proposed changes; SkippedIds again lists
    /// the items to pass over.
    /// </summary>
    [Route("/advertisement/changetobeconfirmed", Verbs = "GET, POST", Summary = "Opvragen eerstvolgend te keuren advertentiewijziging (plus totaal)")]
    [Route("/items/changetobeconfirmed", Verbs = "GET, POST", Summary = "Opvragen eerstvolgend te keuren advertentiewijziging (plus totaal)")]
    public class GetAdvertisementChangeToBeConfirmed : IReturn<GetAdvertisementChangeToBeConfirmedResponse> {
        /// <summary>
        /// Lijst met te keuren advertenties die ijs zijn overgeslagen.
        /// </summary>
        [ApiMember(Name = "SkippedIds", Description = "Lijst met te keuren advertenties die ijn overgeslagen", IsRequired = false)]
        public List<int> SkippedIds { get; set; }
    }

    public class GetAdvertisementChangeToBeConfirmedResponse {
        /// <summary>
        /// Send this id back in ConfirmAdvertisementChange or RejectAdvertisementChange to decide
        /// the change.
        /// </summary>
        public int IdAdvertisementChange { get; set; }
        public DateTime ChangeCreated { get; set; }
        /// <summary>
        /// The advertisement before and after the proposed edit, so that both versions can be
        /// compared side by side.
        /// </summary>
        public Advertisement OldAdvertisement { get; set; }
        public Advertisement NewAdvertisement { get; set; }
        public List<CategoryFilter> CategoryFilters { get; set; }

        /// <summary>
        /// Number of changes still awaiting review.
        /// </summary>
        public long TotalCount { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }


    /// <summary>
    /// Inherits Advertisement, so the posted body is the full advertisement DTO with all of its
    /// fields. The response returns an Advertisement.
    /// </summary>
    [Route("/advertisement/save", Verbs = "POST", Summary = "Advertentiegegevens opslaan")]
    [Route("/items/save", Verbs = "POST", Summary = "Advertentiegegevens opslaan")]
    public class SaveAdvertisement : Advertisement, IReturn<SaveAdvertisementResponse> {
    }

    public class SaveAdvertisementResponse : IHasResponseStatus {
        public Advertisement Advertisement { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// Inherits AdvertisementChange, so the posted body is the change record itself; the response
    /// returns an AdvertisementChange.
    /// </summary>
    [Route("/advertisement/addadvertisementchange", Verbs = "POST", Summary = "Advertentiedetails wijzigen")]
    [Route("/items/addadvertisementchange", Verbs = "POST", Summary = "Advertentiedetails wijzigen")]
    public class AddAdvertisementChange : AdvertisementChange, IReturn<AddAdvertisementChangeResponse> {
    }

    public class AddAdvertisementChangeResponse : IHasResponseStatus {
        public AdvertisementChange AdvertisementChange { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// Carries a whole new advertisement in one post: the ad itself, the contact person, the
    /// location, the images and the delivery options. Value-typed fields such as IdCategory,
    /// HouseNumber, Price and AllowBids fall back to 0 or false when omitted. ShowPhoneNumber,
    /// AllowRemarks and ExpiryDate are nullable, so the service can tell a value that was not sent
    /// apart from a real one.
    /// </summary>
    [Route("/advertisement/add", Verbs = "POST", Summary = "Advertentie toevoegen aan nieuw of bestaand account")]
    [Route("/items/add", Verbs = "POST", Summary = "Advertentie toevoegen aan nieuw of bestaand account")]
    public class AddAdvertisement : IReturn<AddAdvertisementResponse> {

        [ApiMember(Name = "Code", Description = "Unieke identificatiecode van een advertentie", DataType = "string", IsRequired = false)]
        public string Code { get; set; } = null;



        [ApiMember(Name = "IdCategory", Description = "Id van de categorie waaronder der advertentie valt", DataType = "int", IsRequired = true)]
        public int IdCategory { get; set; }

        /// <summary>
        /// ApiAllowableValues lists the AdvertisementAction enum members as the permitted values in
        /// the API metadata; the incoming value binds to that enum.
        /// </summary>
        [ApiMember(Name = "Action", Description = "Welk doel dient de advertentie", DataType = "string", IsRequired = true), ApiAllowableValues("Action", typeof(AdvertisementAction))]
        public AdvertisementAction Action { get; set; }



        /// <summary>
        /// StringLength comes from ServiceStack.DataAnnotations and records a 150-character maximum
        /// as schema metadata; this DTO does not enforce it itself.
        /// </summary>
        [StringLength(150)]
        [ApiMember(Name = "Title", Description = "Titel van de advertentie", DataType = "string", IsRequired = true)]
        public string Title { get; set; }

        /// <summary>
        /// The longest text field, capped at 4000 characters by its StringLength metadata.
        /// </summary>
        [StringLength(4000)]
        [ApiMember(Name = "Description", Description = "Uitgebreide omschrijving van de advertentie", DataType = "bool", IsRequired = true)]
        public string Description { get; set; }

        [StringLength(100)]
        [ApiMember(Name = "Brand", Description = "Merk", DataType = "string", IsRequired = false)]
        public string Brand { get; set; }

        [StringLength(100)]
        [ApiMember(Name = "Type", Description = "Typeaanduiding", DataType = "string", IsRequired = false)]
        public string Type { get; set; }

        /// <summary>
        /// A single comma-separated string rather than a list, for example "3,7,12". Splitting it
        /// into ids is left to the receiving code.
        /// </summary>
        [ApiMember(Name = "FilterValues", Description = "Kommagescheiden lijst met FilterValueIds", DataType = "string", IsRequired = false)]
        public string FilterValues { get; set; }


        /// <summary>
        /// Nullable with a null default, so leaving it out is different from sending false.
        /// </summary>
        [ApiMember(Name = "ShowPhoneNumber", Description = "Telefoonnummer tonen bij advertenties", DataType = "boolean", IsRequired = false)]
        public bool? ShowPhoneNumber { get; set; } = null;


        /// <summary>
        /// A plain bool, so an omitted value arrives as false even though the metadata marks it
        /// required.
        /// </summary>
        [ApiMember(Name = "AllowBids", Description = "Biedingen toestaan", DataType = "boolean", IsRequired = true)]
        public bool AllowBids { get; set; }

        [ApiMember(Name = "AllowRemarks", Description = "Openbare reacties toestaan", DataType = "boolean", IsRequired = false)]
        public bool? AllowRemarks { get; set; } = null;



        /// <summary>
        /// A decimal that is 0 when not sent.
        /// </summary>
        [ApiMember(Name = "Price", Description = "Prijs indien van toepassing", DataType = "number", IsRequired = true)]
        public decimal Price { get; set; }



        // Contactpersoon
        [ApiMember(Name = "DisplayName", Description = "Naam op de website", DataType = "string", IsRequired = true)]
        public string DisplayName { get; set; }

        [ApiMember(Name = "LastName", Description = "Achternaam", DataType = "string", IsRequired = true)]
        public string LastName { get; set; }

        [ApiMember(Name = "FirstName", Description = "Voornaam", DataType = "string", IsRequired = true)]
        public string FirstName { get; set; }

        [ApiMember(Name = "Email", Description = "E-mailadres", DataType = "string", IsRequired = true)]
        public string Email { get; set; }

        [ApiMember(Name = "PhoneNumber", Description = "Telefoonnummer", DataType = "string", IsRequired = true)]
        public string PhoneNumber { get; set; }



        // Locatie
        [StringLength(100)]
        [ApiMember(Name = "Street", Description = "Straat", DataType = "string", IsRequired = false)]
        public string Street { get; set; }

        /// <summary>
        /// An int, so a suffix such as the "A" in 12A belongs in HouseNumberAddition. It becomes 0
        /// when omitted.
        /// </summary>
        [ApiMember(Name = "HouseNumber", Description = "Huisnummer", DataType = "int", IsRequired = true)]
        public int HouseNumber { get; set; }

        [ApiMember(Name = "HouseNumberAddition", Description = "Huisnummer toevoeging", DataType = "string", IsRequired = false)]
        public string HouseNumberAddition { get; set; }



        /// <summary>
        /// Required and StringLength(10) are ServiceStack.DataAnnotations attributes that describe
        /// the schema: not null and at most 10 characters.
        /// </summary>
        [Required]
        [StringLength(10)]
        [ApiMember(Name = "PostalCode", Description = "Postcode", DataType = "string", IsRequired = true)]
        public string PostalCode { get; set; }

        [StringLength(100)]
        [ApiMember(Name = "City", Description = "Woonplaats", DataType = "string", IsRequired = false)]
        public string City { get; set; }



        /// <summary>
        /// A two-letter country code, matching the CountryCode input of GetAddress.
        /// </summary>
        [ApiMember(Name = "CountryCode", Description = "Alpha2 code van het land (bijv. NL, GB)", DataType = "string", IsRequired = false)]
        public string CountryCode { get; set; }



        [ApiMember(Name = "ExpiryDate", Description = "Vervaldatum", DataType = "DateTime", IsRequired = false)]
        public DateTime? ExpiryDate { get; set; } = null;



        /// <summary>
        /// Null when the client sends no images.
        /// </summary>
        public List<ImageInfo> Images { get; set; }

        /// <summary>
        /// Delivery options are referenced by code strings, while DeliveryExpenses is a string
        /// rather than a number.
        /// </summary>
        public List<string> DeliveryOptionCodes { get; set; }

        public string DeliveryExpenses { get; set; }
    }

    /// <summary>
    /// Carries the created Advertisement, with any error reported in ResponseStatus.
    /// </summary>
    public class AddAdvertisementResponse : IHasResponseStatus {
        public RALLAVIA.Admin.ServiceModel.DTO.Advertisement Advertisement { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }


    /// <summary>
    /// Id is bound from the {Id} path segment; for example, POST /items/42/readd sets Id = 42. The
    /// response carries the resulting Advertisement.
    /// </summary>
    [Route("/advertisement/{Id}/readd", Verbs = "POST", Summary = "Advertentie opnieuw plaatsen")]
    [Route("/items/{Id}/readd", Verbs = "POST", Summary = "Advertentie opnieuw plaatsen")]
    public class ReAddAdvertisement : IReturn<ReAddAdvertisementResponse> {
        /// <summary>
        /// Id van gevraagde advertentie.
        /// </summary>
        [ApiMember(Name = "Id", Description = "Id van advertentie", DataType = "int", IsRequired = true)]
        public int Id { get; set; }
    }

    public class ReAddAdvertisementResponse : IHasResponseStatus {
        public RALLAVIA.Admin.ServiceModel.DTO.Advertisement Advertisement { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// The DTO holds only the target Id from the path; no property here carries the image.
    /// </summary>
    [Route("/advertisement/{Id}/photo", Verbs = "POST", Summary = "Foto toevoegen aan advertentie")]
    [Route("/items/{Id}/photo", Verbs = "POST", Summary = "Foto toevoegen aan advertentie")]
    public class AddAdvertisementPhoto {
        /// <summary>
        /// Id van de advertentie
        /// </summary>
        [ApiMember(Name = "Id", Description = "Id van advertentie", DataType = "int", IsRequired = true)]
        public int Id { get; set; }
    }

    /// <summary>
    /// Returns a Url string for the added photo.
    /// </summary>
    public class AddAdvertisementPhotoResponse : IHasResponseStatus {
        public string Url { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// Selects one conversation by two keys: the advertisement Id from the path and IdCustomer from
    /// the query string, for example GET /items/42/conversation?IdCustomer=7.
    /// </summary>
    [Route("/advertisement/{Id}/conversation", Verbs = "GET", Summary = "Opvragen berichten van een advertentie en een bepaalde customer")]
    [Route("/items/{Id}/conversation", Verbs = "GET", Summary = "Opvragen berichten van een advertentie en een bepaalde customer")]
    public class GetAdvertisementConversationRequest : IReturn<GetAdvertisementConversationResponse> {
        /// <summary>
        /// Id van de advertentie
        /// </summary>
        [ApiMember(Name = "Id", Description = "Id van advertentie", DataType = "int", IsRequired = true)]
        public int Id { get; set; }

        [ApiMember(Name = "IdCustomer", Description = "Id van een customer", DataType = "int", IsRequired = true)]
        public int IdCustomer { get; set; }
    }

    public class GetAdvertisementConversationResponse : IHasResponseStatus {
        public AdvertisementConversation AdvertisementConversation { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }


    /// <summary>
    /// Returns the customers who reacted to advertisement Id as a list of CustomerSmall entries.
    /// </summary>
    [Route("/advertisement/{Id}/interestedcustomers", Verbs = "GET", Summary = "Opvragen klanten die hebben gereageerd op een advertentie")]
    [Route("/items/{Id}/interestedcustomers", Verbs = "GET", Summary = "Opvragen klanten die hebben gereageerd op een advertentie")]
    public class GetAdvertisementInterestedCustomers : IReturn<GetAdvertisementInterestedCustomersResponse> {
        /// <summary>
        /// Id van de advertentie
        /// </summary>
        public int Id { get; set; }
    }

    public class GetAdvertisementInterestedCustomersResponse : IHasResponseStatus {
        public List<CustomerSmall> Customers { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// Adds nothing to AdvertisementSendMessageRequest; only this type and its route express the
    /// direction of the message.
    /// </summary>
    [Route("/advertisement/sendmessagefromcustomertoadvertiser", Verbs = "POST", Summary = "Verstuur een bericht van een klant aan de adverteerder")]
    [Route("/items/sendmessagefromcustomertoadvertiser", Verbs = "POST", Summary = "Verstuur een bericht van een klant aan de adverteerder")]
    public class AdvertisementSendMessageFromCustomerToAdvertiserRequest : AdvertisementSendMessageRequest, IReturn<AdvertisementSendMessageFromCustomerToAdvertiserResponse> {
    }

    public class AdvertisementSendMessageFromCustomerToAdvertiserResponse : IHasResponseStatus {
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Shared body for both message directions: Id names the advertisement, IdCustomer the customer
    /// involved, and Message holds the text.
    /// </summary>
    public class AdvertisementSendMessageRequest {
        /// <summary>
        /// Id van de advertentie waar de klant een bericht over stuurt.
        /// </summary>
        [ApiMember(Name = "Id", Description = "Id van de advertentie", DataType = "string", IsRequired = true)]
        public int Id { get; set; }

        public int IdCustomer { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Optional; it stays null unless the caller supplies a log data type id.
        /// </summary>
        public int? IdCustomerLogDataType { get; set; } = null;

        /// <summary>
        /// Typed as object, so this DTO does not constrain the shape of the extra data.
        /// </summary>
        public object AdditionalData { get; set; } = null;
    }



    /// <summary>
    /// Mirror of the customer-to-advertiser request for the opposite direction, with the same
    /// fields and a different route.
    /// </summary>
    [Route("/advertisement/sendmessagefromadvertisertocustomer", Verbs = "POST", Summary = "Verstuur een bericht van de adverteerder aan een klant")]
    [Route("/items/sendmessagefromadvertisertocustomer", Verbs = "POST", Summary = "Verstuur een bericht van de adverteerder aan een klant")]
    public class AdvertisementSendMessageFromAdvertiserToCustomerRequest : AdvertisementSendMessageRequest, IReturn<AdvertisementSendMessageFromAdvertiserToCustomerResponse> {
    }

    public class AdvertisementSendMessageFromAdvertiserToCustomerResponse : IHasResponseStatus {
        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// Identifies the advertisement only through Key, not through an Id; the response reports an
    /// IdAdvertisement.
    /// </summary>
    [Route("/advertisement/extend", Verbs = "POST", Summary = "Verleng de periode dat de advertentie op de site staat")]
    [Route("/items/extend", Verbs = "POST", Summary = "Verleng de periode dat de advertentie op de site staat")]
    public class AdvertisementExtendRequest : IReturn<AdvertisementExtendResponse> {
        public string Key { get; set; }
    }

    public class AdvertisementExtendResponse : IHasResponseStatus {
        public int IdAdvertisement { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }



    /// <summary>
    /// Has no Route attribute and implements IReturnVoid, so it declares no custom URL and no
    /// response body. It names an advertisement and the moment it will expire.
    /// </summary>
    public class SendAdvertisementExtensionEmail : IReturnVoid {
        public int IdAdvertisement { get; set; }

        public DateTime WillExpireOn { get; set; }
    }
}
