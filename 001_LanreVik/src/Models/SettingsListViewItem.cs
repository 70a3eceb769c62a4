/*
 * Settings list rows sharing a Text label: a header adding nothing, an action row with a code and
 * an async delegate to run, and a page row naming a page with dynamically typed parameters.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

namespace LanreVik.Models
{
	public class SettingsListViewItem
	{
		public string Text { get; set; }
    }

	public class SettingsPageHeader : SettingsListViewItem
	{
	}

	public class SettingsActionItem : SettingsListViewItem
	{
		public string Code { get; set; }
		public Func<Task> Execute { get; set; }  // Use Func for passing a method on constructing
	}

	public class SettingsPageItem : SettingsListViewItem
	{
		public string PageName { get; set; }
		public dynamic PageParameters { get; set; }
	}
}
