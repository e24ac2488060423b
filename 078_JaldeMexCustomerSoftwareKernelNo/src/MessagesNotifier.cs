namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Notifier for translating and notifying messages.
    /// </summary>
    public class MessagesNotifier
    {
        /// <summary>
        /// Message notifier singleton.
        /// </summary>
        private static readonly MessagesNotifier _instance = new MessagesNotifier();

        private List<LocalizedMessage> messages;
        private MessageFilteringManagement _messageFiltering;

        // We need to use weak events to avoid memory leaks
        private WeakEvent<EventHandler<MessageEventArgs>, MessageEventArgs> _messagesAdded = new WeakEvent<EventHandler<MessageEventArgs>, MessageEventArgs>();
        /// <summary>
        /// Handlers are held weakly, so a subscriber that is otherwise unreferenced stops receiving
        /// events once collected.
        /// </summary>
        private WeakEvent<EventHandler<MessageEventArgs>, MessageEventArgs> _messagesCleared = new WeakEvent<EventHandler<MessageEventArgs>, MessageEventArgs>();
        private WeakEvent<EventHandler<MessageEventArgs>, MessageEventArgs> _messagesChanged = new WeakEvent<EventHandler<MessageEventArgs>, MessageEventArgs>();

        #region Events       
        /// <summary>
        /// Event raised when messages have been added.
        /// </summary>
        public event EventHandler<MessageEventArgs> MessagesAdded
        {
            add
            {
                _messagesAdded.AddHandler(value);
            }

            remove
            {
                _messagesAdded.RemoveHandler(value);
            }
        }

        /// <summary>
        /// Event raised when messages have been cleared.
        /// </summary>
        public event EventHandler<MessageEventArgs> MessagesCleared
        {
            add
            {
                _messagesCleared.AddHandler(value);
            }

            remove
            {
                _messagesCleared.RemoveHandler(value);
            }
        }

        /// <summary>
        /// Event raised when messages have been changed.
        /// </summary>
        public event EventHandler<MessageEventArgs> MessagesChanged
        {
            add
            {
                _messagesChanged.AddHandler(value);
            }

            remove
            {
                _messagesChanged.RemoveHandler(value);
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MessagesNotifier"/> class.
        /// </summary>
        public MessagesNotifier()
        {
            messages = new List<LocalizedMessage>();
            _messageFiltering = new MessageFilteringManagement();
        }

        /// <summary>
        /// Messages notifier singleton.
        /// </summary>
        public static MessagesNotifier Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Gets the number of messages.
        /// </summary>
        public int Count
        {
            get { return messages.Count; }
        }

        /// <summary>
        /// Gets all of the message.
        /// </summary>
        public ReadOnlyCollection<LocalizedMessage> Messages
        {
            get
            {
                return new ReadOnlyCollection<LocalizedMessage>(this.messages);
            }
        }

        public MessageFilteringManagement MessageFiltering
        {
            get { return _messageFiltering; }
        }

        /// <summary>
        /// Clears all of the message.
        /// </summary>
        public void ClearAll()
        {
            // Clearing also drops all filters, so previously filtered messages are accepted again
            // afterwards.
            this.messages.Clear();
            this.MessageFiltering.MessageFilterDictionary.Clear();
            // The event carries the now empty message list.
            this.OnMessagesCleared();
        }

        public void ClearSpecificType(MessageType messageType)
        {
            // A copy is iterated so removing from the live list does not invalidate the
            // enumerator.
            List<LocalizedMessage> localMessages = new List<LocalizedMessage>(messages);

            bool hasBeenCleared = false;
            // We can't remove elements while iterating a collection.
            foreach (LocalizedMessage message in localMessages)
            {
                if (message.MessageType == messageType)
                {
                    hasBeenCleared = true;
                    messages.Remove(message);
                }
            }

            // MessagesChanged is raised only if at least one message was removed.
            if (hasBeenCleared)
            {
                OnMessagesChanged();
            }
        }

        /// <summary>
        /// Keeps only specific type passed in paramater.
        /// </summary>
        /// <param name="messageBehavior">The type to keep.</param>
        public void KeepOnlySpecificType(MessageBehavior messageBehavior)
        {
            List<LocalizedMessage> localMessages = new List<LocalizedMessage>(messages);

            bool hasBeenCleared = false;
            // We can't remove elements while iterating a collection.
            foreach (LocalizedMessage message in localMessages)
            {
                if (message.Behavior != messageBehavior)
                {
                    // Removals of non-EventList messages alone do not raise MessagesChanged.
                    hasBeenCleared = hasBeenCleared || (message.Behavior == MessageBehavior.EventList);
                    messages.Remove(message);
                }
            }

            if (hasBeenCleared)
            {
                OnMessagesChanged();
            }
        }

        /// <summary>
        /// Clear Specific type messages passed in paramater.
        /// </summary>
        /// <param name="theMessageBehavior">The type of message to clear.</param>
        /// <param name="message">The Message to clear.</param>
        public void RemoveSpecificMessages(MessageBehavior theMessageBehavior, LocalizedMessage message)
        {
            // Matches on behaviour and identifier only; removes every such message and raises no
            // event.
            List<LocalizedMessage> localMessages = new List<LocalizedMessage>(messages);

            foreach (LocalizedMessage messageFinded in localMessages)
            {
                if (messageFinded.Behavior == theMessageBehavior
                     && messageFinded.Identifier == message.Identifier)
                {
                    messages.Remove(messageFinded);
                }
            }
        }


        /// <summary>
        /// Add message to notify.
        /// </summary>
        /// <param name="theMessageBehavior">The type of messages to notify.</param>
        /// <param name="message">A message to notify.</param>
        /// <param name="filteringEnabled">filtering enabled</param>
        /// <returns>true is message has been provided</returns>
        private bool AddMessage(MessageBehavior theMessageBehavior, LocalizedMessage message, bool filteringEnabled)
        {
            // Behavior is overwritten on the caller's message object even when it is then
            // rejected.
            message.Behavior = theMessageBehavior;
            bool messageProcess = true;

            if (filteringEnabled)
            {
                // The filter must have all the same information as the main Localised message
                if (message.GetContext() != null && _messageFiltering.FindFilter(message.Identifier, message.GetContext()) != null)
                {
                    messageProcess = false;
                }
            }
            if (messageProcess)
            {
                // Duplicates by text, identifier, action and component are rejected, except help
                // tooltips which may repeat.
                if (messages.Where(text => text.Text == message.Text
                    && message.Identifier == text.Identifier
                    && message.ActionIdentifier == text.ActionIdentifier
                    && message.SizedElectricalNetworkComponentID == text.SizedElectricalNetworkComponentID
                    && !(message.Behavior == MessageBehavior.WrongUserActionHelpTooltip)).Any())
                {
                    messageProcess = false;
                }
                else
                {
                    messages.Add(message);
                }
            }
            return messageProcess;
        }

        /// <summary>
        /// Notifies the messages.
        /// </summary>
        /// <param name="theMessageBehavior">The type of messages to notify.</param>
        /// <param name="message">A message to notify.</param>
        /// <param name="filteringEnabled">filtering enabled</param>
        public void Notify(MessageBehavior theMessageBehavior, LocalizedMessage message, bool filteringEnabled)
        {
            if (AddMessage(theMessageBehavior, message, filteringEnabled))
            {
                OnMessagesAdded(message);
            }
        }

        /// <summary>
        /// Add message to notify with filtering filed set to true
        /// </summary>
        /// <param name="theMessageBehavior">The type of messages to notify.</param>
        /// <param name="message">A message to notify.</param>
        public void Notify(MessageBehavior theMessageBehavior, LocalizedMessage message)
        {
            Notify(theMessageBehavior, message, true);
        }

        /// <summary>
        /// Notifies the messages.
        /// </summary>
        /// <param name="theMessageBehavior">The type of messages to notify.</param>
        /// <param name="messagesList">A list of messages to notify.</param>
        public void Notify(MessageBehavior theMessageBehavior, IList<LocalizedMessage> messagesList)
        {
            IList<LocalizedMessage> messagesSent = new List<LocalizedMessage>();
            foreach (LocalizedMessage message in messagesList)
            {
                // Batch notifications are always filtered, unlike the single-message overload.
                if (AddMessage(theMessageBehavior, message, true))
                {
                    messagesSent.Add(message);
                }
            }

            // One event for the whole batch, and none if every message was rejected.
            if (messagesSent.Count > 0)
            {
                OnMessagesAdded(messagesSent);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:MessagesAdded"/> event.
        /// </summary>
        /// <param name="message">The message added.</param>
        protected virtual void OnMessagesAdded(LocalizedMessage message)
        {
            // The fields are initialised at construction, so this check always passes.
            if (_messagesAdded != null)
            {
                _messagesAdded.Raise(this, new MessageEventArgs(message));
            }
        }

        /// <summary>
        /// Raises the <see cref="E:MessagesAdded"/> event.
        /// </summary>
        /// <param name="messages">The messages added.</param>
        protected virtual void OnMessagesAdded(IList<LocalizedMessage> messages)
        {
            if (_messagesAdded != null)
            {
                _messagesAdded.Raise(this, new MessageEventArgs(messages));
            }
        }

        /// <summary>
        /// Raises the <see cref="E:MessagesCleared"/> event.
        /// </summary>
        private void OnMessagesCleared()
        {
            if (_messagesCleared != null)
            {
                _messagesCleared.Raise(this, new MessageEventArgs(messages));
            }
        }

        /// <summary>
        /// Raises the <see cref="E:MessagesChanged"/> event.
        /// </summary>
        private void OnMessagesChanged()
        {
            if (_messagesChanged != null)
            {
                _messagesChanged.Raise(this, new MessageEventArgs(messages));
            }
        }
    }
}
