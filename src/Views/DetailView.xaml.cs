/*
 * The detail page of one content, with a view model of its own that loads the content named by the
 * "contentId|contentTypeId|title" parameter.
 */
using KTour.ViewModels;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace KTour.Views
{
    public sealed partial class DetailView : Page
    {
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            var viewModel = new DetailViewModel();
            this.DataContext = viewModel;
            viewModel.Init(e.Parameter as string);
        }
    }
}
