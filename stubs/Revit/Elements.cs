// Stand-in for the Revit 2024 API (host program, not available here): elements and their parameters.
// Every element keeps its changeable state in one dictionary (S), so a transaction can snapshot and restore it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB.Electrical;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Models Revit elements as objects that keep their changeable state in S, read through Get and
    /// written through Set, which first asks the document to allow changes. ParamDef records say
    /// where a parameter's value lives: either a key in S or getter and setter delegates. Parameter
    /// wraps one such record on each lookup. Creation methods fill S directly and then pass the
    /// element to Document.Add, and new cable trays join their ends to free coincident ends of
    /// other trays. Where a member here returns a fixed value or ignores an input, unlike Revit,
    /// that is noted at the member.
    /// </summary>
    public class Element
    {
        internal Dictionary<string, object> S = new Dictionary<string, object>();
        internal Element(Document document) => Document = document;
        public Document Document { get; }
        public ElementId Id { get; internal set; }
        public string UniqueId => $"{Document.Guid:D}-{Id.Value:x8}";
        public bool IsValidObject => Document.IsLive(this);
        public virtual string Name
        {
            get => Get<string>("name") ?? string.Empty;
            set => Set("name", value);
        }
        internal virtual BuiltInCategory Bic => BuiltInCategory.INVALID;
        public Category Category => Bic == BuiltInCategory.INVALID ? null : Category.GetCategory(Document, Bic);
        public virtual ElementId GetTypeId() => Get<ElementId>("type") ?? ElementId.InvalidElementId;
        public ElementId ChangeTypeId(ElementId typeId)
        {
            if (Document.GetElement(typeId) is not ElementType type || type.GetType() != Document.GetElement(GetTypeId())?.GetType())
                throw new ArgumentException("typeId is not a valid type for this element.");
            Set("type", typeId);
            return typeId;
        }
        public ElementId LevelId => Get<ElementId>("level") ?? ElementId.InvalidElementId;
        public virtual Location Location => null;
        /// <summary>
        /// Every element except Floor gives null geometry here, whereas Revit returns geometry for
        /// model elements such as walls and cable trays.
        /// </summary>
        public virtual GeometryElement get_Geometry(Options options) => null;

        internal T Get<T>(string key) => S.TryGetValue(key, out var value) && value is T t ? t : default;
        internal void Set(string key, object value)
        {
            Document.RequireModifiable();
            S[key] = value;
        }
        internal virtual Transform Placement => Transform.Identity;
        internal virtual void TransformBy(Transform transform) =>
            throw new Exceptions.InvalidOperationException("The element cannot be moved.");

        #region Parameters

        internal virtual IEnumerable<ParamDef> ParamDefs() => Enumerable.Empty<ParamDef>();
        internal static ParamDef TypeParam => ParamDef.Of(BuiltInParameter.ELEM_TYPE_PARAM,
            getter: e => e.GetTypeId(), setter: (e, v) => e.ChangeTypeId((ElementId)v));

        private IEnumerable<ParamDef> AllParamDefs() => ParamDefs().Concat(Document.ParameterBindings.DefsFor(this));

        public Parameter get_Parameter(BuiltInParameter parameterId) =>
            Wrap(ParamDefs().FirstOrDefault(x => x.Bip == parameterId && parameterId != BuiltInParameter.INVALID));
        public Parameter get_Parameter(Guid guid) => Wrap(AllParamDefs().FirstOrDefault(x => x.Guid == guid));
        public Parameter LookupParameter(string name) => Wrap(AllParamDefs().FirstOrDefault(x => x.Name == name));
        private Parameter Wrap(ParamDef def) => def is null ? null : new Parameter(this, def);

        #endregion

        #region Change types (updater triggers)

        public static ChangeType GetChangeTypeAny() => new ChangeType(ChangeType.Kind.Any, null);
        public static ChangeType GetChangeTypeElementAddition() => new ChangeType(ChangeType.Kind.Addition, null);
        public static ChangeType GetChangeTypeElementDeletion() => new ChangeType(ChangeType.Kind.Deletion, null);
        public static ChangeType GetChangeTypeGeometry() => new ChangeType(ChangeType.Kind.Geometry, null);
        public static ChangeType GetChangeTypeParameter(ElementId parameterId) => new ChangeType(ChangeType.Kind.Parameter, parameterId);
        public static ChangeType GetChangeTypeParameter(Parameter parameter) => GetChangeTypeParameter(parameter.Id);

        #endregion
    }

    /// <summary>How a parameter of an element is found, typed and stored (key into the element's state).</summary>
    internal sealed class ParamDef
    {
        internal ParamDef(string name, ForgeTypeId spec, StorageType storage, string key)
        {
            Name = name; Spec = spec ?? new ForgeTypeId(); Storage = storage; Key = key;
        }
        public string Name { get; }
        public ForgeTypeId Spec { get; }
        public StorageType Storage { get; }
        public string Key { get; }
        public BuiltInParameter Bip { get; init; } = BuiltInParameter.INVALID;
        public Guid? Guid { get; init; }
        public bool ReadOnly { get; init; }
        public object Default { get; init; }
        public Func<Element, object> Getter { get; init; }
        public Action<Element, object> Setter { get; init; }

        private static readonly Dictionary<BuiltInParameter, (string Name, ForgeTypeId Spec, StorageType Storage)> BuiltIns =
            new Dictionary<BuiltInParameter, (string, ForgeTypeId, StorageType)>
            {
                [BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS] = ("Comments", SpecTypeId.String.Text, StorageType.String),
                [BuiltInParameter.ALL_MODEL_DESCRIPTION] = ("Description", SpecTypeId.String.Text, StorageType.String),
                [BuiltInParameter.ALL_MODEL_MANUFACTURER] = ("Manufacturer", SpecTypeId.String.Text, StorageType.String),
                [BuiltInParameter.ALL_MODEL_MODEL] = ("Model", SpecTypeId.String.Text, StorageType.String),
                [BuiltInParameter.CURVE_ELEM_LENGTH] = ("Length", SpecTypeId.Length, StorageType.Double),
                [BuiltInParameter.FAMILY_CONTENT_PART_TYPE] = ("Part Type", SpecTypeId.Int.Integer, StorageType.Integer),
                [BuiltInParameter.LEVEL_IS_BUILDING_STORY] = ("Building Story", SpecTypeId.Boolean.YesNo, StorageType.Integer),
                [BuiltInParameter.LEVEL_ELEV] = ("Elevation", SpecTypeId.Length, StorageType.Double),
                [BuiltInParameter.RBS_CABLETRAY_ELBOWIN_ID_PARAM] = ("Vertical Inside Bend", null, StorageType.ElementId),
                [BuiltInParameter.RBS_CABLETRAY_ELBOWOUT_ID_PARAM] = ("Vertical Outside Bend", null, StorageType.ElementId),
                [BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM] = ("Height", SpecTypeId.Length, StorageType.Double),
                [BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM] = ("Width", SpecTypeId.Length, StorageType.Double),
                [BuiltInParameter.RBS_OFFSET_PARAM] = ("Middle Elevation", SpecTypeId.Length, StorageType.Double),
                [BuiltInParameter.STRUCTURAL_ELEVATION_AT_BOTTOM] = ("Elevation at Bottom", SpecTypeId.Length, StorageType.Double),
                [BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM] = ("Height Offset From Level", SpecTypeId.Length, StorageType.Double),
                [BuiltInParameter.ELEM_TYPE_PARAM] = ("Type", null, StorageType.ElementId),
            };

        internal static string BipKey(BuiltInParameter bip) => "b:" + (long)bip;
        internal static string BipName(BuiltInParameter bip) => BuiltIns.TryGetValue(bip, out var x) ? x.Name : bip.ToString();

        internal static ParamDef Of(BuiltInParameter bip, object @default = null, bool readOnly = false,
            Func<Element, object> getter = null, Action<Element, object> setter = null)
        {
            var (name, spec, storage) = BuiltIns[bip];
            return new ParamDef(name, spec, storage, BipKey(bip))
                { Bip = bip, Default = @default, ReadOnly = readOnly, Getter = getter, Setter = setter };
        }

        internal static StorageType StorageOf(ForgeTypeId spec)
        {
            var id = spec?.TypeId ?? string.Empty;
            if (id.Length == 0) return StorageType.None;
            if (id.StartsWith("autodesk.spec:String.")) return StorageType.String;
            if (id.StartsWith("autodesk.spec:Int.") || id.StartsWith("autodesk.spec:Boolean.")) return StorageType.Integer;
            return id.StartsWith("autodesk.spec:Reference.") ? StorageType.ElementId : StorageType.Double;
        }

        internal static object Parse(StorageType storage, string text) => storage switch
        {
            StorageType.Double => double.Parse(text, CultureInfo.InvariantCulture),
            StorageType.Integer => int.Parse(text, CultureInfo.InvariantCulture),
            StorageType.ElementId => new ElementId(long.Parse(text, CultureInfo.InvariantCulture)),
            _ => text,
        };

        internal static string Print(object value) => value switch
        {
            double d => d.ToString("R", CultureInfo.InvariantCulture),
            int i => i.ToString(CultureInfo.InvariantCulture),
            ElementId id => id.Value.ToString(CultureInfo.InvariantCulture),
            _ => value?.ToString() ?? string.Empty,
        };
    }

    public class Parameter
    {
        private readonly ParamDef _def;
        internal Parameter(Element element, ParamDef def) { Element = element; _def = def; }
        public Element Element { get; }
        public Definition Definition => new InternalDefinition(_def.Name, _def.Spec, _def.Bip) { SharedGuid = _def.Guid };
        internal ForgeTypeId Spec => _def.Spec;
        public StorageType StorageType => _def.Storage;
        public bool IsReadOnly => _def.ReadOnly;
        public bool IsShared => _def.Guid.HasValue;
        public Guid GUID => _def.Guid ?? throw new Exceptions.InvalidOperationException("The parameter is not a shared parameter.");
        public ElementId Id => _def.Bip != BuiltInParameter.INVALID
            ? new ElementId(_def.Bip)
            : _def.Guid is { } guid ? SharedParameterElement.Lookup(Element.Document, guid)?.Id ?? ElementId.InvalidElementId
            : ElementId.InvalidElementId;
        internal object Raw => _def.Getter != null ? _def.Getter(Element)
            : Element.S.TryGetValue(_def.Key, out var value) ? value : _def.Default;
        public bool HasValue => Raw != null;
        public double AsDouble() => Raw is double d ? d : 0;
        public int AsInteger() => Raw is int i ? i : 0;
        public string AsString() => StorageType == StorageType.String ? Raw as string : null;
        public ElementId AsElementId() => Raw as ElementId ?? ElementId.InvalidElementId;
        public string AsValueString() => Units.Format(_def.Spec, StorageType, Raw, null, Element.Document);
        public bool Set(double value) => SetRaw(StorageType.Double, value);
        public bool Set(int value) => SetRaw(StorageType.Integer, value);
        public bool Set(string value) => SetRaw(StorageType.String, value);
        public bool Set(ElementId value) => SetRaw(StorageType.ElementId, value);
        private bool SetRaw(StorageType storage, object value)
        {
            if (IsReadOnly) throw new Exceptions.InvalidOperationException("The parameter is read-only.");
            if (storage != StorageType) return false;
            Element.Document.RequireModifiable();
            if (_def.Setter != null) _def.Setter(Element, value);
            else Element.S[_def.Key] = value;
            return true;
        }
    }

    public abstract class Definition
    {
        internal Definition(string name, ForgeTypeId spec) { Name = name; Spec = spec ?? new ForgeTypeId(); }
        internal ForgeTypeId Spec { get; }
        public string Name { get; }
        public ForgeTypeId GetDataType() => Spec;
    }

    public class InternalDefinition : Definition
    {
        internal InternalDefinition(string name, ForgeTypeId spec, BuiltInParameter bip) : base(name, spec) => BuiltInParameter = bip;
        public BuiltInParameter BuiltInParameter { get; }
        /// <summary>
        /// Always true here; in Revit a shared parameter can be defined as hidden, and then this is
        /// false.
        /// </summary>
        public bool Visible => true;
        internal Guid? SharedGuid { get; init; }
    }

    /// <summary>Display text of parameter values (metric project units: lengths in millimetres).</summary>
    internal static class Units
    {
        internal static string Format(ForgeTypeId spec, StorageType storage, object raw, FormatOptions options, Document document)
        {
            switch (raw)
            {
                case null: return storage == StorageType.String ? null : string.Empty;
                case string s: return s;
                case ElementId id: return document.GetElement(id)?.Name ?? string.Empty;
                case int i: return spec == SpecTypeId.Boolean.YesNo ? (i != 0 ? "Yes" : "No") : i.ToString(CultureInfo.InvariantCulture);
            }
            var value = (double)raw;
            var custom = options is { UseDefault: false };
            var unit = custom ? options.GetUnitTypeId()
                : spec == SpecTypeId.Length ? UnitTypeId.Millimeters : spec == SpecTypeId.Angle ? UnitTypeId.Degrees : UnitTypeId.General;
            var accuracy = custom ? options.Accuracy : unit == UnitTypeId.Millimeters ? 1 : 0.01;
            value = Convert(value, unit);
            var decimals = Math.Max(0, (int)Math.Ceiling(-Math.Log10(accuracy) - 1e-9));
            var rounded = Math.Round(Math.Round(value / accuracy, 6), MidpointRounding.AwayFromZero) * accuracy;
            var text = rounded.ToString("F" + decimals, CultureInfo.InvariantCulture);
            if (custom && options.SuppressTrailingZeros && text.Contains('.')) text = text.TrimEnd('0').TrimEnd('.');
            return text == "-0" ? "0" : text;
        }

        private static double Convert(double value, ForgeTypeId unit) =>
            unit == UnitTypeId.Millimeters ? value * 304.8 : unit == UnitTypeId.Centimeters ? value * 30.48
            : unit == UnitTypeId.Meters ? value * 0.3048 : unit == UnitTypeId.Degrees ? value * 180 / Math.PI : value;
    }

    public class ElementType : Element
    {
        internal ElementType(Document document) : base(document) { }
        public virtual string FamilyName => string.Empty;
        internal override IEnumerable<ParamDef> ParamDefs() => new[]
        {
            ParamDef.Of(BuiltInParameter.ALL_MODEL_DESCRIPTION), ParamDef.Of(BuiltInParameter.ALL_MODEL_MANUFACTURER),
            ParamDef.Of(BuiltInParameter.ALL_MODEL_MODEL),
        };
        public ElementType Duplicate(string name)
        {
            Document.RequireModifiable();
            if (Document.Elements.OfType<ElementType>().Any(x => x.GetType() == GetType() && x.Name == name && x.FamilyName == FamilyName))
                throw new ArgumentException($"The name '{name}' is already in use.");
            var copy = (ElementType)MemberwiseClone();
            copy.S = new Dictionary<string, object>(S) { ["name"] = name };
            return Document.Add(copy);
        }
    }

    public class Level : Element
    {
        internal Level(Document document) : base(document) { }
        internal override BuiltInCategory Bic => BuiltInCategory.OST_Levels;
        public double Elevation
        {
            get => Get<double>("elev");
            set => Set("elev", value);
        }
        /// <summary>
        /// Equal to Elevation here; in Revit ProjectElevation is measured from the project origin
        /// while Elevation follows the level's elevation base, so the two can differ.
        /// </summary>
        public double ProjectElevation => Elevation;
        public static Level Create(Document document, double elevation)
        {
            document.RequireModifiable();
            var level = new Level(document);
            level.S["elev"] = elevation;
            level.S["name"] = "Level " + (document.Elements.OfType<Level>().Count() + 1);
            return document.Add(level);
        }
        internal override IEnumerable<ParamDef> ParamDefs() => new[]
        {
            ParamDef.Of(BuiltInParameter.LEVEL_ELEV, getter: e => ((Level)e).Elevation, setter: (e, v) => ((Level)e).Elevation = (double)v),
            ParamDef.Of(BuiltInParameter.LEVEL_IS_BUILDING_STORY, 1),
        };
    }

    public class View : Element
    {
        internal View(Document document) : base(document) { }
        internal override BuiltInCategory Bic => BuiltInCategory.OST_Views;
        public ViewType ViewType => Get<ViewType>("viewType");
        public Level GenLevel => Document.GetElement(LevelId) as Level;
        /// <summary>
        /// Always false here; Revit reports true for view templates.
        /// </summary>
        public bool IsTemplate => false;
    }

    public class ViewPlan : View
    {
        internal ViewPlan(Document document) : base(document) { }
        public static ViewPlan Create(Document document, ElementId viewFamilyTypeId, ElementId levelId)
        {
            document.RequireModifiable();
            var level = document.GetElement(levelId) as Level ?? throw new ArgumentException("levelId is not a level.");
            var view = new ViewPlan(document);
            view.S["viewType"] = ViewType.FloorPlan;
            view.S["type"] = viewFamilyTypeId;
            view.S["level"] = levelId;
            view.S["name"] = level.Name;
            return document.Add(view);
        }
    }

    public class ViewFamilyType : ElementType
    {
        internal ViewFamilyType(Document document) : base(document) { }
        public ViewFamily ViewFamily => Get<ViewFamily>("viewFamily");
    }

    public class WallType : ElementType
    {
        internal WallType(Document document) : base(document) { }
        internal override BuiltInCategory Bic => BuiltInCategory.OST_Walls;
        public double Width => Get<double>("width");
    }

    public class FloorType : ElementType
    {
        internal FloorType(Document document) : base(document) { }
        internal override BuiltInCategory Bic => BuiltInCategory.OST_Floors;
        internal double Thickness => Get<double>("thickness");
    }

    public class HostObject : Element
    {
        internal HostObject(Document document) : base(document) { }
    }

    /// <summary>A straight wall on its location line; the exterior side is to the left of the line's direction.</summary>
    public class Wall : HostObject
    {
        internal Wall(Document document) : base(document) { }
        internal override BuiltInCategory Bic => BuiltInCategory.OST_Walls;
        public WallType WallType => Document.GetElement(GetTypeId()) as WallType;
        public double Width => WallType?.Width ?? 0;
        /// <summary>
        /// Always false here; Revit reports whether the wall has been flipped, and a flipped wall's
        /// Orientation points the other way.
        /// </summary>
        public bool Flipped => false;
        public XYZ Orientation => XYZ.BasisZ.CrossProduct(((Line)Get<Curve>("curve")).Direction).Normalize();
        public override Location Location => new LocationCurve(this);
        internal override void TransformBy(Transform transform) => Set("curve", Get<Curve>("curve").CreateTransformed(transform));
        /// <summary>
        /// The structural flag is ignored here and the first wall type in the document is used,
        /// while Revit uses the default wall type and makes the wall structural when asked.
        /// </summary>
        public static Wall Create(Document document, Curve curve, ElementId levelId, bool structural)
        {
            document.RequireModifiable();
            if (document.GetElement(levelId) is not Level) throw new ArgumentException("levelId is not a level.");
            var wall = new Wall(document);
            wall.S["curve"] = curve.Clone();
            wall.S["level"] = levelId;
            wall.S["type"] = document.Elements.OfType<WallType>().First().Id;
            return document.Add(wall);
        }
    }

    /// <summary>A slab whose top lies at its level plus the height offset; its solid has a top and a bottom face.</summary>
    public class Floor : HostObject
    {
        internal Floor(Document document) : base(document) { }
        internal override BuiltInCategory Bic => BuiltInCategory.OST_Floors;
        public FloorType FloorType => Document.GetElement(GetTypeId()) as FloorType;
        public override Location Location => new Location(this);
        private double Top => ((Level)Document.GetElement(LevelId)).Elevation + Get<double>(ParamDef.BipKey(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM));
        private double Bottom => Top - (FloorType?.Thickness ?? 0);
        internal override IEnumerable<ParamDef> ParamDefs() => new[]
        {
            ParamDef.Of(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM, 0d),
            ParamDef.Of(BuiltInParameter.STRUCTURAL_ELEVATION_AT_BOTTOM, readOnly: true, getter: e => ((Floor)e).Bottom),
            ParamDef.Of(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS),
        };
        internal override void TransformBy(Transform transform) =>
            Set("profile", Get<Curve[][]>("profile").Select(l => l.Select(c => c.CreateTransformed(transform)).ToArray()).ToArray());
        public static Floor Create(Document document, IList<CurveLoop> profile, ElementId floorTypeId, ElementId levelId)
        {
            document.RequireModifiable();
            if (document.GetElement(levelId) is not Level) throw new ArgumentException("levelId is not a level.");
            if (document.GetElement(floorTypeId) is not Autodesk.Revit.DB.FloorType) throw new ArgumentException("floorTypeId is not a floor type.");
            var floor = new Floor(document);
            floor.S["profile"] = profile.Select(l => l.ToArray()).ToArray();
            floor.S["level"] = levelId;
            floor.S["type"] = floorTypeId;
            return document.Add(floor);
        }
        /// <summary>
        /// The solid has only a top and a bottom face here, while a Revit floor solid also has side
        /// faces along its edges.
        /// </summary>
        public override GeometryElement get_Geometry(Options options)
        {
            var loops = Get<Curve[][]>("profile");
            IEnumerable<IEnumerable<Edge>> At(double z) => loops.Select(l => l.Select(c =>
                new Edge(Line.CreateBound(Flat(c.GetEndPoint(0), z), Flat(c.GetEndPoint(1), z)))).ToArray());
            var start = loops[0][0].GetEndPoint(0);
            return new GeometryElement(new[]
            {
                new Solid(new Face[]
                {
                    new PlanarFace(Flat(start, Top), XYZ.BasisZ, At(Top)),
                    new PlanarFace(Flat(start, Bottom), -XYZ.BasisZ, At(Bottom)),
                }),
            });
            static XYZ Flat(XYZ p, double z) => new XYZ(p.X, p.Y, z);
        }
    }

    public class Instance : Element
    {
        internal Instance(Document document) : base(document) { }
        internal override Transform Placement => new Transform(Get<Transform>("xf") ?? Transform.Identity);
        public Transform GetTotalTransform() => Placement;
        public Transform GetTransform() => Placement;
        internal override void TransformBy(Transform transform) => Set("xf", transform.Multiply(Placement));
    }

    /// <summary>A loaded link: another document placed by a transform (see the hook in Session.cs).</summary>
    public partial class RevitLinkInstance : Instance
    {
        internal RevitLinkInstance(Document document) : base(document) { }
        internal override BuiltInCategory Bic => BuiltInCategory.OST_RvtLinks;
        internal Document LinkDocument { get; set; }
        public Document GetLinkDocument() => LinkDocument is { IsValidObject: true } link ? link : null;
    }

    public class SharedParameterElement : Element
    {
        internal SharedParameterElement(Document document) : base(document) { }
        public Guid GuidValue => Get<Guid>("guid");
        internal ForgeTypeId Spec => Get<ForgeTypeId>("spec");
        public InternalDefinition GetDefinition() => new InternalDefinition(Name, Spec, BuiltInParameter.INVALID) { SharedGuid = GuidValue };
        public static SharedParameterElement Lookup(Document document, Guid guid) =>
            document.Elements.OfType<SharedParameterElement>().FirstOrDefault(x => x.GuidValue == guid);

        /// <summary>Revit creates one when a shared parameter is bound or comes with a loaded family.</summary>
        internal static void Ensure(Document document, Guid guid, string name, ForgeTypeId spec)
        {
            if (Lookup(document, guid) != null) return;
            var element = new SharedParameterElement(document);
            element.S["guid"] = guid;
            element.S["name"] = name;
            element.S["spec"] = spec;
            document.Add(element);
        }
    }

    #region MEP

    public class MEPCurve : Element
    {
        internal MEPCurve(Document document) : base(document) { }
        public Level ReferenceLevel
        {
            get => Document.GetElement(LevelId) as Level;
            set => Set("level", value.Id);
        }
        public double LevelOffset
        {
            get => Mid.Z - (ReferenceLevel?.Elevation ?? 0);
            set => TransformBy(Transform.CreateTranslation(new XYZ(0, 0, value - LevelOffset)));
        }
        public virtual double Width { get => 0; set { } }
        public virtual double Height { get => 0; set { } }
        public ConnectorManager ConnectorManager => new ConnectorManager(this, 2);
        public override Location Location => new LocationCurve(this);
        internal Curve Curve => Get<Curve>("curve");
        private XYZ Mid => (Curve.GetEndPoint(0) + Curve.GetEndPoint(1)) / 2;
        internal override void TransformBy(Transform transform) => Set("curve", Curve.CreateTransformed(transform));
    }

    public class MEPCurveType : ElementType
    {
        internal MEPCurveType(Document document) : base(document) { }
        private FamilySymbol Fitting(string key) => Document.GetElement(Get<ElementId>(key) ?? ElementId.InvalidElementId) as FamilySymbol;
        public FamilySymbol Elbow { get => Fitting("elbow"); set => Set("elbow", value?.Id); }
        public FamilySymbol Tee { get => Fitting("tee"); set => Set("tee", value?.Id); }
        public FamilySymbol Cross { get => Fitting("cross"); set => Set("cross", value?.Id); }
        public FamilySymbol Transition { get => Fitting("transition"); set => Set("transition", value?.Id); }
        public FamilySymbol Union { get => Fitting("union"); set => Set("union", value?.Id); }
    }

    /// <summary>End connectors of trays join when created end to end (coincident ends); state key "c{index}".</summary>
    public class Connector
    {
        internal Connector(Element owner, int index) { Owner = owner; Id = index; }
        public Element Owner { get; }
        public int Id { get; }
        public ConnectorType ConnectorType => ConnectorType.End;
        public XYZ Origin => ((MEPCurve)Owner).Curve.GetEndPoint(Id);
        internal Connector Partner => Owner.Get<ConnRef>("c" + Id) is { } r && Owner.Document.GetElement(r.Owner) is { } e
            ? new Connector(e, r.Index) : null;
        public bool IsConnected => Partner != null;
        public ConnectorSet AllRefs => new ConnectorSet(Partner is { } p ? new[] { p } : Array.Empty<Connector>());
        public void ConnectTo(Connector connector)
        {
            Owner.Set("c" + Id, new ConnRef(connector.Owner.Id, connector.Id));
            connector.Owner.Set("c" + connector.Id, new ConnRef(Owner.Id, Id));
        }
        public void DisconnectFrom(Connector connector)
        {
            Owner.Set("c" + Id, null);
            connector.Owner.Set("c" + connector.Id, null);
        }
    }

    internal sealed record ConnRef(ElementId Owner, int Index);

    public class ConnectorSet : ApiArray<Connector>
    {
        internal ConnectorSet(IEnumerable<Connector> items) : base(items) { }
    }

    public class ConnectorManager
    {
        private readonly Element _owner;
        private readonly int _count;
        internal ConnectorManager(Element owner, int count) { _owner = owner; _count = count; }
        public Element Owner => _owner;
        public ConnectorSet Connectors => new ConnectorSet(Enumerable.Range(0, _count).Select(i => new Connector(_owner, i)));
        public ConnectorSet UnusedConnectors => new ConnectorSet(Enumerable.Range(0, _count).Select(i => new Connector(_owner, i)).Where(x => !x.IsConnected));
        public Connector Lookup(int index) => index >= 0 && index < _count ? new Connector(_owner, index) : null;
    }

    /// <summary>MEP data of a family instance; the stand-in's families have no connectors.</summary>
    public class MEPModel
    {
        internal MEPModel(Element owner) => ConnectorManager = new ConnectorManager(owner, 0);
        public ConnectorManager ConnectorManager { get; }
    }

    public class MEPSize
    {
        public MEPSize(double nominalDiameter, double innerDiameter, double outerDiameter, bool usedInSizeLists, bool usedInSizing)
        {
            NominalDiameter = nominalDiameter; InnerDiameter = innerDiameter; OuterDiameter = outerDiameter;
            UsedInSizeLists = usedInSizeLists; UsedInSizing = usedInSizing;
        }
        public double NominalDiameter { get; }
        public double InnerDiameter { get; }
        public double OuterDiameter { get; }
        public bool UsedInSizeLists { get; }
        public bool UsedInSizing { get; }
    }

    #endregion
}

namespace Autodesk.Revit.DB.Electrical
{
    public class CableTrayType : MEPCurveType
    {
        internal CableTrayType(Document document) : base(document) { }
        internal override BuiltInCategory Bic => BuiltInCategory.OST_CableTray;
        public override string FamilyName => "Cable Tray";
        public CableTrayShape ShapeType => Get<CableTrayShape>("shape");
        public bool IsWithFitting => Get<bool>("withFitting");
        internal override IEnumerable<ParamDef> ParamDefs() => base.ParamDefs().Concat(new[]
        {
            ParamDef.Of(BuiltInParameter.RBS_CABLETRAY_ELBOWIN_ID_PARAM, ElementId.InvalidElementId),
            ParamDef.Of(BuiltInParameter.RBS_CABLETRAY_ELBOWOUT_ID_PARAM, ElementId.InvalidElementId),
        });
    }

    /// <summary>A straight cable tray; its name is its type's name, its offset follows its curve's middle elevation.</summary>
    public class CableTray : MEPCurve
    {
        internal CableTray(Document document) : base(document) { }
        internal override BuiltInCategory Bic => BuiltInCategory.OST_CableTray;
        public override string Name { get => Document.GetElement(GetTypeId())?.Name ?? string.Empty; set => throw new Exceptions.InvalidOperationException("Instance names are read-only."); }
        public XYZ CurveNormal => Get<XYZ>("normal");
        public override double Width { get => Get<double>(ParamDef.BipKey(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM)); set => Set(ParamDef.BipKey(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM), value); }
        public override double Height { get => Get<double>(ParamDef.BipKey(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM)); set => Set(ParamDef.BipKey(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM), value); }
        internal override void TransformBy(Transform transform)
        {
            base.TransformBy(transform);
            Set("normal", transform.OfVector(CurveNormal).Normalize());
        }
        internal override IEnumerable<ParamDef> ParamDefs() => new[]
        {
            ParamDef.Of(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM),
            ParamDef.Of(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM),
            ParamDef.Of(BuiltInParameter.RBS_OFFSET_PARAM, getter: e => ((CableTray)e).LevelOffset, setter: (e, v) => ((CableTray)e).LevelOffset = (double)v),
            ParamDef.Of(BuiltInParameter.CURVE_ELEM_LENGTH, readOnly: true, getter: e => ((CableTray)e).Curve.Length),
            ParamDef.Of(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS), TypeParam,
        };

        public static CableTray Create(Document document, ElementId cableTrayType, XYZ startPoint, XYZ endPoint, ElementId levelId)
        {
            document.RequireModifiable();
            if (document.GetElement(cableTrayType) is not CableTrayType) throw new ArgumentException("cableTrayType is not a cable tray type.");
            if (document.GetElement(levelId) is not Level) throw new ArgumentException("levelId is not a level.");
            var line = Line.CreateBound(startPoint, endPoint);
            var tray = new CableTray(document);
            tray.S["curve"] = line;
            tray.S["type"] = cableTrayType;
            tray.S["level"] = levelId;
            tray.S[ParamDef.BipKey(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM)] = 300 / 304.8;
            tray.S[ParamDef.BipKey(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM)] = 100 / 304.8;
            var d = line.Direction;
            tray.S["normal"] = Math.Abs(d.Z) > 1 - 1e-9 ? XYZ.BasisX : (XYZ.BasisZ - d * d.Z).Normalize();
            document.Add(tray);
            // Ends that coincide with a free end of another tray are joined.
            foreach (var own in tray.ConnectorManager.Connectors.OfType<Connector>())
            foreach (var other in document.Elements.OfType<CableTray>().Where(x => x != tray).SelectMany(x => x.ConnectorManager.UnusedConnectors.OfType<Connector>()))
            {
                if (!own.IsConnected && own.Origin.IsAlmostEqualTo(other.Origin, 1e-6)) own.ConnectTo(other);
            }
            return tray;
        }
    }

    /// <summary>The document's cable tray size list (nominal sizes, shared by widths and heights).</summary>
    public class CableTraySizes : IEnumerable<MEPSize>
    {
        private readonly Document _document;
        private CableTraySizes(Document document) => _document = document;
        public static CableTraySizes GetCableTraySizes(Document document) => new CableTraySizes(document);
        private MEPSize[] Sizes => _document.Get<MEPSize[]>("traySizes") ?? Array.Empty<MEPSize>();
        public int Count => Sizes.Length;
        public bool Contains(double nominalDiameter) => Sizes.Any(x => Math.Abs(x.NominalDiameter - nominalDiameter) < 1e-9);
        public void AddSize(MEPSize size)
        {
            if (Contains(size.NominalDiameter)) throw new ArgumentException("The size already exists.");
            _document.Set("traySizes", Sizes.Append(size).OrderBy(x => x.NominalDiameter).ToArray());
        }
        public void RemoveSize(double nominalDiameter) =>
            _document.Set("traySizes", Sizes.Where(x => Math.Abs(x.NominalDiameter - nominalDiameter) >= 1e-9).ToArray());
        public IEnumerator<MEPSize> GetEnumerator() => ((IEnumerable<MEPSize>)Sizes).GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
