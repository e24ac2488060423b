// Stand-in for Prism's EventBase (Prism is not served): the base of every event that the
// aggregator hands out.
using System.Threading;

namespace Microsoft.Practices.Prism.Events
{
    public abstract class EventBase
    {
        /// <summary>The context of the thread that built the aggregator; UIThread subscribers are called on it.</summary>
        internal SynchronizationContext UIContext { get; set; }
    }
}
