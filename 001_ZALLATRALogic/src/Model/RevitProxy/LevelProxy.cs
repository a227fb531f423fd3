/*
 * A level with its elevation; the export sorts levels by Elevation and uses Id and Name.
 */
namespace ZALLATRA.Logic.Model.RevitProxy
{
    public class LevelProxy : ElementProxy
    {
        public LevelProxy()
        {
        }

        public LevelProxy(long id, string name, double elevation):base(id, name)
        {
            Elevation = elevation;
        }

        public double Elevation { get; set; }
    }
}
