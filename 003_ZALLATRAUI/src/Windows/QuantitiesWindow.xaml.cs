/*
 * Window that shows quantities for a context and passes its Close method to the view model, so the
 * view model can close it.
 */
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.Design;
using ZALLATRA.UI.MVVM;
using ZALLATRA.UI.Utils;
using ZALLATRA.UI.ViewModels;

namespace ZALLATRA.UI.Windows
{
    public partial class QuantitiesWindow
    {
        public QuantitiesWindow() : this(DesignContext.CreateQuantities())
        {
        }

        public QuantitiesWindow(Context context)
        {
            ResourceDictionaryUtils.LoadAllSdkDictionaries(new UIContext());
            InitializeComponent();
            // The as-cast yields null for any context that is not a Context.Quantities.
            DataContext = new QuantitiesViewModel(context as Context.Quantities, Close);
        }

        public Command CloseCommand => new Command(Close);
    }
}
