using Microsoft.Maui.Controls;
using LanreVik.Models;

namespace LanreVik.DataTemplateSelectors
{
	/// <summary>
	/// The item flagged IsLastItem gets LastTemplate; every other item MainTemplate.
	/// </summary>
	public class LastItemDataTemplateSelector : DataTemplateSelector
	{
		public DataTemplate MainTemplate { get; set; }
		public DataTemplate LastTemplate { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			return (item as IHasLastItem)?.IsLastItem == true ? LastTemplate : MainTemplate;
		}
	}
}
