using System.Globalization;

namespace LanreVik.Converters
{
	/// <summary>
	/// Turns the bytes of a picture into an image; no bytes give no image.
	/// </summary>
	public class BytesToImageSourceConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is byte[] bytes ? ImageSource.FromStream(() => new MemoryStream(bytes)) : null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
