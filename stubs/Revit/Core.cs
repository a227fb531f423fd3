// Stand-in for the Revit 2024 API (host program, not available here): ids, enums, attributes and exceptions.
using System;

namespace Autodesk.Revit.DB
{
    /// <summary>Value-equal element id (64-bit since Revit 2024).</summary>
    public class ElementId : IEquatable<ElementId>, IComparable<ElementId>
    {
        public ElementId(long id) => Value = id;
        public ElementId(BuiltInParameter parameterId) => Value = (long)parameterId;
        public ElementId(BuiltInCategory categoryId) => Value = (long)categoryId;
        public long Value { get; }
        public static ElementId InvalidElementId => new ElementId(-1L);
        public bool Equals(ElementId other) => other is not null && other.Value == Value;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => Value.GetHashCode();
        public int CompareTo(ElementId other) => Value.CompareTo(other?.Value ?? long.MinValue);
        public override string ToString() => Value.ToString();
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
        public static bool operator <(ElementId a, ElementId b) => a.CompareTo(b) < 0;
        public static bool operator >(ElementId a, ElementId b) => a.CompareTo(b) > 0;
    }

    /// <summary>Value-equal identifier of a unit, spec or parameter group.</summary>
    public class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        public ForgeTypeId() : this(string.Empty) { }
        public ForgeTypeId(string typeId) => TypeId = typeId ?? string.Empty;
        public string TypeId { get; }
        public bool Empty() => TypeId.Length == 0;
        public bool Equals(ForgeTypeId other) => other is not null && other.TypeId == TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        public override int GetHashCode() => TypeId.GetHashCode();
        public override string ToString() => TypeId;
        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) => !(a == b);
    }

    public enum StorageType { None = 0, Integer = 1, Double = 2, String = 3, ElementId = 4 }

    // The numbers are the stand-in's own (identity only).
    public enum BuiltInParameter
    {
        INVALID = -1,
        ALL_MODEL_INSTANCE_COMMENTS = -1010106, ALL_MODEL_DESCRIPTION = -1010103, ALL_MODEL_MANUFACTURER = -1010104,
        ALL_MODEL_MODEL = -1010105, CURVE_ELEM_LENGTH = -1004005, FAMILY_CONTENT_PART_TYPE = -1140253,
        LEVEL_IS_BUILDING_STORY = -1007112, LEVEL_ELEV = -1007000, RBS_CABLETRAY_ELBOWIN_ID_PARAM = -1140260,
        RBS_CABLETRAY_ELBOWOUT_ID_PARAM = -1140261, RBS_CABLETRAY_HEIGHT_PARAM = -1140166, RBS_CABLETRAY_WIDTH_PARAM = -1140167,
        RBS_OFFSET_PARAM = -1140250, ELEM_TYPE_PARAM = -1002052, STRUCTURAL_ELEVATION_AT_BOTTOM = -1012002, FLOOR_HEIGHTABOVELEVEL_PARAM = -1001006,
    }

    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_CableTray = -2008130, OST_CableTrayFitting = -2008126, OST_Conduit = -2008132, OST_ConduitFitting = -2008128,
        OST_GenericModel = -2000151, OST_MechanicalEquipment = -2001140, OST_ElectricalEquipment = -2001040,
        OST_ElectricalFixtures = -2001060, OST_SpecialityEquipment = -2001350, OST_StructuralFraming = -2001320,
        OST_Walls = -2000011, OST_Floors = -2000032, OST_Levels = -2000240, OST_Views = -2000279, OST_Schedules = -2000573,
        OST_RvtLinks = -2001352,
    }

    /// <summary>Revit's numbers. CableTray and Conduit are not in Revit's PartType; the add-in names them, so the
    /// stand-in has them with numbers outside Revit's range.</summary>
    public enum PartType
    {
        Undefined = -1, Normal = 0, Elbow = 5, Tee = 6, Transition = 7, Cross = 8, Union = 13, MultiPort = 28,
        ChannelCableTrayElbow = 35, ChannelCableTrayVerticalElbow = 36, ChannelCableTrayCross = 37, ChannelCableTrayTee = 38,
        ChannelCableTrayTransition = 39, ChannelCableTrayUnion = 40, ChannelCableTrayOffset = 41, ChannelCableTrayMultiPort = 42,
        LadderCableTrayElbow = 43, LadderCableTrayVerticalElbow = 44, LadderCableTrayCross = 45, LadderCableTrayTee = 46,
        LadderCableTrayTransition = 47, LadderCableTrayUnion = 48, LadderCableTrayOffset = 49, LadderCableTrayMultiPort = 50,
        CableTray = 1001, Conduit = 1002,
    }

    /// <summary>
    /// Revit's ElementTypeGroup has many groups, wall and floor types among them. This stub has
    /// only the cable tray group, so no other group's default type can be read or set.
    /// </summary>
    public enum ElementTypeGroup { CableTrayType = 1 }
    public enum ConnectorType { Invalid = 0, End = 1, Curve = 2, Physical = 19 }
    /// <summary>
    /// Revit's ViewType has many more values, such as Elevation, Section and DrawingSheet; only
    /// these five exist in this stub.
    /// </summary>
    public enum ViewType { Undefined = 0, FloorPlan = 1, CeilingPlan = 2, ThreeD = 4, Schedule = 5 }
    public enum ViewFamily { Invalid = 0, FloorPlan = 109, CeilingPlan = 110, ThreeDimensional = 104, Schedule = 117 }
    public enum CategoryType { Invalid = 0, Model = 1, Annotation = 2, Internal = 4 }
    public enum UnitSystem { Imperial = 0, Metric = 1 }
    public enum FamilySource { Family = 0, Project = 1 }
    public enum TransactionStatus { Uninitialized = 0, Started = 1, RolledBack = 2, Committed = 3, Pending = 4, Error = 5, Proceed = 6 }
    public enum FailureSeverity { None = 0, Warning = 1, Error = 2, DocumentCorruption = 3 }
    public enum FailureProcessingResult { Continue = 0, ProceedWithRollBack = 1, ProceedWithCommit = 2, WaitForUserInput = 3 }
    public enum ChangePriority
    {
        GridsLevelsReferencePlanes = 0, FloorsRoofsStructuralWalls, Rooms, RoomsWalls, MEPFixtures, MEPAccessoriesFittingsSegmentsWires,
        MEPSystems, Connections, FreeStandingComponents, Annotations, Views, DetailComponents,
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public enum CableTrayShape { Invalid = 0, Channel = 1, Ladder = 2 }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural = 0, Beam = 1, Brace = 2, Column = 3, Footing = 4, UnknownFraming = 5 }
}

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    /// <summary>No schema is ever stored in the stand-in's documents.</summary>
    public sealed class Schema
    {
        private Schema() { }
        /// <summary>
        /// This returns null for any guid. Revit's Lookup returns the schema with that guid when it
        /// is in memory.
        /// </summary>
        public static Schema Lookup(Guid guid) => null;
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual = 1, ReadOnly = 2 }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) => Mode = mode;
        public TransactionMode Mode { get; }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : System.ApplicationException
    {
        public ApplicationException(string message) : base(message) { }
    }

    public class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException(string message) : base(message) { }
    }

    /// <summary>Thrown when the document is changed while no transaction is open.</summary>
    public class ModificationOutsideTransactionException : InvalidOperationException
    {
        public ModificationOutsideTransactionException() : base("Attempt to modify the model outside of transaction.") { }
    }

    /// <summary>Thrown by picks when the user cancels (Esc).</summary>
    public class OperationCanceledException : ApplicationException
    {
        public OperationCanceledException(string message) : base(message) { }
    }
}

namespace System.Runtime.CompilerServices
{
    internal static class IsExternalInit { }
}
