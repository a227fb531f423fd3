using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

namespace ZALLATRA.Revit.Utils
{
    public static class CableTrayUtils
    {
        private const double Tolerance = 0.000001;

        /// <summary>
        /// The tray's location curve, or null when it has none.
        /// </summary>
        public static Curve GetCurve(this CableTray cableTray) => (cableTray.Location as LocationCurve)?.Curve;

        /// <summary>
        /// A new bound line between the curve ends, so the caller may unbind it without touching the tray.
        /// </summary>
        public static Line GetLine(this CableTray cableTray) =>
            cableTray.GetCurve() is { } curve ? Line.CreateBound(curve.GetEndPoint(0), curve.GetEndPoint(1)) : null;

        public static CableTrayType GetCableTrayType(this CableTray cableTray) =>
            cableTray.Document.GetElement(cableTray.GetTypeId()) as CableTrayType;

        public static CableTrayShape GetShapeType(this CableTray cableTray) => cableTray.GetCableTrayType().ShapeType;

        /// <summary>
        /// The tray stands on its side: its normal is horizontal, so its bottom lies in a vertical plane.
        /// </summary>
        public static bool InVerticalPlane(this CableTray cableTray) => Math.Abs(cableTray.CurveNormal.Z) < Tolerance;

        /// <summary>
        /// True when the two trays overlap in plan: parallel, side by side within half their widths
        /// summed, and sharing some length. Heights are not compared.
        /// </summary>
        public static bool IsInStack(this CableTray cableTray, CableTray other)
        {
            if (cableTray.GetCurve() is not { } curve || other.GetCurve() is not { } otherCurve)
            {
                return false;
            }

            var point1 = Flatten(curve.GetEndPoint(0));
            var length = point1.DistanceTo(Flatten(curve.GetEndPoint(1)));

            if (length < Tolerance)
            {
                return false;
            }

            var direction = (Flatten(curve.GetEndPoint(1)) - point1).Divide(length);
            var otherPoint1 = Flatten(otherCurve.GetEndPoint(0)) - point1;
            var otherPoint2 = Flatten(otherCurve.GetEndPoint(1)) - point1;
            var halfWidths = (cableTray.Width + other.Width) / 2;
            var along1 = otherPoint1.DotProduct(direction);
            var along2 = otherPoint2.DotProduct(direction);

            return IsParallel(direction, otherPoint2 - otherPoint1) &&
                   Math.Abs(otherPoint1.CrossProduct(direction).Z) < halfWidths &&
                   Math.Max(along1, along2) > Tolerance &&
                   Math.Min(along1, along2) < length - Tolerance;
        }

        /// <summary>
        /// Compares the tray and the wall axis in plan; a wall from a link is first moved by the
        /// link transform. Without a wall the answer is true; a curved wall is never parallel.
        /// </summary>
        public static bool IsParallel(this CableTray cableTray, Wall wall, Transform transform = null)
        {
            if (wall is null)
            {
                return true;
            }

            if (wall.Location is not LocationCurve { Curve: Line wallLine } || cableTray.GetCurve() is not { } curve)
            {
                return false;
            }

            var wallPoint1 = transform?.OfPoint(wallLine.GetEndPoint(0)) ?? wallLine.GetEndPoint(0);
            var wallPoint2 = transform?.OfPoint(wallLine.GetEndPoint(1)) ?? wallLine.GetEndPoint(1);

            return IsParallel(curve.GetEndPoint(1) - curve.GetEndPoint(0), wallPoint2 - wallPoint1);
        }

        /// <summary>
        /// Parallel in plan: the sine of the angle between the two plan directions is below the tolerance.
        /// </summary>
        private static bool IsParallel(XYZ vector1, XYZ vector2) =>
            Math.Abs(vector1.X * vector2.Y - vector1.Y * vector2.X) <=
            Tolerance * Flatten(vector1).DistanceTo(XYZ.Zero) * Flatten(vector2).DistanceTo(XYZ.Zero);

        private static XYZ Flatten(XYZ point) => new(point.X, point.Y, 0);
    }
}
