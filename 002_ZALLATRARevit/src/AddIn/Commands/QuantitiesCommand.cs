/*
 * Ribbon command that ensures the shared parameters are added and then opens the quantities window
 * with a Quantities instance from the container. It reuses the table icons for its button.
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
    public class QuantitiesCommand : ExternalCommandDefinition
    {
        public QuantitiesCommand() : base(
            Resources.Ribbon.Quantities,
            Resources.Ribbon.Table_32x32,
            Resources.Ribbon.Table_16x16) { }

        protected override Result Execute()
        {
            // Runs on every click and always before the window is shown.
            ServiceProvider.Get<SharedParametersLogic>().AddSharedParameters();

            // Quantities is transient, so each run starts from a new instance.
            AppWindows.ShowQuantitiesWindow(ServiceProvider.Get<Quantities>());

            return Result.Succeeded;
        }
    }
}
