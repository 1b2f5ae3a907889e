/*
 * The festival page, bound to the shared FestivalViewModel taken from the "Locator" resource, which
 * loads its groups when the page is navigated to.
 */
using KTour.ViewModels;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace KTour.Views
{
    public sealed partial class FestivalView : Page
    {
        protected override async void OnNavigatedTo(NavigationEventArgs e)
        {
            var locator = Application.Current.Resources["Locator"] as ViewModelLocator;
            this.DataContext = locator.FestivalVM;
            await locator.FestivalVM.Init();
        }
    }
}
