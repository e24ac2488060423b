using System;
using System.Runtime.Serialization;

namespace JaldeMex.SRP.ExcelWrapper
{
	/// <summary>
	/// Thrown when an add or rename would create a second sheet with an already tracked name.
	/// </summary>
	[Serializable]
	public class DuplicateWorksheetException : Exception
	{
		public DuplicateWorksheetException(){}
		public DuplicateWorksheetException(string message) : base(message){}
		public DuplicateWorksheetException(string message, Exception innerException) : base(message, innerException){}
		protected DuplicateWorksheetException(SerializationInfo info, StreamingContext context) : base(info, context){}
	}
}
