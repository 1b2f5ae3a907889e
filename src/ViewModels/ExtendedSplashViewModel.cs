/*
 * Drives the extended splash screen. Init marks the model busy, creates and registers the app
 * frame, waits for the database to initialise, then navigates and installs the frame as the window
 * content.
 */
using System;
using System.Threading;
using Windows.UI.Xaml.Controls;
using KTour.Common;

namespace KTour.ViewModels
{
    public class ExtendedSplashViewModel : BindableBase
    {
        #region Private Variables

        private bool isBusy;

        #endregion

        #region Public Variables

        internal Frame rootFrame;

        public bool IsBusy
        {
            get
            {
                return this.isBusy;
            }
            set
            {
                this.isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public string NavigateViewName { get; set; }

        public string QueryString { get; set; }

        #endregion

        public ExtendedSplashViewModel()
        {
            this.IsBusy = false;
        }

        /// <summary>
        /// The frame is registered with SuspensionManager before any navigation, and the database
        /// is ready before the first view loads.
        /// </summary>
        public async void Init(bool loadState)
        {
            this.IsBusy = true;

            rootFrame = new Frame();
            SuspensionManager.RegisterFrame(rootFrame, "AppFrame");

            var Locator = App.Current.Resources["Locator"] as ViewModelLocator;
            await Locator.DatabaseVM.Initialise();

            // Stores the current synchronization context in Functions for later use.
            Functions.BaseContext = SynchronizationContext.Current;

            this.IsBusy = false;

            // FestivalView is always loaded first, so when SearchResultView follows with
            // QueryString, the festival page sits beneath it in the back stack.
            bool ret = rootFrame.Navigate(typeof(Views.FestivalView));

            if (ret && this.NavigateViewName == "SearchResultView")
            {
                ret = rootFrame.Navigate(typeof(Views.SearchResultView), this.QueryString);
            }

            Windows.UI.Xaml.Window.Current.Content = rootFrame;
        }
    }
}
