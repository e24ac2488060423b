using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Context
{
    /// <summary>
    /// The execution context of the whole application: one instance, holding each service under
    /// its type and a name.
    /// </summary>
    public sealed class GlobalExecutionContext : IExecutionContext
    {
        private static readonly GlobalExecutionContext instance = new GlobalExecutionContext();
        private readonly Dictionary<Type, KeyValuePair<string, object>> services = new Dictionary<Type, KeyValuePair<string, object>>();

        private GlobalExecutionContext()
        {
        }

        public static GlobalExecutionContext Instance
        {
            get { return instance; }
        }

        public event EventHandler<EventArgs> Changed;

        /// <summary>
        /// Returns the service registered under the type, or null when there is none.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");

            lock (services)
            {
                KeyValuePair<string, object> entry;
                return services.TryGetValue(serviceType, out entry) ? entry.Value : null;
            }
        }

        /// <summary>
        /// Returns the service registered under the type, or null when there is none.
        /// </summary>
        public object TryGetService(Type serviceType)
        {
            return serviceType == null ? null : GetService(serviceType);
        }

        /// <summary>
        /// Registers or replaces the service of a type; a null service removes it.
        /// </summary>
        public void SetService(Type serviceType, string name, object service)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");

            lock (services)
            {
                if (service == null)
                    services.Remove(serviceType);
                else
                    services[serviceType] = new KeyValuePair<string, object>(name, service);
            }

            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
