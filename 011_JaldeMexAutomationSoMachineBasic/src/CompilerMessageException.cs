using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonWrapper
{
	/// <summary>
	/// Managed class for errors messages description
	/// </summary>
	public class CompilerMessageException
	{
        /// <summary>
        /// Shared fallback text for every code the table does not hold, matching the text the
        /// binary generator table returns.
        /// </summary>
        private const string UnknowError = "Unknown error";
        /// <summary>
		/// Text database error for eCompilation.h
		/// </summary>
		private static readonly Dictionary<int, string> DicoErrorCompilMessageException = new Dictionary<int, string>
																							  {
																								  {1, "pErrorlog is NULL"}, 
																							  };

        /// <summary>
        /// Return the message corresponding to the error code 
        /// </summary>
        /// <param name="code">error code</param>
        /// <returns>message corresponding to the error code</returns>
		public static string GetErrorMsg(int code)
		{
			// Only code 1 is mapped, so every other value, including the default 0, returns the
			// fallback text.
			if (DicoErrorCompilMessageException.ContainsKey(code))
			{
				return DicoErrorCompilMessageException[code];
			}
			return UnknowError;
		}
	}
}
