/*
 * Chooses a display template for an item by reading the Code string of a CodeModel and returning
 * one of three template properties, which must be assigned before the selector is used.
 */
using KTour.Interfaces;
using KTour.Models;
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace KTour.Selectors
{
    // Activity 중의 Content DataTemplate의 Type DataTemplate Selector 선언부.
    public class DetailSelector : DataTemplateSelector
    {
        public DataTemplate TextTemplate { get; set; }
        public DataTemplate PictureTemplate { get; set; }
        public DataTemplate MapTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(Object item, DependencyObject container)
        {
            DataTemplate fSelectedDataTmp = null;
            // Items that are not a CodeModel, including null, become null here and skip the switch
            // entirely.
            var model = item as CodeModel;

            // Selector Xaml 에서 Activity Contents 쪽에 있는 코드들(1:Text, 2:Image, 3:Map)을 참조하여 Template 설정.
            if (model != null)
            {
                switch (model.Code)
                {
                    // Text
                    case "1":
                        fSelectedDataTmp = this.TextTemplate;
                        break;
                    // Image
                    case "2":
                        fSelectedDataTmp = this.PictureTemplate;
                        break;
                    // Map
                    case "3":
                        fSelectedDataTmp = this.MapTemplate;
                        break;
                }
            }
            // Null when the item is not a CodeModel or its Code is anything other than "1", "2" or
            // "3", and also when the matching template property was never assigned.
            return fSelectedDataTmp;
        }
    }
}
