/*
 * Picks photos or videos asynchronously, with events for each picked file and for the full list,
 * and resizes image bytes.
 */
using LanreVik.Models;

namespace LanreVik.Services;

public interface IMultiMediaPickerService
{
    event EventHandler<MediaFile> OnMediaPicked;
    event EventHandler<IList<MediaFile>> OnMediaPickedCompleted;
    Task<IList<MediaFile>> PickPhotosAsync();
    Task<IList<MediaFile>> PickVideosAsync();
    void Clean();
    byte[] ResizeImage(byte[] imageData, float width, float height);
}
