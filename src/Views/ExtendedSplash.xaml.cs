/*
 * The extended splash screen, shown while the code table is prepared; once loaded it starts its view
 * model, which then replaces it with the app's frame.
 */
using KTour.ViewModels;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml.Controls;

namespace KTour.Views
{
    public sealed partial class ExtendedSplash : Page
    {
        public ExtendedSplashViewModel ViewModel
        {
            get
            {
                return this.DataContext as ExtendedSplashViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }

        public ExtendedSplash(SplashScreen splashScreen, bool loadState)
        {
            this.ViewModel = new ExtendedSplashViewModel();
            this.Loaded += (s, e) => this.ViewModel.Init(loadState);
        }
    }
}
