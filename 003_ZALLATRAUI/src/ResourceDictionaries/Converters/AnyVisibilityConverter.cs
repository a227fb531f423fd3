/*
 * Returns TrueVisibility when a string has non-whitespace text or a sequence has at least one
 * element, and FalseVisibility otherwise; Invert flips the test. TrueVisibility defaults to
 * Visible, the enum's zero value, and FalseVisibility defaults to Collapsed.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Data;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class AnyVisibilityConverter : IValueConverter
    {
        public static AnyVisibilityConverter Instance { get; } = new AnyVisibilityConverter();

        public static AnyVisibilityConverter InvertInstance { get; } = new AnyVisibilityConverter() { Invert = true };

        public bool Invert { get; set; }

        public Visibility TrueVisibility { get; set; }

        public Visibility FalseVisibility { get; set; } = Visibility.Collapsed;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (value)
            {
                case string str:
                    if (!Invert && !string.IsNullOrWhiteSpace(str) || Invert && string.IsNullOrWhiteSpace(str)) return TrueVisibility;
                    break;
                case IEnumerable enumerable:
                    // Only the first element is probed with MoveNext. Values that are neither
                    // string nor IEnumerable, null included, fall through to FalseVisibility even
                    // when Invert is set.
                    if (!Invert && enumerable.GetEnumerator().MoveNext() || Invert && !enumerable.GetEnumerator().MoveNext()) return TrueVisibility;
                    break;
            }

            return FalseVisibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
