/*
 * Maps a boolean binding value to Visibility, where true shows and false collapses. Any non-null
 * converter parameter inverts that mapping, and a null value always collapses.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace KTour.Converters
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            Visibility retval = Visibility.Collapsed;
            if (value != null)
            {
                var input = (bool)value;
                // Only whether a parameter is present matters, not its content, so a parameter of
                // "False" still inverts the result.
                if (parameter == null)
                {
                    retval = input ? Visibility.Visible : Visibility.Collapsed;
                }
                else
                {
                    retval = input ? Visibility.Collapsed : Visibility.Visible;
                }
            }
            return retval;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            throw new NotImplementedException();
        }
    }
}
