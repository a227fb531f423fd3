/*
 * Ribbon command that ensures the shared parameters are added and then opens the cable tray
 * creation window. The window gets a CableTrays instance resolved from the add-in's service
 * container.
 */
using ZALLATRA.Revit.DependencyInjection;
using ZALLATRA.Revit.Logic.Parameters;
using ZALLATRA.Revit.Resources;
using ZALLATRA.Revit.Ribbon.Definitions;
using ZALLATRA.UI.Windows;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using static ZALLATRA.Logic.Model.Context;

namespace ZALLATRA.Revit.AddIn.Commands
{
    [Transaction(TransactionMode.Manual)]
    public class CreateCableTrayCommand : ExternalCommandDefinition
    {
        public CreateCableTrayCommand() : base(
            Resources.Ribbon.CableTray,
            Resources.Ribbon.CableTray_32x32,
            Resources.Ribbon.CableTray_16x16) { }

        protected override Result Execute()
        {
            // Runs on every click and always before the window is shown.
            ServiceProvider.Get<SharedParametersLogic>().AddSharedParameters();

            // CableTrays is registered as transient, so each run hands the window a new instance.
            AppWindows.ShowCreateCableTrayWindow(ServiceProvider.Get<CableTrays>());

            return Result.Succeeded;
        }
    }
}
