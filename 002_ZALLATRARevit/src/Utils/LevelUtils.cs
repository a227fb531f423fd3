using System.Linq;
using Autodesk.Revit.DB;
using ZALLATRA.Revit.Documents;

namespace ZALLATRA.Revit.Utils
{
    public static class LevelUtils
    {
        /// <summary>
        /// The level with levelId when there is one; else the level of the active plan view; else the
        /// lowest building story (or the lowest level). Null only in a document without levels.
        /// </summary>
        public static Level GetActiveLevel(Document document, long levelId) =>
            (levelId > 0 ? document.GetElementAs<Level>(levelId) : null) ??
            document.ActiveView?.GenLevel ??
            document.GetElementsOfClass<Level>()
                .OrderByDescending(x => x.get_Parameter(BuiltInParameter.LEVEL_IS_BUILDING_STORY)?.AsInteger() == 1)
                .ThenBy(x => x.Elevation)
                .FirstOrDefault();
    }
}
