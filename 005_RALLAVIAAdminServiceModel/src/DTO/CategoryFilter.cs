using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A filter offered within a category; SaveCategoryFilter carries its fields.
    /// </summary>
    public class CategoryFilter : IHasId<int>
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
