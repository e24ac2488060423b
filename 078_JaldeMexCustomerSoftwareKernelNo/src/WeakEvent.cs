using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    /// <summary>
    /// Weak event pattern.
    /// </summary>
    /// <typeparam name="TEventHandler"></typeparam>
    /// <typeparam name="TEVentType"></typeparam>
    public class WeakEvent<TEventHandler, TEVentType>
    {
        private List<WeakDelegate<TEventHandler>> _handlers;

        public WeakEvent()
        {
            _handlers = new List<WeakDelegate<TEventHandler>>();
        }

        /// <summary>
        /// Adds the event handler.
        /// </summary>
        /// <param name="handler">The handler.</param>
        public void AddHandler(TEventHandler handler)
        {
            Delegate d = handler as Delegate;
            // Each add stores a new entry, so subscribing twice invokes the handler twice. The list
            // is locked: a subscriber's finalizer removes its handler on the finalizer thread.
            lock (_handlers) _handlers.Add(new WeakDelegate<TEventHandler>(d));
        }

        /// <summary>
        /// Removes the event handler.
        /// </summary>
        /// <param name="handler">The handler.</param>
        public void RemoveHandler(TEventHandler handler)
        {
            // Removal also prunes collected handlers, and removes every matching entry, not just
            // one.
            lock (_handlers) _handlers.RemoveAll(wd => (!wd.IsAlive || wd.Equals(handler)));
        }

        /// <summary>
        /// Raises the event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventType">Type of the event.</param>
        public virtual void Raise(object sender, TEVentType eventType)
        {
            // A snapshot is iterated so handlers may subscribe or unsubscribe during raising.
            WeakDelegate<TEventHandler>[] snapshot;
            lock (_handlers) snapshot = _handlers.ToArray();
            foreach (var @delegate in snapshot)
            {
                if (@delegate.IsAlive)
                {
                    @delegate.Invoke(sender, eventType);
                }
                else
                {
                    // Dead handlers are pruned lazily when an event is raised.
                    lock (_handlers) _handlers.Remove(@delegate);
                }
            }
        }

        protected List<WeakDelegate<TEventHandler>> Handlers
        {
            get
            {
                return _handlers;
            }
        }
    }
}
