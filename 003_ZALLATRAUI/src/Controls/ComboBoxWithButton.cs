using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZALLATRA.UI.Controls
{
    public class ComboBoxWithButton : ComboBox
    {
        public static readonly DependencyProperty ButtonContentProperty =
            DependencyProperty.Register(nameof(ButtonContent), typeof(object), typeof(ComboBoxWithButton), new PropertyMetadata(null)
            );

        public static readonly DependencyProperty ButtonCommandProperty =
            DependencyProperty.Register(nameof(ButtonCommand), typeof(ICommand), typeof(ComboBoxWithButton), new PropertyMetadata(null)
            );

        /// <summary>
        /// Gets or sets the button command.
        /// </summary>
        /// <value>
        /// The button command.
        /// </value>
        public ICommand ButtonCommand
        {
            get { return (ICommand)GetValue(ButtonCommandProperty); }
            set { SetValue(ButtonCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the content of the ellipsis button.
        /// </summary>
        /// <value>
        /// The content of the ellipsis button.
        /// </value>
        public object ButtonContent
        {
            get { return GetValue(ButtonContentProperty); }
            set { SetValue(ButtonContentProperty, value); }
        }
    }
}
