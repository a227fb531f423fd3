/*
 * Picks a group header brush: RGB 233,236,239 for a CollectionViewGroup whose Name is a
 * ProductType, and RGB 207,226,255 for any other group or value, null included.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using ZALLATRA.Logic.Model;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class DataGridGroupBackgroundConverter : IValueConverter
    {
        public static DataGridGroupBackgroundConverter Instance { get; } = new DataGridGroupBackgroundConverter();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A new SolidColorBrush is created on every call rather than shared.
            return value is CollectionViewGroup group && group.Name is ProductType
                ? new SolidColorBrush(Color.FromRgb(233, 236, 239))
                : new SolidColorBrush(Color.FromRgb(207, 226, 255));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
