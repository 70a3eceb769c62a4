namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A permission that a role can grant.
    /// </summary>
    public class PermissionType
    {
    }
}
