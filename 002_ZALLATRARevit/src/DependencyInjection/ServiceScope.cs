namespace ZALLATRA.Revit.DependencyInjection
{
    /// <summary>
    /// The named scope the add-in's services are resolved in. A service added to it lives once
    /// per scope; singletons live once for the whole container.
    /// </summary>
    public class ServiceScope
    {
        public ServiceScope(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
