/*
 * Formats an int or double as a sign followed by the absolute value in the "0 000" pattern. Other
 * values pass through unchanged in both directions.
 */
using System;
using System.Windows.Data;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class ElevationConverter : IValueConverter
    {
        public static ElevationConverter Instance { get; } = new();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Example: -1250 gives "– 1 250", 5 gives "+ 0 005", and zero takes the plus sign.
            return value is int intValue
                ? $"{(intValue < 0 ? '–' : '+')} {Math.Abs(intValue):0 000}"
                : value is double doubleValue
                    ? $"{(doubleValue < 0 ? '–' : '+')} {Math.Abs(doubleValue):0 000}"
                    : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
