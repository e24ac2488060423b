// Stand-in for the Composite Application Library's EventAggregator (not served).
namespace Microsoft.Practices.Composite.Events
{
    public class EventAggregator : Microsoft.Practices.Prism.Events.EventAggregator, IEventAggregator
    {
    }
}
