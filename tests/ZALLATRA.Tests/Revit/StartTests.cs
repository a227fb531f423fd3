using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using ZALLATRA.Logic;
using ZALLATRA.Logic.Application;
using ZALLATRA.Revit.AddIn;
using ZALLATRA.Revit.AddIn.Commands;
using ZALLATRA.Revit.DependencyInjection;
using ZALLATRA.Revit.Logic.Parameters;
using ZALLATRA.Revit.Utils.Updaters;
using static ZALLATRA.Logic.Model.Context;

namespace ZALLATRA.Tests.Revit
{
    /// <summary>
    /// The add-in's services, Revit's ribbon and its updater registry are static, so these tests run apart.
    /// </summary>
    [CollectionDefinition(nameof(RevitStartCollection), DisableParallelization = true)]
    public class RevitStartCollection
    {
    }

    /// <summary>
    /// The start of the add-in as Revit (the stand-in) drives it: OnStartup, then the ribbon commands.
    /// </summary>
    [Collection(nameof(RevitStartCollection))]
    public class StartTests
    {
        [Fact]
        public void OnStartup_RegistersServicesUpdatersAndRibbon()
        {
            var reported = new List<Exception>();
            EventHandler<Exception> report = (_, exception) => reported.Add(exception);
            var application = new UIControlledApplication(new Application("2024"));

            Logger.OnException += report;
            try
            {
                Assert.Equal(Result.Succeeded, new ExternalApplication().OnStartup(application));
            }
            finally
            {
                Logger.OnException -= report;
            }

            var services = Locator.Get<IServiceProviderIsService>();
            Assert.All(new[] { typeof(SharedParametersLogic), typeof(CableTrays), typeof(Quantities), typeof(Setting) },
                type => Assert.True(services.IsService(type), type.Name));

            var updaters = Locator.Get<List<Updater>>();
            Assert.Equal(2, updaters.Count);
            Assert.All(updaters, x => Assert.True(UpdaterRegistry.IsUpdaterRegistered(x.GetUpdaterId())));

            var tab = ComponentManager.Ribbon.FindTab("ZALLATRA");
            Assert.Equal(new[] { "ZALLATRA", ZALLATRA.Revit.Resources.Ribbon.Panel_Tools }, tab.Panels.Select(x => x.Source.Name));

            // The buttons go to the last panel. Their pictures need WPF: where it is missing (Mono), the
            // first picture fails the ribbon step, and the builder reports that through Logger.
            var buttons = application.GetRibbonPanels("ZALLATRA").Last().GetItems().Cast<PushButton>().ToList();
            Assert.Equal(typeof(CreateCableTrayCommand).FullName, buttons.First().ClassName);
            Assert.True(buttons.Count == 5 || reported.Single() is System.IO.FileNotFoundException, string.Join("; ", reported));
        }

        [Theory]
        [InlineData(typeof(CreateCableTrayCommand))]
        [InlineData(typeof(MountingSystemCommand))]
        [InlineData(typeof(QuantitiesCommand))]
        public void Command_BindsSharedParametersBeforeItsWindow(Type commandType)
        {
            var application = new Application("2024");
            new ExternalApplication().OnStartup(new UIControlledApplication(application));
            var document = application.NewProjectDocument(UnitSystem.Metric);
            var message = string.Empty;

            // The window needs WPF and may fail here; the parameters are bound before it.
            ((IExternalCommand)Activator.CreateInstance(commandType))
                .Execute(new ExternalCommandData { Application = new UIApplication(application) }, ref message, new ElementSet());

            Assert.All(typeof(AppConstants.SharedParameters).GetFields(BindingFlags.Public | BindingFlags.Static), field =>
            {
                var element = SharedParameterElement.Lookup(document, (Guid)field.GetValue(null));
                Assert.NotNull(element);
                Assert.IsType<InstanceBinding>(document.ParameterBindings.get_Item(element.GetDefinition()));
            });
        }
    }
}
