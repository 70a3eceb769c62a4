using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A category of advertisements; SaveCategory carries its fields.
    /// </summary>
    public class Category : IHasId<int>
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
