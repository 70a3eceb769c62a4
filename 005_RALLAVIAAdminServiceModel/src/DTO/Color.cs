/*
 * Color entry holding a description and a class name string.
 */
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Color : IHasId<int>
    {
        public int Id { get; set; }

        public string Description { get; set; }

        public string ClassName { get; set; }
    }
}
