/*
 * City record whose Id maps to the IdCity column through the Alias attribute. Its text fields
 * carry 255-character limits, except Description.
 */
using ServiceStack;
using ServiceStack.Model;
using ServiceStack.DataAnnotations;
using RALLAVIA.Admin.ServiceModel.ReferenceData;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    public class City : IHasId<int>
    {
        [Alias("IdCity")]
        public int Id { get; set; }

        public int IdCountry { get; set; }

        public int IdProvince { get; set; }

        [StringLength(255)]
        public string Name { get; set; }

        [StringLength(255)]
        public string Municipality { get; set; }

        [StringLength(255)]
        public string Title { get; set; }

        [StringLength(255)]
        public string MetaDescription { get; set; }

        /// <summary>
        /// Has no StringLength, so the annotations leave its length unbounded.
        /// </summary>
        public string Description { get; set; }

    }
}
