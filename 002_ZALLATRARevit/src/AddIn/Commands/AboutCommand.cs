/*
 * Ribbon command that opens the about window modally; the base constructor receives its label and
 * the large and small ribbon icons.
 */
using ZALLATRA.Revit.Ribbon.Definitions;
using ZALLATRA.UI.Windows;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using ZALLATRA.Revit.Logic;

namespace ZALLATRA.Revit.AddIn.Commands
{
    [Transaction(TransactionMode.Manual)]
    public class AboutCommand : ExternalCommandDefinition
    {
        public AboutCommand() : base(
            Resources.Ribbon.About,
            Resources.Ribbon.About_32x32,
            Resources.Ribbon.About_16x16) { }

        protected override Result Execute()
        {
            // ShowDialog blocks until the window closes, so Succeeded is returned only afterwards.
            new AboutWindow().ShowDialog();

            return Result.Succeeded;
        }
    }
}
