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
		object System.Windows.Data.IValueConverter.Convert(object setup, System.Type pol, object dir, CultureInfo result2)
		{
			bool visibilityPure = false;
			// IncludeParameter is taken from the converter parameter: TextTransformOptions first, then
			// DefiningPolicy, then AttributeView. Other values leave it false.
			if (dir as TextTransformOptions == null)
			{
				DefiningPolicy def = dir as DefiningPolicy;
				if (def != null)
				{
					visibilityPure = def.IncludeParameter;
				}
				else
				{
					AttributeView attrList = dir as AttributeView;
					if (attrList != null)
					{
						visibilityPure = attrList.IncludeParameter;
					}
				}
			}
			else
			{
				TextTransformOptions tto = dir as TextTransformOptions;
				visibilityPure = tto.IncludeParameter;
			}
			// Mapping applies only to a bool with a Visibility target, and everything else becomes
			// Visible.
			if (pol == typeof(System.Windows.Visibility) && setup is bool)
			{
				if (setup as bool? == true)
				{
					return (visibilityPure ? Visibility.Hidden : Visibility.Visible);
				}
				else
				{
					return Visibility.Hidden;
				}
			}
			return Visibility.Visible;
		}

		object System.Windows.Data.IValueConverter.ConvertBack(object task, System.Type pol, object template, CultureInfo ivk2)
		{
			// True only for Visible, so Hidden, Collapsed and null all convert back to false.
			if (task as Visibility? == System.Windows.Visibility.Visible)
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
