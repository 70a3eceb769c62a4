using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// An advertisement as the back office stores it; SaveAdvertisement carries its fields.
    /// </summary>
    public class Advertisement : IHasId<int>
    {
        public int Id { get; set; }
    }
}
