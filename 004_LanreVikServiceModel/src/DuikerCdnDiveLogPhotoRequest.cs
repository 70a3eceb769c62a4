using ServiceStack;

namespace LanreVik.ServiceModel
{
    /// <summary>
    /// A dive log photo at the CDN, as CdnImageUrls.Create names it for the kind "divelog-photo";
    /// the upload route is CdnDiveLogPhotoUpload.
    /// </summary>
    [Route("/g/divelog-photo/{Reference}/{Name}")]
    public class CdnDiveLogPhoto
    {
        public string Reference { get; set; }
        public string Name { get; set; }
    }

    [Route("/g/divelog-photo/{Width}x{Height}/{Reference}/{Name}")]
    public class CdnDiveLogPhotoSized : CdnDiveLogPhoto
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
