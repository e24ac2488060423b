using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// The exception that is thrown when a referenced item does not exist in the context of a reader/writer.
	/// </summary>
	[Serializable]
	public class InconsistencyException : System.ApplicationException
	{
		/// <summary>
		/// Initializes a new <see cref="InconsistencyException"/>.
		/// </summary>
		public InconsistencyException()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="InconsistencyException"/> with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public InconsistencyException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="InconsistencyException"/> with a specified error message and a 
		/// reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">
		/// The exception that is the cause of the current exception. If <paramref name="innerException"/> is 
		/// not a <b>null</b> reference, the current exception is raised in a catch block that handles the inner exception.
		/// </param>
		public InconsistencyException(string message, Exception innerException) : base(message, innerException)
		{
		}

#if !COMPACT
		/// <summary>
		/// Initializes a new instance of <see cref="InconsistencyException"/> with serialized data.
		/// </summary>
		/// <param name="info">
		///		The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the
		///		serialized object data about the exception being thrown.
		/// </param>
		/// <param name="context">
		/// 	The <see cref="System.Runtime.Serialization.StreamingContext" /> that contains contextual
		///		information about the source or destination.
		///	</param>
		protected InconsistencyException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
#endif
	}
}
