using System;
using System.Reflection;

namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    /// <summary>
    /// Weak delegate pattern.
    /// </summary>
    /// <typeparam name="TDelegate"></typeparam>
    public class WeakDelegate<TDelegate> : IEquatable<TDelegate>
    {
        private WeakReference _targetReference;
        private MethodInfo _method;

        public WeakDelegate(Delegate realDelegate)
        {
            // Check for null target
            if (realDelegate.Target != null)
            {
                // Only the target is held weakly; the method is kept strongly, so static handlers
                // stay alive.
                _targetReference = new WeakReference(realDelegate.Target);
            }
            else
            {
                _targetReference = null;
            }
            _method = realDelegate.Method;
        }

        /// <summary>
        /// Gets the delegate.
        /// </summary>
        /// <returns></returns>
        public TDelegate GetDelegate()
        {
            return (TDelegate)(object)GetDelegateInternal();
        }

        private Delegate GetDelegateInternal()
        {
            if (_targetReference != null)
            {
                // The target is held while its handler runs: one collected since the IsAlive check
                // gives no delegate (it was called on null).
                object target = _targetReference.Target;
                return target != null ? Delegate.CreateDelegate(typeof(TDelegate), target, _method) : null;
            }
            else
            {
                return Delegate.CreateDelegate(typeof(TDelegate), _method);
            }
        }

        public bool IsAlive
        {
            get
            {
                // A static handler (no target) is always alive.
                return _targetReference == null || _targetReference.IsAlive;
            }
        }

        public bool Equals(TDelegate other)
        {
            Delegate otherDelegate = other as Delegate;

            // Matches only when both target instance and method are equal, as delegate equality
            // does for single-cast delegates.
            return (otherDelegate != null)
                        && otherDelegate.Target == (_targetReference != null ? _targetReference.Target : null)
                        && otherDelegate.Method.Equals(_method);
        }

        internal void Invoke(params object[] args)
        {
            // DynamicInvoke wraps a handler's exception in TargetInvocationException.
            Delegate handler = GetDelegateInternal();
            if (handler != null)
            {
                handler.DynamicInvoke(args);
            }
        }
    }
}
