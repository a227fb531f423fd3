/*
 * Code-behind of a window that shows a LoadFamiliesViewModel built from the context, mounting mode
 * and family name it receives. Closing through CloseCommand, or double-clicking a family that is
 * loaded, passes the selected mounting mode and family name to the optional callback and then
 * closes the window. Closing the window any other way calls nothing.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.Design;
using ZALLATRA.UI.MVVM;
using ZALLATRA.UI.ViewModels;

namespace ZALLATRA.UI.Windows
{
    public partial class LoadFamiliesWindow
    {
        private readonly Action<MountingMode, string> _callback;

        public LoadFamiliesViewModel ViewModel { get; }
        
        public LoadFamiliesWindow() : this(DesignContext.CreateCableTrays())
        {
        }

        public LoadFamiliesWindow(Context context, MountingMode mountingMode = MountingMode.All, string selectedFamilyName = null, Action<MountingMode, string> callback = null)
        {
            _callback = callback;
            InitializeComponent();
            DataContext = ViewModel = new LoadFamiliesViewModel(context, mountingMode, selectedFamilyName);
            // Focus is deferred to Loaded because the search box cannot take keyboard focus before
            // the window is shown.
            Loaded += (_, _) => SearchBox.Focus();
        }

        public Command CloseCommand => new Command(() =>
        {
            if (ViewModel != null)
            {
                _callback?.Invoke(ViewModel.SelectedMountingMode, ViewModel.SelectedFamily?.Family.Name);
            }
            Close();
        });
        
        private void UIElement_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2 && sender is FrameworkElement { DataContext: FamilyViewModel { IsLoaded: true } })
            {
                CloseCommand?.Execute(null);
            }
        }
    }
}
