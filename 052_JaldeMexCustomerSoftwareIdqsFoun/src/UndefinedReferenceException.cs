using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor
{
	/// <summary>
	/// Thrown whenever a path segment cannot be mapped to a member, indexer or registered resolver,
	/// or maps to a null value.
	/// </summary>
	[Serializable]
	public class UndefinedReferenceException : ApplicationException
	{
	    public UndefinedReferenceException()
			: base()
		{
		}

		public UndefinedReferenceException(string message)
			: base(message)
		{
		}

		public UndefinedReferenceException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Required so the exception can cross serialization boundaries.
		/// </summary>
		protected UndefinedReferenceException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
