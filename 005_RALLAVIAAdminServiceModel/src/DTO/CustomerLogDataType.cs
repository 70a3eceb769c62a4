using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A type of data kept with a customer log entry.
    /// </summary>
    public class CustomerLogDataType : IHasId<int>
    {
        public int Id { get; set; }
    }
}
