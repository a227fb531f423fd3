using System.Linq;
using Autodesk.Revit.DB;

namespace ZALLATRA.Revit.Utils
{
    public static class ScheduleUtils
    {
        /// <summary>
        /// The rows of the schedule's body, each as its cells' text joined by tabs. The body starts
        /// with the column headings when the schedule shows them; addHeads keeps that row.
        /// isSingleFamily does not change how the rows are read.
        /// </summary>
        public static string[] GetScheduleItems(ViewSchedule viewSchedule, bool addHeads, bool isSingleFamily)
        {
            var body = viewSchedule.GetTableData().GetSectionData(SectionType.Body);
            var firstRow = addHeads || !viewSchedule.Definition.ShowHeaders ? 0 : 1;

            return Enumerable.Range(firstRow, body.NumberOfRows - firstRow)
                .Select(row => string.Join("\t", Enumerable.Range(0, body.NumberOfColumns)
                    .Select(column => viewSchedule.GetCellText(SectionType.Body, row, column))))
                .ToArray();
        }
    }
}
