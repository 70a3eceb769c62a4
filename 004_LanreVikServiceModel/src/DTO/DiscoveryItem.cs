/*
 * Sealed, id-keyed entry with a reference, names, an active flag and an image URL, plus a
 * GeoTerritory whose type is aliased from LanreVik.Db.
 */
using ServiceStack.Model;
using GeoTerritory = LanreVik.Db.GeoTerritory;

namespace LanreVik.ServiceModel.DTO;

public sealed class DiscoveryItem : IHasId<int>
{
    public int Id { get; set; }
    public string Reference { get; set; }
    public string Name { get; set; }
    public string Title { get; set; }
    public bool Active { get; set; }
    public string ImageUrl { get; set; }

    public GeoTerritory GeoTerritory { get; set; }
}
