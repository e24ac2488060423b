using System;

namespace JaldeMex.Automation.SoMachineBasic.TransfertTool
{
   /// <summary>
    /// CommandLine exception
    /// </summary>
    internal class CommandLineException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLineException"/> class.
        /// </summary>
        public CommandLineException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLineException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public CommandLineException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLineException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public CommandLineException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
