using System;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Raised when a template comment cannot be resolved; the merge collects these per comment.
    /// </summary>
    [Serializable]
    public class DocumentGeneratorException : Exception
    {
        public DocumentGeneratorException()
        {
        }

        public DocumentGeneratorException(string message) : base(message)
        {
        }

        public DocumentGeneratorException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected DocumentGeneratorException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
