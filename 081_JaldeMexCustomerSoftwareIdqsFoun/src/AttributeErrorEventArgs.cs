namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	using System;

    /// <summary>
    /// Provides data for the AttributeException event.
    /// </summary>
    /// <requirement TestName="TestAttributeErrorEventArgsConstructorWithNewException" Kind="Code">
    /// The class will expose a constructor parameterized with the exception.
    /// </requirement>
    /// <requirement TestName="TestAttributeErrorEventArgsError" Kind="Code">
    /// The class exposes a property providing the exception.
    /// </requirement>
	public class AttributeErrorEventArgs : System.EventArgs
	{
		private readonly System.Exception exception;

        /// <summary>
        /// Gets the exception thrown when calling a post deserialization action
        /// </summary>
		public System.Exception Error
		{
			get {return this.exception;}
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributeErrorEventArgs"/> class.
        /// </summary>
        /// <param name="exception">The <see cref="Exception"/> thrown when calling the post deserialization action.</param>
		/// <exception cref="ArgumentNullException"><paramref name="exception"/> is null.</exception>
		public AttributeErrorEventArgs(Exception exception)
		{
			// A null exception is rejected so Error is never null for a handler.
			if (exception == null)
			{
				throw new ArgumentNullException("exception");
			}
			this.exception = exception;
		}
	}

}
