/*
 * Classifies media as image or video; an unset value defaults to Image.
 */
namespace LanreVik.Models
{
    public enum MediaFileType
    {
        Image = 0,
        Video = 1
    }
}
