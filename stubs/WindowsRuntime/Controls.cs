// Stand-in for Windows.UI.Xaml.Controls: a Frame that creates pages, keeps their history and prints
// where the app goes; pages, user controls, template selectors and popups, without any rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Controls
{
    public class UserControl : FrameworkElement { }

    public class Page : UserControl
    {
        public Frame Frame { get; private set; }

        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }

        internal void NavigatedTo(Frame frame, NavigationEventArgs e)
        {
            Frame = frame;
            OnNavigatedTo(e);
        }
    }

    public class Frame : FrameworkElement
    {
        private readonly List<string> history = new List<string>();

        public object Content { get; private set; }
        public Type SourcePageType { get; private set; }

        public bool Navigate(Type sourcePageType) => Navigate(sourcePageType, null);

        public bool Navigate(Type sourcePageType, object parameter)
        {
            var page = Activator.CreateInstance(sourcePageType);
            Content = page;
            SourcePageType = sourcePageType;
            history.Add(sourcePageType.FullName + "\t" + parameter);
            // Prints each navigation to standard output, which the Windows Frame does not do.
            Console.WriteLine("Navigated to " + sourcePageType.Name + (parameter == null ? "" : " (" + parameter + ")"));
            (page as Page)?.NavigatedTo(this, new NavigationEventArgs(parameter));
            // Always true here, where Windows returns false when a NavigationFailed handler marks
            // the failure handled.
            return true;
        }

        /// <summary>The pages visited, one a line: the page type and its parameter.</summary>
        public string GetNavigationState() => string.Join("\n", history);
    }

    public class DataTemplateSelector
    {
        public DataTemplate SelectTemplate(object item, DependencyObject container) => SelectTemplateCore(item, container);

        protected virtual DataTemplate SelectTemplateCore(object item, DependencyObject container) => null;
    }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
    public sealed class Popup : FrameworkElement
    {
        private bool isOpen;

        public UIElement Child { get; set; }
        public double VerticalOffset { get; set; }
        public bool IsLightDismissEnabled { get; set; }
        public event EventHandler<object> Closed;

        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                bool wasOpen = isOpen;
                isOpen = value;
                if (value) Window.Current.Popups.Add(this);
                else Window.Current.Popups.Remove(this);
                if (wasOpen && !value) Closed?.Invoke(this, null);
            }
        }
    }
}

namespace Windows.UI.Xaml.Media
{
    public static class VisualTreeHelper
    {
        /// <summary>The popups open in the window, as a light dismiss finds them.</summary>
        public static IReadOnlyList<Controls.Primitives.Popup> GetOpenPopups(Window window) => window.Popups.ToList();
    }
}

namespace Windows.UI.Xaml.Navigation
{
    public sealed class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object parameter) { Parameter = parameter; }
        public object Parameter { get; }
    }
}
