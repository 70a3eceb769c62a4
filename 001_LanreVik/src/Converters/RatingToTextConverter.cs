using System.Globalization;

namespace LanreVik.Converters
{
	/// <summary>
	/// Shows a rating of 0 to 5 as stars: 3 gives three full and two open stars.
	/// </summary>
	public class RatingToTextConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var stars = Math.Clamp(value is int rating ? rating : 0, 0, 5);
			return new string('\u2605', stars) + new string('\u2606', 5 - stars);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
