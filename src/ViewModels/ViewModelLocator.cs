/*
 * Creates one instance of each view model and exposes them as properties, so views can bind to
 * shared instances. MainViewModel.Init reaches DatabaseVM through the "Locator" application
 * resource. DatabaseVM must therefore be set on the registered locator before Init runs. The
 * constructors only build objects, and no loading starts here.
 */
using KTour.Common;
using KTour.UserControls;


namespace KTour.ViewModels
{
    public class ViewModelLocator : BindableBase
    {
        private MainViewModel mainVM;
        public MainViewModel MainVM { get => mainVM; set => mainVM = value; }

        private DatabaseViewModel databaseVM;
        public DatabaseViewModel DatabaseVM { get => databaseVM; set => databaseVM = value; }

        private FestivalViewModel festivalVM;
        public FestivalViewModel FestivalVM { get => festivalVM; set => festivalVM = value; }

        FestivalUCViewModel festivalUCVM;
        public FestivalUCViewModel FestivalUCVM { get => festivalUCVM; set => festivalUCVM = value; }

        private SearchResultViewModel searchResultVM;
        public SearchResultViewModel SearchResultVM { get => searchResultVM; set => searchResultVM = value; }


        /// <summary>
        /// SearchResultViewModel's constructor creates its search service here when not in design
        /// mode.
        /// </summary>
        public ViewModelLocator()
        {
            DatabaseVM = new DatabaseViewModel();
            MainVM = new MainViewModel();
            FestivalVM = new FestivalViewModel();
            FestivalUCVM = new FestivalUCViewModel();
            SearchResultVM = new SearchResultViewModel();
        }
    }
}
