namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A company that a user may work in.
    /// </summary>
    public class AllowedCompany
    {
    }
}
