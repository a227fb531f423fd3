using Autodesk.Revit.DB;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Revit.Logic.Parameters;

namespace ZALLATRA.Revit.Logic.RevitVersions
{
    /// <summary>
    /// The calls whose form depends on the Revit version, handed to the body for this one (2024).
    /// </summary>
    public static class RevitVersionResolver
    {
        public static long GetValue(ElementId elementId) => Revit2024.ElementId.GetValue(elementId);

        public static ElementId NewElementId(long id) => Revit2024.ElementId.NewElementId(id);

        public static class Formats
        {
            public static FormatOptions GetFormatOptions(DisplayUnitTypeProxy displayUnitType) =>
                new FormatOptions(ForgeConverter.GetDisplayUnitId(displayUnitType));
        }

        public static class Schedules
        {
            /// <summary>
            /// Shows the field's total, where the field can be totalled.
            /// </summary>
            public static void SetCountTotal(ScheduleField scheduleField) => Revit2017.Schedules.SetTotalDisplayType(scheduleField);
        }
    }
}
