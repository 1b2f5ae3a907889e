/*
 * The search result page, bound to the shared SearchResultViewModel taken from the "Locator"
 * resource; the query it is navigated with becomes a new filter.
 */
using KTour.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace KTour.Views
{
    public sealed partial class SearchResultView : Page
    {
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            var locator = Application.Current.Resources["Locator"] as ViewModelLocator;
            this.DataContext = locator.SearchResultVM;
            locator.SearchResultVM.AddFilter(e.Parameter as string);
        }
    }
}
