/*
 * Lookup table of image types; Id has no AutoIncrement, so each id must be supplied when a row is
 * inserted.
 */
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    public class ImageType : IHasId<int>
    {
        [Required]
        public int Id { get; set; }

        public string Description { get; set; }
    }
}
