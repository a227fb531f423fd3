using System;
using Autodesk.Revit.UI;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using ZALLATRA.Logic;
using ZALLATRA.Logic.Application;
using ZALLATRA.Revit.Async;
using ZALLATRA.Revit.DependencyInjection;
using ZALLATRA.Revit.Documents;
using ZALLATRA.Revit.Ribbon;
using ZALLATRA.Revit.Utils.Updaters;
using ServiceProvider = ZALLATRA.Revit.DependencyInjection.ServiceProvider;

namespace ZALLATRA.Revit.Application
{
    /// <summary>
    /// The add-in's start-up steps, in the order OnStartup chains them. A step that throws is
    /// reported through Logger and the chain goes on.
    /// </summary>
    public class ExternalApplicationBuilder
    {
        private readonly UIControlledApplication _application;

        public ExternalApplicationBuilder(string applicationName, UIControlledApplication application)
        {
            ApplicationName = applicationName;
            _application = application;
        }

        public string ApplicationName { get; }

        /// <summary>
        /// Builds the container from addServices' registrations, plus Revit's application, the
        /// RevitContext and the AppPaths where addServices has none, and resolves through the scope.
        /// </summary>
        public ExternalApplicationBuilder AddServices(Action<IServiceCollection, ServiceScope> addServices, string scopeName) => Step(() =>
        {
            var services = new ServiceCollection();

            addServices(services, new ServiceScope(scopeName));

            services.TryAddSingleton(_application);
            services.TryAddSingleton<RevitContext>();
            services.TryAddSingleton(_ => AppPaths.Create());

            ServiceProvider.Current = services.BuildServiceProvider().CreateScope().ServiceProvider;
        });

        /// <summary>
        /// Starts RevitTask's external event and has the RevitContext follow the active view's
        /// document.
        /// </summary>
        public ExternalApplicationBuilder AddRevitAsync() => Step(() =>
        {
            var revitContext = ServiceProvider.Get<RevitContext>();

            RevitTask.Start(revitContext);
            _application.ViewActivated += (sender, _) => revitContext.Update((UIApplication)sender);
        });

        public ExternalApplicationBuilder AddRibbon(Action<ExternalApplicationBuilder, RibbonFactory> addRibbon) => Step(() =>
            addRibbon(this, new RibbonFactory(_application, ServiceProvider.Get<RevitContext>())));

        public ExternalApplicationBuilder RegisterUpdaters(Action<ExternalApplicationBuilder, UpdaterManager> registerUpdaters) => Step(() =>
            registerUpdaters(this, ServiceProvider.Get<UpdaterManager>()));

        private ExternalApplicationBuilder Step(Action step)
        {
            try
            {
                step();
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }

            return this;
        }
    }
}
