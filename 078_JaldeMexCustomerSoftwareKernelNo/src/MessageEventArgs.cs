namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Class that holds messages being notified.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        /// <summary>
        /// Private variable holding messages notified.
        /// </summary>
        private List<LocalizedMessage> _messages;

        /// <summary>
        /// Gets the messages notified.
        /// </summary>
        public ReadOnlyCollection<LocalizedMessage> Messages
        {
            get
            {
                // A fresh wrapper each read, but it wraps the live list, not a snapshot.
                return new ReadOnlyCollection<LocalizedMessage>(_messages);
            }
        }

        /// <summary>
        /// Initializes an instance of MessageEventArgs.
        /// </summary>
        /// <param name="message">One message notified.</param>
        public MessageEventArgs(LocalizedMessage message)
        {
            _messages = new List<LocalizedMessage>();
            _messages.Add(message);
        }

        /// <summary>
        /// Initializes an instance of MessageEventArgs.
        /// </summary>
        /// <param name="messages">Messages notified.</param>
        public MessageEventArgs(IList<LocalizedMessage> messages)
        {
            _messages = new List<LocalizedMessage>();
            // The list is copied, so later changes to the caller's list are not seen by handlers.
            _messages.AddRange(messages);
        }
    }
}
