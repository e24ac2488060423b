using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

namespace JaldeMex.Omega.Configuration
{
    /// <summary>
    /// Process-wide service registry. Registrations may be added or removed at any time; the
    /// provider is rebuilt on the next resolve after a change, and keeps the singletons already made.
    /// </summary>
    public static class DIHelper
    {
        private static readonly IServiceCollection services = new ServiceCollection();
        private static ServiceProvider provider;

        public static IServiceCollection AddSingleton<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService
        {
            provider = null;
            return services.AddSingleton<TService, TImplementation>();
        }

        public static IServiceCollection AddSingleton<TService>()
            where TService : class
        {
            provider = null;
            return services.AddSingleton<TService>();
        }

        public static bool Remove<TService>()
        {
            var descriptor = services.FirstOrDefault(d => d.ServiceType == typeof(TService));
            provider = null;
            return descriptor != null && services.Remove(descriptor);
        }

        public static object GetRequiredService<TService>()
        {
            return GetRequiredService(typeof(TService));
        }

        public static object GetRequiredService(Type serviceType)
        {
            if (provider == null)
            {
                provider = services.BuildServiceProvider();
            }
            var service = provider.GetRequiredService(serviceType);
            // The instance made stands in its registration, so a rebuilt provider hands out the same one.
            var index = services.IndexOf(services.LastOrDefault(d => d.ServiceType == serviceType));
            if (index >= 0 && services[index].ImplementationInstance == null)
            {
                services[index] = ServiceDescriptor.Singleton(serviceType, service);
            }
            return service;
        }
    }
}
