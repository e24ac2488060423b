// Stand-in for the Composite Application Library's Subscribe(action, ThreadOption[, keepAlive])
// (not served): subscribes to an event with this library's ThreadOption.
using System;
using Microsoft.Practices.Prism.Events;
using CompositeThreadOption = Microsoft.Practices.Composite.Wpf.Events.ThreadOption;

namespace Microsoft.Practices.Composite.Events
{
    public static class CompositeEventExtensions
    {
        public static SubscriptionToken Subscribe<TPayload>(this CompositePresentationEvent<TPayload> compositeEvent, Action<TPayload> action, CompositeThreadOption threadOption, bool keepSubscriberReferenceAlive = false)
        {
            var option = threadOption == CompositeThreadOption.UIThread ? ThreadOption.UIThread : ThreadOption.PublisherThread;
            return compositeEvent.Subscribe(action, option, keepSubscriberReferenceAlive);
        }
    }
}
