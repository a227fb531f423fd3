namespace ZALLATRA.Logic.Model.RevitProxy
{
    /// <summary>
    /// A Revit element as the logic layer sees it. Proxies of one type are equal when id and name
    /// match, so two proxies made for the same element count as one.
    /// </summary>
    public class ElementProxy
    {
        public ElementProxy()
        {
        }

        public ElementProxy(long id, string name)
        {
            Id = id;
            Name = name;
        }

        public long Id { get; set; }

        public string Name { get; set; }

        public override bool Equals(object obj) =>
            obj is ElementProxy other && other.GetType() == GetType() && Id == other.Id && Name == other.Name;

        public override int GetHashCode() => Id.GetHashCode() ^ (Name?.GetHashCode() ?? 0);
    }
}
