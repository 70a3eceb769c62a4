/*
 * The inverse of ObjectNotNullConverter and one-way as well: ConvertBack throws
 * NotSupportedException if a binding writes back.
 */
using System.Globalization;

namespace LanreVik.Converters
{
	/// <summary>
	/// True when there is no value.
	/// </summary>
	public class ObjectNullConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value == null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
