using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A way of delivering an advertised item.
    /// </summary>
    public class DeliveryType : IHasId<int>
    {
        public int Id { get; set; }
    }
}
