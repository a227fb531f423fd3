using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.Documents;
using ZALLATRA.Revit.Logic.RevitVersions;

namespace ZALLATRA.Revit.Logic.Parameters
{
    /// <summary>
    /// Adds the shared parameters of <see cref="AppConstants.SharedParameters"/> to the active document.
    /// </summary>
    public class SharedParametersLogic
    {
        private readonly RevitContext _revitContext;

        public SharedParametersLogic(RevitContext revitContext)
        {
            _revitContext = revitContext;
        }

        /// <summary>
        /// Binds each parameter that the document does not bind yet as an instance parameter of cable
        /// trays and cable tray fittings (the mounts are fittings too), named as its field and with
        /// its GUID. The definitions come from a file the add-in writes for the purpose; the user's
        /// shared parameter file is set back afterwards. Parameters already bound are left as they are.
        /// </summary>
        public void AddSharedParameters()
        {
            var document = _revitContext.Document;
            var application = document.Application;
            var userFileName = application.SharedParametersFilename;
            var fileName = Path.Combine(Path.GetTempPath(), $"{nameof(ZALLATRA)}.SharedParameters.txt");

            File.WriteAllText(fileName, string.Empty);

            try
            {
                application.SharedParametersFilename = fileName;

                var definitions = application.OpenSharedParameterFile().Groups.Create(nameof(ZALLATRA)).Definitions;
                var categories = new CategorySet();
                categories.Insert(Category.GetCategory(document, BuiltInCategory.OST_CableTray));
                categories.Insert(Category.GetCategory(document, BuiltInCategory.OST_CableTrayFitting));

                var newDefinitions = typeof(AppConstants.SharedParameters)
                    .GetFields(BindingFlags.Public | BindingFlags.Static)
                    .Select(x => definitions.Create(new ExternalDefinitionCreationOptions(x.Name, GetSpecType(x.Name))
                    {
                        GUID = (Guid)x.GetValue(null)
                    }))
                    .Where(x => !document.ParameterBindings.Contains(x))
                    .ToArray();

                if (newDefinitions.Length == 0)
                {
                    return;
                }

                document.Transaction(_ => newDefinitions.ForEach(x => Revit2024.Parameters.BindingMaps.Insert(
                    document.ParameterBindings, x, new InstanceBinding(categories), ParameterGroupProxy.PG_DATA)));
            }
            finally
            {
                application.SharedParametersFilename = userFileName;
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Counts are numbers, sizes lengths, weights masses; the rest is text.
        /// </summary>
        private static ForgeTypeId GetSpecType(string name) => name switch
        {
            nameof(AppConstants.SharedParameters.ADSK_Count) => SpecTypeId.Number,
            nameof(AppConstants.SharedParameters.ADSK_Size_Length) => SpecTypeId.Length,
            nameof(AppConstants.SharedParameters.ADSK_Size_Offset) => SpecTypeId.Length,
            nameof(AppConstants.SharedParameters.ADSK_Weight) => SpecTypeId.Mass,
            nameof(AppConstants.SharedParameters.ADSK_Weight_Element) => SpecTypeId.Mass,
            _ => SpecTypeId.String.Text
        };
    }
}
