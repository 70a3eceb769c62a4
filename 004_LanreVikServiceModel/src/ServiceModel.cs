/*
 * ServiceStack request DTOs for tide, app version and weather lookups. Route segments bind to
 * properties of the same name, and IReturn<T> declares the list or object each one returns. Year,
 * Month and Day are separate ints rather than one date value.
 */
using System.Collections.Generic;
using ServiceStack;
using LanreVik.ServiceModel.DTO;
using Obdalor.Common;


namespace LanreVik.ServiceModel
{
	/// <summary>
	/// Its only route requires SpotReference, unlike GetTideByDateRequest, where the spot is
	/// optional.
	/// </summary>
	[Route("/tide/validbydate/{Year}/{Month}/{Day}/{SpotReference}", "GET", Summary = "Get tide by date if exists for sportreference")]
	public class GetValidTideByDateRequest : IReturn<List<Tide>>
	{
		public int Year { get; set; }
		public int Month { get; set; }
		public int Day { get; set; }
		public string SpotReference { get; set; }
	}

	/// <summary>
	/// The first route leaves SpotReference null, and the second binds it from the path.
	/// </summary>
	[Route("/tide/bydate/{Year}/{Month}/{Day}", "GET", Summary = "Get tide by date")]
	[Route("/tide/bydate/{Year}/{Month}/{Day}/{SpotReference}", "GET", Summary = "Get tide by date for sportreference")]
	public class GetTideByDateRequest : IReturn<List<Tide>>
	{
		public int Year { get; set; }
		public int Month { get; set; }
		public int Day { get; set; }
		public string SpotReference { get; set; }
	}

	/// <summary>
	/// Month is nullable, so the year-only route binds it as null, while /tide/list/2/5 gives Year
	/// 2 and Month 5.
	/// </summary>
	[Route("/tide/list/{Year}", "GET", Summary = "Get list of tides for year and month")]
	[Route("/tide/list/{Year}/{Month}", "GET", Summary = "Get list of tides for year and month")]
	public class GetTideListRequest : IReturn<List<Tide>>
	{
		public int Year { get; set; }
		public int? Month { get; set; }
	}

	/// <summary>
	/// Takes no parameters and returns a list of spot reference strings.
	/// </summary>
	[Route("/tide/spotreferences", "GET", Summary = "Get list of spot references for which tides ara available")]
	public class GetSpotReferencesWithTideRequest : IReturn<List<string>>
	{
	}

	/// <summary>
	/// Takes no parameters and returns one AppVersion per entry.
	/// </summary>
	[Route("/app/versions", "GET", Summary = "Get versions for all apps")]
	public sealed class GetAppVersionListRequest : IReturn<List<AppVersion>>
	{
	}

	/// <summary>
	/// Both coordinates are parsed as doubles from path segments, and the reply is a single
	/// WeatherInfo.
	/// </summary>
	[Route("/weather/{Latitude}/{Longitude}", "GET", Summary = "Get weather by latitude and longitude")]
	public class WeatherRequest : IReturn<WeatherInfo>
	{
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}

}
