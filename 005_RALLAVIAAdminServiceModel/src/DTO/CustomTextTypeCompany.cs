namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// Links a custom text type to a company.
    /// </summary>
    public class CustomTextTypeCompany
    {
    }
}
