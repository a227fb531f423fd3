/*
 * Revit add-in entry point that sets everything up at startup through one fluent builder chain.
 * The chain registers services in the container, sets up async Revit access, builds the ribbon
 * tab, panels and command buttons, and then registers the cable tray updaters through the
 * UpdaterManager. After the chain runs, a file logger is created and subscribed to the shared
 * Logger's exception event. The commands resolve their services from this container, so every type
 * they Get must appear in the registration list below.
 */
using Autodesk.Revit.UI;
using ZALLATRA.Logic;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.AddIn.Commands;
using ZALLATRA.Revit.Application;
using ZALLATRA.Revit.DependencyInjection;
using ZALLATRA.Revit.Logic;
using ZALLATRA.Revit.Logic.Parameters;
using ZALLATRA.Revit.Logic.Parameters.Shared;
using ZALLATRA.Revit.Updaters;
using ZALLATRA.Revit.Utils.Updaters;
using NLog;
using ZALLATRA.UI.Windows;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Windows;
using Application = Autodesk.Revit.ApplicationServices.Application;
using ZALLATRA.Revit.Ribbon.Definitions;
using static ZALLATRA.Logic.Model.Context;
using System.Windows.Media;
using ZALLATRA.Revit.Resources;
using ZALLATRA.Revit.Ribbon;
using ZALLATRA.Revit.Utils;
using Logger = ZALLATRA.Logic.Logger;
using ZALLATRA.Logic.Model;

namespace ZALLATRA.Revit.AddIn
{
    public class ExternalApplication : IExternalApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
            // Loaded first, before the service and ribbon setup that follow.
            AssemblyUtils.LoadProjectAssemblies("Microsoft.Xaml.Behaviors.dll");
            application
                .StartBuilding(Resources.Ribbon.Panel_ZALLATRA)
                .AddServices((serviceCollection, currentScope) =>
                    {
                        serviceCollection.AddToScope<RuntimeSettings>(currentScope);
                        serviceCollection.AddSingleton<AppSettings>();

                        // Transient: each resolve creates a new CableTrays, Quantities or Setting,
                        // so no state carries over between command runs.
                        serviceCollection.AddTransient<CableTrays>();
                        serviceCollection.AddTransient<Quantities>();
                        serviceCollection.AddTransient<Setting>();

                        // Singletons are created once and shared by every resolver for the
                        // add-in's lifetime.
                        serviceCollection.AddSingleton<Products>();

                        serviceCollection.AddTransient<IRevitLogic, RevitLogic>();
                        serviceCollection.AddSingleton<SharedParametersLogic>();

                        serviceCollection.AddTransient<SharedParametersUtils>();

                        serviceCollection.AddSingleton<CableTrayAddUpdater>();
                        serviceCollection.AddSingleton<CableTrayModifyUpdater>();
                        serviceCollection.AddSingleton<UpdateStatus<Autodesk.Revit.DB.Electrical.CableTray>>();
                        serviceCollection.AddSingleton<UpdaterManager>();

                        // The list is built from the two singleton updaters, so it holds the same
                        // instances that resolving them by type returns.
                        serviceCollection.AddSingleton(x => new List<Updater>
                        {
                            x.Get<CableTrayAddUpdater>(),
                            x.Get<CableTrayModifyUpdater>()
                        });

                    }, nameof(ZALLATRA)
                ).AddRevitAsync()
                .AddRibbon((builder, ribbonFactory) =>
                {
                    // The tab and the first panel both use the application name; AddLogo later
                    // finds them by exactly this name.
                    ribbonFactory.CreateRibbonTab(builder.ApplicationName, RibbonVisible.Project);

                    ribbonFactory.CreateRibbonPanel(builder.ApplicationName, RibbonVisible.Project);
                    ribbonFactory.CreateRibbonPanel(Resources.Ribbon.Panel_Tools, RibbonVisible.Project);

                    ribbonFactory
                        .AddPushButton(new CreateCableTrayCommand(), RibbonVisible.All);

                    ribbonFactory
                        .AddPushButton(new MountingSystemCommand(), RibbonVisible.All);

                    ribbonFactory
                        .AddPushButton(new QuantitiesCommand(), RibbonVisible.All);

                    ribbonFactory
                        .AddPushButton(new SettingsCommand(), RibbonVisible.All);

                    ribbonFactory
                        .AddPushButton(new AboutCommand(), RibbonVisible.All);

                    // Called last in the ribbon step, after the tab and panel exist; without them
                    // the lookups find nothing and the logo is skipped.
                    AddLogo(builder.ApplicationName, builder.ApplicationName);
                })
                .RegisterUpdaters((builder, updaterManager) =>
                {
                    // Runs as the final step of the chain, after the services and ribbon are in
                    // place.
                    updaterManager.RegisterUpdaters();
                });

            // Created only after the builder chain, so exceptions raised earlier are not written
            // by this logger; entries go to Debug.log in the AppPaths logs folder.
            var logger = Logger.GetNLogger(Resources.Ribbon.Panel_ZALLATRA, Locator.Get<AppPaths>().Logs, "Debug.log");
            // Every exception raised through Logger.OnException is written at Error level; the
            // handler is not removed in OnShutdown.
            Logger.OnException += (_, exception) => logger.Error(exception);

            return Result.Succeeded;
        }

        /// <summary>
        /// Nothing is unregistered or disposed here.
        /// </summary>
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        /// <summary>
        /// Adds a logo to the named panel of the named tab; at the call site both names are the
        /// application name.
        /// </summary>
        static void AddLogo(string tabName, string panelName)
        {
            var ribbonTab = ComponentManager
                .Ribbon
                .Tabs
                .FirstOrDefault(x => x.Name == tabName);

            // Panels are matched by Source.Name; a missing tab makes the ?. operator yield null
            // here.
            var ribbonPanel = ribbonTab?
                .Panels
                .FirstOrDefault(x => x.Source.Name == panelName);

            // If the tab or panel is missing, the ribbon is left unchanged and no error is raised.
            if (ribbonPanel is null) return;

            // An empty 72 by 72 label gives the panel room for the logo, which is drawn as the
            // panel's background.
            ribbonPanel.Source.Items.Add(new Autodesk.Windows.RibbonLabel
            {
                Height = 72,
                Width = 72
            });

            // The 72 by 95 bitmap is anchored at the top-left corner, and Stretch.Fill scales it
            // to the whole panel without keeping its aspect ratio.
            ribbonPanel.CustomPanelBackground = new ImageBrush
            {
                ImageSource = BitmapUtils.ToBitmapImage(Resources.Ribbon.Logo_72x95),
                AlignmentX = AlignmentX.Left,
                AlignmentY = AlignmentY.Top,
                Stretch = Stretch.Fill
            };
        }
    }
}
