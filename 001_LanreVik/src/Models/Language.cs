/*
 * A language choice with its display text, code and image source.
 */
namespace LanreVik.Models
{
	public class Language
	{
		public string ImageSource { set; get; }
		public string Text { set; get; }
		public string Code { set; get; }
	}
}
