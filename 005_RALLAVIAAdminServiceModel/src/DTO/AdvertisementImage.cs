namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// An image of an advertisement.
    /// </summary>
    public class AdvertisementImage
    {
    }
}
