using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using ZALLATRA.Logic.Model;
using ZALLATRA.Revit.Utils.Updaters;

namespace ZALLATRA.Revit.Updaters
{
    /// <summary>
    /// Fills the data of cable trays again when their size, type, offset or length change.
    /// </summary>
    public class CableTrayModifyUpdater : CableTrayUpdater
    {
        public CableTrayModifyUpdater(UIControlledApplication application, IServiceProvider serviceProvider,
            Products products, UpdateStatus<CableTray> updateStatus)
            : base(new Guid("75d88134-89c5-46c7-945c-8b5e0b69d4c4"), application, serviceProvider, products, updateStatus)
        {
        }

        public override void Execute(UpdaterData data) => Update(data.GetDocument(), data.GetModifiedElementIds());

        protected override void AddTriggers()
        {
            var filter = new ElementClassFilter(typeof(CableTray));

            AddTrigger(filter, Element.GetChangeTypeParameter(new ElementId(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM)));
            AddTrigger(filter, Element.GetChangeTypeParameter(new ElementId(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM)));
            AddTrigger(filter, Element.GetChangeTypeParameter(new ElementId(BuiltInParameter.RBS_OFFSET_PARAM)));
            AddTrigger(filter, Element.GetChangeTypeParameter(new ElementId(BuiltInParameter.ELEM_TYPE_PARAM)));
            // The count is the tray's length, which changes with its geometry.
            AddTrigger(filter, Element.GetChangeTypeGeometry());
        }
    }
}
