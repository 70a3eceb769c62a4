namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A language offered by the back office.
    /// </summary>
    public class Language
    {
    }
}
