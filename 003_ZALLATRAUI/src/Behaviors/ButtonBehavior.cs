/*
 * Attached behavior that, when DeselectItem is set to true on a Button, finds the ListBoxItem
 * containing it in the visual tree and replaces the button's Command with one that clears that
 * item's IsSelected. The lookup runs only once, when the property changes, and setting it to false
 * leaves the current Command in place.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZALLATRA.UI.MVVM;

// ReSharper disable once CheckNamespace
namespace ZALLATRA.UI.Behaviors
{
    public class ButtonBehavior
    {
        public static readonly DependencyProperty DeselectItemProperty =
            DependencyProperty.RegisterAttached(
                "DeselectItem",
                typeof(bool),
                typeof(ButtonBehavior),
                new UIPropertyMetadata(false, DeselectItemChanged)
            );

        public static bool GetDeselectItem(Button button)
        {
            return (bool)button.GetValue(DeselectItemProperty);
        }

        public static void SetDeselectItem(Button button, bool value)
        {
            button.SetValue(DeselectItemProperty, value);
        }

        private static void DeselectItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (sender is not Button button) return;

                DependencyObject control = button;
                // Walks up the visual parents. If the button is not inside a ListBoxItem's visual
                // tree when the value changes, this reaches null and no command is assigned.
                while (control != null && control is not ListBoxItem)
                {
                    control = VisualTreeHelper.GetParent(control);
                }

                if (control == null) return;

                if (e.NewValue is bool value && value)
                {
                    button.Command = new Command(() => ((ListBoxItem)control).IsSelected = false);
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
