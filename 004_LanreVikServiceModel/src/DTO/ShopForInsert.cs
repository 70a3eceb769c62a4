using ServiceStack.Model;

namespace LanreVik.ServiceModel.DTO
{
    /// <summary>
    /// Values needed to insert a shop.
    /// </summary>
    public class ShopForInsert
    {
        public string Name { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
        public string CountryCode { get; set; }
        public int ShopRelationTypeId { get; set; }
    }

    /// <summary>
    /// Editable values of a shop, addressed by Id.
    /// </summary>
    public class ShopForUpdate : ShopForInsert, IHasId<int>
    {
        public int Id { get; set; }
    }
}
