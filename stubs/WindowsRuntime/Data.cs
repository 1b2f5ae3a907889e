// Stand-in for Windows.UI.Xaml.Data: the binding contracts that the app implements, and a
// CollectionViewSource that only holds its settings.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, string language);
        object ConvertBack(object value, Type targetType, object parameter, string language);
    }

    public interface ISupportIncrementalLoading
    {
        bool HasMoreItems { get; }
        IAsyncOperation<LoadMoreItemsResult> LoadMoreItemsAsync(uint count);
    }

    public struct LoadMoreItemsResult
    {
        public uint Count;
    }

    public interface ICollectionView { }

    public class CollectionViewSource : DependencyObject
    {
        public object Source { get; set; }
        public bool IsSourceGrouped { get; set; }
        public PropertyPath ItemsPath { get; set; }
        /// <summary>
        /// Always null in this stub; in Windows it holds the view created over Source.
        /// </summary>
        public ICollectionView View { get; }
    }
}
