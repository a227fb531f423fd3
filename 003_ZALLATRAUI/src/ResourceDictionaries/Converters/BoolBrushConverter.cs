/*
 * Converter from a bool to one of two brushes: TrueBrush for true, and FalseBrush for false, null
 * or any non-bool value. It derives from DependencyObject so both brushes are dependency
 * properties that can be set or bound in XAML, with black and light gray as defaults. ConvertBack
 * always returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace ZALLATRA.UI.ResourceDictionaries.Converters
{
    public class BoolBrushConverter : DependencyObject, IValueConverter
    {
        public static readonly DependencyProperty TrueBrushProperty =
            DependencyProperty.Register(nameof(TrueBrush), typeof(SolidColorBrush), typeof(BoolBrushConverter), new PropertyMetadata(Brushes.Black)
            );

        public static readonly DependencyProperty FalseBrushProperty =
            DependencyProperty.Register(nameof(FalseBrush), typeof(SolidColorBrush), typeof(BoolBrushConverter), new PropertyMetadata(Brushes.LightGray)
            );

        public SolidColorBrush TrueBrush
        {
            get { return (SolidColorBrush)GetValue(TrueBrushProperty); }
            set { SetValue(TrueBrushProperty, value); }
        }

        public SolidColorBrush FalseBrush
        {
            get { return (SolidColorBrush)GetValue(FalseBrushProperty); }
            set { SetValue(FalseBrushProperty, value); }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a bool is treated as false, so an unset or null binding shows
            // FalseBrush.
            return value is bool result
               ? result ? TrueBrush : FalseBrush
               : FalseBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

    }
}
