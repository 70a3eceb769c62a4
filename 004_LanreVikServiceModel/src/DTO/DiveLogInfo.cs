/*
 * Record of one logged dive, combining its spot, shop, creator and photos with conditions such as
 * visibility, diver count and water temperature. Id and CreatorId carry IgnoreDataMember, so
 * data-contract serializers leave them out while Reference is kept. Two read-only properties
 * compute thumbnail URLs from the first photo, so they are not stored and change whenever Photos
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ServiceStack;
using ServiceStack.Model;

namespace LanreVik.ServiceModel.DTO;

public class DiveLogInfo : IHasId<int>
{
    [IgnoreDataMember] public int Id { get; set; }
    public SpotSmall Spot { get; set; }
    public string Name { get; set; }
    public string Remarks { get; set; }
    public int Stars { get; set; }
    public DateTime Datetime { get; set; }
    public int MetersVisible { get; set; }
    public int NrDivers { get; set; }
    public string ParkingPlace { get; set; }
    public DiveLogKind Kind { get; set; }
    public int WaterTemperature { get; set; }
    public int DepthForTemp { get; set; }
    public DateTime DateDive { get; set; }
    public ShopSmall Shop { get; set; }
    public string ShopName { get; set; }
    public string Reference { get; set; }
    public string Language { get; set; }
    [IgnoreDataMember] public int? CreatorId { get; set; }
    public List<DiveLogPhoto> Photos { get; set; }
    public ProfileSmall Creator { get; set; }
    public string CountryCode { get; set; }
    public int? TerritoryId { get; set; }

    //Virtual property should retrieve the url for thumbnail of the first photo
    public string ThumbnailImageUrl => Photos.IsNullOrEmpty() ? "" : Photos[0].Urls.Thumbnail;
    /// <summary>
    /// Uses the same rule for the larger thumbnail: an empty string when Photos is null or empty,
    /// otherwise the first photo's Urls.ThumbnailLarge. Later photos are never consulted.
    /// </summary>
    public string ThumbnailLargeImageUrl => Photos.IsNullOrEmpty() ? "" : Photos[0].Urls.ThumbnailLarge;
}
