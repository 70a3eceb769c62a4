using System.Globalization;

namespace LanreVik.Converters
{
	/// <summary>
	/// Shows a date in local time as a short date in the app's culture.
	/// </summary>
	public class LocalDateStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is DateTime date ? date.ToLocalTime().ToString("d", culture) : null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
