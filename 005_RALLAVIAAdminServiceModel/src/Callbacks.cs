/*
 * Contracts for managing callback definitions: get by id, list, fetch a blank new callback, save
 * and delete. SaveCallback inherits Callback, so posted fields bind directly onto the entity. The
 * get, new and save responses each return one Callback next to a ResponseStatus, while delete
 * answers with a plain ResponseBase.
 */
using RALLAVIA.Admin.ServiceModel.DTO;
using Obdalor.Common;
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/callback", Verbs = "GET")]
    public class GetCallback : IReturn<GetCallbackResponse>
    {
        public int Id { get; set; }
    }

    public class GetCallbackResponse : IHasResponseStatus
    {
        public Callback Callback { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Accepts GET or POST, with list parameters inherited from RequestList.
    /// </summary>
    [Route("/callback/list", Verbs = "GET, POST")]
    public class GetCallbacks : RequestList, IReturn<ResponseList<Callback>>
    {
    }

    [Route("/callback/new", Verbs = "GET", Summary = "Opvragen gegevens nieuwe callback", Priority = 1)]
    public class GetNewCallback : IReturn<GetNewCallbackResponse>
    {
    }

    public class GetNewCallbackResponse : IHasResponseStatus
    {
        public Callback Callback { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/callback/save", Verbs = "POST", Summary = "Callback opslaan")]
    public class SaveCallback : Callback, IReturn<SaveCallbackResponse>
    {
    }

    public class SaveCallbackResponse : IHasResponseStatus
    {
        public Callback Callback { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/callback/delete", Verbs = "POST", Summary = "Callback verwijderen")]
    public class DeleteCallback : IReturn<ResponseBase>
    {
        public int Id { get; set; }
    }
}
