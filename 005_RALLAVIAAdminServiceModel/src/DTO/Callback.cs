/*
 * Callback registration for one company, naming an object by type string and id and pointing at a
 * callback url.
 */
using ServiceStack;
using ServiceStack.Model;
using ServiceStack.DataAnnotations;
using RALLAVIA.Admin.ServiceModel.ReferenceData;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Callback : IHasId<int>
    {
        public int Id { get; set; }

        public int IDCallbackUrl { get; set; }

        public string ObjectType { get; set; }

        public int ObjectId { get; set; }

        public int IdCompany { get; set; }

        public string Url { get; set; }
    }
}
