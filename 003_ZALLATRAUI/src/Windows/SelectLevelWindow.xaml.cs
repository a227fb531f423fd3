/*
 * Dialog for choosing a level: the view model reports the chosen LevelProxy through a callback
 * that closes the window and then runs the caller's action.
 */
using System;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.Design;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.UI.MVVM;
using ZALLATRA.UI.ViewModels;

namespace ZALLATRA.UI.Windows
{
    public partial class SelectLevelWindow
    {
        public SelectLevelWindow() : this(DesignContext.CreateQuantities(), null)
        {
        }

        public SelectLevelWindow(Context context, Action<LevelProxy> okAction)
        {
            InitializeComponent();
            DataContext = new SelectLevelViewModel(context, level =>
            {
                // The window closes before okAction runs; the parameterless constructor passes no
                // action, so only the close happens.
                Close();
                okAction?.Invoke(level);
            });
        }

        public Command CloseCommand => new Command(Close);
    }
}
