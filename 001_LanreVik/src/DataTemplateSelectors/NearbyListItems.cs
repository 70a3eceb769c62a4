namespace LanreVik.DataTemplateSelectors
{
	public enum NearbyListItemKind
	{
		Spot,
		FillStation,
		DiveCenter,
		DiveDoctor
	}

	/// <summary>
	/// An item of a nearby list; its kind picks the template.
	/// </summary>
	public interface INearbyListItem
	{
		NearbyListItemKind NearbyListItemKind { get; }
	}

	public enum DiveLogListItemKind
	{
		DiveLog,
		Partner
	}

	/// <summary>
	/// An item of a dive log list: a dive log or a partner's advert between them.
	/// </summary>
	public interface IDiveLogListItem
	{
		DiveLogListItemKind Kind { get; }
	}
}
