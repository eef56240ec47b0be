/*
 * Provides a WPF converter from a bool to a Visibility. False always hides the element, and true
 * hides it only when the converter parameter's UseClassVisibility is set. A value that is not a
 * bool, or a target type other than Visibility, gives Visible. ConvertBack maps Visible to true
 * and anything else, null included, to false.
 */
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 1572
#pragma warning disable 1587
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using ToXXX.Items;
namespace jpeg.Classes
{
	public class IdentifierAttr : System.Windows.Data.IValueConverter
	{
		object System.Windows.Data.IValueConverter.Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
		{
			bool hideWhenTrue = false;
			// The flag comes from the converter parameter, the first type that matches:
			// TextTransformOptions, then DefiningPolicy, then AttributeView. Any other leaves it false.
			if (parameter as TextTransformOptions == null)
			{
				DefiningPolicy policy = parameter as DefiningPolicy;
				if (policy != null)
				{
					hideWhenTrue = policy.UseClassVisibility;
				}
				else
				{
					AttributeView view = parameter as AttributeView;
					if (view != null)
					{
						hideWhenTrue = view.UseClassVisibility;
					}
				}
			}
			else
			{
				TextTransformOptions options = parameter as TextTransformOptions;
				hideWhenTrue = options.UseClassVisibility;
			}
			if (targetType == typeof(System.Windows.Visibility) && value is bool)
			{
				if (value as bool? == true)
				{
					// With UseClassVisibility set, both true and false end as Hidden, so the bound
					// value no longer changes what is shown.
					return (hideWhenTrue ? Visibility.Hidden : Visibility.Visible);
				}
				else
				{
					return Visibility.Hidden;
				}
			}
			return Visibility.Visible;
		}

		object System.Windows.Data.IValueConverter.ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture) 
		{
			if (value as Visibility? == System.Windows.Visibility.Visible) {
				return true;
			}
			return false;
		}

		public IdentifierAttr()
		{
		}
	}
}
#pragma warning restore 1587
#pragma warning restore 1572
#pragma warning restore 1573
#pragma warning restore 1591
