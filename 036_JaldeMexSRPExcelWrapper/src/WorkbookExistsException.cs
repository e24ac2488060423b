using System;
using System.Runtime.Serialization;

namespace JaldeMex.SRP.ExcelWrapper
{
	/// <summary>
	/// Exception signalling an existing workbook. Nothing in these files throws it.
	/// </summary>
	[Serializable]
	public class WorkbookExistsException : Exception
	{
		public WorkbookExistsException(){}
		public WorkbookExistsException(string message) : base(message){}
		public WorkbookExistsException(string message, Exception innerException) : base(message, innerException){}
		protected WorkbookExistsException(SerializationInfo info, StreamingContext context): base(info, context){}
	}
}
