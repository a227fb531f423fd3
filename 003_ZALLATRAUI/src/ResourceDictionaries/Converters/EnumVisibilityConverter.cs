/*
 * Shows an element when the bound enum equals the enum passed as ConverterParameter, and returns
 * FalseVisibility (Collapsed by default) otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class EnumVisibilityConverter : IValueConverter
    {
        public static EnumVisibilityConverter Instance { get; } = new();

        public Visibility FalseVisibility { get; set; } = Visibility.Collapsed;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Equals compares boxed enums, so values of different enum types never match. A
            // parameter that is not an Enum, such as plain text, always gives FalseVisibility.
            return value is Enum selectedEnum && parameter is Enum enumToCompare
                ? Equals(selectedEnum, enumToCompare) ? Visibility.Visible : FalseVisibility
                : FalseVisibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
