using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ZALLATRA.Logic.Model.Geometry;

namespace ZALLATRA.Revit.Utils
{
    public static class EdgeUtils
    {
        /// <summary>
        /// The edge as straight segments between its tessellation points.
        /// </summary>
        public static IEnumerable<Line3D> GetSegments(this Edge edge) => GetSegments(edge, null);

        /// <summary>
        /// The same, with each point moved by the transform (a linked model's placement) first.
        /// </summary>
        public static IEnumerable<Line3D> GetSegments(this Edge edge, Transform transform)
        {
            var points = edge.Tessellate()
                .Select(x => transform?.OfPoint(x) ?? x)
                .Select(x => new Point3D(x.X, x.Y, x.Z))
                .ToArray();

            for (var i = 1; i < points.Length; i++)
            {
                yield return new Line3D(points[i - 1], points[i]);
            }
        }
    }
}
