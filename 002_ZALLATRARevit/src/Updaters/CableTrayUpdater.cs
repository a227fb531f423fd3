using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using ZALLATRA.Logic.Model;
using ZALLATRA.Revit.DependencyInjection;
using ZALLATRA.Revit.Logic;
using ZALLATRA.Revit.Utils.Updaters;
using static ZALLATRA.Logic.Model.Context;

namespace ZALLATRA.Revit.Updaters
{
    /// <summary>
    /// The work of the cable tray updaters: fills the trays' ADSK data and keeps their offset from
    /// the level.
    /// </summary>
    public abstract class CableTrayUpdater : Updater
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly Products _products;
        private readonly UpdateStatus<CableTray> _updateStatus;
        private RevitLogic _revitLogic;

        protected CableTrayUpdater(Guid guid, UIControlledApplication application, IServiceProvider serviceProvider,
            Products products, UpdateStatus<CableTray> updateStatus)
            : base(application.ActiveAddInId, guid)
        {
            _serviceProvider = serviceProvider;
            _products = products;
            _updateStatus = updateStatus;
        }

        /// <summary>
        /// The tray work for those of ids that are trays of the add-in's types (named as the
        /// quantities count them) and not just updated; trays of other types are left as they are.
        /// </summary>
        protected void Update(Document document, ICollection<ElementId> ids) =>
            _updateStatus.Update(document, ids.Where(x => document.GetElement(x).Name is var name &&
                (name.StartsWith("ZALLATRA") || name.StartsWith("ЭСКМ"))), cableTrayIds =>
            {
                RevitLogic.SetDataIdentity(document, _products, cableTrayIds);

                // UpdateOffsetFromLevel reads the settings through its Context, which a Setting sets.
                _revitLogic ??= (RevitLogic)_serviceProvider.Get<Setting>().Logic.Revit;
                _revitLogic.UpdateOffsetFromLevel(cableTrayIds);
            });
    }
}
