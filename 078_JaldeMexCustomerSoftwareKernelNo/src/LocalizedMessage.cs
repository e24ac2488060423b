namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// A Localised message added to list.
    /// </summary>
    [Serializable]
    public class LocalizedMessage
    {
        private const string _warningIdentifier = ".Warning.";
        private const string _errorIdentifier = ".Error.";
        private const string _adviceSuffix = ".Advice";
        private MessageType messageType;

        private Guid sizedElectricalNetworkComponentIDProperty = Guid.Empty;

        private IComparable[] context;

        public Guid SizedElectricalNetworkComponentID
        {
            get
            {
                return sizedElectricalNetworkComponentIDProperty;
            }

            set
            {
                sizedElectricalNetworkComponentIDProperty = value;
            }
        }

        public MessageType MessageType
        {
            get
            {
                return messageType;
            }

            protected set
            {
                messageType = value;
            }
        }

        public Guid ActionIdentifier { get; private set; }
        public bool ActionSelected { get; set; }
        public bool UserAnswer { get; set; }
        public MessageCriticity Criticity { get; set; }
        public MessageBehavior Behavior { get; set; }

        public string Text { get; private set; }
        public IComparable[] GetContext() { return context; }
        public void SetContext(params IComparable[] newContext) { context = newContext; }
        public string Identifier { get; private set; }

        /// <summary>
        /// Classification rests on substrings of the identifier, e.g. "Cable.Warning.Size" is a
        /// warning.
        /// </summary>
        public bool IsException { get { return Identifier != null && Identifier.Contains(".Exception."); } }
        public bool IsError { get { return Identifier != null && Identifier.Contains(_errorIdentifier); } }
        public bool IsWarning { get { return Identifier != null && Identifier.Contains(_warningIdentifier); } }

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedMessage"/> class.
        /// </summary>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="messageLocalizer">The message localizer.</param>
        /// <param name="parameters">The parameters.</param>
        public LocalizedMessage(string messageId, IMessageLocalizer messageLocalizer, params INotifyingParameter[] parameters)
        {
            // Every constructor funnels into InitialiseMessage with a null context; a context can
            // only be given later through SetContext.
            this.InitialiseMessage(messageId, MessageType.Unknown, Guid.Empty, null, Guid.Empty, messageLocalizer, parameters);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedMessage"/> class.
        /// </summary>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="messageLocalizer">The message localizer.</param>
        /// <param name="theActionIdentifier">The action identifier.</param>
        /// <param name="parameters">The parameters.</param>
        public LocalizedMessage(
            string messageId,
            IMessageLocalizer messageLocalizer,
            Guid theActionIdentifier,
            params INotifyingParameter[] parameters)
        {
            this.InitialiseMessage(messageId, MessageType.Unknown, theActionIdentifier, null, Guid.Empty, messageLocalizer, parameters);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedMessage"/> class.
        /// </summary>
        /// <param name="componentId">The component id.</param>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="messageLocalizer">The message localizer.</param>
        /// <param name="parameters">The parameters.</param>
        public LocalizedMessage(Guid componentId, string messageId, IMessageLocalizer messageLocalizer, params INotifyingParameter[] parameters)
        {
            this.InitialiseMessage(messageId, MessageType.Unknown, Guid.Empty, null, componentId, messageLocalizer, parameters);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizedMessage"/> class.
        /// </summary>
        /// <param name="messageId">The message identifier.</param>
        /// <param name="theMessageType">Type of the message.</param>
        /// <param name="theSizedElectricalNetworkComponentID">The sized electrical network component ID.</param>
        /// <param name="messageLocalizer">The message localizer.</param>
        /// <param name="parameters">The parameters.</param>
        public LocalizedMessage(
            string messageId,
            MessageType theMessageType,
            Guid theSizedElectricalNetworkComponentID,
            IMessageLocalizer messageLocalizer,
            params INotifyingParameter[] parameters)
        {
            this.InitialiseMessage(messageId, theMessageType, Guid.Empty, null, theSizedElectricalNetworkComponentID, messageLocalizer, parameters);
        }

        #endregion

        /// <summary>
        /// Initialises the message.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        /// <param name="theMessageType">Type of the message.</param>
        /// <param name="theActionIdentifier">The action identifier.</param>
        /// <param name="theMessageContext">The message context.</param>
        /// <param name="theComponentId">The component id.</param>
        /// <param name="messageLocalizer">The message localizer.</param>
        /// <param name="parameters">The parameters.</param>
        private void InitialiseMessage(
            string messageId,
            MessageType theMessageType,
            Guid theActionIdentifier,
            IComparable[] theMessageContext,
            Guid theComponentId,
            IMessageLocalizer messageLocalizer,
            INotifyingParameter[] parameters)
        {
            // An empty identifier is rejected with the same exception type as a null one.
            if (string.IsNullOrEmpty(messageId))
            {
                throw new System.ArgumentNullException("messageId", "A value is mandatory");
            }

            this.messageType = theMessageType;
            this.sizedElectricalNetworkComponentIDProperty = theComponentId;
            this.ActionIdentifier = theActionIdentifier;

            this.context = theMessageContext;

            // Type, component and action are assigned before this check, but the throw discards
            // the half-built object anyway.
            if (messageLocalizer == null)
            {
                throw new System.ArgumentNullException("messageLocalizer", "A value is mandatory");
            }

            List<string> messageParameters = new List<string>();
            if (parameters != null && parameters.Length > 0)
            {
                // Iterated as object so non-INotifyingParameter values can still be handled,
                // although the params array is typed.
                foreach (object p in parameters)
                {
                    if (p != null)
                    {
                        INotifyingParameter np = p as INotifyingParameter;
                        if (np != null)
                        {
                            // A unit label is appended after a space, e.g. value "16" with unit
                            // "mm²" gives "16 mm²".
                            if (np.UnitLabel != " ")
                            {
                                messageParameters.Add(np.DisplayedValue + " " + np.UnitLabel);
                            }
                            else
                            {
                                messageParameters.Add(np.DisplayedValue);
                            }
                        }
                        else
                        {
                            Type pType = p.GetType();
                            // Double.MinValue marks "not numeric", so a genuine Double.MinValue
                            // argument would fall through to ToString.
                            double dBalue = Double.MinValue;
                            if (pType == typeof(double))
                            {
                                dBalue = (double)p;
                            }
                            else if (pType == typeof(float))
                            {
                                dBalue = (float)p;
                            }
                            else if (pType == typeof(int))
                            {
                                dBalue = (int)p;
                            }

                            if (dBalue > Double.MinValue)
                            {
                                string formatString = "{0:0.00}";
                                // Integers and values of 10 or more drop decimals: 3.456 gives
                                // "3.46", 12.7 gives "13", int 5 gives "5".
                                if (pType == typeof(short) || pType == typeof(int) || pType == typeof(long) || dBalue >= 10.0)
                                {
                                    formatString = "{0:0}";
                                }

                                messageParameters.Add(String.Format(CultureInfo.CurrentUICulture, formatString, dBalue));
                            }
                            else
                            {
                                messageParameters.Add(p.ToString());
                            } 
                        }
                    }
                    else
                    {
                        // A null parameter shows as the text "null" rather than shifting later
                        // placeholders.
                        messageParameters.Add("null");
                    }
                }
            }

            // Every message starts as EventList; the notifier later overwrites Behavior with the
            // requested one.
            this.Behavior = MessageBehavior.EventList;
            this.Identifier = messageId;

            string finalMessage = messageLocalizer.GetString(messageId);
            // Formatting is attempted even with an empty parameter array, so a translation
            // containing placeholders then throws FormatException and is kept raw.
            if (finalMessage != null && parameters != null)
            {
                try
                {
                    finalMessage = string.Format(System.Globalization.CultureInfo.CurrentCulture, finalMessage, messageParameters.ToArray());
                }
                catch (FormatException)
                {
                    // Return message translated without arguments if there is no translation with the correct number of arguments
                }
            }

            // A missing translation is an error, not an empty message; the exception carries the
            // identifier and the localizer's ToString.
            if (string.IsNullOrEmpty(finalMessage))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to find a translation for messageId: {0}, Resource root name: {1})", new[] { messageId, messageLocalizer.ToString() }));
            }

            this.Text = finalMessage;

            this.Criticity = MessageCriticity.Information;
            // Warning is tested before Error, so an identifier holding both becomes a Warning.
            if (messageId.Contains(_warningIdentifier))
            {
                this.Criticity = MessageCriticity.Warning;
            }
            else if (messageId.Contains(_errorIdentifier))
            {
                this.Criticity = MessageCriticity.Error;
            }
        }

        /// <summary>
        /// determine if the message is the same as an existing one.
        /// </summary>
        /// <param name="existingMessage">The existing message.</param>
        /// <returns>True if the existing message is the same</returns>
        public virtual bool IsTheSame(LocalizedMessage existingMessage)
        {
            // Context is compared on values; two null contexts count as the same, one null and one
            // not does not.
            return
                existingMessage.Identifier == this.Identifier &&
                existingMessage.Text == this.Text &&
                this.IsTheSameContext(existingMessage.context) &&
                existingMessage.MessageType == this.MessageType;
        }

        /// <summary>
        /// Determines whether the current <see cref="LocalizedMessage"/> object is the same context of the same type of another <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="theOtherContext">the context to compare.</param>
        /// <returns>
        /// If the context are null or the specified <see cref="T:System.Object"/> is equal to the current context <see cref="LocalizedMessage"/> object; otherwise, false.
        /// </returns>
        private bool IsTheSameContext(IComparable[] theOtherContext)
        {
            bool isTheSameContext = false;

            if (this.context != null && theOtherContext != null)
            {
                if (this.context.Length == theOtherContext.Length)
                {
                    isTheSameContext = true;

                    for (int i = 0; i < this.context.Length; i++)
                    {
                        if (this.context[i].CompareTo(theOtherContext[i]) != 0)
                        {
                            isTheSameContext = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (this.context == null && theOtherContext == null)
                {
                    isTheSameContext = true;
                }
            }

            return isTheSameContext;
        }
    }

    /// <summary>
    /// compare messages
    /// </summary>
    public class LocalizedMessageComparer : IEqualityComparer<LocalizedMessage>
    {
        /// <summary>
        /// Equality ignores Text, and GetHashCode ignores it too, so equal messages hash alike.
        /// </summary>
        public bool Equals(LocalizedMessage x, LocalizedMessage y)
        {
            if (x.Identifier == y.Identifier && x.Criticity == y.Criticity)
            {
                return true;
            }
            return false;
        }

        public int GetHashCode(LocalizedMessage obj)
        {
            return obj.Identifier.GetHashCode() ^ obj.Criticity.GetHashCode();
        }
    }
}
