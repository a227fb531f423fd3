/*
 * Returns true for any non-null value and false for null, with Invert swapping the two. A non-null
 * false or an empty string still counts as true, and ConvertBack always returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class NullBoolConverter : IValueConverter
    {
        public static NullBoolConverter Instance { get; } = new NullBoolConverter();

        public static NullBoolConverter InvertInstance { get; } = new NullBoolConverter() { Invert = true };

        public bool Invert { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((value != null && !Invert) || (value == null && Invert))
            {
                return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
