/*
 * ServiceStack request DTOs for the spot endpoints. Each Route attribute binds a path segment such
 * as {Reference} to the property of the same name, and IReturn<T> declares the response type that
 * typed clients deserialize. Properties absent from the route are filled from the query string or
 * the request body. Lookup and near searches take nullable Skip and Take for paging. Review
 * requests start reviewing a spot, fetch its pending change, and approve or reject it. Media,
 * image and map requests add, update or delete pictures, and a second route carrying
 * {ImageReference} addresses an existing one.
 */
using ServiceStack;
using System.Collections.Generic;
using LanreVik.ServiceModel.DTO;
using Obdalor.Common;

namespace LanreVik.ServiceModel;

/// <summary>
/// Every filter is optional and comes from the query string. Skip and Take are nullable, so an
/// omitted value stays distinguishable from 0.
/// </summary>
[Route("/spots/lookup", Verbs = "GET", Summary = "Spot lookup list with optional filter on name")]
public class SpotLookupRequest : IReturn<ResponseList<SpotSmall>>
{
    public string NameFilter { get; set; }

    public List<string> References { get; set; }

    public int? Skip { get; set; }

    public int? Take { get; set; }
}

/// <summary>
/// Returns SpotLookup items rather than SpotSmall, and offers Skip without Take.
/// </summary>
[Route("/spots/lookup/byreferences", Verbs = "GET", Summary = "Spot lookup list for a list of references")]
public class SpotLookupByReferencesRequest : IReturn<ResponseList<SpotLookup>>
{
    public List<string> References { get; set; }

    public int? Skip { get; set; }
}

/// <summary>
/// Both routes bind Lat and Lng from the path, and only the second fills MaxDistance, which the
/// summary gives in kilometers. For example, /spots/near/10.5/20.25/25 binds Lat 10.5, Lng 20.25
/// and MaxDistance 25. Exclude, Skip and Take come from the query.
/// </summary>
[Route("/spots/near/{Lat}/{Lng}", Verbs = "GET", Summary = "Spot near Latitude and Longitude. Fill exclude with a spot reference to exclude from the result.")]
[Route("/spots/near/{Lat}/{Lng}/{MaxDistance}", Verbs = "GET", Summary = "Spot near Latitude and Longitude with max distance (kilometers). Fill exclude with a spot reference to exclude from the result.")]
public class SpotNearRequest : IReturn<ResponseList<SpotLookupWithDistance>>
{
    public double Lat { get; set; }

    public double Lng { get; set; }

    public int? MaxDistance { get; set; }

    public int? Skip { get; set; }

    public int? Take { get; set; }

    public string Exclude { get; set; }
}

/// <summary>
/// Accepts GET or POST on one route. Its list parameters come from RequestList&lt;SpotChange&gt;,
/// and each bool filter is false when it is not sent.
/// </summary>
[Route("/spots/changes", "GET, POST")]
public class SpotChangeListRequest : RequestList<SpotChange>, IReturn<ResponseList<Spot>>
{
    public string Culture { get; set; }

    public bool IsPending { get; set; }

    public bool IsApproverAssigned { get; set; }

    public bool IsUnassignedNew { get; set; }

    public bool IsUnassignedChange { get; set; }

    public bool IsAssignedToMe { get; set; }
}

/// <summary>
/// Only the spot reference from the path is sent, and the reply is a plain ResponseBase.
/// </summary>
[Route("/spots/{Reference}/startreviewing", "POST", Summary = "Start reviewing a new spot")]
public class SpotStartReviewingRequest : IReturn<ResponseBase>
{
    public string Reference { get; set; }
}

[Route("/spots/{Reference}/pendingchange", "GET")]
public class SpotPendingChangeRequest : IReturn<SpotChange>
{
    public string Reference { get; set; }
}

/// <summary>
/// Besides the path reference, the request carries a Culture string and a SpotDetails payload, and
/// the reply is a Spot.
/// </summary>
[Route("/spots/{Reference}/approve", "POST", Summary = "Approve a proposed spot change")]
public class SpotChangeApproveRequest : IReturn<Spot>
{
    public string Reference { get; set; }

    public string Culture { get; set; }

    public SpotDetails Details { get; set; }
}

/// <summary>
/// Only the path reference is sent; unlike approve, there is no Culture or Details.
/// </summary>
[Route("/spots/{Reference}/reject", "POST", Summary = "Approve a proposed spot change")]
public class SpotChangeRejectRequest : IReturn<Spot>
{
    public string Reference { get; set; }
}

/// <summary>
/// Spot photos come back as SpotPhotoSmall, whereas the logphotos route returns DiveLogPhotoSmall.
/// </summary>
[Route("/spots/{Reference}/photos", "GET", Summary = "Get list of spot photos")]
public class SpotPhotosRequest : IReturn<List<SpotPhotoSmall>>
{
    public string Reference { get; set; }
}

[Route("/spots/{Reference}/logphotos", "GET", Summary = "Get list of dive log photos for a spot")]
public class SpotDiveLogPhotosRequest : IReturn<List<DiveLogPhotoSmall>>
{
    public string Reference { get; set; }
}

/// <summary>
/// Kind is bound from the path in both routes. ImageReference stays null on the first route and is
/// filled only by the second.
/// </summary>
[Route("/spots/{Reference}/media/{Kind}", "POST", Summary = "Add media to a spot")]
[Route("/spots/{Reference}/media/{Kind}/{ImageReference}", "POST", Summary = "Update medai for a spot")]
public class SpotMediaAddRequest : IReturn<SpotPhoto>
{
    public string Reference { get; set; }

    public string ImageReference { get; set; }

    public string Kind { get; set; }

    /// <summary>
    /// Set to true if image is upside down made by webcam.
    /// </summary>
    public bool IsUpright { get; set; }
}

[Route("/spots/{Reference}/images", "GET", Summary = "Get list of spot images")]
public class SpotImagesRequest : IReturn<List<SpotImage>>
{
    public string Reference { get; set; }
}

/// <summary>
/// The first route leaves ImageReference null, and the second binds it to target an existing image.
/// </summary>
[Route("/spots/{Reference}/images", "POST", Summary = "Add a spot photo")]
[Route("/spots/{Reference}/images/{ImageReference}", "POST", Summary = "Update a spot image")]
public class SpotImageAddRequest : IReturn<SpotImage>
{
    public string Reference { get; set; }
    public string ImageReference { get; set; }
}

/// <summary>
/// Both keys come from the path, and the reply is a bool.
/// </summary>
[Route("/spots/{Reference}/images/{ImageReference}", "DELETE", Summary = "Remove a spot image")]
public class SpotImageDeleteRequest : IReturn<bool>
{
    public string Reference { get; set; }
    public string ImageReference { get; set; }
}

/// <summary>
/// Maps are returned as SpotImage, the same element type as images.
/// </summary>
[Route("/spots/{Reference}/maps", "GET", Summary = "Get list of spot maps")]
public class SpotMapsRequest : IReturn<List<SpotImage>>
{
    public string Reference { get; set; }
}

/// <summary>
/// Mirrors the image add routes: ImageReference is bound only by the second route.
/// </summary>
[Route("/spots/{Reference}/maps", "POST", Summary = "Add a spot photo")]
[Route("/spots/{Reference}/maps/{ImageReference}", "POST", Summary = "Update a spot map")]
public class SpotMapAddRequest : IReturn<SpotImage>
{
    public string Reference { get; set; }
    public string ImageReference { get; set; }
}

/// <summary>
/// Both keys come from the path, and the reply is a bool.
/// </summary>
[Route("/spots/{Reference}/maps/{ImageReference}", "DELETE", Summary = "Remove a spot map")]
public class SpotMapDeleteRequest : IReturn<bool>
{
    public string Reference { get; set; }
    public string ImageReference { get; set; }
}

/// <summary>
/// Has no parameters and returns every tag as a SpotTagPeriod list.
/// </summary>
[Route("/spottags", "GET", Summary = "Get all spot tags")]
public class SpotTagsRequest : IReturn<List<SpotTagPeriod>>
{
}
