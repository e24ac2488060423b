using System;
using System.Runtime.Serialization;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonWrapper
{
	/// <summary>
	/// Exception for managed codeGeneratorExceptionBase class
	/// </summary>
	public abstract class CodeGeneratorExceptionBase : Exception
	{
        /// <summary>
        /// Default constructor
        /// </summary>
        protected CodeGeneratorExceptionBase() : base()
        {
        }

        /// <summary>
        /// Construct the exception from a message
        /// </summary>
        /// <param name="message">Message</param>
        protected CodeGeneratorExceptionBase(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Specific constructor
        /// </summary>
        /// <param name="info">Serialized data about exception</param>
        /// <param name="context">stream context</param>
        protected CodeGeneratorExceptionBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		/// <summary>
		/// Keep track of the error code of the exception
		/// </summary>
        public int ErrorCode { get; set; }

		/// <summary>
		/// Provide the error message in literal
		/// </summary>
		public abstract string ErrorText { get; }
    }
}
