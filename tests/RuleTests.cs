/*
 * Unit tests that call the converters and the XML readers in Functions directly, without starting
 * the app. Two tests first set CurrentCulture to invariant, so formatting and parsing use "." for
 * decimals and "," for thousands on any machine.
 */
using System;
using System.Globalization;
using System.Xml.Linq;
using KTour.Common;
using KTour.Converters;
using Windows.UI.Xaml;
using Xunit;

namespace KTour.Tests
{
    public class RuleTests
    {
        [Fact]
        public void StringFormatConverter_formats_by_the_value_type()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var converter = new StringFormatConverter();
            // Without a format parameter, the value comes back unchanged and is still a double,
            // not a string.
            Assert.Equal(1.5, converter.Convert(1.5, typeof(string), null, null));
            Assert.Equal("1.50", converter.Convert(1.5, typeof(string), "{0:F2}", null));
            Assert.Equal("2.50", converter.Convert(2.5f, typeof(string), "{0:F2}", null));
            Assert.Equal("2026.12.18", converter.Convert(new DateTime(2026, 12, 18), typeof(string), "{0:yyyy.MM.dd}", null));
            // The numeric string "1234" is formatted as a number. A string that does not parse,
            // such as "many", is returned as it is.
            Assert.Equal("1,234", converter.Convert("1234", typeof(string), "{0:N0}", null));
            Assert.Equal("many", converter.Convert("many", typeof(string), "{0:N0}", null));
            Assert.Equal("1.25", converter.Convert(1.25m, typeof(string), "{0:F2}", null));
            Assert.Null(converter.Convert(null, typeof(string), "{0:N0}", null));
        }

        [Fact]
        public void Visibility_and_negation_converters_follow_their_parameter()
        {
            var visibility = new BoolToVisibilityConverter();
            // A null value counts as false and collapses.
            Assert.Equal(Visibility.Collapsed, visibility.Convert(null, null, null, null));
            Assert.Equal(Visibility.Visible, visibility.Convert(true, null, null, null));
            Assert.Equal(Visibility.Collapsed, visibility.Convert(false, null, null, null));
            // The "Invert" parameter swaps the two outcomes.
            Assert.Equal(Visibility.Collapsed, visibility.Convert(true, null, "Invert", null));
            Assert.Equal(Visibility.Visible, visibility.Convert(false, null, "Invert", null));

            var negation = new BooleanNegationConverter();
            Assert.Equal(false, negation.Convert(true, null, null, null));
            Assert.Equal(true, negation.Convert(false, null, null, null));
            // Null negates to true, the same as false.
            Assert.Equal(true, negation.Convert(null, null, null, null));
            Assert.Equal(false, negation.ConvertBack(true, null, null, null));

            var any = new AnyDataToVisibilityConverter();
            // The parameter reads "value|mode". With "nor", the result is visible when the value
            // equals 3; "inv" reverses that.
            Assert.Equal(Visibility.Visible, any.Convert(3, null, "3|nor", null));
            Assert.Equal(Visibility.Collapsed, any.Convert(5, null, "3|nor", null));
            Assert.Equal(Visibility.Collapsed, any.Convert(3, null, "3|inv", null));
            Assert.Equal(Visibility.Visible, any.Convert(5, null, "3|inv", null));
            // A null value with "1|nor" is visible. A missing parameter, or one with three parts,
            // collapses.
            Assert.Equal(Visibility.Visible, any.Convert(null, null, "1|nor", null));
            Assert.Equal(Visibility.Collapsed, any.Convert(3, null, null, null));
            Assert.Equal(Visibility.Collapsed, any.Convert(3, null, "3|nor|x", null));
            Assert.Throws<NotSupportedException>(() => any.ConvertBack(Visibility.Visible, null, "3|nor", null));
        }

        [Fact]
        public void Element_readers_fall_back_on_missing_input_and_fail_on_bad_text()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var empty = new XElement("e");
            // Input that is not an XElement (null or a plain string) gives -1. An empty element
            // gives 0, and element text is parsed.
            Assert.Equal((-1, -1, 0, 12), (Functions.GetInt(null), Functions.GetInt("12"), Functions.GetInt(empty), Functions.GetInt(new XElement("e", "12"))));
            Assert.Throws<FormatException>(() => Functions.GetInt(new XElement("e", "x")));
            // Text is trimmed, whitespace alone gives "", and input that is not an element also
            // gives "".
            Assert.Equal(("", "", "", "a b"), (Functions.GetString(null), Functions.GetString(7), Functions.GetString(new XElement("e", "  ")), Functions.GetString(new XElement("e", " a b "))));
            // Null gives MinValue, but an empty element throws, unlike GetInt's 0.
            Assert.Equal((DateTime.MinValue, new DateTime(2026, 12, 18)), (Functions.GetDateTime(null), Functions.GetDateTime(new XElement("e", "2026-12-18"))));
            Assert.Throws<FormatException>(() => Functions.GetDateTime(empty));
            // As with GetInt, a plain string is not parsed and gives -1.
            Assert.Equal((-1.0, 2.5), (Functions.GetDouble("2.5"), Functions.GetDouble(new XElement("e", "2.5"))));
            Assert.Throws<FormatException>(() => Functions.GetDouble(empty));
            Assert.Equal((-1f, 0.5f), (Functions.GetSingle(null), Functions.GetSingle(new XElement("e", "0.5"))));
        }
    }
}
