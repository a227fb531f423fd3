/*
 * Starts the add-in on a fresh application without RevitSession and binds the shared parameters.
 * It checks that the schedule made by RevitQuantitiesLogic.Create is the one a second instance's
 * GetQuantities lists by name.
 */
using System.Linq;
using System.Threading.Tasks;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using ZALLATRA.Revit.AddIn;
using ZALLATRA.Revit.DependencyInjection;
using ZALLATRA.Revit.Documents;
using ZALLATRA.Revit.Logic;
using ZALLATRA.Revit.Logic.Parameters;

namespace ZALLATRA.Tests.Revit
{
    [Collection(nameof(RevitStartCollection))]
    public class ScheduleTests
    {
        /// <summary>
        /// The count column's format names no unit (DUT_UNDEFINED): it must still give Revit a unit.
        /// </summary>
        [Fact]
        public async Task Create_MakesTheScheduleThatGetQuantitiesLists()
        {
            var application = new Application("2024");
            new ExternalApplication().OnStartup(new UIControlledApplication(application));
            var document = application.NewProjectDocument(UnitSystem.Metric);
            var revitContext = ServiceProvider.Get<RevitContext>();
            ServiceProvider.Get<SharedParametersLogic>().AddSharedParameters();

            Assert.True(await new RevitQuantitiesLogic(revitContext).Create());

            var schedule = (await new RevitQuantitiesLogic(revitContext).GetQuantities()).Single();
            Assert.Equal(document.GetElementsOfClass<ViewSchedule>().Single().Name, schedule.Name);
            // Nothing is placed, so the only item is the heading row.
            Assert.StartsWith("Поз.", schedule.Items.Single());
        }
    }
}
