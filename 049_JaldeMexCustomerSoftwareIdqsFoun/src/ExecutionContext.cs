using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Context
{
    /// <summary>
    /// The execution context of one component, named after it. It holds no service of its own: it
    /// finds them in its parent context (none without a parent) and tells of the parent's changes.
    /// </summary>
    public class ExecutionContext : IExecutionContext
    {
        private readonly string name;
        private readonly IExecutionContext parent;

        public ExecutionContext(string name, IExecutionContext parent)
        {
            this.name = name;
            this.parent = parent;
            if (parent != null)
                parent.Changed += (sender, e) => { if (Changed != null) Changed(this, e); };
        }

        public event EventHandler<EventArgs> Changed;

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Returns the parent's service of the type, or null when there is none.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");

            return parent == null ? null : parent.GetService(serviceType);
        }
    }
}
