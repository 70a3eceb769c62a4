using System.Globalization;

namespace LanreVik.Converters
{
	/// <summary>
	/// True for a text with at least one character.
	/// </summary>
	public class StringNotNullOrEmptyConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return !string.IsNullOrEmpty(value as string);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
