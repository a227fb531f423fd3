// Stand-in for the Revit 2024 API (host program, not available here): the document, transactions, collectors,
// categories and updaters. A transaction or group snapshots the document's state when it starts and restores it
// on rollback; changes need an open transaction (ModificationOutsideTransactionException otherwise).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI.Selection;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private Dictionary<long, Element> _elements = new Dictionary<long, Element>();
        internal Dictionary<string, object> S = new Dictionary<string, object>();
        private long _nextId = 100;
        private bool _closed;

        internal Document(Application application, bool isFamilyDocument, string title)
        {
            Application = application;
            IsFamilyDocument = isFamilyDocument;
            Title = title;
            Create = new Creation.Document(this);
            Settings = new Settings(this);
            ParameterBindings = new BindingMap(this);
        }

        internal Guid Guid { get; } = Guid.NewGuid();
        internal Transaction OpenTransaction { get; set; }
        internal Selection Selection { get; set; }
        public Application Application { get; }
        public string Title { get; internal set; }
        public string PathName { get; internal set; } = string.Empty;
        public bool IsFamilyDocument { get; }
        public bool IsValidObject => !_closed;
        public bool IsModifiable => OpenTransaction != null;
        /// <summary>
        /// This is always false in this stub. In Revit, IsReadOnly is true for a document that
        /// cannot be changed, such as one opened read-only.
        /// </summary>
        public bool IsReadOnly => false;
        public Creation.Document Create { get; }
        public Settings Settings { get; }
        public BindingMap ParameterBindings { get; }
        public View ActiveView => GetElement(Get<ElementId>("activeView") ?? ElementId.InvalidElementId) as View;

        internal IEnumerable<Element> Elements => _elements.Values.OrderBy(x => x.Id.Value).ToList();
        internal bool IsLive(Element element) => !_closed && _elements.TryGetValue(element.Id.Value, out var e) && ReferenceEquals(e, element);
        internal T Get<T>(string key) => S.TryGetValue(key, out var value) && value is T t ? t : default;
        internal void Set(string key, object value)
        {
            RequireModifiable();
            S[key] = value;
        }
        internal void RequireModifiable()
        {
            if (!IsModifiable) throw new Exceptions.ModificationOutsideTransactionException();
        }
        internal T Add<T>(T element) where T : Element
        {
            element.Id = new ElementId(_nextId++);
            _elements[element.Id.Value] = element;
            return element;
        }

        public Element GetElement(ElementId id) => id != null && _elements.TryGetValue(id.Value, out var e) ? e : null;
        public Element GetElement(string uniqueId) => _elements.Values.FirstOrDefault(x => x.UniqueId == uniqueId);
        public Element GetElement(Reference reference) => GetElement(reference.ElementId);

        public ICollection<ElementId> Delete(ElementId elementId) => Delete(new[] { elementId });
        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            RequireModifiable();
            var deleted = new List<ElementId>();
            void Remove(Element element)
            {
                if (!_elements.Remove(element.Id.Value)) return;
                deleted.Add(element.Id);
                // Dependents go with it: a family's types, a type's instances.
                foreach (var dependent in _elements.Values.Where(x => x is FamilySymbol s && s.Get<ElementId>("family") == element.Id ||
                                                                      x is FamilyInstance && x.GetTypeId() == element.Id).ToList())
                    Remove(dependent);
            }
            foreach (var id in elementIds)
                Remove(GetElement(id) ?? throw new ArgumentException($"The element {id} does not exist in the document."));
            return deleted;
        }

        public ElementId GetDefaultElementTypeId(ElementTypeGroup defaultTypeId) =>
            Get<ElementId>("default:" + defaultTypeId) ?? ElementId.InvalidElementId;
        public void SetDefaultElementTypeId(ElementTypeGroup defaultTypeId, ElementId typeId)
        {
            if (defaultTypeId == ElementTypeGroup.CableTrayType && GetElement(typeId) is not CableTrayType)
                throw new ArgumentException("typeId is not a valid type for the group.");
            Set("default:" + defaultTypeId, typeId);
        }

        /// <summary>
        /// saveModified is ignored, nothing is written, and even the active document can be closed;
        /// only an open transaction blocks closing. Revit saves when asked and refuses to close the
        /// active document through the API.
        /// </summary>
        public bool Close(bool saveModified)
        {
            if (IsModifiable) throw new Exceptions.InvalidOperationException("The document has an open transaction.");
            _closed = true;
            return true;
        }

        #region Snapshots

        internal sealed class Snapshot
        {
            internal Dictionary<long, Element> Elements;
            internal Dictionary<Element, Dictionary<string, object>> States;
            internal Dictionary<string, object> DocumentState;
        }

        internal Snapshot TakeSnapshot() => new Snapshot
        {
            Elements = new Dictionary<long, Element>(_elements),
            States = _elements.Values.ToDictionary(x => x, x => new Dictionary<string, object>(x.S)),
            DocumentState = new Dictionary<string, object>(S),
        };

        internal void Restore(Snapshot snapshot)
        {
            _elements = snapshot.Elements;
            foreach (var pair in snapshot.States) pair.Key.S = pair.Value;
            S = snapshot.DocumentState;
        }

        /// <summary>Ids added, modified (with the state keys that changed) and deleted since the snapshot.</summary>
        internal (List<ElementId> Added, Dictionary<ElementId, HashSet<string>> Modified, List<Element> Deleted) ChangesSince(Snapshot snapshot)
        {
            var added = _elements.Values.Where(x => !snapshot.Elements.ContainsKey(x.Id.Value)).Select(x => x.Id).ToList();
            var deleted = snapshot.Elements.Values.Where(x => !_elements.ContainsKey(x.Id.Value)).ToList();
            var modified = new Dictionary<ElementId, HashSet<string>>();
            foreach (var element in _elements.Values.Where(x => snapshot.Elements.ContainsKey(x.Id.Value)))
            {
                var before = snapshot.States[element];
                var keys = new HashSet<string>(element.S.Keys.Concat(before.Keys)
                    .Where(k => !before.TryGetValue(k, out var a) | !element.S.TryGetValue(k, out var b) || !Equals(a, b)));
                if (keys.Count > 0) modified[element.Id] = keys;
            }
            return (added, modified, deleted);
        }

        #endregion

        /// <summary>A new project as Revit's metric template would give it: one level with its floor plan, cable tray
        /// types with fittings (channel and ladder), a wall type, a floor type and a cable tray size list.</summary>
        internal static Document NewProject(Application application, string title)
        {
            var document = new Document(application, false, title);
            var t = new Transaction(document, "Template");
            t.Start();
            var level = Level.Create(document, 0);
            var planType = document.Add(new ViewFamilyType(document));
            planType.S["name"] = "Floor Plan";
            planType.S["viewFamily"] = ViewFamily.FloorPlan;
            document.S["activeView"] = ViewPlan.Create(document, planType.Id, level.Id).Id;
            foreach (var (name, shape) in new[] { ("Channel Cable Tray", CableTrayShape.Channel), ("Ladder Cable Tray", CableTrayShape.Ladder) })
            {
                var type = document.Add(new CableTrayType(document));
                type.S["name"] = name;
                type.S["shape"] = shape;
                type.S["withFitting"] = true;
                if (!document.S.ContainsKey("default:" + ElementTypeGroup.CableTrayType)) document.S["default:" + ElementTypeGroup.CableTrayType] = type.Id;
            }
            var wallType = document.Add(new WallType(document));
            wallType.S["name"] = "Generic - 200mm";
            wallType.S["width"] = 200 / 304.8;
            var floorType = document.Add(new FloorType(document));
            floorType.S["name"] = "Generic 300mm";
            floorType.S["thickness"] = 300 / 304.8;
            document.S["traySizes"] = new[] { 50, 100, 150, 200, 300, 400, 500, 600 }
                .Select(x => new MEPSize(x / 304.8, 0.1, 0.1, true, true)).ToArray();
            t.Commit();
            return document;
        }
    }

    public class Transaction : IDisposable
    {
        private readonly Document _document;
        private Document.Snapshot _snapshot;
        private TransactionStatus _status = TransactionStatus.Uninitialized;
        private string _name;
        private FailureHandlingOptions _options = new FailureHandlingOptions();

        public Transaction(Document document) : this(document, null) { }
        public Transaction(Document document, string name) { _document = document; _name = name; }
        public bool IsValidObject => true;
        public string GetName() => _name;
        public void SetName(string name) => _name = name;
        public TransactionStatus GetStatus() => _status;
        public bool HasStarted() => _status != TransactionStatus.Uninitialized;
        public bool HasEnded() => _status is TransactionStatus.Committed or TransactionStatus.RolledBack;
        public FailureHandlingOptions GetFailureHandlingOptions() => _options;
        public void SetFailureHandlingOptions(FailureHandlingOptions options) => _options = options;

        public TransactionStatus Start(string name)
        {
            _name = name;
            return Start();
        }

        public TransactionStatus Start()
        {
            if (string.IsNullOrEmpty(_name)) throw new Exceptions.InvalidOperationException("The transaction has no name.");
            if (_document.IsModifiable || _status != TransactionStatus.Uninitialized)
                throw new Exceptions.InvalidOperationException("Starting a new transaction is not permitted: another transaction has not ended.");
            _snapshot = _document.TakeSnapshot();
            _document.OpenTransaction = this;
            return _status = TransactionStatus.Started;
        }

        /// <summary>Runs the triggered updaters first (inside this transaction), then the failures preprocessor.</summary>
        public TransactionStatus Commit()
        {
            if (_status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            UpdaterRegistry.Run(_document, _snapshot);
            if (_options.Preprocessor?.PreprocessFailures(new FailuresAccessor()) == FailureProcessingResult.ProceedWithRollBack)
                return RollBack();
            _document.OpenTransaction = null;
            return _status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            if (_status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            _document.Restore(_snapshot);
            _document.OpenTransaction = null;
            return _status = TransactionStatus.RolledBack;
        }

        public void Dispose()
        {
            if (_status == TransactionStatus.Started) RollBack();
        }
    }

    public class TransactionGroup : IDisposable
    {
        private readonly Document _document;
        private Document.Snapshot _snapshot;
        private TransactionStatus _status = TransactionStatus.Uninitialized;
        private string _name;

        public TransactionGroup(Document document) : this(document, null) { }
        public TransactionGroup(Document document, string name) { _document = document; _name = name; }
        public bool IsValidObject => true;
        public TransactionStatus GetStatus() => _status;
        public bool HasStarted() => _status != TransactionStatus.Uninitialized;
        public bool HasEnded() => _status is TransactionStatus.Committed or TransactionStatus.RolledBack;
        public TransactionStatus Start(string name)
        {
            _name = name;
            return Start();
        }
        public TransactionStatus Start()
        {
            if (_document.IsModifiable || _status != TransactionStatus.Uninitialized)
                throw new Exceptions.InvalidOperationException("A transaction group cannot start while a transaction is open.");
            _snapshot = _document.TakeSnapshot();
            return _status = TransactionStatus.Started;
        }
        public TransactionStatus Commit() => End(TransactionStatus.Committed);
        /// <summary>
        /// This is the same as Commit in this stub. In Revit, Assimilate merges the group's
        /// transactions into one undo record, while Commit keeps them as separate records; this
        /// stub keeps no undo history.
        /// </summary>
        public TransactionStatus Assimilate() => End(TransactionStatus.Committed);
        public TransactionStatus RollBack()
        {
            End(TransactionStatus.RolledBack);
            _document.Restore(_snapshot);
            return _status;
        }
        private TransactionStatus End(TransactionStatus status)
        {
            if (_status != TransactionStatus.Started || _document.IsModifiable)
                throw new Exceptions.InvalidOperationException("The group has not started or a transaction in it is still open.");
            return _status = status;
        }
        public void Dispose()
        {
            if (_status == TransactionStatus.Started && !_document.IsModifiable) RollBack();
        }
    }

    public class FailureHandlingOptions
    {
        internal IFailuresPreprocessor Preprocessor { get; private set; }
        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor)
        {
            Preprocessor = preprocessor;
            return this;
        }
        /// <summary>
        /// These three setters ignore their argument and only return the options, so clearing after
        /// rollback, forced modal handling and delayed mini-warnings have no effect here, unlike in
        /// Revit, which applies them.
        /// </summary>
        public FailureHandlingOptions SetClearAfterRollback(bool clearAfterRollback) => this;
        public FailureHandlingOptions SetForcedModalHandling(bool forcedModalHandling) => this;
        public FailureHandlingOptions SetDelayedMiniWarnings(bool delayedMiniWarnings) => this;
    }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    /// <summary>The stand-in posts no failures, so the list is always empty.</summary>
    public class FailuresAccessor
    {
        internal FailuresAccessor() { }
        public IList<FailureMessageAccessor> GetFailureMessages() => new List<FailureMessageAccessor>();
        public FailureSeverity GetSeverity() => FailureSeverity.None;
        public void DeleteAllWarnings() { }
        public void DeleteWarning(FailureMessageAccessor failure) { }
    }

    public class FailureMessageAccessor
    {
        private FailureMessageAccessor() { }
        public FailureSeverity GetSeverity() => FailureSeverity.Warning;
        public string GetDescriptionText() => string.Empty;
    }

    #region Collectors and filters

    public abstract class ElementFilter
    {
        internal ElementFilter() { }
        internal abstract bool Passes(Element element);
        public bool PassesFilter(Element element) => Passes(element);
        public bool PassesFilter(Document document, ElementId id) => document.GetElement(id) is { } e && Passes(e);
    }

    public class ElementClassFilter : ElementFilter
    {
        private readonly Type _type;
        private readonly bool _inverted;
        public ElementClassFilter(Type type) : this(type, false) { }
        public ElementClassFilter(Type type, bool inverted) { _type = type; _inverted = inverted; }
        internal override bool Passes(Element element) => _type.IsInstanceOfType(element) != _inverted;
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly ElementId _categoryId;
        private readonly bool _inverted;
        public ElementCategoryFilter(BuiltInCategory category) : this(new ElementId(category), false) { }
        public ElementCategoryFilter(BuiltInCategory category, bool inverted) : this(new ElementId(category), inverted) { }
        public ElementCategoryFilter(ElementId categoryId) : this(categoryId, false) { }
        public ElementCategoryFilter(ElementId categoryId, bool inverted) { _categoryId = categoryId; _inverted = inverted; }
        internal override bool Passes(Element element) => (element.Category?.Id == _categoryId) != _inverted;
    }

    public class ElementIsElementTypeFilter : ElementFilter
    {
        private readonly bool _inverted;
        public ElementIsElementTypeFilter() : this(false) { }
        public ElementIsElementTypeFilter(bool inverted) => _inverted = inverted;
        internal override bool Passes(Element element) => element is ElementType != _inverted;
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document _document;
        private readonly List<ElementFilter> _filters = new List<ElementFilter>();
        private readonly HashSet<ElementId> _excluded = new HashSet<ElementId>();
        public FilteredElementCollector(Document document) => _document = document;
        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            _filters.Add(filter);
            return this;
        }
        public FilteredElementCollector OfClass(Type type) => WherePasses(new ElementClassFilter(type));
        public FilteredElementCollector OfCategory(BuiltInCategory category) => WherePasses(new ElementCategoryFilter(category));
        public FilteredElementCollector OfCategoryId(ElementId categoryId) => WherePasses(new ElementCategoryFilter(categoryId));
        public FilteredElementCollector WhereElementIsElementType() => WherePasses(new ElementIsElementTypeFilter());
        public FilteredElementCollector WhereElementIsNotElementType() => WherePasses(new ElementIsElementTypeFilter(true));
        public FilteredElementCollector Excluding(ICollection<ElementId> idsToExclude)
        {
            _excluded.UnionWith(idsToExclude);
            return this;
        }
        public IList<Element> ToElements() => this.ToList();
        public ICollection<ElementId> ToElementIds() => this.Select(x => x.Id).ToList();
        public Element FirstElement() => this.FirstOrDefault();
        public ElementId FirstElementId() => FirstElement()?.Id ?? ElementId.InvalidElementId;
        public int GetElementCount() => this.Count();
        public IEnumerator<Element> GetEnumerator()
        {
            if (_filters.Count == 0) throw new Exceptions.InvalidOperationException("The collector does not have a filter applied.");
            return _document.Elements.Where(e => !_excluded.Contains(e.Id) && _filters.All(f => f.Passes(e))).GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    #endregion

    #region Categories

    public class Settings
    {
        internal Settings(Document document) => Categories = new Categories(document);
        public Categories Categories { get; }
    }

    public class Categories : IEnumerable
    {
        private readonly Document _document;
        internal Categories(Document document) => _document = document;
        private IEnumerable<Category> All => Category.Known.Keys.Select(x => Category.GetCategory(_document, x));
        public int Size => Category.Known.Count;
        public Category get_Item(BuiltInCategory categoryId) => Category.GetCategory(_document, categoryId);
        public Category get_Item(string name) => All.FirstOrDefault(x => x.Name == name);
        public bool Contains(string name) => get_Item(name) != null;
        public IEnumerator GetEnumerator() => All.GetEnumerator();
    }

    public class Category
    {
        /// <summary>
        /// Only these sixteen categories exist in this stub's documents, and Categories.Size counts
        /// them. A Revit document has many more. Here GetCategory gives null for any other built-in
        /// category.
        /// </summary>
        internal static readonly Dictionary<BuiltInCategory, (string Name, CategoryType Type)> Known =
            new Dictionary<BuiltInCategory, (string, CategoryType)>
            {
                [BuiltInCategory.OST_CableTray] = ("Cable Trays", CategoryType.Model),
                [BuiltInCategory.OST_CableTrayFitting] = ("Cable Tray Fittings", CategoryType.Model),
                [BuiltInCategory.OST_Conduit] = ("Conduits", CategoryType.Model),
                [BuiltInCategory.OST_ConduitFitting] = ("Conduit Fittings", CategoryType.Model),
                [BuiltInCategory.OST_GenericModel] = ("Generic Models", CategoryType.Model),
                [BuiltInCategory.OST_MechanicalEquipment] = ("Mechanical Equipment", CategoryType.Model),
                [BuiltInCategory.OST_ElectricalEquipment] = ("Electrical Equipment", CategoryType.Model),
                [BuiltInCategory.OST_ElectricalFixtures] = ("Electrical Fixtures", CategoryType.Model),
                [BuiltInCategory.OST_SpecialityEquipment] = ("Specialty Equipment", CategoryType.Model),
                [BuiltInCategory.OST_StructuralFraming] = ("Structural Framing", CategoryType.Model),
                [BuiltInCategory.OST_Walls] = ("Walls", CategoryType.Model),
                [BuiltInCategory.OST_Floors] = ("Floors", CategoryType.Model),
                [BuiltInCategory.OST_Levels] = ("Levels", CategoryType.Annotation),
                [BuiltInCategory.OST_Views] = ("Views", CategoryType.Internal),
                [BuiltInCategory.OST_Schedules] = ("Schedules", CategoryType.Internal),
                [BuiltInCategory.OST_RvtLinks] = ("RVT Links", CategoryType.Model),
            };

        private Category(BuiltInCategory category)
        {
            BuiltInCategory = category;
            (Name, CategoryType) = Known[category];
        }
        public ElementId Id => new ElementId(BuiltInCategory);
        public string Name { get; }
        public BuiltInCategory BuiltInCategory { get; }
        public CategoryType CategoryType { get; }
        public bool AllowsBoundParameters => CategoryType == CategoryType.Model && BuiltInCategory != BuiltInCategory.OST_RvtLinks;
        public static Category GetCategory(Document document, BuiltInCategory categoryId) =>
            Known.ContainsKey(categoryId) ? new Category(categoryId) : null;
        public static Category GetCategory(Document document, ElementId categoryId) =>
            GetCategory(document, (BuiltInCategory)categoryId.Value);
    }

    public class CategorySet : IEnumerable
    {
        private readonly List<Category> _items = new List<Category>();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Insert(Category item)
        {
            if (Contains(item)) return false;
            _items.Add(item);
            return true;
        }
        public bool Contains(Category item) => _items.Any(x => x.Id == item?.Id);
        public int Erase(Category item) => _items.RemoveAll(x => x.Id == item?.Id);
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    #endregion

    #region Updaters

    public class AddInId
    {
        private readonly Guid _guid;
        public AddInId(Guid val) => _guid = val;
        public Guid GetGUID() => _guid;
        public override bool Equals(object obj) => obj is AddInId other && other._guid == _guid;
        public override int GetHashCode() => _guid.GetHashCode();
    }

    public class UpdaterId
    {
        private readonly AddInId _addInId;
        private readonly Guid _guid;
        public UpdaterId(AddInId addInId, Guid guid) { _addInId = addInId; _guid = guid; }
        public AddInId GetAddInId() => _addInId;
        public Guid GetGUID() => _guid;
        public override bool Equals(object obj) => obj is UpdaterId other && other._guid == _guid && Equals(other._addInId, _addInId);
        public override int GetHashCode() => _guid.GetHashCode();
    }

    public interface IUpdater
    {
        void Execute(UpdaterData data);
        string GetAdditionalInformation();
        ChangePriority GetChangePriority();
        UpdaterId GetUpdaterId();
        string GetUpdaterName();
    }

    public class ChangeType
    {
        internal enum Kind { Any, Addition, Deletion, Geometry, Parameter }
        internal ChangeType(Kind kind, ElementId parameterId) { What = kind; ParameterId = parameterId; }
        internal Kind What { get; }
        internal ElementId ParameterId { get; }
        internal bool Matches(Element element, bool added, bool deleted, HashSet<string> changedKeys)
        {
            switch (What)
            {
                case Kind.Addition: return added;
                case Kind.Deletion: return deleted;
                case Kind.Any: return changedKeys != null;
            }
            if (changedKeys == null) return false;
            // Only changes to the state keys curve, xf, profile or level count as geometry changes
            // here. Revit reports a geometry change whenever the element's geometry changes.
            var geometry = changedKeys.Overlaps(new[] { "curve", "xf", "profile", "level" });
            if (What == Kind.Geometry) return geometry;
            var bip = (BuiltInParameter)ParameterId.Value;
            if (bip is BuiltInParameter.RBS_OFFSET_PARAM or BuiltInParameter.CURVE_ELEM_LENGTH) return geometry;
            if (bip == BuiltInParameter.ELEM_TYPE_PARAM) return changedKeys.Contains("type");
            var key = element.Document.GetElement(ParameterId) is SharedParameterElement shared ? "g:" + shared.GuidValue : ParamDef.BipKey(bip);
            return changedKeys.Contains(key);
        }
    }

    public class UpdaterData
    {
        private readonly Document _document;
        private readonly ICollection<ElementId> _added, _modified, _deleted;
        internal Func<ElementId, ChangeType, bool> Triggered { get; set; }
        internal UpdaterData(Document document, ICollection<ElementId> added, ICollection<ElementId> modified, ICollection<ElementId> deleted)
        {
            _document = document; _added = added; _modified = modified; _deleted = deleted;
        }
        public Document GetDocument() => _document;
        public ICollection<ElementId> GetAddedElementIds() => _added.ToList();
        public ICollection<ElementId> GetModifiedElementIds() => _modified.ToList();
        public ICollection<ElementId> GetDeletedElementIds() => _deleted.ToList();
        public bool IsChangeTriggered(ElementId id, ChangeType type) => Triggered(id, type);
    }

    /// <summary>Registered, enabled updaters run when a transaction commits, inside it, with the ids added, modified
    /// and deleted since it started that match their triggers; then again with the changes that they made, their own
    /// included, until they make none. One still triggered after ten rounds is disabled (Revit's endless loop).</summary>
    public static class UpdaterRegistry
    {
        private sealed class Registration
        {
            internal IUpdater Updater;
            internal bool Enabled = true;
            internal readonly List<(Document Document, ElementFilter Filter, ChangeType Change)> Triggers = new List<(Document, ElementFilter, ChangeType)>();
        }

        private static readonly List<Registration> Registrations = new List<Registration>();
        private static Registration Find(UpdaterId id) => Registrations.FirstOrDefault(x => Equals(x.Updater.GetUpdaterId(), id));
        private static Registration Required(UpdaterId id) => Find(id) ?? throw new ArgumentException("The updater is not registered.");

        internal static void Reset() => Registrations.Clear();
        public static void RegisterUpdater(IUpdater updater) => RegisterUpdater(updater, false);
        public static void RegisterUpdater(IUpdater updater, bool isOptional)
        {
            if (Find(updater.GetUpdaterId()) != null) throw new ArgumentException("The updater is already registered.");
            Registrations.Add(new Registration { Updater = updater });
        }
        /// <summary>
        /// The document and isOptional arguments are ignored, so the updater is registered for
        /// every document. In Revit, a registration made with a document applies to that document
        /// only. IsUpdaterRegistered and UnregisterUpdater ignore their document argument in the
        /// same way.
        /// </summary>
        public static void RegisterUpdater(IUpdater updater, Document document, bool isOptional) => RegisterUpdater(updater, isOptional);
        public static bool IsUpdaterRegistered(UpdaterId id) => Find(id) != null;
        public static bool IsUpdaterRegistered(UpdaterId id, Document document) => Find(id) != null;
        public static void UnregisterUpdater(UpdaterId id) => Registrations.Remove(Required(id));
        public static void UnregisterUpdater(UpdaterId id, Document document) => UnregisterUpdater(id);
        public static void EnableUpdater(UpdaterId id) => Required(id).Enabled = true;
        public static void DisableUpdater(UpdaterId id) => Required(id).Enabled = false;
        public static bool IsUpdaterEnabled(UpdaterId id) => Required(id).Enabled;
        public static void AddTrigger(UpdaterId id, ElementFilter filter, ChangeType change) => Required(id).Triggers.Add((null, filter, change));
        public static void AddTrigger(UpdaterId id, Document document, ElementFilter filter, ChangeType change) => Required(id).Triggers.Add((document, filter, change));
        public static void RemoveAllTriggers(UpdaterId id) => Required(id).Triggers.Clear();

        internal static void Run(Document document, Document.Snapshot snapshot)
        {
            for (var round = 1; Run(document, ref snapshot, round); round++) { }
        }

        /// <summary>False when nothing changed since the snapshot.</summary>
        private static bool Run(Document document, ref Document.Snapshot snapshot, int round)
        {
            var (added, modified, deleted) = document.ChangesSince(snapshot);
            if (added.Count == 0 && modified.Count == 0 && deleted.Count == 0) return false;
            snapshot = document.TakeSnapshot();
            foreach (var registration in Registrations.Where(x => x.Enabled).OrderBy(x => x.Updater.GetChangePriority()).ToList())
            {
                var triggers = registration.Triggers.Where(x => x.Document == null || x.Document == document).ToList();
                bool Triggered(Element element, ChangeType change, bool isAdded, bool isDeleted) =>
                    triggers.Any(t => (change == null || t.Change.What == change.What) && t.Filter.Passes(element) &&
                                      t.Change.Matches(element, isAdded, isDeleted, modified.TryGetValue(element.Id, out var keys) ? keys : null));
                var a = added.Where(id => Triggered(document.GetElement(id), null, true, false)).ToList();
                var m = modified.Keys.Where(id => Triggered(document.GetElement(id), null, false, false)).ToList();
                var d = deleted.Where(e => Triggered(e, null, false, true)).Select(e => e.Id).ToList();
                if (a.Count + m.Count + d.Count == 0) continue;
                if (round > 10)
                {
                    registration.Enabled = false;
                    continue;
                }
                registration.Updater.Execute(new UpdaterData(document, a, m, d)
                {
                    Triggered = (id, change) => document.GetElement(id) is { } e &&
                                                Triggered(e, change, added.Contains(id), false),
                });
            }
            return true;
        }
    }

    #endregion
}
