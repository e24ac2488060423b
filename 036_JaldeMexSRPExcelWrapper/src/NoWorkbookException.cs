using System;
using System.Runtime.Serialization;

namespace JaldeMex.SRP.ExcelWrapper
{
	/// <summary>
	/// Thrown when a sheet operation is attempted before any workbook is created or opened.
	/// </summary>
	[Serializable]
	public class NoWorkbookException : Exception
	{
		public NoWorkbookException() {}
		public NoWorkbookException(string message) : base(message) {}
		public NoWorkbookException(string message, Exception innerException) : base(message, innerException) {}
		protected NoWorkbookException(SerializationInfo info, StreamingContext context) : base(info, context){}
	}
}
