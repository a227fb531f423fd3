/*
 * Window that binds a MountingSystemViewModel to the given context and makes itself owner of any
 * window the view model raises through SetOwner.
 */
using System.Windows.Interop;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.Design;
using ZALLATRA.UI.Utils;
using ZALLATRA.UI.ViewModels;

namespace ZALLATRA.UI.Windows
{
    public partial class MountingSystemWindow
    {
        public MountingSystemWindow() : this(DesignContext.CreateCableTrays())
        {
        }

        public MountingSystemWindow(Context context)
        {
            ResourceDictionaryUtils.LoadAllSdkDictionaries(new UIContext());
            InitializeComponent();
            MountingSystemViewModel viewModel = new MountingSystemViewModel(context);
            // The handle is read when the event fires; WindowInteropHelper gives IntPtr.Zero if
            // this window has no native handle yet.
            viewModel.SetOwner += window =>
                WindowUtils.SetOwner(window, new WindowInteropHelper(this).Handle);
            DataContext = viewModel;
        }
    }
}
