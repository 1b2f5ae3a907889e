/*
 * Holds the area code list and the chosen area for binding. The constructor does nothing, so
 * AreaCollection stays null until Init runs. Init finds the shared ViewModelLocator under the
 * "Locator" application resource. It takes the database view model's CodeMST entries whose
 * ParentCode is "Area", sorts them by Name and puts them in a new collection.
 */
using KTour.Common;
using System.Linq;
using System.Collections.ObjectModel;
using WinRTDatabase;
using KTour.Models;
using Windows.UI.Xaml;
using Windows.ApplicationModel;
using KTour.OpenAPI;

namespace KTour.ViewModels
{
    public class MainViewModel : BindableBase
    {
        #region - 0. Properties -
        AreaService areaService;
        public AreaService AreaS { get => areaService; set => areaService = value; }

        private ObservableCollection<CodeModel> areaCollection;
        public ObservableCollection<CodeModel> AreaCollection
        {
            get { return areaCollection; }
            set { areaCollection = value; OnPropertyChanged("AreaCollection"); }
        }


        private CodeModel selectedArea;
        public CodeModel SelectedArea
        {
            get { return selectedArea; }
            set { selectedArea = value; OnPropertyChanged("SelectedArea"); }
        }

        #endregion

        public MainViewModel()
        {
            if (DesignMode.DesignModeEnabled == true)
            {
            }
            else
            {
                
            }
        }

        /// <summary>
        /// Init contains no await, so it finishes in full before returning to the caller.
        /// </summary>
        public async void Init()
        {
            ViewModelLocator vm = App.Current.Resources["Locator"] as ViewModelLocator;

            // The query is deferred and is only enumerated when the collection below copies it.
            var areas = vm.DatabaseVM.CodeMST.Where(p => p.ParentCode == "Area").OrderBy(p => p.Name);
            // Assigning a new collection, rather than filling the old one, raises the
            // AreaCollection change notification.
            AreaCollection = new ObservableCollection<CodeModel>(areas);
        }
    }
}
