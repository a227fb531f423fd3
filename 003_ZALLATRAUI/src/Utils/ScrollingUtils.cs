using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace ZALLATRA.UI.Utils
{
    public static class ScrollingUtils
    {
        /// <summary>
        /// Hands the mouse wheel of a nested scrolling control to its parent, so the outer view scrolls.
        /// </summary>
        public static void ScrollMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Handled || sender is not DependencyObject element || VisualTreeHelper.GetParent(element) is not UIElement parent)
            {
                return;
            }

            e.Handled = true;
            parent.RaiseEvent(new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = UIElement.MouseWheelEvent,
                Source = sender
            });
        }
    }
}
