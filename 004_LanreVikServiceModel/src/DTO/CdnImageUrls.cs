/*
 * Holds one URL per image size and builds all six from the same root, kind, reference and
 * filename.
 */
namespace LanreVik.ServiceModel.DTO;

public sealed class CdnImageUrls
{
    public string Original { get; set; }
    public string Large { get; set; }
    public string Medium { get; set; }
    public string Small { get; set; }
    public string Thumbnail { get; set; }
    public string ThumbnailLarge { get; set; }

    /// <summary>
    /// Each size inserts a dimension folder after kind, while Original has none. For example, root
    /// "r", kind "k", reference "ab1" and filename "x.jpg" give Original "r/g/k/ab1/x.jpg" and
    /// Medium "r/g/k/640x480/ab1/x.jpg". The parts are joined as given, so a root that ends in "/"
    /// yields a double slash.
    /// </summary>
    public static CdnImageUrls Create(string root, string kind, string reference, string filename)
    {
        return new CdnImageUrls
        {
            Original = $"{root}/g/{kind}/{reference}/{filename}",
            Large = $"{root}/g/{kind}/1024x768/{reference}/{filename}",
            Medium = $"{root}/g/{kind}/640x480/{reference}/{filename}",
            Small = $"{root}/g/{kind}/320x240/{reference}/{filename}",
            ThumbnailLarge = $"{root}/g/{kind}/150x150/{reference}/{filename}",
            Thumbnail = $"{root}/g/{kind}/50x50/{reference}/{filename}"
        };
    }
}
