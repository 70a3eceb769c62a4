namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// An image sent along with a new advertisement.
    /// </summary>
    public class ImageInfo
    {
    }
}
