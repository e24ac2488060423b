// Stand-in for Prism's CompositePresentationEvent<TPayload> (Prism is not served): publish calls
// every live subscriber, on the thread that it asked for.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Microsoft.Practices.Prism.Events
{
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private class Subscription
        {
            public SubscriptionToken Token;
            public Delegate Strong;
            public WeakReference Target;
            public MethodInfo Method;
            public ThreadOption Option;

            /// <summary>The subscriber, or null when it was held weakly and has been collected.</summary>
            public Action<TPayload> GetAction()
            {
                if (Strong != null)
                {
                    return (Action<TPayload>)Strong;
                }
                object target = Target.Target;
                return target == null ? null : (Action<TPayload>)Method.CreateDelegate(typeof(Action<TPayload>), target);
            }

            public bool Matches(Action<TPayload> action)
            {
                return Strong != null ? Strong.Equals(action) : Method == action.Method && ReferenceEquals(Target.Target, action.Target);
            }
        }

        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            var subscription = new Subscription { Token = new SubscriptionToken(), Option = threadOption };
            if (keepSubscriberReferenceAlive || action.Target == null)
            {
                subscription.Strong = action;
            }
            else
            {
                subscription.Target = new WeakReference(action.Target);
                subscription.Method = action.Method;
            }
            lock (subscriptions)
            {
                subscriptions.Add(subscription);
            }
            return subscription.Token;
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Matches(subscriber));
            }
        }

        public void Publish(TPayload payload)
        {
            var calls = new List<KeyValuePair<Subscription, Action<TPayload>>>();
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Strong == null && !s.Target.IsAlive);
                foreach (var subscription in subscriptions)
                {
                    var action = subscription.GetAction();
                    if (action != null)
                    {
                        calls.Add(new KeyValuePair<Subscription, Action<TPayload>>(subscription, action));
                    }
                }
            }
            foreach (var call in calls)
            {
                var subscription = call.Key;
                var action = call.Value;
                switch (subscription.Option)
                {
                    case ThreadOption.UIThread:
                        // Without a UI context (no dispatcher here), the subscriber runs on the publisher's thread.
                        if (UIContext != null && SynchronizationContext.Current != UIContext)
                        {
                            UIContext.Post(state => action(payload), null);
                        }
                        else
                        {
                            action(payload);
                        }
                        break;
                    default:
                        action(payload);
                        break;
                }
            }
        }
    }
}
