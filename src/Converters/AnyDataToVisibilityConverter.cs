/*
 * Turns a bound value into a Visibility by comparing its text with the first half of a
 * "value|mode" converter parameter, for one-way bindings only.
 */
using System;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace KTour.Converters
{
    public class AnyDataToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            Visibility result = Visibility.Collapsed;

            // A null bound value is compared as "1".
            string systemValue = value == null ? "1" : value.ToString(); // system value
            var exValue = parameter as string;

            if (exValue == null)
                return result;

            // For example, with the parameter "3|nor" a value of 3 is Visible and 5 is Collapsed;
            // any other mode text inverts this. A parameter that does not split into exactly two
            // parts always gives Collapsed.
            var exArray = exValue.Split(new char[] { '|' });

            // exclude custom value exception handling
            if (exArray.Count() != 2)
                return result;

            if (systemValue == exArray[0])
            {
                result = exArray[1] == "nor" ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                result = exArray[1] == "nor" ? Visibility.Collapsed : Visibility.Visible;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Binding back to the source is not supported.
            throw new NotSupportedException();
        }
    }
}
