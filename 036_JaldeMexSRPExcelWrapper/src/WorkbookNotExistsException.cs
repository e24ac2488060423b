using System;
using System.Runtime.Serialization;

namespace JaldeMex.SRP.ExcelWrapper
{
	/// <summary>
	/// Thrown by Open when the file is absent and by Save when the workbook has no disk path.
	/// </summary>
	[Serializable]
	public class WorkbookNotExistsException : Exception
	{
		public WorkbookNotExistsException(){}
		public WorkbookNotExistsException(string message) : base(message){}
		public WorkbookNotExistsException(string message, Exception innerException) : base(message, innerException){}
		protected WorkbookNotExistsException(SerializationInfo info, StreamingContext context) : base(info, context){}
	}
}
