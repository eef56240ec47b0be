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
		object System.Windows.Data.IValueConverter.Convert(object key, System.Type ord, object third, CultureInfo ord2)
		{
			bool visibilityPure = false;
			// The flag comes from the converter parameter, the first type that matches:
			// TextTransformOptions, then DefiningPolicy, then AttributeView. Any other leaves it false.
			if (third as TextTransformOptions == null)
			{
				DefiningPolicy def = third as DefiningPolicy;
				if (def != null)
				{
					visibilityPure = def.UseClassVisibility;
				}
				else
				{
					AttributeView attrList = third as AttributeView;
					if (attrList != null)
					{
						visibilityPure = attrList.UseClassVisibility;
					}
				}
			}
			else
			{
				TextTransformOptions tto = third as TextTransformOptions;
				visibilityPure = tto.UseClassVisibility;
			}
			// Only a bool bound to a Visibility target is mapped, and any other value or target
			// gives Visible.
			if (ord == typeof(System.Windows.Visibility) && key is bool)
			{
				if (key as bool? == true)
				{
					return (visibilityPure ? Visibility.Hidden : Visibility.Visible);
				}
				else
				{
					// Hidden keeps the element's layout space, unlike Collapsed.
					return Visibility.Hidden;
				}
			}
			return Visibility.Visible;
		}

		object System.Windows.Data.IValueConverter.ConvertBack(object info, System.Type ivk, object serv, CultureInfo col2) 
		{
			// Only Visible maps back to true. Hidden, Collapsed, null and non-Visibility values
			// give false.
			if (info as Visibility? == System.Windows.Visibility.Visible) {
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
