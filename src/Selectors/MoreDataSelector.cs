/*
 * Shows a special template for the placeholder entry whose ContentId is "MoreData" and the default
 * template for every other item.
 */
using KTour.Interfaces;
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace KTour.Selectors
{
    public class MoreDataSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate MoreDataTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(Object item, DependencyObject container)
        {
            var model = item as IBaseModel;

            // Every item must implement IBaseModel, since the cast result is used without a null
            // check; the comparison is exact and case-sensitive.
            if (model.ContentId == "MoreData")
                return this.MoreDataTemplate;
            else
                return this.DefaultTemplate;
        }
    }
}
