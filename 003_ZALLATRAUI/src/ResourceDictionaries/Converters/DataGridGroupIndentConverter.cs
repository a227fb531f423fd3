/*
 * Multi-value converter that returns a 20-unit left margin only when the first value is a group
 * whose Name is a ProductType and the second value is true. In every other case it returns zero
 * thickness.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using ZALLATRA.Logic.Model;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class DataGridGroupIndentConverter : IMultiValueConverter
    {
        public static DataGridGroupIndentConverter Instance { get; } = new();

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ElementAtOrDefault tolerates a null or short values array, so missing inputs give
            // the zero margin instead of throwing.
            object groupItem = values?.ElementAtOrDefault(0);
            object itemIsGrouped = values?.ElementAtOrDefault(1);

            return groupItem is CollectionViewGroup group && group.Name is ProductType && itemIsGrouped is bool isGrouped && isGrouped
                ? new Thickness(20, 0, 0, 0)
                : new Thickness(0);
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter,
                                    System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
