/*
 * Converts a System.Drawing.Bitmap to an image source through BitmapUtils.ToBitmapSource. Any
 * other value, null included, is returned unchanged, and ConvertBack always returns null.
 */
using System;
using System.Windows.Data;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class ImageConverter : IValueConverter
    {
        public static ImageConverter Instance { get; } = new();

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is System.Drawing.Bitmap bitmap ? BitmapUtils.ToBitmapSource(bitmap) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
