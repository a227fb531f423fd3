/*
 * Maps null to NullVisibility (Collapsed by default) and any other value to NotNullVisibility
 * (Visible by default, the enum's zero value).
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class NullVisibilityConverter : IValueConverter
    {
        public static NullVisibilityConverter Instance { get; } = new();

        public static NullVisibilityConverter InvertInstance { get; } = new() { Invert = true };

        public bool Invert { get; set; }

        public Visibility NullVisibility { get; set; } = Visibility.Collapsed;

        public Visibility NotNullVisibility { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var nullConditionResult = value != null;

            // With Invert the outputs swap: null gives NotNullVisibility and non-null gives
            // NullVisibility, so InvertInstance shows an element only while the value is null.
            return !Invert && nullConditionResult || Invert && !nullConditionResult ? NotNullVisibility : NullVisibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
