/*
 * Picks the item template for a search results list from each result's Kind, with headers, shops,
 * dive spots, regions and user profiles each mapped to their own settable template.
 */
using Microsoft.Maui.Controls;
using LanreVik.Models;

namespace LanreVik.DataTemplateSelectors
{
	public class SearchResultsDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate HeaderTemplate { get; set; }
		public DataTemplate SpotTemplate { get; set; }
		public DataTemplate RegionTemplate { get; set; }
		public DataTemplate ShopTemplate { get; set; }
		public DataTemplate UserProfileTemplate { get; set; }
		public DataTemplate UndefinedTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			// A null item stays null and falls through to UndefinedTemplate, and so does any Kind
			// not listed below; an item of any other type makes this cast throw
			// InvalidCastException.
			SearchResult peopleData = (SearchResult)item;

			if (peopleData != null)
			{
				switch (peopleData.Kind)
				{
					case SearchResultKind.Header:      return HeaderTemplate;
					case SearchResultKind.Shop:        return ShopTemplate;
					case SearchResultKind.DiveSpot:    return SpotTemplate;
					case SearchResultKind.Region:      return RegionTemplate;
					case SearchResultKind.UserProfile: return UserProfileTemplate;
				}
            }
			return UndefinedTemplate;
        }
	}
}
