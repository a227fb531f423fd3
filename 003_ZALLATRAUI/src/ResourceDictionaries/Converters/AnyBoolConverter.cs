/*
 * Value converter that yields true when a string has non-whitespace text or a sequence has at
 * least one element, and Invert flips that test. Any other value, null included, gives false
 * whether inverted or not. ConvertBack always returns null.
 */
using System;
using System.Collections;
using System.Windows.Data;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class AnyBoolConverter : IValueConverter
    {
        public static AnyBoolConverter Instance { get; } = new AnyBoolConverter();

        public static AnyBoolConverter InvertInstance { get; } = new AnyBoolConverter() { Invert = true };

        public bool Invert { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (value)
            {
                // Strings are matched before IEnumerable, so a whitespace-only string such as "  "
                // counts as empty rather than as a non-empty sequence of characters.
                case string str:
                    if (!Invert && !string.IsNullOrWhiteSpace(str) || Invert && string.IsNullOrWhiteSpace(str))
                    {
                        return true;
                    }

                    break;
                case IEnumerable enumerable:
                    if (!Invert && enumerable.GetEnumerator().MoveNext() || Invert && !enumerable.GetEnumerator().MoveNext())
                    {
                        return true;
                    }

                    break;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
