/*
 * Converter from a bool to Visible or FalseVisibility (Collapsed by default), with Invert swapping
 * which bool shows the element. ConvertBack always returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class BoolVisibilityConverter : IValueConverter
    {
        public static BoolVisibilityConverter Instance { get; } = new();

        public static BoolVisibilityConverter InvertInstance { get; } = new() { Invert = true };

        public bool Invert { get; set; }

        public Visibility FalseVisibility { get; set; } = Visibility.Collapsed;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Example with Invert set: true gives FalseVisibility and false gives Visible. Null
            // gives FalseVisibility regardless of Invert, while any other non-bool value yields
            // null.
            return value is bool result
                ? Invert
                    ? result
                        ? FalseVisibility
                        : Visibility.Visible
                    : result
                        ? Visibility.Visible
                        : FalseVisibility
                : value == null
                    ? (object)FalseVisibility
                    : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
