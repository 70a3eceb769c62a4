/*
 * Contracts for managing callback instances: get by id, list with an option to keep only active
 * ones, fetch a blank new instance, save, delete and trigger processing. SaveCallbackInstance
 * inherits CallbackInstance, so the posted body is the entity itself, and
 * CallbackInstanceValidator requires an EventName on it. ProcessCallbackInstance declares no route
 * and returns nothing. CallbackInstanceRequest is a plain data shape holding an event name, a
 * payload, a creation date, the type and id of the object concerned, and a Company.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;
using ServiceStack.FluentValidation;
using System;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/callbackinstance", Verbs = "GET")]
    public class GetCallbackInstance : IReturn<GetCallbackInstanceResponse>
    {
        public int Id { get; set; }
    }

    public class GetCallbackInstanceResponse : IHasResponseStatus
    {
        public CallbackInstance CallbackInstance { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/callbackinstance/list", Verbs = "GET, POST", Summary = "Opvragen lijst met callback-instances")]
    public class GetCallbackInstances : RequestList, IReturn<ResponseList<CallbackInstance>>
    {
        /// <summary>
        /// Defaults to false when the client leaves it out.
        /// </summary>
        public bool ActiveOnly { get; set; }
    }

    [Route("/callbackinstance/new", Verbs = "GET", Summary = "Opvragen gegevens nieuwe callback-instance", Priority = 1)]
    public class GetNewCallbackInstance : IReturn<GetNewCallbackInstanceResponse>
    {
    }

    public class GetNewCallbackInstanceResponse : IHasResponseStatus
    {
        public CallbackInstance CallbackInstance { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/callbackinstance/save", Verbs = "POST", Summary = "Callback-instance opslaan")]
    public class SaveCallbackInstance : CallbackInstance, IReturn<SaveCallbackInstanceResponse>
    {
    }

    public class SaveCallbackInstanceResponse : IHasResponseStatus
    {
        public CallbackInstance CallbackInstance { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/callbackinstance/delete", Verbs = "POST", Summary = "Callback-instance verwijderen")]
    public class DeleteCallbackInstance : IReturn<ResponseBase>
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// Declares no custom route and, as IReturnVoid, gives its handler no response body; it carries
    /// only the instance id.
    /// </summary>
    public class ProcessCallbackInstance : IReturnVoid
    {
        public int Id { get; set; }
    }

    public class CallbackInstanceRequest
    {
        public int Id { get; set; }

        public string EventName { get; set; }

        public string Payload { get; set; }

        public DateTime DateCreated { get; set; }

        public string ObjectType { get; set; }

        public int ObjectId { get; set; }

        public Company Company { get; set; }
    }

    public class CallbackInstanceValidator : AbstractValidator<SaveCallbackInstance>
    {
        public CallbackInstanceValidator()
        {
            // Uses WithMessage rather than WithErrorCode, so eventNameRequired shows up as the
            // error message and not as the error code used by the other validators.
            RuleFor(r => r.EventName).NotEmpty().WithMessage("eventNameRequired");
        }
    }

}
