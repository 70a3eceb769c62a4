using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A province within a country.
    /// </summary>
    public class Province : IHasId<int>
    {
        public int Id { get; set; }
    }
}
