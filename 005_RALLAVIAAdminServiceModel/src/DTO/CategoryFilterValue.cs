using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A value of a category filter; SaveCategoryFilterValue carries its fields.
    /// </summary>
    public class CategoryFilterValue : IHasId<int>
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
