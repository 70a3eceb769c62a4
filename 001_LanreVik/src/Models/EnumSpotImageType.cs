namespace LanreVik.Models
{
	/// <summary>
	/// The image types of shops and partners: 1 is the logo, 2 a photo.
	/// </summary>
	public enum EnumSpotImageType
	{
		LOGO = 1,
		TEXT_PHOTO = 2
	}
}
