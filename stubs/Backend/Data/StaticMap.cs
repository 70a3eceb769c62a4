// Part of the backend stand-in (stubs/Backend, see README): stands in for the LanreVik CDN's static map pictures.
using System.IO.Compression;
using System.Text;

namespace LanreVik.Backend.Data
{
    /// <summary>
    /// A map picture made from the position alone (no map tiles here): the sea, the lines of
    /// latitude and longitude as they fall at the zoom level (web mercator), and a pin on the
    /// position. Written as a PNG.
    /// </summary>
    public static class StaticMap
    {
        private static readonly uint[] CrcTable = Enumerable.Range(0, 256)
            .Select(n => Enumerable.Range(0, 8).Aggregate((uint)n, (c, _) => (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1))
            .ToArray();

        public static byte[] Png(double latitude, double longitude, int width, int height, int zoom, bool drawPin)
        {
            if (width < 1 || height < 1 || width > 2000 || height > 2000 || zoom < 0 || zoom > 22)
            {
                throw new ArgumentException("The size must lie between 1x1 and 2000x2000 and the zoom between 0 and 22.");
            }

            // World pixels at this zoom level, and where the position lies in them.
            var world = 256 * Math.Pow(2, zoom);
            double X(double lng) => (lng + 180) / 360 * world;
            double Y(double lat) => (1 - Math.Log(Math.Tan(lat * Math.PI / 180) + 1 / Math.Cos(lat * Math.PI / 180)) / Math.PI) / 2 * world;
            var left = X(longitude) - width / 2.0;
            var top = Y(latitude) - height / 2.0;
            // Lines of latitude and longitude at a round step of at least 100 pixels.
            var step = Math.Pow(10, Math.Ceiling(Math.Log10(100 / (world / 360))));

            var pixels = new byte[height * (1 + width * 3)];
            for (var y = 0; y < height; y++)
            {
                var row = y * (1 + width * 3);
                var lat = Math.Atan(Math.Sinh(Math.PI * (1 - 2 * (top + y) / world))) * 180 / Math.PI;
                var nextLat = Math.Atan(Math.Sinh(Math.PI * (1 - 2 * (top + y + 1) / world))) * 180 / Math.PI;
                var onLatitudeLine = Math.Floor(lat / step) != Math.Floor(nextLat / step);
                for (var x = 0; x < width; x++)
                {
                    var lng = (left + x) / world * 360 - 180;
                    var nextLng = (left + x + 1) / world * 360 - 180;
                    var onLine = onLatitudeLine || Math.Floor(lng / step) != Math.Floor(nextLng / step);
                    var fromPin = Math.Sqrt(Math.Pow(x - width / 2.0, 2) + Math.Pow(y - height / 2.0, 2));
                    var color = drawPin && fromPin <= 6 ? (0xD3, 0x2F, 0x2F)
                        : drawPin && fromPin <= 8 ? (0xFF, 0xFF, 0xFF)
                        : onLine ? (0x9E, 0xC9, 0xE2) : (0xAA, 0xD3, 0xDF);
                    pixels[row + 1 + x * 3] = (byte)color.Item1;
                    pixels[row + 2 + x * 3] = (byte)color.Item2;
                    pixels[row + 3 + x * 3] = (byte)color.Item3;
                }
            }

            using var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8; // bits per sample
            header[9] = 2; // RGB
            Chunk(png, "IHDR", header);
            using (var data = new MemoryStream())
            {
                using (var zlib = new ZLibStream(data, CompressionLevel.Optimal, true))
                {
                    zlib.Write(pixels);
                }

                Chunk(png, "IDAT", data.ToArray());
            }

            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        private static void Chunk(Stream png, string type, byte[] data)
        {
            var bytes = new byte[12 + data.Length];
            BigEndian(bytes, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, bytes, 4);
            data.CopyTo(bytes, 8);
            var crc = 0xFFFFFFFFu;
            for (var i = 4; i < 8 + data.Length; i++)
            {
                crc = CrcTable[(crc ^ bytes[i]) & 0xFF] ^ (crc >> 8);
            }

            BigEndian(bytes, 8 + data.Length, crc ^ 0xFFFFFFFFu);
            png.Write(bytes);
        }

        private static void BigEndian(byte[] bytes, int offset, uint value)
        {
            bytes[offset] = (byte)(value >> 24);
            bytes[offset + 1] = (byte)(value >> 16);
            bytes[offset + 2] = (byte)(value >> 8);
            bytes[offset + 3] = (byte)value;
        }
    }
}
