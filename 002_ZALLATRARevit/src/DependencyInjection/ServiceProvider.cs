using System;
using Microsoft.Extensions.DependencyInjection;

namespace ZALLATRA.Revit.DependencyInjection
{
    /// <summary>
    /// The add-in's services, for code that Revit creates itself (the ribbon commands).
    /// </summary>
    public static class ServiceProvider
    {
        /// <summary>
        /// The provider of the scope that ExternalApplicationBuilder builds.
        /// </summary>
        internal static IServiceProvider Current { get; set; }

        public static T Get<T>() => Current.Get<T>();
    }

    /// <summary>
    /// The same services as <see cref="ServiceProvider"/>, under the name the start-up code uses.
    /// </summary>
    public static class Locator
    {
        public static T Get<T>() => ServiceProvider.Get<T>();
    }

    public static class ServiceProviderExtension
    {
        /// <summary>
        /// Throws when T is not registered.
        /// </summary>
        public static T Get<T>(this IServiceProvider serviceProvider) => serviceProvider.GetRequiredService<T>();
    }
}
