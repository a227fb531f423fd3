// The host's part, for trying the add-in here: what Revit does when it loads ZALLATRA and a ribbon button is
// pressed, over the Revit stand-in (stubs/Revit). Usage: Host.exe CreateCableTray|MountingSystem|Quantities|Settings|About
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using ZALLATRA.Logic;
using ZALLATRA.Revit.AddIn;
using ZALLATRA.Revit.DependencyInjection;
using ZALLATRA.Revit.Utils.Updaters;

namespace Host
{
    internal static class Program
    {
        private static readonly string[] Commands = { "CreateCableTray", "MountingSystem", "Quantities", "Settings", "About" };

        private static int Main(string[] args)
        {
            var commandName = args.FirstOrDefault();

            if (!Commands.Contains(commandName))
            {
                Console.WriteLine($"Usage: Host.exe {string.Join("|", Commands)}");
                return 1;
            }

            // What the add-in reports through its Logger (e.g. WPF, which Mono lacks) is printed, and the host goes on.
            Logger.OnException += (_, exception) => Console.WriteLine($"    reported: {exception.GetType().Name}: {exception.Message}");

            var application = new Application("2024");
            var uiControlledApplication = new UIControlledApplication(application);

            Console.WriteLine("OnStartup");
            Console.WriteLine($"  {new ExternalApplication().OnStartup(uiControlledApplication)}");

            Console.WriteLine("Ribbon");
            foreach (var tab in ComponentManager.Ribbon.Tabs)
            {
                Console.WriteLine($"  tab {tab.Name}");

                foreach (var panel in tab.Panels)
                {
                    Console.WriteLine($"    panel {panel.Source.Name}");

                    foreach (var item in panel.Source.Items)
                    {
                        Console.WriteLine($"      {item.GetType().Name} {item.Name ?? $"{item.Width}x{item.Height}"} {item.Text}");
                    }
                }
            }

            Console.WriteLine("Updaters");
            foreach (var updater in Locator.Get<List<Updater>>())
            {
                var id = updater.GetUpdaterId();
                Console.WriteLine($"  {updater.GetUpdaterName()}: registered {UpdaterRegistry.IsUpdaterRegistered(id)}, enabled {UpdaterRegistry.IsUpdaterEnabled(id)}");
            }

            // A new project from the template has a level, its plan and the cable tray types.
            var document = application.NewProjectDocument(UnitSystem.Metric);
            Console.WriteLine($"Document {document.Title}: {new FilteredElementCollector(document).OfClass(typeof(Level)).Count()} level(s)");

            var command = (IExternalCommand)Activator.CreateInstance(typeof(ExternalApplication).Assembly.GetType($"ZALLATRA.Revit.AddIn.Commands.{commandName}Command"));
            var message = string.Empty;

            Console.WriteLine($"Command {commandName}");
            Console.WriteLine($"  {command.Execute(new ExternalCommandData { Application = new UIApplication(application) }, ref message, new ElementSet())}");
            Console.WriteLine($"  shared parameters in the document: {new FilteredElementCollector(document).OfClass(typeof(SharedParameterElement)).Count()}");

            return 0;
        }
    }
}
