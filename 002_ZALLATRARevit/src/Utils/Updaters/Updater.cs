using System;
using Autodesk.Revit.DB;

namespace ZALLATRA.Revit.Utils.Updaters
{
    /// <summary>
    /// An updater of the add-in: its id joins the add-in's id and a GUID of its own. Registering
    /// it adds its triggers; it can then be switched on and off.
    /// </summary>
    public abstract class Updater : IUpdater
    {
        private readonly UpdaterId _updaterId;

        protected Updater(AddInId addInId, Guid guid)
        {
            _updaterId = new UpdaterId(addInId, guid);
        }

        /// <summary>
        /// Whether Revit calls the updater.
        /// </summary>
        public bool IsEnabled
        {
            get => UpdaterRegistry.IsUpdaterEnabled(_updaterId);
            set
            {
                if (value == IsEnabled) return;

                if (value)
                {
                    UpdaterRegistry.EnableUpdater(_updaterId);
                }
                else
                {
                    UpdaterRegistry.DisableUpdater(_updaterId);
                }
            }
        }

        /// <summary>
        /// Registers the updater (optional: documents stay usable without the add-in) with its triggers.
        /// </summary>
        public void Register()
        {
            UpdaterRegistry.RegisterUpdater(this, true);
            AddTriggers();
        }

        /// <summary>
        /// Adds the element filters and change types that set the updater off.
        /// </summary>
        protected abstract void AddTriggers();

        protected void AddTrigger(ElementFilter filter, ChangeType changeType) =>
            UpdaterRegistry.AddTrigger(_updaterId, filter, changeType);

        public abstract void Execute(UpdaterData data);

        public UpdaterId GetUpdaterId() => _updaterId;

        public ChangePriority GetChangePriority() => ChangePriority.MEPAccessoriesFittingsSegmentsWires;

        public string GetUpdaterName() => GetType().Name;

        public string GetAdditionalInformation() => $"{nameof(ZALLATRA)}: {GetUpdaterName()}";
    }
}
