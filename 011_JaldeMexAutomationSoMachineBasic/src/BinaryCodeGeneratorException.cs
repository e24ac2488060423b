using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonWrapper
{
	/// <summary>
	/// Exception for managed codeBinaryGenerator class
	/// </summary>
	public class BinaryCodeGeneratorException : CodeGeneratorExceptionBase
	{
        /// <summary>
        /// Default constructor
        /// </summary>
        public BinaryCodeGeneratorException() : base()
        {
        }

        /// <summary>
        /// Construct the exception from the error code
        /// </summary>
        /// <param name="errorCode">Error code</param>
        public BinaryCodeGeneratorException(int errorCode) : base()
		{
			// The code is stored only on this path; the message constructors leave ErrorCode at 0,
			// which has no table entry and so reads as "Unknown error".
			ErrorCode = errorCode;
		}

        /// <summary>
        /// Provide the text associated to the error code
        /// </summary>
        public override string ErrorText
        {
            // The text is looked up on every read, so it follows any later change to ErrorCode
            // through its public setter.
            get { return BinaryCodeGeneratorMessageException.GetErrorMsg(ErrorCode); }
        }

        /// <summary>
        /// Use a specific message for the exception
        /// </summary>
        /// <param name="message">Message</param>
        public BinaryCodeGeneratorException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Specific constructor
        /// </summary>
        /// <param name="info">Serialized data about exception</param>
        /// <param name="context">stream context</param>
        protected BinaryCodeGeneratorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
