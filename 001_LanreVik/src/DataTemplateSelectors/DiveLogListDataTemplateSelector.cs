using Microsoft.Maui.Controls;

namespace LanreVik.DataTemplateSelectors
{
	/// <summary>
	/// Chooses between a dive log and a partner's advert from the item's Kind.
	/// </summary>
	public class DiveLogListDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate DiveLogTemplate { get; set; }
		public DataTemplate PartnerViewTemplate { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			return (item as IDiveLogListItem)?.Kind == DiveLogListItemKind.Partner ? PartnerViewTemplate : DiveLogTemplate;
		}
	}
}
