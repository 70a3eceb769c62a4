/*
 * Country entry with a two-character code, a name of up to 255 characters and an active flag.
 */
using ServiceStack;
using ServiceStack.Model;
using ServiceStack.DataAnnotations;
using RALLAVIA.Admin.ServiceModel.ReferenceData;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class Country : IHasId<int>
    {
        public int Id { get; set; }

        [StringLength(2)]
        public string Code { get; set; }

        [StringLength(255)]
        public string Name { get; set; }

        public bool IsActive { get; set; }
    }
}
