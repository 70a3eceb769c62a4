using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A role of back-office users; SaveRole carries its fields.
    /// </summary>
    public class Role : IHasId<int>
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }
    }
}
