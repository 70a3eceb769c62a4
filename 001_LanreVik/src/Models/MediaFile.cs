namespace LanreVik.Models
{
	/// <summary>
	/// A picked photo or video: Path is the file, PreviewPath what the list shows. The item with
	/// IsLastItem set is the list's placeholder, not a file.
	/// </summary>
	public class MediaFile : IHasLastItem
	{
		public string Path { get; set; }
		public string PreviewPath { get; set; }
		public MediaFileType Type { get; set; }
		public bool IsLastItem { get; set; }
	}
}
