/*
 * GET /system/newguid takes no input and returns one GUID as a string in GetNewGuidResponse, with
 * ResponseStatus for errors.
 */
using ServiceStack;

namespace RALLAVIA.Admin.ServiceModel
{
    [Route("/system/newguid", Verbs = "GET", Summary = "Opvragen van een nieuwe GUID t.b.v. een API-key", Priority = 1)]
    public class GetNewGuid : IReturn<GetNewGuidResponse>
    {
    }

    public class GetNewGuidResponse : IHasResponseStatus
    {
        public string Guid { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

}
