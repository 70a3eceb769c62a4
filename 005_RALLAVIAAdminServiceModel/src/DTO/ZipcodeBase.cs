namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A zipcode; Zipcode adds the city it belongs to.
    /// </summary>
    public class ZipcodeBase
    {
    }
}
