/*
 * Lists the context's levels, preselects the first one, and passes the chosen level to the given
 * callback when OK runs.
 */
using System;
using System.Linq;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.UI.MVVM;

namespace ZALLATRA.UI.ViewModels
{
    public class SelectLevelViewModel : ViewModel
    {
        private readonly Action<LevelProxy> _ok;

        public SelectLevelViewModel(Context context, Action<LevelProxy> ok)
        {
            _ok = ok;
            Levels = context.Levels;
            // If Levels is null or empty, the selection stays null, and OkCommand stays disabled
            // until a level is picked.
            SelectedLevel = Levels?.FirstOrDefault();
        }

        public LevelProxy[] Levels { get; }

        public LevelProxy SelectedLevel { get; set; }

        public Command OkCommand => new Command(() => _ok?.Invoke(SelectedLevel), () => SelectedLevel != null);
    }
}
