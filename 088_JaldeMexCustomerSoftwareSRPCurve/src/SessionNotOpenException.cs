/*
 * An exception type that adds no fields or behaviour of its own, so each constructor only passes
 * its message, inner exception or serialized data to Exception.
 */
#region

using System;
using System.Runtime.Serialization;

#endregion

namespace JaldeMex.CustomerSoftware.SRP.CurveAccessor
{
	[Serializable]
	public class SessionNotOpenException : Exception
	{
		#region Constructor

		public SessionNotOpenException() { }
		public SessionNotOpenException(string message)
			: base(message) { }
		public SessionNotOpenException(string message, Exception innerException) : base(message, innerException) { }
		/// <summary>
		/// Together with the Serializable attribute, this constructor lets runtime serialization
		/// rebuild the exception from its stored data.
		/// </summary>
		protected SessionNotOpenException(SerializationInfo info, StreamingContext context)
			: base(info, context) { }

		#endregion
	}
}
