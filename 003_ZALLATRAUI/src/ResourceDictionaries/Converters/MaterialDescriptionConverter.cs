/*
 * Maps the material codes "L", "M" and "N" to their localized description strings from
 * ProjectLocalization.
 */
using System;
using System.Windows.Data;
using ZALLATRA.Logic.Resources;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class MaterialDescriptionConverter : IValueConverter
    {
        public static MaterialDescriptionConverter Instance { get; } = new();

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Matching is exact and case-sensitive, so "l", " L" and any non-string value, null
            // included, are returned unchanged. ConvertBack always returns null.
            return value is string materialCode
                ? materialCode switch
                {
                    "L" => ProjectLocalization.Data_Material_L_Description,
                    "M" => ProjectLocalization.Data_Material_M_Description,
                    "N" => ProjectLocalization.Data_Material_N_Description,
                    _ => value
                }
                : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
