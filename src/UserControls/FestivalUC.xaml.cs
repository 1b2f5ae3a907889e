/*
 * Hosts the festival month picker control, whose data context is the shared FestivalUCViewModel
 * taken from the application's "Locator" resource at run time.
 */
using KTour.ViewModels;
using Windows.ApplicationModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

// 사용자 정의 컨트롤 항목 템플릿에 대한 설명은 http://go.microsoft.com/fwlink/?LinkId=234236에 나와 있습니다.

namespace KTour.UserControls
{
    public sealed partial class FestivalUC : UserControl
    {
        public FestivalUCViewModel ViewModel
        {
            get
            {
                // Returns null when the data context holds anything other than a
                // FestivalUCViewModel.
                return this.DataContext as FestivalUCViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }

        public FestivalUC()
        {
            this.InitializeComponent();

            // In the designer the resource lookup is skipped, so no data context is set here.
            if (!DesignMode.DesignModeEnabled)
            {
                var fLocator = Application.Current.Resources["Locator"] as ViewModelLocator;
                this.ViewModel = fLocator.FestivalUCVM;
            }
        }
    }
}
