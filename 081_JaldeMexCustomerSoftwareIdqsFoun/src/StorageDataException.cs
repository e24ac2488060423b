using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
	/// <requirement TestName="TestStorageDataExceptionConstructor" Kind="Code">The class shall expose a default constructor.</requirement>
	/// <requirement TestName="TestStorageDataExceptionMessageConstructor" Kind="Code">The class shall expose a constructor parameterized with an error message.</requirement>
	/// <requirement TestName="TestStorageDataExceptionInnerExceptionConstructor" Kind="Code">
	///		The class shall expose a constructor parameterized with an error message and an inner <see cref="Exception"/>.
	/// </requirement>
	[Serializable]
	public class StorageDataException : System.ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of <see cref="StorageDataException"/>.
		/// </summary>
		public StorageDataException()
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="StorageDataException"/> with a specified error message and a 
		/// reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">
		/// The exception that is the cause of the current exception. If the <paramref name="innerException"/> is 
		/// not a <b>null</b> reference, the current exception is raised in a catch block that handles the inner exception.
		/// </param>
		public StorageDataException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of <see cref="StorageDataException"/>.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public StorageDataException(string message) : base(message)
		{
		}

#if !COMPACT
		/// <summary>
		/// Initializes a new instance of <see cref="StorageDataException"/> with serialized data.
		/// </summary>
		/// <param name="info">
		///		The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the
		///		serialized object data about the exception being thrown.
		/// </param>
		/// <param name="context">
		/// 	The <see cref="System.Runtime.Serialization.StreamingContext" /> that contains contextual
		///		information about the source or destination.
		/// </param>
		protected StorageDataException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
#endif
	}
}
