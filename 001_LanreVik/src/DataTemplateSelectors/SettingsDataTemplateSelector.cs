using Microsoft.Maui.Controls;
using LanreVik.Models;

namespace LanreVik.DataTemplateSelectors
{
	/// <summary>
	/// Chooses a settings row template from the row's type: header, page item or action item.
	/// </summary>
	public class SettingsDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate SettingsPageHeaderTemplate { get; set; }
		public DataTemplate SettingsPageItemTemplate { get; set; }
		public DataTemplate SettingsActionTemplate { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			switch (item)
			{
				case SettingsPageHeader:  return SettingsPageHeaderTemplate;
				case SettingsActionItem:  return SettingsActionTemplate;
				default:                  return SettingsPageItemTemplate;
			}
		}
	}
}
