using System.Collections.Generic;
using ZALLATRA.Logic.Application;

namespace ZALLATRA.Revit.Utils.Updaters
{
    /// <summary>
    /// Registers the add-in's updaters and switches them on or off as the settings say.
    /// </summary>
    public class UpdaterManager
    {
        private readonly List<Updater> _updaters;
        private readonly AppSettings _appSettings;

        public UpdaterManager(List<Updater> updaters, AppSettings appSettings)
        {
            _updaters = updaters;
            _appSettings = appSettings;
        }

        public void RegisterUpdaters()
        {
            _updaters.ForEach(x => x.Register());
            RefreshUpdatersState();
        }

        /// <summary>
        /// Reloads the settings, so a change saved by the settings window takes effect.
        /// </summary>
        public void RefreshUpdatersState()
        {
            _appSettings.Load();
            _updaters.ForEach(x => x.IsEnabled = _appSettings.IsUpdatersEnabled);
        }
    }
}
