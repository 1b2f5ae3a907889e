namespace KTour
{
    using global::System;
    using global::System.CodeDom.Compiler;
    using global::Windows.ApplicationModel;
    using global::Windows.ApplicationModel.Activation;
    using global::Windows.UI.Core;
    using global::Windows.UI.Xaml;
    using global::Windows.UI.Xaml.Controls;
    using global::Windows.UI.Xaml.Controls.Primitives;
    using global::Windows.UI.Xaml.Data;
    using global::Windows.UI.Xaml.Markup;
    using global::Windows.UI.Xaml.Media;
    using global::Windows.UI.Xaml.Navigation;
    using global::Windows.UI.Xaml.Shapes;
    
    
    /// <summary>
    /// App
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", "4.0.0.0")]
    public sealed partial class App : global::Windows.UI.Xaml.Application, global::Windows.UI.Xaml.Markup.IComponentConnector, global::Windows.UI.Xaml.Markup.IXamlMetadataProvider
    {
        private static bool IsActivate;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        private bool _contentLoaded;

        private KTour.KTour_XamlTypeInfo.XamlTypeInfoProvider _provider;

        public App()
        {
            InitializeComponent();
            this.Suspending += OnSuspending;
        }

        private static void InitApp(object args, string queryText = null)
        {
            KTour.Views.ExtendedSplash splash = null;
            switch (args.GetType().Name)
            {
                case "LaunchActivatedEventArgs":
                    var launchArgs = args as LaunchActivatedEventArgs;
                    bool launchLoadState = launchArgs.PreviousExecutionState == ApplicationExecutionState.Terminated;
                    splash = new KTour.Views.ExtendedSplash(launchArgs.SplashScreen, launchLoadState);
                    splash.ViewModel.NavigateViewName = "MainView";
                    break;
                case "SearchActivatedEventArgs":
                    var searchArgs = args as SearchActivatedEventArgs;
                    bool searchLoadState = searchArgs.PreviousExecutionState == ApplicationExecutionState.Terminated;
                    splash = new KTour.Views.ExtendedSplash(searchArgs.SplashScreen, searchLoadState);
                    splash.ViewModel.NavigateViewName = "SearchResultView";
                    splash.ViewModel.QueryString = searchArgs.QueryText;
                    break;
            }
            Window.Current.Content = splash;
        }

        protected override void OnLaunched(LaunchActivatedEventArgs args)
        {
            if (args.PreviousExecutionState != ApplicationExecutionState.Running)
            {
                InitApp(args, null);
            }
            Window.Current.Activate();
        }

        private async void OnSuspending(object sender, SuspendingEventArgs e)
        {
            var deferral = e.SuspendingOperation.GetDeferral();
            await KTour.Common.SuspensionManager.SaveAsync();
            deferral.Complete();
        }

        protected override void OnSearchActivated(SearchActivatedEventArgs args)
        {
            var rootFrame = Window.Current.Content as Frame;
            if (rootFrame != null)
            {
                if (rootFrame.SourcePageType.Name != "SearchResultView")
                {
                    rootFrame.Navigate(typeof(KTour.Views.SearchResultView), args.QueryText);
                }
                else
                {
                    var locator = Application.Current.Resources["Locator"] as KTour.ViewModels.ViewModelLocator;
                    locator.SearchResultVM.AddFilter(args.QueryText);
                }
            }
            else
            {
                InitApp(args, args.QueryText);
            }
            if (!IsActivate)
            {
                Window.Current.Activate();
                IsActivate = true;
            }
        }
        
        /// <summary>
        /// InitializeComponent()
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;

            // App.xaml resources
            this.Resources["Locator"] = new KTour.ViewModels.ViewModelLocator();
            this.Resources["FestivallItemTemplate"] = new DataTemplate();
            this.Resources["MoreFestivallItemTemplate"] = new DataTemplate();
            this.Resources["DetailIntroItemTemplate"] = new DataTemplate();
            this.Resources["DetailPictureItemTemplate"] = new DataTemplate();
            
            // Attach to UnhandledException event
            this.UnhandledException += (sender, e) =>
            {
                if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
            };
            this.DebugSettings.BindingFailed += (sender, args) =>
            {
                System.Diagnostics.Debug.WriteLine(args.Message);
            };
        }

        /// <summary>
        /// Connect()
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
        
        /// <summary>
        /// GetXamlType(Type)
        /// </summary>
        public Windows.UI.Xaml.Markup.IXamlType GetXamlType(global::System.Type type)
        {
            if (_provider == null)
            {
                _provider = new KTour.KTour_XamlTypeInfo.XamlTypeInfoProvider();
            }
            return _provider.GetXamlTypeByType(type);
        }
        
        /// <summary>
        /// GetXamlType(String)
        /// </summary>
        public Windows.UI.Xaml.Markup.IXamlType GetXamlType(string fullName)
        {
            if (_provider == null)
            {
                _provider = new KTour.KTour_XamlTypeInfo.XamlTypeInfoProvider();
            }
            return _provider.GetXamlTypeByName(fullName);
        }
        
        /// <summary>
        /// GetXmlnsDefinitions()
        /// </summary>
        public Windows.UI.Xaml.Markup.XmlnsDefinition[] GetXmlnsDefinitions()
        {
            return new Windows.UI.Xaml.Markup.XmlnsDefinition[]{};
        }
    }

#if !DISABLE_XAML_GENERATED_MAIN
    public static class Program
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        static void Main(string[] args)
        {
            global::Windows.UI.Xaml.Application.Start((p) => new App());
        }
    }
#endif
}


namespace KTour.Common
{
    using System;
    using System.ComponentModel;
    using Windows.Foundation;

    public class CommonILC<T> : System.Collections.ObjectModel.ObservableCollection<T>, Windows.UI.Xaml.Data.ISupportIncrementalLoading
    {
        #region ISILC

        //當前第幾頁
        private uint currentPage = 0;

        //目前页是否正在加载
        private bool isBusy = false;

        /// <summary>
        /// ISupportIncrementalLoading LoadMoreItemsAsync 這個方法會是一個迴圈執行 直到HasMoreItems 為 false 的時候才停止
        /// true 表示 還沒到尾端
        /// false 表示 已經執行到尾端
        /// </summary>
        private bool _hasMoreItems = true;

        /// <summary>
        /// ISupportIncrementalLoading LoadMoreItemsAsync 執行的時候 判斷是否要取得下一頁
        /// </summary>
        public event EventHandler<uint> LoadMoreItemsEvent;


        /// <summary>
        /// CommonILC 建構式
        /// </summary>
        public CommonILC()
        {
            // We see no UI -> no need 
            // to get data from web service
            if (Windows.ApplicationModel.DesignMode.DesignModeEnabled == true)
            {
                HasMoreItems = false;
            }
        }

        public IAsyncOperation<Windows.UI.Xaml.Data.LoadMoreItemsResult> LoadMoreItemsAsync(uint count)
        {
            //ISupportIncrementalLoading的执行方法，进入页面或者滚动条快滚动到底部的时候触发，得到一TP线程，让它在后台去执行LoadMoreItemsAsync
            if (IsBusy)
            {
                return null;
            }
            HasMoreItems = false;
            IsBusy = true;//标识开始运行
            return System.Threading.Tasks.Task.Run(() =>
            {
                //找UI线程要求更新资料
                if (LoadMoreItemsEvent != null)
                {
                    LoadMoreItemsEvent(this, CurrentPage);
                }
                return new Windows.UI.Xaml.Data.LoadMoreItemsResult() { Count = count };
            }).AsAsyncOperation();
        }

        #region 屬性

        /// <summary>
        /// 目前是在第幾頁的 index
        /// </summary>
        public uint CurrentPage
        {
            get { return currentPage; }
            set
            {
                currentPage = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CurrentPage"));
            }
        }
        /// <summary>
        /// 是否正在連上網路載入資料頁面忙碌中
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsBusy"));
            }
        }

        /// <summary>
        /// ISupportIncrementalLoading {
        ///     true 還沒到最後一頁
        ///     false 為 已經執行到最後一頁了
        /// }
        /// </summary>
        public bool HasMoreItems
        {
            get { return _hasMoreItems; }
            set
            {
                _hasMoreItems = value;
                OnPropertyChanged(new PropertyChangedEventArgs("HasMoreItems"));
            }
        }

        #endregion

        #endregion
    }
}

public class DelegateCommand : System.Windows.Input.ICommand
{
    // ReSharper disable once MemberCanBeMadeStatic.Local
    private readonly System.Predicate<object> _canExecute;
    private readonly System.Action<object> _execute;

    public DelegateCommand(System.Action<object> execute) : this(execute, null)
    {
    }

    public DelegateCommand(System.Action<object> execute, System.Predicate<object> canExecute)
    {
        _execute = execute;
        _canExecute = canExecute;
    }

    public bool CanExecute(object parameter)
    {
        return _canExecute == null || _canExecute(parameter);
    }

    public void Execute(object parameter)
    {
        _execute(parameter);
    }

    //事件委派(繼承iCommand)
    public event System.EventHandler CanExecuteChanged;
    //引爆事件
    public void RaiseCanExecuteChanged()
    {
        if (CanExecuteChanged != null)
        {
            CanExecuteChanged(this, null);
        }
    }
}
