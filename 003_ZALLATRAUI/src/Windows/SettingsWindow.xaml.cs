/*
 * Code-behind of the settings window. It loads the SDK resource dictionaries before
 * InitializeComponent, then binds a SettingsViewModel. OK saves the unit, switches the language,
 * refreshes the updaters and closes. Close only closes, and the view model writes nothing unless
 * OK runs.
 */
using System.Windows;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.Design;
using ZALLATRA.UI.MVVM;
using ZALLATRA.UI.Utils;
using ZALLATRA.UI.ViewModels;

namespace ZALLATRA.UI.Windows
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        private readonly SettingsViewModel _viewModel;

        #region Constructors

        public SettingsWindow()
            : this(DesignContext.CreateCableTrays())
        {
        }

        /// <summary>
	    /// Initializes a new instance of the <see cref="SettingsWindow"/> class.
	    /// </summary>
        public SettingsWindow(Context context)
        {
            // Load SDK theme into application
            ResourceDictionaryUtils.LoadAllSdkDictionaries(new UIContext());

            InitializeComponent();
            DataContext = _viewModel = new SettingsViewModel(context);
        }

        #endregion

        #region Commands

        public Command OkCommand => new Command(() =>
        {
            _viewModel.UpdateCultures();
            _viewModel.RefreshUpdatersState();
            Close();
        });

        public Command CloseCommand => new Command(Close);

        #endregion
    }
}
