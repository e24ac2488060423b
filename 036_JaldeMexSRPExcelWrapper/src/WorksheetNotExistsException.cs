using System;
using System.Runtime.Serialization;

namespace JaldeMex.SRP.ExcelWrapper
{
	/// <summary>
	/// Thrown when a requested sheet name is not tracked in the workbook's dictionary.
	/// </summary>
	[Serializable]
	public class WorksheetNotExistsException : Exception
	{
		public WorksheetNotExistsException(){}
		public WorksheetNotExistsException(string message) : base(message){}
		public WorksheetNotExistsException(string message, Exception innerException) : base(message, innerException){}
		protected WorksheetNotExistsException(SerializationInfo info, StreamingContext context) : base(info, context){}
	}
}
