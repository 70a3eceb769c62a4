using ServiceStack.Model;

namespace RALLAVIA.Admin.ServiceModel.DTO
{
    /// <summary>
    /// A type of custom text; SaveCustomTextType carries its fields.
    /// </summary>
    public class CustomTextType : IHasId<int>
    {
        public int Id { get; set; }
    }
}
