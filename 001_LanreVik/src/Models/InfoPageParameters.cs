/*
 * Parameters for an info page: a title, a modal flag, a list of titled text sections and a link
 * made of display text and a target.
 */
using System.Collections.Generic;

namespace LanreVik.Models
{
	public class InfoPageParameters
	{
		public class Section
		{
			public string Title { get; set; }
			public string Text { get; set; }
		}

		public class LinkInfo
		{
			public string Text { get; set; }
			public string Target { get; set; }
		}

		public string Title { get; set; }
		public bool IsModal { get; set; }
		public List<Section> Sections { get; set; }
		public LinkInfo Link { get; set; }
    }
}
