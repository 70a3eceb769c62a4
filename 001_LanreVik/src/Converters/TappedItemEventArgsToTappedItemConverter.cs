using System.Globalization;

namespace LanreVik.Converters
{
	/// <summary>
	/// Hands a command the tapped item instead of the tap's event arguments.
	/// </summary>
	public class TappedItemEventArgsToTappedItemConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return (value as ItemTappedEventArgs)?.Item;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
