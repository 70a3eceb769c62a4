namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A location found for a search.
    /// </summary>
    public class LocationInfo
    {
    }
}
