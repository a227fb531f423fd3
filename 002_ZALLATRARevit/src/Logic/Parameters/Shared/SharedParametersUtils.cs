using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ZALLATRA.Revit.Logic.Parameters.Shared
{
    public class SharedParametersUtils
    {
        /// <summary>
        /// The GUIDs of those shared parameters that the document binds as type parameters.
        /// </summary>
        public static HashSet<Guid> GetTypeSharedParameterGuids(Document document, IEnumerable<SharedParameterElement> sharedParameters) =>
            new(sharedParameters
                .Where(x => document.ParameterBindings.get_Item(x.GetDefinition()) is TypeBinding)
                .Select(x => x.GuidValue));
    }
}
