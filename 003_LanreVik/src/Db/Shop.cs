using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    /// <summary>
    /// Dive shop or partner, told apart by ShopRelationTypeId.
    /// </summary>
    public class Shop : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        [Index(Unique = true)]
        public string Reference { get; set; }

        public string Name { get; set; }
        public double Lat { get; set; }
        public double Lng { get; set; }
        public string CountryCode { get; set; }
        public int? TerritoryId { get; set; }

        [Default(1)]
        public int ShopRelationTypeId { get; set; }
    }

    /// <summary>
    /// Logo or image of a shop stored at the CDN, ordered by SequenceNumber within its type.
    /// </summary>
    public class ShopImage : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        [References(typeof(Shop))]
        public int IdShop { get; set; }

        [References(typeof(ImageType))]
        public int IdImageType { get; set; }

        public string ImageName { get; set; }

        public int SequenceNumber { get; set; }
    }

    /// <summary>
    /// Lookup table: 1 Shop, 2 Partner. The Id is set by hand.
    /// </summary>
    public class ShopRelationType : IHasId<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// A spot a user keeps among the favourites.
    /// </summary>
    public class UserFavoriteSpot : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        [Index]
        public int UserId { get; set; }

        [References(typeof(Spot))]
        public int SpotId { get; set; }
    }

    /// <summary>
    /// A shop a user keeps among the favourites.
    /// </summary>
    public class UserFavoriteShop : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        [Index]
        public int UserId { get; set; }

        [References(typeof(Shop))]
        public int ShopId { get; set; }
    }
}
