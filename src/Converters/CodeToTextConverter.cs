/*
 * Turns a code into its display name for XAML bindings: the converter parameter is matched against
 * ValueString and the bound value against Code in DatabaseVM.CodeMST.
 */
using System;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using KTour.ViewModels;
using KTour.Models;

namespace KTour.Converters
{
	public class CodeToTextConverter : IValueConverter
	{
		private DatabaseViewModel _databaseVM;

		public DatabaseViewModel DatabaseVM
		{
			get { return _databaseVM; }
			set { _databaseVM = value; }
		}

		public object Convert(object value, Type targetType, object parameter, string language)
		{
			String result = String.Empty;

			// Resolved once from the "Locator" application resource, then reused by later
			// conversions.
			if (DatabaseVM == null)
			{
				ViewModelLocator vml = Windows.UI.Xaml.Application.Current.Resources["Locator"] as ViewModelLocator;
				DatabaseVM = vml.DatabaseVM;
			}

			if (parameter != null && value != null)
			{
				var codeM = from p in DatabaseVM.CodeMST
						   where p.ValueString == parameter.ToString() && p.Code == value.ToString()
						   select p;

				if(codeM != null && codeM.FirstOrDefault() != null)
					result = codeM.FirstOrDefault().Name;
			}

			// Empty string when value or parameter is null or no code matches.
			return result;
		}

		public object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			throw new NotImplementedException();
		}
	}
}
