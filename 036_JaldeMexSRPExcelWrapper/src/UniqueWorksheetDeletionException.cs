using System;
using System.Runtime.Serialization;
namespace JaldeMex.SRP.ExcelWrapper
{
    /// <summary>
    /// Raised when deleting a worksheet would leave the workbook with none.
    /// </summary>
    [Serializable]
    public class UniqueWorksheetDeletionException : Exception
    {
        public UniqueWorksheetDeletionException()
        {
        }

        public UniqueWorksheetDeletionException(string message)
            : base(message)
        {
        }

        public UniqueWorksheetDeletionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor keeps the exception usable across serialization boundaries,
        /// which the Serializable attribute on the class requires.
        /// </summary>
        protected UniqueWorksheetDeletionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
