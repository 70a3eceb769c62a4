using ServiceStack.Model;

namespace LanreVik.ServiceModel.DTO
{
    /// <summary>
    /// Values needed to insert a shop; IShopRepository names it, nothing fills it yet.
    /// </summary>
    public class ShopForInsert
    {
    }

    /// <summary>
    /// Editable values of a shop, addressed by Id.
    /// </summary>
    public class ShopForUpdate : IHasId<int>
    {
        public int Id { get; set; }
    }
}
