/*
 * Integer-keyed record holding an IP address as a string, the kind of id that PageRating and
 * VisitorSession hold in IdIPAddress.
 */
using System.Dynamic;
using ServiceStack;
using Obdalor.Common;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class IPAddress : IHasId<int>
    {
        public int Id { get; set; }
        public string Value { get; set; }
    }
}
