namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A postal code found by an address lookup.
    /// </summary>
    public class PostalCode
    {
    }
}
