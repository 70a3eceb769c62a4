using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A shop of a company.
    /// </summary>
    public class Shop : IHasId<int>
    {
        public int Id { get; set; }
    }
}
