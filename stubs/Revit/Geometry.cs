// Stand-in for the Revit 2024 API (host program, not available here): vectors, transforms, lines, faces and locations.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ() { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public static XYZ Zero => new XYZ(0, 0, 0);
        public static XYZ BasisX => new XYZ(1, 0, 0);
        public static XYZ BasisY => new XYZ(0, 1, 0);
        public static XYZ BasisZ => new XYZ(0, 0, 1);
        public XYZ Add(XYZ source) => new XYZ(X + source.X, Y + source.Y, Z + source.Z);
        public XYZ Subtract(XYZ source) => new XYZ(X - source.X, Y - source.Y, Z - source.Z);
        public XYZ Multiply(double value) => new XYZ(X * value, Y * value, Z * value);
        public XYZ Divide(double value) => new XYZ(X / value, Y / value, Z / value);
        public XYZ Negate() => new XYZ(-X, -Y, -Z);
        public double DotProduct(XYZ source) => X * source.X + Y * source.Y + Z * source.Z;
        public XYZ CrossProduct(XYZ s) => new XYZ(Y * s.Z - Z * s.Y, Z * s.X - X * s.Z, X * s.Y - Y * s.X);
        public double GetLength() => Math.Sqrt(DotProduct(this));
        public double DistanceTo(XYZ source) => Subtract(source).GetLength();
        public bool IsZeroLength() => GetLength() < 1e-9;
        public bool IsUnitLength() => Math.Abs(GetLength() - 1) < 1e-9;
        public XYZ Normalize() => IsZeroLength() ? Zero : Divide(GetLength());
        public double AngleTo(XYZ source) =>
            Math.Acos(Math.Max(-1, Math.Min(1, Normalize().DotProduct(source.Normalize()))));
        /// <summary>Counterclockwise angle about normal from this vector to right, both projected on the plane; 0..2π.</summary>
        public double AngleOnPlaneTo(XYZ right, XYZ normal)
        {
            var n = normal.Normalize();
            var a = Subtract(n.Multiply(DotProduct(n)));
            var b = right.Subtract(n.Multiply(right.DotProduct(n)));
            var angle = Math.Atan2(n.DotProduct(a.CrossProduct(b)), a.DotProduct(b));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }
        public bool IsAlmostEqualTo(XYZ source) => IsAlmostEqualTo(source, 1e-9);
        public bool IsAlmostEqualTo(XYZ source, double tolerance) =>
            Math.Abs(X - source.X) <= tolerance && Math.Abs(Y - source.Y) <= tolerance && Math.Abs(Z - source.Z) <= tolerance;
        public static XYZ operator +(XYZ a, XYZ b) => a.Add(b);
        public static XYZ operator -(XYZ a, XYZ b) => a.Subtract(b);
        public static XYZ operator -(XYZ a) => a.Negate();
        public static XYZ operator *(XYZ a, double v) => a.Multiply(v);
        public static XYZ operator *(double v, XYZ a) => a.Multiply(v);
        public static XYZ operator /(XYZ a, double v) => a.Divide(v);
        public override string ToString() => FormattableString.Invariant($"({X:0.#########}, {Y:0.#########}, {Z:0.#########})");
    }

    public class Transform
    {
        public Transform(Transform source)
        {
            Origin = source.Origin; BasisX = source.BasisX; BasisY = source.BasisY; BasisZ = source.BasisZ;
        }
        private Transform(XYZ origin, XYZ x, XYZ y, XYZ z) { Origin = origin; BasisX = x; BasisY = y; BasisZ = z; }
        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }
        public static Transform Identity => new Transform(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);
        public bool IsIdentity => Origin.IsZeroLength() && BasisX.IsAlmostEqualTo(XYZ.BasisX) &&
                                  BasisY.IsAlmostEqualTo(XYZ.BasisY) && BasisZ.IsAlmostEqualTo(XYZ.BasisZ);
        public static Transform CreateTranslation(XYZ vector) => new Transform(vector, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);
        public static Transform CreateRotation(XYZ axis, double angle) => CreateRotationAtPoint(axis, angle, XYZ.Zero);
        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin)
        {
            var k = axis.Normalize();
            XYZ R(XYZ v) => v.Multiply(Math.Cos(angle)).Add(k.CrossProduct(v).Multiply(Math.Sin(angle)))
                .Add(k.Multiply(k.DotProduct(v) * (1 - Math.Cos(angle))));
            var r = new Transform(XYZ.Zero, R(XYZ.BasisX), R(XYZ.BasisY), R(XYZ.BasisZ));
            r.Origin = origin - r.OfVector(origin);
            return r;
        }
        public XYZ OfVector(XYZ v) => BasisX.Multiply(v.X).Add(BasisY.Multiply(v.Y)).Add(BasisZ.Multiply(v.Z));
        public XYZ OfPoint(XYZ p) => Origin.Add(OfVector(p));
        public Transform Multiply(Transform right) =>
            new Transform(OfPoint(right.Origin), OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ));
        public static Transform operator *(Transform left, Transform right) => left.Multiply(right);
        public Transform Inverse
        {
            get
            {
                // Rows of the inverse are the cross products of the columns divided by the determinant.
                var det = BasisX.DotProduct(BasisY.CrossProduct(BasisZ));
                var r0 = BasisY.CrossProduct(BasisZ) / det;
                var r1 = BasisZ.CrossProduct(BasisX) / det;
                var r2 = BasisX.CrossProduct(BasisY) / det;
                var inv = new Transform(XYZ.Zero, new XYZ(r0.X, r1.X, r2.X), new XYZ(r0.Y, r1.Y, r2.Y), new XYZ(r0.Z, r1.Z, r2.Z));
                inv.Origin = -inv.OfVector(Origin);
                return inv;
            }
        }
    }

    public class IntersectionResult
    {
        internal IntersectionResult(XYZ point, double parameter, double distance)
        {
            XYZPoint = point; Parameter = parameter; Distance = distance;
        }
        public XYZ XYZPoint { get; }
        public double Parameter { get; }
        public double Distance { get; }
    }

    public abstract class GeometryObject { }

    public abstract class Curve : GeometryObject
    {
        public abstract bool IsBound { get; }
        public abstract double Length { get; }
        public abstract XYZ GetEndPoint(int index);
        public abstract double GetEndParameter(int index);
        public abstract void MakeUnbound();
        public abstract void MakeBound(double startParameter, double endParameter);
        public abstract IntersectionResult Project(XYZ point);
        public abstract XYZ Evaluate(double parameter, bool normalized);
        public abstract Curve Clone();
        public abstract Curve CreateTransformed(Transform transform);
        public IList<XYZ> Tessellate() => new List<XYZ> { GetEndPoint(0), GetEndPoint(1) };
        public double Distance(XYZ point) => Project(point).Distance;
    }

    /// <summary>A line: origin plus a unit direction, bound between two raw parameters (distances from origin).</summary>
    public class Line : Curve
    {
        private XYZ _origin, _direction;
        private double _s0, _s1;
        private bool _bound;
        private Line(XYZ origin, XYZ direction, double s0, double s1, bool bound)
        {
            _origin = origin; _direction = direction; _s0 = s0; _s1 = s1; _bound = bound;
        }
        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            var length = endpoint1.DistanceTo(endpoint2);
            if (length < 1.0 / 256)
                throw new ArgumentException("Curve length is too small for Revit's tolerance.");
            return new Line(endpoint1, (endpoint2 - endpoint1) / length, 0, length, true);
        }
        public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line(origin, direction.Normalize(), 0, 0, false);
        public XYZ Origin => _origin;
        public XYZ Direction => _direction;
        public override bool IsBound => _bound;
        public override double Length => _bound ? _s1 - _s0 : double.PositiveInfinity;
        public override XYZ GetEndPoint(int index) => _bound
            ? _origin + _direction * (index == 0 ? _s0 : _s1)
            : throw new InvalidOperationException("The curve is unbound.");
        public override double GetEndParameter(int index) => index == 0 ? _s0 : _s1;
        public override void MakeUnbound() => _bound = false;
        public override void MakeBound(double startParameter, double endParameter)
        {
            _s0 = startParameter; _s1 = endParameter; _bound = true;
        }
        public override IntersectionResult Project(XYZ point)
        {
            var t = (point - _origin).DotProduct(_direction);
            if (_bound) t = Math.Max(_s0, Math.Min(_s1, t));
            var onLine = _origin + _direction * t;
            return new IntersectionResult(onLine, t, onLine.DistanceTo(point));
        }
        public override XYZ Evaluate(double parameter, bool normalized) =>
            _origin + _direction * (normalized ? _s0 + parameter * (_s1 - _s0) : parameter);
        public override Curve Clone() => new Line(_origin, _direction, _s0, _s1, _bound);
        public override Curve CreateTransformed(Transform transform) =>
            new Line(transform.OfPoint(_origin), transform.OfVector(_direction).Normalize(), _s0, _s1, _bound);
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> _curves = new List<Curve>();
        public static CurveLoop Create(IList<Curve> curves)
        {
            var loop = new CurveLoop();
            foreach (var curve in curves) loop.Append(curve);
            return loop;
        }
        /// <summary>
        /// Append accepts any curve without checking that it starts where the previous curve ends.
        /// Revit, by contrast, throws for a curve that does not continue the loop. Create adds its
        /// curves through Append, so it does not check either.
        /// </summary>
        public void Append(Curve curve) => _curves.Add(curve.Clone());
        public int NumberOfCurves() => _curves.Count;
        public IEnumerator<Curve> GetEnumerator() => _curves.Select(x => x.Clone()).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Options
    {
        public bool ComputeReferences { get; set; }
        public bool IncludeNonVisibleObjects { get; set; }
    }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> _objects;
        internal GeometryElement(IEnumerable<GeometryObject> objects) => _objects = objects.ToList();
        public IEnumerator<GeometryObject> GetEnumerator() => _objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Solid : GeometryObject
    {
        internal Solid(IEnumerable<Face> faces) => Faces = new FaceArray(faces);
        public FaceArray Faces { get; }
    }

    public abstract class Face : GeometryObject
    {
        internal Face(IEnumerable<IEnumerable<Edge>> loops) =>
            EdgeLoops = new EdgeArrayArray(loops.Select(x => new EdgeArray(x)));
        public EdgeArrayArray EdgeLoops { get; }
    }

    public class PlanarFace : Face
    {
        internal PlanarFace(XYZ origin, XYZ normal, IEnumerable<IEnumerable<Edge>> loops) : base(loops)
        {
            Origin = origin; FaceNormal = normal;
        }
        public XYZ Origin { get; }
        public XYZ FaceNormal { get; }
    }

    public class Edge : GeometryObject
    {
        private readonly Curve _curve;
        internal Edge(Curve curve) => _curve = curve;
        public Curve AsCurve() => _curve.Clone();
        public double ApproximateLength => _curve.Length;
        public XYZ Evaluate(double parameter) => _curve.Evaluate(parameter, true);
        public IList<XYZ> Tessellate() => _curve.Tessellate();
    }

    public class ApiArray<T> : IEnumerable
    {
        private readonly List<T> _items;
        internal ApiArray(IEnumerable<T> items) => _items = items.ToList();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public T get_Item(int index) => _items[index];
        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    public class FaceArray : ApiArray<Face> { internal FaceArray(IEnumerable<Face> items) : base(items) { } }
    public class EdgeArray : ApiArray<Edge> { internal EdgeArray(IEnumerable<Edge> items) : base(items) { } }
    public class EdgeArrayArray : ApiArray<EdgeArray> { internal EdgeArrayArray(IEnumerable<EdgeArray> items) : base(items) { } }

    /// <summary>An element's placement; a live view over the element (changes need an open transaction).</summary>
    public class Location
    {
        internal Location(Element owner) => Owner = owner;
        internal Element Owner { get; }
        public bool Move(XYZ translation)
        {
            Owner.TransformBy(Transform.CreateTranslation(translation));
            return true;
        }
        public bool Rotate(Line axis, double angle)
        {
            Owner.TransformBy(Transform.CreateRotationAtPoint(axis.Direction, angle, axis.Origin));
            return true;
        }
    }

    public class LocationPoint : Location
    {
        internal LocationPoint(Element owner) : base(owner) { }
        public XYZ Point
        {
            get => Owner.Placement.Origin;
            set => Move(value - Point);
        }
        /// <summary>Angle of the element's X axis in plan.</summary>
        public double Rotation => Math.Atan2(Owner.Placement.BasisX.Y, Owner.Placement.BasisX.X);
    }

    public class LocationCurve : Location
    {
        internal LocationCurve(Element owner) : base(owner) { }
        public Curve Curve
        {
            get => Owner.Get<Curve>("curve").Clone();
            set => Owner.Set("curve", value.Clone());
        }
    }

    public static class ElementTransformUtils
    {
        public static void MoveElement(Document document, ElementId elementToMove, XYZ translation) =>
            document.GetElement(elementToMove).Location.Move(translation);
        public static void MoveElements(Document document, ICollection<ElementId> elementsToMove, XYZ translation)
        {
            foreach (var id in elementsToMove) MoveElement(document, id, translation);
        }
        public static void RotateElement(Document document, ElementId elementToRotate, Line axis, double angle) =>
            document.GetElement(elementToRotate).Location.Rotate(axis, angle);
    }
}
