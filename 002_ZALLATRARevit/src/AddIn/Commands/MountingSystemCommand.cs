/*
 * Ribbon command that ensures the shared parameters are added and then opens the mounting system
 * window. The window works on a CableTrays instance from the service container.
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
    public class MountingSystemCommand : ExternalCommandDefinition
    {
        public MountingSystemCommand() : base(
            Resources.Ribbon.MountingSystem,
            Resources.Ribbon.MountingSystem_32x32,
            Resources.Ribbon.MountingSystem_16x16) { }

        protected override Result Execute()
        {
            // Runs on every click and always before the window is shown.
            ServiceProvider.Get<SharedParametersLogic>().AddSharedParameters();

            // CableTrays is transient, so each run gets a fresh instance that is not shared with
            // the cable tray command.
            AppWindows.ShowMountingSystemWindow(ServiceProvider.Get<CableTrays>());

            return Result.Succeeded;
        }
    }
}
