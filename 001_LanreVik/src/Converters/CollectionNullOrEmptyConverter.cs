/*
 * The inverse of CollectionNotNullOrEmptyConverter. A value that is not an ICollection, such as a
 * plain IEnumerable, also counts as empty and gives true.
 */
using System.Globalization;
using System.Collections;

namespace LanreVik.Converters
{
	/// <summary>
	/// True for a missing or empty collection.
	/// </summary>
	public class CollectionNullOrEmptyConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return !(value is ICollection collection && collection.Count > 0);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
