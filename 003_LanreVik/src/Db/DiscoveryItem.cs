/*
 * A DiscoveryItem belongs to one Discovery and may point to a GeoTerritory. DiscoveryItemSpot rows
 * link items to spots, so one item can list many spots and one spot can appear under many items.
 */
using ServiceStack;
using ServiceStack.DataAnnotations;
using ServiceStack.Model;

namespace LanreVik.Db
{
    [Alias("discovery_item")]
    public class DiscoveryItem : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        [StringLength(50)]
        public string Reference { get; set; }

        [Required]
        [References(typeof(Discovery))]
        public int DiscoveryId { get; set; }

        /// <summary>
        /// Nullable, so an item can exist without any territory.
        /// </summary>
        [References(typeof(GeoTerritory))]
        public int? GeoTerritoryId { get; set; }

        [Required]
        public string Name { get; set; }

        [References(typeof(Translation))]
        public int TitleTranslationId { get; set; }

        public string CdnImageReference { get; set; }

        /// <summary>
        /// Because bool is a value type, a row always has a value here even without the attribute.
        /// </summary>
        [Required]
        public bool Active { get; set; }
    }

    /// <summary>
    /// Each row pairs one item with one spot; no unique index stops the same pair being stored
    /// twice.
    /// </summary>
    [Alias("discovery_item_spot")]
    public class DiscoveryItemSpot : IHasId<int>
    {
        [AutoIncrement]
        public int Id { get; set; }

        [References(typeof(DiscoveryItem))]
        public int DiscoveryItemId { get; set; }

        [References(typeof(Spot))]
        public int SpotId { get; set; }
    }
}
