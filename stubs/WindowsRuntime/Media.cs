// Stand-in for Windows.UI.Xaml.Media, Shapes and Markup: brushes and transforms without rendering,
// and a XamlReader that reads only the one markup the app gives it, a Line whose Fill is a colour.
using System;
using System.Xml.Linq;
using Windows.Foundation;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;

namespace Windows.UI.Xaml.Media
{
    public class Brush : DependencyObject { }

    public sealed class SolidColorBrush : Brush
    {
        public static DependencyProperty ColorProperty { get; } = new DependencyProperty();

        public SolidColorBrush(Color color)
        {
            SetValue(ColorProperty, color);
        }
    }

    public class GeneralTransform
    {
        /// <summary>
        /// Identity here; Windows maps the point into the other element's coordinates.
        /// </summary>
        public Point TransformPoint(Point point) => point;
    }
}

namespace Windows.UI.Xaml.Shapes
{
    public sealed class Line : FrameworkElement
    {
        public Brush Fill { get; set; }
    }
}

namespace Windows.UI.Xaml.Markup
{
    public static class XamlReader
    {
        public static object Load(string xaml)
        {
            // Reads only a colour name from Fill and returns a Line; Windows parses full XAML.
            var c = global::System.Drawing.Color.FromName((string)XElement.Parse(xaml).Attribute("Fill"));
            return new Line { Fill = new SolidColorBrush(Color.FromArgb(c.A, c.R, c.G, c.B)) };
        }
    }

    public interface IComponentConnector
    {
        void Connect(int connectionId, object target);
    }

    public interface IXamlType
    {
        string FullName { get; }
        Type UnderlyingType { get; }
    }

    public interface IXamlMetadataProvider
    {
        IXamlType GetXamlType(Type type);
        IXamlType GetXamlType(string fullName);
        XmlnsDefinition[] GetXmlnsDefinitions();
    }

    public struct XmlnsDefinition { }
}
