/*
 * Produces a JPEG byte array from an image file. RotateImage decodes the file, scales both sides
 * by a factor, asks GetRotation for the EXIF orientation angle and turns the bitmap upright before
 * compressing it. GetRotation first requests storage read and write permissions and reports 0
 * degrees unless both are granted, in which case the image is only scaled.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Media;
using Microsoft.Maui.ApplicationModel;

namespace LanreVik.Droid
{
    public static class ImageHelpers
    {
        public static async Task<byte[]> RotateImage(string path, float scaleFactor, int quality = 90)
        {
            var originalImage = BitmapFactory.DecodeFile(path);
            int rotation = await GetRotation(path);
            // Sizes are truncated when cast, e.g. a 4000x3000 photo at factor 0.5 becomes
            // 2000x1500, and with a 90 degree EXIF tag the output is then 1500x2000.
            float scaledWidth = originalImage.Width * scaleFactor;
            float scaledHeight = originalImage.Height * scaleFactor;
            var scaledImage = Bitmap.CreateScaledBitmap(originalImage, (int)scaledWidth, (int)scaledHeight, true);
            var rotatedImage = scaledImage;
            // With no rotation the scaled bitmap itself is compressed and disposed below;
            // otherwise it is recycled as soon as the rotated copy exists.
            if (rotation != 0)
            {
                Matrix matrix = new Matrix();
                matrix.PostRotate(rotation);
                rotatedImage = Bitmap.CreateBitmap(scaledImage, 0, 0, scaledImage.Width, scaledImage.Height, matrix, true);
                scaledImage.Recycle();
                scaledImage.Dispose();
            }
            using (var stream = new MemoryStream())
            {
                rotatedImage.Compress(Bitmap.CompressFormat.Jpeg, quality, stream);
                byte[] image = stream.ToArray();
                originalImage?.Dispose();
                rotatedImage?.Dispose();
                GC.Collect();
                return image;
            }
        }

        private static async Task<int> GetRotation(string filePath)
        {
            var read = await Permissions.RequestAsync<Permissions.StorageRead>();
            var write = await Permissions.RequestAsync<Permissions.StorageWrite>();
            if (read == PermissionStatus.Granted && write == PermissionStatus.Granted)
            {
                using (var ei = new ExifInterface(filePath))
                {
                    // A file without the tag yields the default 1, which falls to the default case
                    // and means no rotation.
                    var orientation = (Orientation)ei.GetAttributeInt("Orientation", 1);
                    switch (orientation)
                    {
                        case Orientation.Rotate90:
                            return 90;
                        case Orientation.Rotate180:
                            return 180;
                        case Orientation.Rotate270:
                            return 270;
                        default:
                            return 0;
                    }
                }
            }

            return 0;
        }
    }
}
