using ServiceStack.Model;

namespace LanreVik.ServiceModel.DTO
{
    /// <summary>
    /// Photo of a dive log stored at the CDN, with the urls of its sizes.
    /// </summary>
    public class DiveLogPhoto : IHasId<int>
    {
        public int Id { get; set; }

        public string CdnImageReference { get; set; }

        public CdnImageUrls Urls { get; set; }
    }

    /// <summary>
    /// A photo a dive log keeps when it is updated, named by its CDN image reference.
    /// </summary>
    public class DiveLogPhotoForUpdate
    {
        public string CdnImageReference { get; set; }
    }
}
