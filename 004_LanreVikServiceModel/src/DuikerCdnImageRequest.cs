/*
 * Route DTOs for reading and uploading images under /cdnimage and /g. None of them declare verbs,
 * so each route matches any HTTP method. The read DTOs declare no IReturn, which leaves their
 * response type to the service. Every upload DTO returns a bool. Each sized variant inherits
 * Reference and Name from its unsized base and adds Width and Height from a {Width}x{Height}
 * segment.
 */
using LanreVik.ServiceModel.DTO;
using ServiceStack;

namespace LanreVik.ServiceModel
{
    /// <summary>
    /// {Slug*} is a wildcard: it takes the rest of the path, slashes included, into Slug.
    /// </summary>
    [Route("/cdnimage/{Slug*}")]
    public class CdnImage
    {
        public string Slug { get; set; }
    }

    [Route("/g/{Slug}")]
    public class CdnGlobalImage
    {
        public string Slug { get; set; }
    }

    [Route("/g/spot-image/{Reference}/{Name}")]
    public class CdnSpotImage
    {
        public string Reference { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Deriving from CdnSpotImage lets code written for the unsized DTO also accept this one, with
    /// Width and Height on top.
    /// </summary>
    [Route("/g/spot-image/{Width}x{Height}/{Reference}/{Name}")]
    public class CdnSpotImageSized : CdnSpotImage
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    [Route("/g/upload/spot-image/{Reference}/{Name}")]
    public class CdnSpotImageUpload : IReturn<bool>
    {
        public string Reference { get; set; }
        public string Name { get; set; }
    }

    [Route("/g/spot-map/{Reference}/{Name}")]
    public class CdnSpotMap
    {
        public string Reference { get; set; }
        public string Name { get; set; }
    }

    [Route("/g/spot-map/{Width}x{Height}/{Reference}/{Name}")]
    public class CdnSpotMapSized : CdnSpotMap
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
    [Route("/g/upload/spot-map/{Reference}/{Name}")]
    public class CdnSpotMapUpload : IReturn<bool>
    {
        public string Reference { get; set; }
        public string Name { get; set; }
    }

    [Route("/g/spot-photo/{Reference}/{Name}")]
    public class CdnSpotPhoto
    {
        public string Reference { get; set; }
        public string Name { get; set; }
    }

    [Route("/g/spot-photo/{Width}x{Height}/{Reference}/{Name}")]
    public class CdnSpotPhotoSized : CdnSpotPhoto
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    [Route("/g/upload/spot-photo/{Reference}/{Name}")]
    public class CdnSpotPhotoUpload : IReturn<bool>
    {
        public string Reference { get; set; }
        public string Name { get; set; }
    }

    [Route("/g/upload/divelog-photo/{Reference}/{Name}")]
    public class CdnDiveLogPhotoUpload : IReturn<bool>
    {
        public string Reference { get; set; }
        public string Name { get; set; }
    }
    /// <summary>
    /// The path ends in the literal avatar, so it has no Name property and only Reference binds.
    /// </summary>
    [Route("/g/profile-photo/{Reference}/avatar")]
    public class CdnProfilePhoto
    {
        public string Reference { get; set; }
    }

    /// <summary>
    /// Unlike the read route's fixed avatar segment, the upload route carries a Name.
    /// </summary>
    [Route("/g/upload/profile-photo/{Reference}/{Name}")]
    public class CdnProfilePhotoUpload : IReturn<bool>
    {
        public string Reference { get; set; }
        public string Name { get; set; }
    }
}
