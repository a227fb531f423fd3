using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

namespace ZALLATRA.Revit.Utils
{
    /// <summary>
    /// A tray with its curve ends read once, for the many point tests of a support array.
    /// </summary>
    public class CableTrayPoints
    {
        public CableTrayPoints(CableTray cableTray)
        {
            var curve = cableTray.GetCurve();

            CableTray = cableTray;
            EndPoint1 = curve.GetEndPoint(0);
            EndPoint2 = curve.GetEndPoint(1);
            LengthSquared = EndPoint1.EstimatedDistanceTo(EndPoint2);
        }

        public CableTray CableTray { get; }

        public XYZ EndPoint1 { get; }

        public XYZ EndPoint2 { get; }

        /// <summary>
        /// The squared length, as <see cref="XYZUtils.EstimatedDistanceTo"/> gives it.
        /// </summary>
        public double LengthSquared { get; }
    }
}
