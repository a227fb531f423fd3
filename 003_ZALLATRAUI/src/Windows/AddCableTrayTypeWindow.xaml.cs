/*
 * Dialog for adding a cable tray type: OK hands the view model's type, material, class and length
 * to the context's logic, then runs the optional callback and closes.
 */
using System;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.Design;
using ZALLATRA.UI.MVVM;
using ZALLATRA.UI.ViewModels;

namespace ZALLATRA.UI.Windows
{
    public partial class AddCableTrayTypeWindow
    {
        private readonly Context _context;
        private readonly Action _callback;

        public AddCableTrayTypeViewModel ViewModel { get; }

        public AddCableTrayTypeWindow() : this(DesignContext.CreateCableTrays())
        {
        }

        public AddCableTrayTypeWindow(Context context, Action callback = null)
        {
            _context = context;
            _callback = callback;
            InitializeComponent();
            DataContext = ViewModel = new AddCableTrayTypeViewModel(context);
        }
        
        public Command OkCommand => new Command(() =>
        {
            if (ViewModel is null)
            {
                return;
            }

            // Unset class falls back to 4 and unset length to 2000.
            _context.Logic.CreateCableTrayType(
                ViewModel.SelectedType, 
                ViewModel.SelectedMaterial,
                ViewModel.SelectedClass ?? 4, 
                ViewModel.SelectedLength ?? 2000);
            _callback?.Invoke();
            Close();
        });

        public Command CloseCommand => new Command(Close);
    }
}
