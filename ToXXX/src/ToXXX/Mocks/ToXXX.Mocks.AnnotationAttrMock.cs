/*
 * Converts a bool bound value into a Visibility for WPF. IncludeParameter, read from the converter
 * parameter, serves as the flag named hideWhenTrue. True shows the element unless that flag is
 * set, and false always hides it. A non-bool value, or any target type other than Visibility,
 * yields Visible. ConvertBack turns Visible into true and any other value into false.
 */
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 1572
#pragma warning disable 1587
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using ToXXX.Items;
namespace ToXXX.Mocks
{
	public class AnnotationAttrMock : IValueConverter
	{
		object System.Windows.Data.IValueConverter.Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
		{
			bool hideWhenTrue = false;
			// IncludeParameter is taken from the converter parameter: TextTransformOptions first, then
			// DefiningPolicy, then AttributeView. Other values leave it false.
			if (parameter as TextTransformOptions == null)
			{
				DefiningPolicy policy = parameter as DefiningPolicy;
				if (policy != null)
				{
					hideWhenTrue = policy.IncludeParameter;
				}
				else
				{
					AttributeView view = parameter as AttributeView;
					if (view != null)
					{
						hideWhenTrue = view.IncludeParameter;
					}
				}
			}
			else
			{
				TextTransformOptions options = parameter as TextTransformOptions;
				hideWhenTrue = options.IncludeParameter;
			}
			// Both checks must pass: a string value, or a target type of object, falls through to
			// Visible.
			if (targetType == typeof(System.Windows.Visibility) && value is bool)
			{
				if (value as bool? == true)
				{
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
			// A value that is not a boxed Visibility, null included, casts to null and so returns
			// false.
			if (value as Visibility? == System.Windows.Visibility.Visible)
			{
				return true;
			}
			return false;
		}

		public AnnotationAttrMock()
		{
		}
	}
}
#pragma warning restore 1587
#pragma warning restore 1572
#pragma warning restore 1573
#pragma warning restore 1591
