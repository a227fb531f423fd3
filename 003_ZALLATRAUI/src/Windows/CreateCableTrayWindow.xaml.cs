/*
 * Window that loads the SDK resource dictionaries, builds its XAML and binds a
 * CreateCableTrayViewModel over the given context; the parameterless constructor supplies a cable
 * tray design context.
 */
using System.Windows;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.Design;
using ZALLATRA.UI.Utils;
using ZALLATRA.UI.ViewModels;

namespace ZALLATRA.UI.Windows
{
    public partial class CreateCableTrayWindow
    {
        public CreateCableTrayWindow() : this(DesignContext.CreateCableTrays())
        {
        }

        public CreateCableTrayWindow(Context context)
        {
            ResourceDictionaryUtils.LoadAllSdkDictionaries(new UIContext());
            InitializeComponent();
            DataContext = new CreateCableTrayViewModel(context);
        }
    }
}
