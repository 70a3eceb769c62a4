/*
 * Sealed read shape giving a reference, title, image URL and description, without any Id.
 */
namespace LanreVik.ServiceModel.DTO
{
    public sealed class DiscoveryDetails
    {
        public string Reference { get; set; }
        public string Title { get; set; }
        public string ImageUrl { get; set; }
        public string Description { get; set; }
    }
}
