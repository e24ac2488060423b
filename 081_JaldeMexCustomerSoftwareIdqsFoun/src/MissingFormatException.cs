using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <summary>
	/// Represents an exception raised when a <see cref="DataFormat"/> has not been specified or could not be found.
	/// </summary>
	[Serializable]
	public class MissingFormatException : System.ApplicationException
	{
		/// <summary>
		/// Initializes a new <see cref="MissingFormatException"/>.
		/// </summary>
		public MissingFormatException()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="MissingFormatException"/> with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public MissingFormatException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="MissingFormatException"/> with a specified error message and a 
		/// reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">
		/// The exception that is the cause of the current exception. If <paramref name="innerException"/> is 
		/// not a <b>null</b> reference, the current exception is raised in a catch block that handles the inner exception.
		/// </param>
		public MissingFormatException(string message, Exception innerException) : base(message, innerException)
		{
		}

#if !COMPACT
		/// <summary>
		/// Initializes a new instance of <see cref="MissingFormatException"/> with serialized data.
		/// </summary>
		/// <param name="info">
		///		The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the
		///		serialized object data about the exception being thrown.
		/// </param>
		/// <param name="context">
		/// 	The <see cref="System.Runtime.Serialization.StreamingContext" /> that contains contextual
		///		information about the source or destination.
		/// </param>
		protected MissingFormatException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
#endif
	}
}
