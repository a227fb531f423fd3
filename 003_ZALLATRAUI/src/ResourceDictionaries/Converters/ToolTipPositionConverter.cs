/*
 * Multi-value converter that computes a tooltip offset from the placement target's size and the
 * tooltip's own size, along the axis named by an Orientation ConverterParameter.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    internal class ToolTipPositionConverter : IMultiValueConverter
    {
        #region IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns NaN while any binding is still unset. values[0] must be a FrameworkElement
            // or null, which counts as zero size, and values[1] must be a boxed double.
            if (values.FirstOrDefault(n => n == DependencyProperty.UnsetValue) != null)
            {
                return double.NaN;
            }

            FrameworkElement placementTarget = (FrameworkElement)values[0];
            if (parameter is Orientation orientation)
            {
                switch (orientation)
                {
                    case Orientation.Horizontal:
                        double horizontalOffset = placementTarget?.ActualWidth ?? 0;
                        double actualWidth = (double)values[1];

                        // Example: a target width of 100 and a tooltip width of 40 give -50 + 20 =
                        // -30.
                        return -(horizontalOffset / 2) + (actualWidth / 2);
                    case Orientation.Vertical:
                        double verticalOffset = placementTarget?.ActualHeight ?? 0;
                        double actualHeight = (double)values[1];

                        // Example: a target height of 100 and a tooltip height of 40 give 50 - 20
                        // = 30.
                        return (verticalOffset / 2) - (actualHeight / 2);
                }
            }

            // Reached when the parameter is missing or is not an Orientation.
            throw new ArgumentNullException(nameof(parameter), $"Parameter was missing. It must be {nameof(Orientation)}.");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) => null;

        #endregion
    }
}
