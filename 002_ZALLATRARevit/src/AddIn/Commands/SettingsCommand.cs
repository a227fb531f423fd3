/*
 * Ribbon command that opens the settings window modally. It passes the window a Setting instance
 * from the service container and skips the shared-parameter step the other commands run.
 */
using ZALLATRA.Revit.DependencyInjection;
using ZALLATRA.Revit.Ribbon.Definitions;
using ZALLATRA.UI.Windows;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using static ZALLATRA.Logic.Model.Context;
using ZALLATRA.Revit.Logic;

namespace ZALLATRA.Revit.AddIn.Commands
{
    [Transaction(TransactionMode.Manual)]
    public class SettingsCommand : ExternalCommandDefinition
    {
        public SettingsCommand() : base(
            Resources.Ribbon.Settings,
            Resources.Ribbon.Settings_32x32,
            Resources.Ribbon.Settings_16x16) { }

        protected override Result Execute()
        {
            // Setting is transient, so each opening gets a new instance; ShowDialog blocks until
            // the window closes.
            new SettingsWindow(ServiceProvider.Get<Setting>()).ShowDialog();

            return Result.Succeeded;
        }
    }
}
