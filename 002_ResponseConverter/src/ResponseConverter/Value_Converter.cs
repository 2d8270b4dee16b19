/*
 * Two one-way WPF value converters that read a bound value's text as a "0"/"1" flag. One turns it
 * into a bool and the other into a Visibility. Both treat "0" as the on state and anything else,
 * including null, as off. Neither can convert back, so a binding that writes to the source would
 * throw.
 */
using System;
using System.Windows.Data;
using System.Windows;
using ConversionLib;

namespace ResponseConverter
{
    /// <summary>
    /// Returns true only when the value's text is exactly "0". Because it compares ToString(), the
    /// integer 0 also gives true, while "1", " 0" or null give false.
    /// </summary>
    public class SingleValConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }

            switch (value.ToString())
            {
                case "0":
                    return true;
                case "1":
                    return false;
                default:
                    return false;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("Converting back the is checked value has not been implemented.");
        }
    }

    /// <summary>
    /// Maps a "0"/"1" flag to visibility: "0" shows the element, "1", any other text and null
    /// collapse it.
    /// </summary>
    public class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Like SingleValConverter it compares ToString(), so the integer 0 also makes the element
        /// visible.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return Visibility.Collapsed;
            }

            switch (value.ToString())
            {
                case "0":
                    return Visibility.Visible;
                case "1":
                    return Visibility.Collapsed;
                default:
                    return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("Converting back the visibility value has not been implemented.");
        }
    }
}
