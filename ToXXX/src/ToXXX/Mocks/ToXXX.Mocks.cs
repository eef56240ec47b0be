/*
 * Supplies a WPF value converter that ignores every argument and returns null in both directions,
 * so any binding through it hands null to its target or source.
 */
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 1572
#pragma warning disable 1587
using System.Globalization;
using System.Windows.Data;
namespace ToXXX.Mocks
{
	public class ExceptionAttrMock : IValueConverter
	{
		object System.Windows.Data.IValueConverter.Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}

		object System.Windows.Data.IValueConverter.ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}

		public ExceptionAttrMock()
		{
		}
	}
}
#pragma warning restore 1587
#pragma warning restore 1572
#pragma warning restore 1573
#pragma warning restore 1591
