// Stand-in for the Composite Application Library's IEventAggregator (not served): the same
// aggregator as Prism 4's, so that events are shared by code written against either.
namespace Microsoft.Practices.Composite.Events
{
    public interface IEventAggregator : Microsoft.Practices.Prism.Events.IEventAggregator
    {
    }
}
