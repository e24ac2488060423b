using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement 
{
	/// <summary>
    /// Event args variant with typed class as paramater.
    /// </summary>
    /// <typeparam name="T">Argument type.</typeparam>
    internal class EventArgs<T> : EventArgs
	{
        /// <summary>
        /// Gets the optional argument of the event.
        /// </summary>
        /// <value>The event argument.</value>
		public T Argument
		{
			get; private set;
		}

        /// <summary> 
        /// Initializes a new instance of the EventArgs class. 
        /// </summary>
        /// <param name="arg"> 
        /// The required artument of the event.
        /// </param>
		public EventArgs(T arg)
		{
			// When T is a non-nullable value type, this comparison is always false, so the check
			// applies only to reference and nullable types.
			if (arg == null) 
			{
				throw new ArgumentNullException("arg");
			}
			this.Argument = arg;
		}
	}
}
