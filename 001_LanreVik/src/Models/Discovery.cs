/*
 * A titled, referenced group of discovery items; Items defaults to null.
 */
using System.Collections.Generic;

namespace LanreVik.Models
{
	public class Discovery
	{
		public string Referece { get; set; }
		public string Title { get; set; }
		public List<DiscoveryItem> Items { get; set; }
	}
}
