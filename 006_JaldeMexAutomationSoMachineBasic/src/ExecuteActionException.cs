using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.TransfertTool
{
   /// <summary>
    /// ExecuteAction exception
    /// </summary>
    internal class ExecuteActionException : Exception
    {
        /// <summary>
        /// Gets the messages.
        /// </summary>
        /// <value>
        /// The messages.
        /// </value>
        public List<ReportMessage> Messages { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteActionException"/> class.
        /// </summary>
        public ExecuteActionException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteActionException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ExecuteActionException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteActionException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public ExecuteActionException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteActionException"/> class.
        /// </summary>
        /// <param name="messages">Reports messages</param>
        public ExecuteActionException(List<ReportMessage> messages)
           
        {
            // This constructor passes no message to the base class, so Message holds the default
            // exception text. Only this constructor sets Messages, so it is null after the other
            // constructors.
            this.Messages = messages;
        }
    }
}
