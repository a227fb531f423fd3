using System.Collections.Generic;
using Autodesk.Revit.DB;
using ZALLATRA.Logic.Model.Geometry;

namespace ZALLATRA.Revit.Utils
{
    public static class XYZUtils
    {
        /// <summary>
        /// The squared distance: cheaper than DistanceTo and ordered the same way, so it is compared
        /// only with other squared distances.
        /// </summary>
        public static double EstimatedDistanceTo(this XYZ point, XYZ other)
        {
            var x = point.X - other.X;
            var y = point.Y - other.Y;
            var z = point.Z - other.Z;
            return x * x + y * y + z * z;
        }

        /// <summary>
        /// Whether the point lies inside the loop in plan (Z is ignored): a ray along +X crosses the
        /// loop's segments an odd number of times. The segments may come in any order.
        /// </summary>
        public static bool IsInsideEdgeLoop(this XYZ point, IEnumerable<Line3D> segments)
        {
            var isInside = false;

            foreach (var segment in segments)
            {
                var point1 = segment.Point1;
                var point2 = segment.Point2;

                if (point1.Y > point.Y != point2.Y > point.Y &&
                    point.X < point1.X + (point.Y - point1.Y) * (point2.X - point1.X) / (point2.Y - point1.Y))
                {
                    isInside = !isInside;
                }
            }

            return isInside;
        }
    }
}
