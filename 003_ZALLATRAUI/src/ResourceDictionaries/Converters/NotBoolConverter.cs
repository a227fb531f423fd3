/*
 * Negates a bool in both directions, so it works in two-way bindings: true reads as false, and
 * false written back becomes true. Values that are not bool, null included, pass through unchanged
 * either way.
 */
using System;
using System.Windows.Data;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class NotBoolConverter : IValueConverter
    {
        public static NotBoolConverter Instance { get; } = new();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is bool val
                ? !val 
                : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            return value is bool val
                ? !val
                : value;
        }
    }
}
