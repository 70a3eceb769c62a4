using ServiceStack.DataAnnotations;
using Obdalor.Common;

namespace LanreVik.ServiceModel.DTO;
public enum DiveLogKind
{
  // The order should not be changed because the id is stored in the database
  System = 1,
  User = 2
}
public enum GeoItemKind
{
  // The order should not be changed because the id is stored in the database
  Spot = 1,
  Location = 2,
  Shop = 3,
}
public enum Language
{
  // The order should not be changed because the id is stored in the database
  EN = 1,
  NL = 2,
  DE = 3,
  FR = 4
}
/// <summary>
/// Zero means no match kind was given; the named kinds start at 1.
/// </summary>
public enum MatchType
{
  NotSpecified = 0,
  Name = 1,
  Description = 2
}
public enum MessageKind
{
  // The order should not be changed because the id is stored in the database
  Text = 1,
  Image = 2
}
public enum MessageState
{
  // The order should not be changed because the id is stored in the database
  Created = 1,
  Delivered = 2,
  Deleted = 3,
  Read = 4
}
/// <summary>
/// Zero means no result kind was set; the other values start at 1.
/// </summary>
public enum SearchResultKind
{
  NotSpecified = 0,
  DiveSpot = 1,
  DiveLocation = 2,
  DiveLog = 3,
  Shop = 4,
  Region = 5,
  Country = 6,
  UserProfile = 7,
  Tag = 8,
  Territory = 9
}
/// <summary>
/// Unlike GeoItemKind, this enum has no Shop member, though Spot and Location share the same ids.
/// </summary>
public enum SpotKind
{
  Spot = 1,
  Location = 2
}
/// <summary>
/// EnumAsInt makes ServiceStack store and serialize this enum as its number, so these values must
/// stay fixed.
/// </summary>
[EnumAsInt]
public enum SpotMapKind
{
  Map = 0,
  Gis = 1,
  Detail = 2,
  Wreck = 3,
  Area = 4
}
