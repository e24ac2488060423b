namespace JaldeMex.Automation.SoMachineBasic.Common.CommonWrapper
{
	/// <summary>
	/// Exception for managed codeCompiler class
	/// </summary>
	public class CompilerException : CodeGeneratorExceptionBase
	{
        /// <summary>
        /// Default constructor
        /// </summary>
        public CompilerException() : base()
        {
        }

        /// <summary>
        /// Construct the exception from the error code
        /// </summary>
        /// <param name="errorCode">Error code</param>
        public CompilerException(int errorCode) : base()
		{
			// Only this constructor sets a code; the default one leaves ErrorCode at 0, which the
			// compiler table does not hold, so ErrorText gives "Unknown error".
			ErrorCode = errorCode;
		}

        /// <summary>
        /// Provide the text associated to the error code
        /// </summary>
		public override string ErrorText 
		{
			// Codes go to the compiler table, not the binary generator table, so the same number
			// can give different text in the two exception types. For example, code 1 gives
			// "pErrorlog is NULL" here but "SqAppManager is NULL" there.
			get { return CompilerMessageException.GetErrorMsg(ErrorCode); }
		}
    }
}
