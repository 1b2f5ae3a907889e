// Stand-in for Windows.UI.Xaml, the host's application model: Application.Start runs a single-threaded
// dispatcher, activates the app, turns each line of standard input into a search activation, and
// suspends the app at the end of input. No layout, rendering or markup loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.UI.Core;

namespace Windows.UI.Xaml
{
    public delegate void ApplicationInitializationCallback(ApplicationInitializationCallbackParams p);
    public sealed class ApplicationInitializationCallbackParams { }
    public delegate void SuspendingEventHandler(object sender, SuspendingEventArgs e);
    public delegate void UnhandledExceptionEventHandler(object sender, UnhandledExceptionEventArgs e);
    public sealed class UnhandledExceptionEventArgs : EventArgs { }
    public delegate void BindingFailedEventHandler(object sender, BindingFailedEventArgs e);
    public sealed class BindingFailedEventArgs : EventArgs { public string Message { get; set; } }
    /// <summary>
    /// Never raised in this stub; Windows raises it when a binding fails.
    /// </summary>
    public sealed class DebugSettings { public event BindingFailedEventHandler BindingFailed; }
    public class ResourceDictionary : Dictionary<object, object> { }

    public class Application
    {
        public static Application Current { get; private set; }
        public ResourceDictionary Resources { get; } = new ResourceDictionary();
        public DebugSettings DebugSettings { get; } = new DebugSettings();
        public event SuspendingEventHandler Suspending;
        public event UnhandledExceptionEventHandler UnhandledException;

        public Application()
        {
            Current = this;
        }

        protected virtual void OnLaunched(LaunchActivatedEventArgs args) { }
        protected virtual void OnSearchActivated(SearchActivatedEventArgs args) { }

        /// <summary>The system's start: the command line's words are a search query, standard input the search box.</summary>
        public static void Start(ApplicationInitializationCallback callback)
        {
            Start(callback, Environment.GetCommandLineArgs()[1..], Console.In);
        }

        public static void Start(ApplicationInitializationCallback callback, string[] args, TextReader input)
        {
            var dispatcher = new Dispatcher();
            SynchronizationContext.SetSynchronizationContext(dispatcher);
            Window.Current = new Window();
            string query = string.Join(" ", args);
            dispatcher.Post(_ =>
            {
                callback(new ApplicationInitializationCallbackParams());
                if (query.Length > 0)
                    Current.OnSearchActivated(new SearchActivatedEventArgs(ApplicationExecutionState.NotRunning, query));
                else
                    Current.OnLaunched(new LaunchActivatedEventArgs(ApplicationExecutionState.NotRunning));
            }, null);
            new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    string typed = line;
                    dispatcher.Post(_ => Current.OnSearchActivated(new SearchActivatedEventArgs(ApplicationExecutionState.Running, typed)), null);
                }
                dispatcher.Post(_ =>
                {
                    var e = new SuspendingEventArgs();
                    Current.Suspending?.Invoke(Current, e);
                    e.SuspendingOperation.Done().ContinueWith(t => dispatcher.Complete());
                }, null);
            }) { IsBackground = true }.Start();
            dispatcher.Run();
            SynchronizationContext.SetSynchronizationContext(null);
        }

        sealed class Dispatcher : SynchronizationContext
        {
            readonly Channel<(SendOrPostCallback, object)> queue = Channel.CreateUnbounded<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => queue.Writer.TryWrite((d, state));

            public void Complete() => queue.Writer.TryComplete();

            public void Run()
            {
                while (queue.Reader.WaitToReadAsync().AsTask().Result)
                    while (queue.Reader.TryRead(out var work))
                        work.Item1(work.Item2);
            }
        }
    }

    public sealed class Window
    {
        public static Window Current { get; internal set; }
        public CoreWindow CoreWindow { get; } = new CoreWindow();
        internal List<Controls.Primitives.Popup> Popups { get; } = new List<Controls.Primitives.Popup>();
        private UIElement content;

        public UIElement Content
        {
            get { return content; }
            set
            {
                // Raises Loaded at once, with no layout pass; Windows raises it once the element
                // joins the live visual tree.
                content = value;
                (value as FrameworkElement)?.RaiseLoaded();
            }
        }

        /// <summary>
        /// Does nothing here; in Windows it shows the window and gives it focus.
        /// </summary>
        public void Activate() { }
    }

    public class DependencyProperty { }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();
        /// <summary>
        /// An unset property gives null here, where Windows gives the property's default value.
        /// </summary>
        public object GetValue(DependencyProperty dp) => values.TryGetValue(dp, out var v) ? v : null;
        public void SetValue(DependencyProperty dp, object value) => values[dp] = value;
    }

    public class UIElement : DependencyObject { }

    public class FrameworkElement : UIElement
    {
        public object DataContext { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// Settable and never computed here; in Windows these are read-only and set by layout.
        /// </summary>
        public double ActualWidth { get; set; }
        public double ActualHeight { get; set; }
        public event RoutedEventHandler Loaded;

        internal void RaiseLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());

        /// <summary>
        /// Always an identity transform here, unlike Windows, which works out the offset between
        /// the elements.
        /// </summary>
        public Media.GeneralTransform TransformToVisual(UIElement visual) => new Media.GeneralTransform();
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
    public class RoutedEventArgs : EventArgs { }
    public class DataTemplate : DependencyObject { }

    public sealed class PropertyPath
    {
        public PropertyPath(string path) { Path = path; }
        public string Path { get; }
    }

    public enum Visibility { Visible, Collapsed }
}
