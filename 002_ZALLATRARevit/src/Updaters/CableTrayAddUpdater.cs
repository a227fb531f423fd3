using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using ZALLATRA.Logic.Model;
using ZALLATRA.Revit.Utils.Updaters;

namespace ZALLATRA.Revit.Updaters
{
    /// <summary>
    /// Fills the data of cable trays when they are added.
    /// </summary>
    public class CableTrayAddUpdater : CableTrayUpdater
    {
        public CableTrayAddUpdater(UIControlledApplication application, IServiceProvider serviceProvider,
            Products products, UpdateStatus<CableTray> updateStatus)
            : base(new Guid("937fac40-cc5b-4d7c-8a2b-da7e32e5561b"), application, serviceProvider, products, updateStatus)
        {
        }

        public override void Execute(UpdaterData data) => Update(data.GetDocument(), data.GetAddedElementIds());

        protected override void AddTriggers() =>
            AddTrigger(new ElementClassFilter(typeof(CableTray)), Element.GetChangeTypeElementAddition());
    }
}
