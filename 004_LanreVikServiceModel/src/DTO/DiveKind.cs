/*
 * Plain data holder that pairs an integer Id with a Description string.
 */
namespace LanreVik.ServiceModel.DTO
{
    public class DiveKind
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }
}
