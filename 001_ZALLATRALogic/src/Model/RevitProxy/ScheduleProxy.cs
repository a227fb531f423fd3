/*
 * A schedule with optional item strings; the three-value constructor chains to the two-value one,
 * which passes the id and name to the base.
 */
namespace ZALLATRA.Logic.Model.RevitProxy
{
    public class ScheduleProxy : ElementProxy
    {
        public ScheduleProxy()
        {
        }

        public ScheduleProxy(long revitId, string name, string[] items)
            : this(revitId, name)
        {
            Items = items;
        }

        public ScheduleProxy(long revitId, string name)
            : base(revitId, name)
        {
        }

        public string[] Items { get; set; }
    }
}
