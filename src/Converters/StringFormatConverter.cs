/*
 * Formats a bound value with the parameter as a composite format string, first converting doubles,
 * floats, DateTimes and values whose text parses as a long, so numeric and date specifiers apply.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace KTour.Converters
{
	public class StringFormatConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, string language)
		{
			string result = string.Empty;

			// A missing value or format returns the value unformatted.
			if (parameter == null || value == null)
			{
				return value;
			}

			switch ( value.GetType( ).Name )
			{
				case "Double":
				case "double":
					double dValue = System.Convert.ToDouble( value );
					result = string.Format( (string)parameter, dValue );
					break;

				case "Single":
				case "single":
					float fValue = System.Convert.ToSingle( value );
					result = string.Format( ( string ) parameter, fValue );
					break;

				case "DateTime":
					DateTime dtValue = System.Convert.ToDateTime( value );
					result = string.Format( (string)parameter, dtValue );
					break;

				default:
					Int64 iValue;
					// Text like "1234" parses as Int64, so "{0:N0}" yields "1,234" under en-US.
					result = Int64.TryParse( value.ToString( ), out iValue ) ? string.Format( ( string ) parameter, iValue ) : string.Format( ( string ) parameter, value );
					break;

			}

			return result;
		}

		public object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			return value;
		}
	}
}
