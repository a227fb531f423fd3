// Stand-in for the Revit 2024 API (host program, not available here): schedules. A schedule records its fields,
// filters and sorting, and computes the rows it shows from the document's elements when its table is read.
// Body section: a row of column headings (when ShowHeaders), then one row per element (itemized) or per group of
// equal sort/group values (not itemized: Count and Totals fields add up, other cells show the value shared by the
// group, or nothing when it varies). Hidden fields are no columns. Header section: one row with the name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ScheduleFieldType { Instance = 0, ElementType = 1, Count = 2 }
    public enum ScheduleFilterType
    {
        Equal = 0, NotEqual, GreaterThan, GreaterThanOrEqual, LessThan, LessThanOrEqual, Contains, NotContains,
        BeginsWith, NotBeginsWith, EndsWith, NotEndsWith, HasParameter, HasValue, HasNoValue,
    }
    public enum ScheduleSortOrder { Ascending = 0, Descending = 1 }
    public enum ScheduleFieldDisplayType { Standard = 0, Totals = 1, MinMax = 2, Max = 3, Min = 4 }
    public enum SectionType { None = -1, Header = 0, Body = 1, Summary = 2, Footer = 3 }

    public static class UnitUtils
    {
        public static bool IsUnit(ForgeTypeId unitTypeId) => unitTypeId?.TypeId.StartsWith("autodesk.unit.unit:") == true;
    }

    public class FormatOptions
    {
        private ForgeTypeId _unit = UnitTypeId.General;
        public FormatOptions() => UseDefault = true;
        public FormatOptions(ForgeTypeId unitTypeId) => SetUnitTypeId(unitTypeId);
        public bool UseDefault { get; set; }
        public double Accuracy { get; set; } = 0.01;
        public bool SuppressTrailingZeros { get; set; }
        public ForgeTypeId GetUnitTypeId() => _unit;
        public void SetUnitTypeId(ForgeTypeId unitTypeId)
        {
            if (!UnitUtils.IsUnit(unitTypeId)) throw new ArgumentException("unitTypeId is not a unit identifier.");
            _unit = unitTypeId;
        }
        internal FormatOptions Clone() => (FormatOptions)MemberwiseClone();
    }

    public class ScheduleFieldId : IEquatable<ScheduleFieldId>
    {
        public ScheduleFieldId(int id) => IntegerValue = id;
        public int IntegerValue { get; }
        public bool Equals(ScheduleFieldId other) => other is not null && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ScheduleFieldId);
        public override int GetHashCode() => IntegerValue;
        public static bool operator ==(ScheduleFieldId a, ScheduleFieldId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ScheduleFieldId a, ScheduleFieldId b) => !(a == b);
    }

    public class SchedulableField
    {
        public SchedulableField() : this(ScheduleFieldType.Instance, ElementId.InvalidElementId) { }
        public SchedulableField(ScheduleFieldType fieldType, ElementId parameterId) { FieldType = fieldType; ParameterId = parameterId; }
        public ScheduleFieldType FieldType { get; set; }
        public ElementId ParameterId { get; set; }
        public string GetName(Document document) => ViewSchedule.FieldName(document, FieldType, ParameterId);
        public override bool Equals(object obj) => obj is SchedulableField f && f.FieldType == FieldType && f.ParameterId == ParameterId;
        public override int GetHashCode() => ParameterId.GetHashCode() ^ (int)FieldType;
    }

    internal sealed record FieldState(int Id, ScheduleFieldType Type, ElementId ParameterId, string Heading, bool Hidden, double Width,
        ScheduleFieldDisplayType Display, FormatOptions Format);

    public class ScheduleField
    {
        private readonly ViewSchedule _schedule;
        internal ScheduleField(ViewSchedule schedule, ScheduleFieldId id) { _schedule = schedule; FieldId = id; }
        private FieldState State => _schedule.Fields.First(x => x.Id == FieldId.IntegerValue);
        private void Update(Func<FieldState, FieldState> change) =>
            _schedule.Set("fields", _schedule.Fields.Select(x => x.Id == FieldId.IntegerValue ? change(x) : x).ToArray());
        public ScheduleFieldId FieldId { get; }
        public ScheduleFieldType FieldType => State.Type;
        public ElementId ParameterId => State.ParameterId;
        public int FieldIndex => Array.FindIndex(_schedule.Fields, x => x.Id == FieldId.IntegerValue);
        public string GetName() => ViewSchedule.FieldName(_schedule.Document, FieldType, ParameterId);
        public string ColumnHeading { get => State.Heading; set => Update(x => x with { Heading = value }); }
        public bool IsHidden { get => State.Hidden; set => Update(x => x with { Hidden = value }); }
        public double SheetColumnWidth { get => State.Width; set => Update(x => x with { Width = value }); }
        public ScheduleFieldDisplayType DisplayType
        {
            get => State.Display;
            set
            {
                if (value != ScheduleFieldDisplayType.Standard && !CanTotal())
                    throw new Exceptions.InvalidOperationException("This field cannot display totals.");
                Update(x => x with { Display = value });
            }
        }
        public bool CanTotal() => FieldType == ScheduleFieldType.Count ||
                                  ViewSchedule.StorageOf(_schedule.Document, ParameterId, out var spec) is StorageType.Double or StorageType.Integer &&
                                  spec != SpecTypeId.Boolean.YesNo;
        public FormatOptions GetFormatOptions() => State.Format?.Clone() ?? new FormatOptions();
        public void SetFormatOptions(FormatOptions formatOptions) => Update(x => x with { Format = formatOptions.Clone() });
    }

    public class ScheduleFilter
    {
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType) : this(fieldId, filterType, (object)null) { }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, string value) : this(fieldId, filterType, (object)value) { }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, double value) : this(fieldId, filterType, (object)value) { }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, int value) : this(fieldId, filterType, (object)value) { }
        public ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, ElementId value) : this(fieldId, filterType, (object)value) { }
        private ScheduleFilter(ScheduleFieldId fieldId, ScheduleFilterType filterType, object value)
        {
            FieldId = fieldId; FilterType = filterType; Value = value;
        }
        internal object Value { get; }
        public ScheduleFieldId FieldId { get; }
        public ScheduleFilterType FilterType { get; }
        public bool IsStringValue => Value is string;
        public bool IsDoubleValue => Value is double;
        public bool IsIntegerValue => Value is int;
        public bool IsElementIdValue => Value is ElementId;
        public string GetStringValue() => Value as string;
        public double GetDoubleValue() => Value is double d ? d : 0;
        public int GetIntegerValue() => Value is int i ? i : 0;
        public ElementId GetElementIdValue() => Value as ElementId;
    }

    public class ScheduleSortGroupField
    {
        public ScheduleSortGroupField() { }
        public ScheduleSortGroupField(ScheduleFieldId fieldId) : this(fieldId, ScheduleSortOrder.Ascending) { }
        public ScheduleSortGroupField(ScheduleFieldId fieldId, ScheduleSortOrder sortOrder) { FieldId = fieldId; SortOrder = sortOrder; }
        public ScheduleFieldId FieldId { get; set; }
        public ScheduleSortOrder SortOrder { get; set; }
        /// <summary>
        /// ShowHeader, ShowFooter and ShowBlankLine are only stored. Rows in this stub adds no
        /// group header, footer or blank line, while Revit shows them around each group when they
        /// are set.
        /// </summary>
        public bool ShowHeader { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowBlankLine { get; set; }
        internal ScheduleSortGroupField Clone() => (ScheduleSortGroupField)MemberwiseClone();
    }

    /// <summary>A view over a schedule's recorded definition; changes need an open transaction.</summary>
    public class ScheduleDefinition
    {
        private readonly ViewSchedule _s;
        internal ScheduleDefinition(ViewSchedule schedule) => _s = schedule;
        public ElementId CategoryId => _s.Get<ElementId>("category");
        public bool IsItemized { get => _s.Get<bool?>("itemized") ?? true; set => _s.Set("itemized", value); }
        public bool ShowHeaders { get => _s.Get<bool?>("headers") ?? true; set => _s.Set("headers", value); }
        public bool ShowTitle { get => _s.Get<bool?>("title") ?? true; set => _s.Set("title", value); }
        /// <summary>
        /// The grand total flag is only stored. Rows never adds a grand total line, while Revit
        /// shows one when the flag is set.
        /// </summary>
        public bool ShowGrandTotal { get => _s.Get<bool>("grandTotal"); set => _s.Set("grandTotal", value); }

        public ScheduleField AddField(SchedulableField schedulableField) => AddField(schedulableField.FieldType, schedulableField.ParameterId);
        public ScheduleField AddField(ScheduleFieldType fieldType) => AddField(fieldType, ElementId.InvalidElementId);
        public ScheduleField AddField(ScheduleFieldType fieldType, ElementId parameterId)
        {
            if (fieldType != ScheduleFieldType.Count && ViewSchedule.StorageOf(_s.Document, parameterId, out _) == StorageType.None)
                throw new ArgumentException("The field is not schedulable.");
            var id = _s.Fields.Select(x => x.Id + 1).DefaultIfEmpty(0).Max();
            var name = ViewSchedule.FieldName(_s.Document, fieldType, parameterId);
            _s.Set("fields", _s.Fields.Append(new FieldState(id, fieldType, parameterId, name, false, 0.1, ScheduleFieldDisplayType.Standard, null)).ToArray());
            return new ScheduleField(_s, new ScheduleFieldId(id));
        }
        public int GetFieldCount() => _s.Fields.Length;
        public ScheduleFieldId GetFieldId(int index) => new ScheduleFieldId(_s.Fields[index].Id);
        public IList<ScheduleFieldId> GetFieldOrder() => _s.Fields.Select(x => new ScheduleFieldId(x.Id)).ToList();
        public ScheduleField GetField(int index) => new ScheduleField(_s, GetFieldId(index));
        public ScheduleField GetField(ScheduleFieldId fieldId) => new ScheduleField(_s, fieldId);
        public void RemoveField(ScheduleFieldId fieldId) => _s.Set("fields", _s.Fields.Where(x => x.Id != fieldId.IntegerValue).ToArray());
        /// <summary>
        /// Returns a fixed set whatever the schedule's category: Count, two instance parameters,
        /// three type parameters, and each shared parameter once as instance and once as type.
        /// Revit instead lists the fields that the schedule's category offers.
        /// </summary>
        public IList<SchedulableField> GetSchedulableFields()
        {
            var fields = new List<SchedulableField> { new SchedulableField(ScheduleFieldType.Count, ElementId.InvalidElementId) };
            fields.AddRange(new[] { BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS, BuiltInParameter.CURVE_ELEM_LENGTH }
                .Select(x => new SchedulableField(ScheduleFieldType.Instance, new ElementId(x))));
            fields.AddRange(new[] { BuiltInParameter.ALL_MODEL_DESCRIPTION, BuiltInParameter.ALL_MODEL_MANUFACTURER, BuiltInParameter.ALL_MODEL_MODEL }
                .Select(x => new SchedulableField(ScheduleFieldType.ElementType, new ElementId(x))));
            fields.AddRange(_s.Document.Elements.OfType<SharedParameterElement>()
                .SelectMany(x => new[] { ScheduleFieldType.Instance, ScheduleFieldType.ElementType }.Select(t => new SchedulableField(t, x.Id))));
            return fields;
        }

        public void AddFilter(ScheduleFilter filter) => _s.Set("filters", GetFilters().Append(filter).ToArray());
        public void SetFilters(IList<ScheduleFilter> filters) => _s.Set("filters", filters.ToArray());
        public IList<ScheduleFilter> GetFilters() => (_s.Get<ScheduleFilter[]>("filters") ?? Array.Empty<ScheduleFilter>()).ToList();
        public int GetFilterCount() => GetFilters().Count;
        public ScheduleFilter GetFilter(int index) => GetFilters()[index];
        public void ClearFilters() => SetFilters(new List<ScheduleFilter>());

        public void AddSortGroupField(ScheduleSortGroupField field) => SetSortGroupFields(GetSortGroupFields().Append(field).ToList());
        public void SetSortGroupFields(IList<ScheduleSortGroupField> fields) => _s.Set("sort", fields.Select(x => x.Clone()).ToArray());
        public IList<ScheduleSortGroupField> GetSortGroupFields() =>
            (_s.Get<ScheduleSortGroupField[]>("sort") ?? Array.Empty<ScheduleSortGroupField>()).Select(x => x.Clone()).ToList();
        public int GetSortGroupFieldCount() => GetSortGroupFields().Count;
        public void ClearSortGroupFields() => SetSortGroupFields(new List<ScheduleSortGroupField>());
    }

    public class ViewSchedule : View
    {
        internal ViewSchedule(Document document) : base(document) { }
        internal override BuiltInCategory Bic => BuiltInCategory.OST_Schedules;
        internal FieldState[] Fields => Get<FieldState[]>("fields") ?? Array.Empty<FieldState>();
        public ScheduleDefinition Definition => new ScheduleDefinition(this);
        public override string Name
        {
            get => base.Name;
            set
            {
                if (Document.Elements.OfType<ViewSchedule>().Any(x => x != this && x.Name == value))
                    throw new ArgumentException($"The name '{value}' is already in use.");
                base.Name = value;
            }
        }

        /// <summary>The invalid category makes a multi-category schedule.</summary>
        public static ViewSchedule CreateSchedule(Document document, ElementId categoryId)
        {
            document.RequireModifiable();
            var multi = categoryId == ElementId.InvalidElementId;
            var category = multi ? null : Category.GetCategory(document, categoryId) ?? throw new ArgumentException("categoryId is not a category.");
            var schedule = new ViewSchedule(document);
            schedule.S["viewType"] = ViewType.Schedule;
            schedule.S["category"] = categoryId;
            var name = multi ? "Multi-Category Schedule" : category.Name + " Schedule";
            var taken = document.Elements.OfType<ViewSchedule>().Select(x => x.Name).ToList();
            schedule.S["name"] = Enumerable.Range(1, taken.Count + 1).Select(i => i == 1 ? name : $"{name} {i}").First(x => !taken.Contains(x));
            return document.Add(schedule);
        }

        public TableData GetTableData() => new TableData(this);
        public string GetCellText(SectionType sectionType, int row, int column) => GetTableData().GetSectionData(sectionType).GetCellText(row, column);

        internal static string FieldName(Document document, ScheduleFieldType type, ElementId parameterId) =>
            type == ScheduleFieldType.Count ? "Count"
            : document.GetElement(parameterId) is SharedParameterElement shared ? shared.Name
            : ParamDef.BipName((BuiltInParameter)parameterId.Value);

        internal static StorageType StorageOf(Document document, ElementId parameterId, out ForgeTypeId spec)
        {
            spec = new ForgeTypeId();
            if (document.GetElement(parameterId) is SharedParameterElement shared)
            {
                spec = shared.Spec;
                return ParamDef.StorageOf(spec);
            }
            var bip = (BuiltInParameter)parameterId.Value;
            if (!Enum.IsDefined(typeof(BuiltInParameter), bip) || bip == BuiltInParameter.INVALID) return StorageType.None;
            var def = ParamDef.Of(bip);
            spec = def.Spec;
            return def.Storage;
        }

        private sealed class Cell
        {
            internal bool IsCount;
            internal Parameter Parameter;
            internal object Raw => IsCount ? 1 : Parameter?.Raw;
            internal string Text;
            internal double? Number => Raw switch { double d => d, int i => i, _ => null };
        }

        private Cell CellOf(Element element, FieldState field)
        {
            if (field.Type == ScheduleFieldType.Count) return new Cell { IsCount = true, Text = "1" };
            Parameter Find(Element e) => e == null ? null
                : Document.GetElement(field.ParameterId) is SharedParameterElement shared ? e.get_Parameter(shared.GuidValue)
                : e.get_Parameter((BuiltInParameter)field.ParameterId.Value);
            var type = Document.GetElement(element.GetTypeId());
            var parameter = field.Type == ScheduleFieldType.ElementType ? Find(type) : Find(element) ?? Find(type);
            return new Cell
            {
                Parameter = parameter,
                Text = parameter == null ? string.Empty : Units.Format(parameter.Spec, parameter.StorageType, parameter.Raw, field.Format, Document) ?? string.Empty,
            };
        }

        private static bool Passes(Cell cell, ScheduleFilter filter)
        {
            if (cell.Parameter == null && !cell.IsCount) return false;
            if (filter.FilterType == ScheduleFilterType.HasParameter) return true;
            if (filter.FilterType == ScheduleFilterType.HasValue) return cell.Text.Length > 0;
            if (filter.FilterType == ScheduleFilterType.HasNoValue) return cell.Text.Length == 0;
            var value = filter.Value;
            int compare;
            if (value is double or int && cell.Number is { } number) compare = number.CompareTo(Convert.ToDouble(value));
            else if (value is ElementId id) compare = cell.Raw is ElementId own && own == id ? 0 : 1;
            else compare = string.Compare(cell.Text, value?.ToString() ?? string.Empty, StringComparison.OrdinalIgnoreCase);
            var text = cell.Text.ToLowerInvariant();
            var pattern = (value?.ToString() ?? string.Empty).ToLowerInvariant();
            return filter.FilterType switch
            {
                ScheduleFilterType.Equal => compare == 0,
                ScheduleFilterType.NotEqual => compare != 0,
                ScheduleFilterType.GreaterThan => compare > 0,
                ScheduleFilterType.GreaterThanOrEqual => compare >= 0,
                ScheduleFilterType.LessThan => compare < 0,
                ScheduleFilterType.LessThanOrEqual => compare <= 0,
                ScheduleFilterType.Contains => text.Contains(pattern),
                ScheduleFilterType.NotContains => !text.Contains(pattern),
                ScheduleFilterType.BeginsWith => text.StartsWith(pattern),
                ScheduleFilterType.NotBeginsWith => !text.StartsWith(pattern),
                ScheduleFilterType.EndsWith => text.EndsWith(pattern),
                _ => !text.EndsWith(pattern),
            };
        }

        private static int Compare(Cell a, Cell b) => a.Number is { } x && b.Number is { } y
            ? x.CompareTo(y)
            : string.Compare(a.Text, b.Text, StringComparison.OrdinalIgnoreCase);

        internal string[,] Rows(SectionType section)
        {
            var fields = Fields;
            var columns = fields.Where(x => !x.Hidden).ToList();
            if (section == SectionType.Header)
                return Definition.ShowTitle ? Matrix(new[] { columns.Select((_, i) => i == 0 ? Name : string.Empty).ToArray() }, columns.Count) : new string[0, columns.Count];
            if (section != SectionType.Body) return new string[0, columns.Count];

            var definition = Definition;
            var category = definition.CategoryId;
            var elements = Document.Elements.Where(e => e is not ElementType && e is not View && e is not RevitLinkInstance &&
                                                        e.Category is { CategoryType: CategoryType.Model } c &&
                                                        (category == ElementId.InvalidElementId || c.Id == category));
            var filters = definition.GetFilters();
            var sort = definition.GetSortGroupFields();
            var rows = elements
                .Select(e => fields.ToDictionary(f => f.Id, f => CellOf(e, f)))
                .Where(cells => filters.All(f => cells.TryGetValue(f.FieldId.IntegerValue, out var cell) && Passes(cell, f)))
                .ToList();
            rows.Sort((a, b) =>
            {
                foreach (var s in sort)
                {
                    var c = Compare(a[s.FieldId.IntegerValue], b[s.FieldId.IntegerValue]);
                    if (c != 0) return s.SortOrder == ScheduleSortOrder.Ascending ? c : -c;
                }
                return 0;
            });
            var groups = definition.IsItemized
                ? rows.Select(x => new[] { x }).ToList()
                : rows.GroupBy(x => string.Join("\u0001", sort.Select(s => x[s.FieldId.IntegerValue].Text))).Select(g => g.ToArray()).ToList();
            var lines = new List<string[]>();
            if (definition.ShowHeaders) lines.Add(columns.Select(x => x.Heading).ToArray());
            foreach (var group in groups)
            {
                lines.Add(columns.Select(f =>
                {
                    var cells = group.Select(x => x[f.Id]).ToList();
                    if (f.Type == ScheduleFieldType.Count) return cells.Count.ToString();
                    if (f.Display == ScheduleFieldDisplayType.Totals && cells.All(x => x.Number.HasValue) && cells[0].Parameter is { } p)
                    {
                        var sum = cells.Sum(x => x.Number.Value);
                        return Units.Format(p.Spec, p.StorageType, p.StorageType == StorageType.Integer ? (object)(int)sum : sum, f.Format, Document);
                    }
                    // The Min, Max and MinMax display types reach this line as well, so they show
                    // the value the group shares or nothing. Revit instead shows the group's
                    // minimum, maximum or both.
                    return cells.All(x => x.Text == cells[0].Text) ? cells[0].Text : string.Empty;
                }).ToArray());
            }
            return Matrix(lines, columns.Count);
        }

        private static string[,] Matrix(IList<string[]> lines, int columns)
        {
            var matrix = new string[lines.Count, columns];
            for (var r = 0; r < lines.Count; r++)
            for (var c = 0; c < columns; c++) matrix[r, c] = lines[r][c];
            return matrix;
        }
    }

    public class TableData
    {
        private readonly ViewSchedule _schedule;
        internal TableData(ViewSchedule schedule) => _schedule = schedule;
        public int NumberOfSections => 4;
        public TableSectionData GetSectionData(SectionType sectionType) => new TableSectionData(_schedule.Rows(sectionType));
        public TableSectionData GetSectionData(int section) => GetSectionData((SectionType)section);
    }

    public class TableSectionData
    {
        private readonly string[,] _cells;
        internal TableSectionData(string[,] cells) => _cells = cells;
        public int NumberOfRows => _cells.GetLength(0);
        public int NumberOfColumns => _cells.GetLength(1);
        public int FirstRowNumber => 0;
        public int LastRowNumber => NumberOfRows - 1;
        public int FirstColumnNumber => 0;
        public int LastColumnNumber => NumberOfColumns - 1;
        public string GetCellText(int row, int column) =>
            row >= 0 && row < NumberOfRows && column >= 0 && column < NumberOfColumns
                ? _cells[row, column] : throw new ArgumentException("The cell is outside the section.");
    }
}
