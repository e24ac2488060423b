using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Context
{
    /// <summary>
    /// The services that an application shares with its components, found by their type.
    /// </summary>
    public interface IExecutionContext : IServiceProvider
    {
        /// <summary>
        /// Raised when a service is set or replaced.
        /// </summary>
        event EventHandler<EventArgs> Changed;
    }
}
