/*
 * Shows an element when an int or long value equals Value (zero unless set), with Invert swapping
 * Visible and Collapsed. ConvertBack always returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class IntVisibleConverter : IValueConverter
    {
        public static IntVisibleConverter Instance { get; } = new();

        public static IntVisibleConverter InvertInstance { get; } = new() { Invert = true };

        public bool Invert { get; set; }

        public int Value { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Example with Value 0: 0 gives Visible and 3 gives Collapsed, and under Invert the
            // two swap. Null and other types, even a double 0.0, take the mismatch result.
            return value switch
            {
                int intValue when (Invert && intValue == Value) => Visibility.Collapsed,
                int intValue when (!Invert && intValue == Value) => Visibility.Visible,
                long longValue when (Invert && longValue == Value) => Visibility.Collapsed,
                long longValue when (!Invert && longValue == Value) => Visibility.Visible,
                _ when Invert => Visibility.Visible,
                _ => Visibility.Collapsed
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
