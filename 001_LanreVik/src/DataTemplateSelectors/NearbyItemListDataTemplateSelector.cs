/*
 * Maps each nearby item to one of four templates by its kind.
 */
using Microsoft.Maui.Controls;

namespace LanreVik.DataTemplateSelectors
{
	/// <summary>
	/// Chooses a nearby item template from its NearbyListItemKind.
	/// </summary>
	public class NearbyItemListDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate SpotTemplate { get; set; }
		public DataTemplate FillStationTemplate { get; set; }
		public DataTemplate DiveCenterTemplate { get; set; }
		public DataTemplate DiveDoctorTemplate { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			switch ((item as INearbyListItem)?.NearbyListItemKind)
			{
				case NearbyListItemKind.FillStation: return FillStationTemplate;
				case NearbyListItemKind.DiveCenter:  return DiveCenterTemplate;
				case NearbyListItemKind.DiveDoctor:  return DiveDoctorTemplate;
				// Reached for Spot and also for null or non-INearbyListItem items, whose null kind
				// matches no case, so all of these get SpotTemplate.
				default:                             return SpotTemplate;
			}
		}
	}
}
