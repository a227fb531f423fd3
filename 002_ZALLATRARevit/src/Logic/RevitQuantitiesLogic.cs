/*
 * Creates and lists quantity schedules in the open Revit document, and runs both operations
 * through RevitTask. Create first picks an unused name among schedules whose names start with
 * "ZALLATRA" or "ЭСКМ". It then builds a multi-category schedule in one transaction. The schedule
 * gets shared parameter columns and the instance comments column, each with its heading, sheet
 * width, number format, total, filters and sort order, and itemizing is turned off. The local
 * helper AddSharedParameterField fills the sort list as a side effect, so that list is applied
 * last. GetQuantities reads back every schedule with those prefixes as proxies with their rows.
 */
using Autodesk.Revit.DB;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.Async;
using ZALLATRA.Revit.Documents;
using ZALLATRA.Revit.Logic.Parameters.Shared;
using ZALLATRA.Revit.Logic.RevitVersions;
using ZALLATRA.Revit.Resources;
using ZALLATRA.Revit.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZALLATRA.Revit.Logic
{
    public class RevitQuantitiesLogic
    {
        private readonly RevitContext _revitContext;
        /// <summary>
        /// Begins with "ZALLATRA", so every schedule Create makes passes the prefix filters in both
        /// Create and GetQuantities.
        /// </summary>
        private readonly string _defaultName = $"ZALLATRA_{ProjectLocalization.Quantities}";

        public RevitQuantitiesLogic(RevitContext revitContext)
        {
            _revitContext = revitContext;
        }

        public async Task<bool> Create() =>
            await RevitTask.RunAsync(() =>
            {
                // These names are only used to avoid a clash with the new schedule's name.
                var viewSchedules = _revitContext.Document.GetElementsOfClassIsNotElementType<ViewSchedule>()
                    .Where(x => x.Name.StartsWith("ZALLATRA") || x.Name.StartsWith("ЭСКМ"))
                    .ToList();

                var name = NameUtils.GetNextName(_defaultName, viewSchedules.Select(x => x.Name).ToArray());

                var sharedParameters = _revitContext.Document.GetElementsOfClass<SharedParameterElement>();
                // Used further down to decide which column must be non-empty for a row to appear.
                var typeSharedParameters = SharedParametersUtils.GetTypeSharedParameterGuids(_revitContext.Document, sharedParameters);

                var fieldIndex = 0;
                // Filled by AddSharedParameterField. ADSK_Type is inserted at the front and
                // ADSK_Description is appended. With Description added fourth and Type fifth, the
                // list is [Description] and then [Type, Description], so rows sort by type and
                // then by description.
                var sortGroupFields = new List<ScheduleSortGroupField>();

                // Adds the shared parameter with this GUID as an instance column. It throws
                // KeyNotFoundException carrying the GUID when the project has no such shared
                // parameter element, and NullReferenceException when AddField returns null; either
                // one stops Create before the schedule is finished.
                ScheduleField AddSharedParameterField(ViewSchedule viewSchedule, Guid guid)
                {
                    fieldIndex++;

                    var elementId = sharedParameters.FirstOrDefault(n => n.GuidValue == guid)?.Id
                        ?? throw new KeyNotFoundException($"[{guid}]");

                    var scheduleField = viewSchedule.Definition.AddField(ScheduleFieldType.Instance, elementId)
                        ?? throw new NullReferenceException(nameof(ScheduleField));

                    if (guid == AppConstants.SharedParameters.ADSK_Description)
                        sortGroupFields.Add(new ScheduleSortGroupField(scheduleField.FieldId, ScheduleSortOrder.Ascending));
                    else if (guid == AppConstants.SharedParameters.ADSK_Type)
                        sortGroupFields.Insert(0, new ScheduleSortGroupField(scheduleField.FieldId, ScheduleSortOrder.Ascending));

                    return scheduleField;
                }

                // Static, so it cannot touch sortGroupFields. It returns null when the built-in
                // parameter gives an invalid id, and otherwise adds an instance or type column
                // depending on isInstance.
                static ScheduleField AddBuiltInParameterField(ViewSchedule viewSchedule, BuiltInParameter builtInParameter, bool isInstance)
                {
                    var elementId = new ElementId(builtInParameter);

                    if (elementId == ElementId.InvalidElementId)
                        return null;

                    var scheduleFieldType = isInstance ? ScheduleFieldType.Instance : ScheduleFieldType.ElementType;

                    return viewSchedule.Definition.AddField(scheduleFieldType, elementId);
                }

                _revitContext.Document.Transaction(t =>
                {
                    // In the Revit API, an invalid category id creates a multi-category schedule,
                    // so elements of any category can appear.
                    var viewSchedule = ViewSchedule.CreateSchedule(
                        _revitContext.Document,
                        new ElementId(BuiltInCategory.INVALID));

                    viewSchedule.Name = name;

                    // Columns appear in the order they are added here; all ten shared parameters
                    // must exist in the project or the helper throws.
                    var ADSK_Group = AddSharedParameterField(viewSchedule, AppConstants.SharedParameters.ADSK_Group);
                    var ADSK_Floor = AddSharedParameterField(viewSchedule, AppConstants.SharedParameters.ADSK_Floor);
                    var ADSK_Position = AddSharedParameterField(viewSchedule, AppConstants.SharedParameters.ADSK_Position);
                    var ADSK_Description = AddSharedParameterField(viewSchedule, AppConstants.SharedParameters.ADSK_Description);
                    var ADSK_Type = AddSharedParameterField(viewSchedule, AppConstants.SharedParameters.ADSK_Type);
                    var ADSK_PartNr = AddSharedParameterField(viewSchedule, AppConstants.SharedParameters.ADSK_PartNr);
                    var ADSK_Manufacturer = AddSharedParameterField(viewSchedule, AppConstants.SharedParameters.ADSK_Manufacturer);
                    var ADSK_Units = AddSharedParameterField(viewSchedule, AppConstants.SharedParameters.ADSK_Units);
                    var ADSK_Count = AddSharedParameterField(viewSchedule, AppConstants.SharedParameters.ADSK_Count);
                    var ADSK_Weight = AddSharedParameterField(viewSchedule, AppConstants.SharedParameters.ADSK_Weight);
                    var ADSK_Comments = AddBuiltInParameterField(viewSchedule, BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS, true);

                    ADSK_Position.ColumnHeading = "Поз.";
                    ADSK_Description.ColumnHeading = "Наименование и техническая характеристика";
                    ADSK_Type.ColumnHeading = "Тип, марка, обозначение документа, опросного листа";
                    ADSK_PartNr.ColumnHeading = "Код продукции";
                    ADSK_Manufacturer.ColumnHeading = "Поставщик";
                    ADSK_Units.ColumnHeading = "Ед. измерения";
                    ADSK_Count.ColumnHeading = "Кол.";
                    ADSK_Weight.ColumnHeading = "Масса 1 ед., кг";
                    ADSK_Comments.ColumnHeading = "Примечание";

                    // Widths are given in millimetres and converted to the document's internal
                    // length units before they are assigned.
                    ADSK_Position.SheetColumnWidth = UnitConverter.MillimetersToInternal(20);
                    ADSK_Description.SheetColumnWidth = UnitConverter.MillimetersToInternal(130);
                    ADSK_Type.SheetColumnWidth = UnitConverter.MillimetersToInternal(60);
                    ADSK_PartNr.SheetColumnWidth = UnitConverter.MillimetersToInternal(35);
                    ADSK_Manufacturer.SheetColumnWidth = UnitConverter.MillimetersToInternal(45);
                    ADSK_Units.SheetColumnWidth = UnitConverter.MillimetersToInternal(20);
                    ADSK_Count.SheetColumnWidth = UnitConverter.MillimetersToInternal(20);
                    ADSK_Weight.SheetColumnWidth = UnitConverter.MillimetersToInternal(25);
                    ADSK_Comments.SheetColumnWidth = UnitConverter.MillimetersToInternal(40);

                    // Group and Floor stay in the definition but are not shown as columns.
                    ADSK_Group.IsHidden = true;
                    ADSK_Floor.IsHidden = true;

                    // Count shows one decimal place and drops trailing zeros, so 3.0 displays as
                    // "3" and 2.5 as "2.5".
                    var formatOptions = RevitVersionResolver.Formats.GetFormatOptions(DisplayUnitTypeProxy.DUT_UNDEFINED);
                    formatOptions.Accuracy = 0.1;
                    formatOptions.SuppressTrailingZeros = true;
                    ADSK_Count.SetFormatOptions(formatOptions);

                    // The version-specific helper decides how Count is totalled, which matters
                    // once rows are grouped by IsItemized = false.
                    RevitVersionResolver.Schedules.SetCountTotal(ADSK_Count);

                    // Only rows whose supplier contains the manufacturer the add-in writes are kept.
                    var filters = new List<ScheduleFilter>()
                    {
                        new ScheduleFilter(ADSK_Manufacturer.FieldId, ScheduleFilterType.Contains, ProjectLocalization.Manufacturer)
                    };

                    // Only the first of Description, Type, PartNr and Units that is not among the
                    // type shared parameters gets a "greater than empty string" filter, which
                    // hides rows where that column is empty. For example, if Description is a type
                    // parameter and Type is not, the filter goes on Type. If all four are type
                    // parameters, only the manufacturer filter applies.
                    if (!typeSharedParameters.Contains(AppConstants.SharedParameters.ADSK_Description))
                    {
                        filters.Add(new ScheduleFilter(ADSK_Description.FieldId, ScheduleFilterType.GreaterThan, string.Empty));
                    }
                    else if (!typeSharedParameters.Contains(AppConstants.SharedParameters.ADSK_Type))
                    {
                        filters.Add(new ScheduleFilter(ADSK_Type.FieldId, ScheduleFilterType.GreaterThan, string.Empty));
                    }
                    else if (!typeSharedParameters.Contains(AppConstants.SharedParameters.ADSK_PartNr))
                    {
                        filters.Add(new ScheduleFilter(ADSK_PartNr.FieldId, ScheduleFilterType.GreaterThan, string.Empty));
                    }
                    else if (!typeSharedParameters.Contains(AppConstants.SharedParameters.ADSK_Units))
                    {
                        filters.Add(new ScheduleFilter(ADSK_Units.FieldId, ScheduleFilterType.GreaterThan, string.Empty));
                    }

                    viewSchedule.Definition.SetFilters(filters);
                    // The sort list is filled by AddSharedParameterField, so it can only be set after
                    // every field has been added.
                    viewSchedule.Definition.SetSortGroupFields(sortGroupFields);
                    // With itemizing off, rows with equal sort values merge into one row, and
                    // Count shows their combined value.
                    viewSchedule.Definition.IsItemized = false;

                }, TransactionNames.CreateQuantities);

                // Always true once the transaction call returns; failures come out as exceptions
                // instead.
                return true;
            });

        /// <summary>
        /// Lists every schedule whose name has either prefix, ordered by name with
        /// Comparers.NumbersString. Each one is wrapped with its id value, its name and its rows,
        /// with heading rows included and isSingleFamily set to false.
        /// </summary>
        public async Task<ScheduleProxy[]> GetQuantities() =>
            await RevitTask.RunAsync(() =>
            {
                return _revitContext.Document.GetElementsOfClass<ViewSchedule>()
                   .Where(x => x.Name.StartsWith("ZALLATRA") || x.Name.StartsWith("ЭСКМ"))
                   .OrderBy(x => x.Name, Comparers.NumbersString)
                   .Select(x => new ScheduleProxy(RevitVersionResolver.GetValue(x.Id),
                       name: x.Name,
                       items: ScheduleUtils.GetScheduleItems(x, addHeads: true, isSingleFamily: false)))
                   .ToArray();
            });
    }
}
