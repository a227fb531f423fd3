/*
 * Dialog for choosing a cable tray type whose view model edits a clone of the context. OK copies
 * the clone's properties back, updates all cable trays, selects the chosen type, runs the callback
 * and closes. Closing any other way discards the clone's edits. Double-clicking an element bound
 * to a cable tray type proxy acts as OK.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.Design;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.UI.MVVM;
using ZALLATRA.UI.Utils;
using ZALLATRA.UI.ViewModels;

namespace ZALLATRA.UI.Windows
{
    public partial class CableTrayTypesWindow
    {
        private readonly Context _context;
        private readonly Action _callback;

        public CableTrayTypesViewModel ViewModel { get; }

        public CableTrayTypesWindow() : this(DesignContext.CreateCableTrays())
        {
        }

        public CableTrayTypesWindow(Context context, Action callback = null)
        {
            _context = context;
            _callback = callback;
            InitializeComponent();
            DataContext = ViewModel = new CableTrayTypesViewModel(context.Clone());
        }

        public Command OkCommand => new Command(() =>
        {
            if (ViewModel is null)
            {
                return;
            }

            // Properties are pulled from the clone before the trays are updated and the type
            // selected, so both steps see the edited values.
            _context.PullProperties(ViewModel.Context);
            _context.Logic.UpdateAllCableTrays();
            _context.Logic.SelectCableTrayType(ViewModel.SelectedCableTrayType);
            _callback?.Invoke();
            Close();
        });

        public Command CloseCommand => new Command(Close);

        private void UIElement_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollingUtils.ScrollMouseWheel(sender, e);
        }

        private void UIElement_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2 && sender is FrameworkElement { DataContext: CableTrayTypeProxy })
            {
                OkCommand?.Execute(null);
            }
        }
    }
}
