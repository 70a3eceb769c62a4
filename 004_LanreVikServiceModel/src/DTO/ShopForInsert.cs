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
        public string Address { get; set; }
        public string Zipcode { get; set; }
        public string City { get; set; }
        public string Language { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Websiteurl { get; set; }
        public bool Selectable { get; set; }
        public bool Active { get; set; }
        public string CountryCode { get; set; }
        public int ShopRelationTypeId { get; set; }
    }

    /// <summary>
    /// Full set of editable values of a shop.
    /// </summary>
    public class ShopForUpdate : ShopForInsert, IHasId<int>
    {
        public int Id { get; set; }
        public int? TerritoryId { get; set; }
    }
}
