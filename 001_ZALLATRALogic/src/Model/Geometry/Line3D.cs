/*
 * Holds a segment by two endpoints. Both constructors store new Point3D instances built from the
 * given points.
 */
namespace ZALLATRA.Logic.Model.Geometry
{
    public class Line3D
    {
        public Line3D(Point3D point1, Point3D point2)
        {
            Point1 = new Point3D(point1);
            Point2 = new Point3D(point2);
        }

        public Line3D(Line3D line3D) : this(line3D.Point1, line3D.Point2)
        {
        }

        public Point3D Point1 { get; set; }

        public Point3D Point2 { get; set; }
    }
}
