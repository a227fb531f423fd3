using System;
using System.IO;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ZALLATRA.Revit.AddIn;
using ZALLATRA.Revit.DependencyInjection;
using ZALLATRA.Revit.Documents;
using ZALLATRA.Revit.Logic.Parameters;

namespace ZALLATRA.Tests.Revit
{
    /// <summary>
    /// The add-in started on the Revit stand-in as Revit starts it, with a settings folder of its own
    /// (Mono takes the application data folder from XDG_CONFIG_HOME), a new project document as the
    /// active one and the shared parameters bound, as the commands bind them.
    /// </summary>
    internal sealed class RevitSession
    {
        public RevitSession()
        {
            var dataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(dataFolder).FullName);

            Application = new Application("2024");
            new ExternalApplication().OnStartup(new UIControlledApplication(Application));
            Document = Application.NewProjectDocument(UnitSystem.Metric);
            UIApplication = new UIApplication(Application);
            Get<RevitContext>().Update(UIApplication);
            Get<SharedParametersLogic>().AddSharedParameters();
        }

        public Application Application { get; }

        public Document Document { get; }

        public UIApplication UIApplication { get; }

        public UIDocument UIDocument => UIApplication.ActiveUIDocument;

        public T Get<T>() => Locator.Get<T>();
    }
}
