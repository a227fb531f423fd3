using System;
using Microsoft.Extensions.DependencyInjection;

namespace ZALLATRA.Revit.DependencyInjection
{
    /// <summary>
    /// Registrations in the add-in's own terms, so the start-up code needs no other namespace.
    /// </summary>
    public static class ServiceCollectionExtension
    {
        /// <summary>
        /// One instance for the scope.
        /// </summary>
        public static IServiceCollection AddToScope<T>(this IServiceCollection services, ServiceScope scope) where T : class =>
            ServiceCollectionServiceExtensions.AddScoped<T>(services);

        public static IServiceCollection AddSingleton<T>(this IServiceCollection services) where T : class =>
            ServiceCollectionServiceExtensions.AddSingleton<T>(services);

        /// <summary>
        /// The factory runs on the first request.
        /// </summary>
        public static IServiceCollection AddSingleton<T>(this IServiceCollection services, Func<IServiceProvider, T> factory) where T : class =>
            ServiceCollectionServiceExtensions.AddSingleton(services, factory);

        public static IServiceCollection AddTransient<T>(this IServiceCollection services) where T : class =>
            ServiceCollectionServiceExtensions.AddTransient<T>(services);

        public static IServiceCollection AddTransient<TService, TImplementation>(this IServiceCollection services)
            where TService : class
            where TImplementation : class, TService =>
            ServiceCollectionServiceExtensions.AddTransient<TService, TImplementation>(services);
    }
}
