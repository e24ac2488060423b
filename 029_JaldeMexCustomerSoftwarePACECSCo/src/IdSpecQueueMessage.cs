namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec {
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Messaging;

    using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools;

    // A message to be pushed in a MSMQ queue once a file has been deleted or a data has been sent for processing.
    // MSMQ Permissions are inherited from parent folder.
    // MSMQ queue needs to be readable and writable by the IIS user used by the web service.
    // a message has to be sent by the browser only once, otherwise request could be duplicated afterward and calculations too.
    /// <summary>
    /// Queue message for IDSpec (https://en.wikipedia.org/wiki/Microsoft_Messaging_Queuing).
    /// </summary>
    public class IdSpecQueueMessage : ConversionQueueMessage {

        /// <summary>
        /// Initializes a new instance of the <see cref="IdSpecQueueMessage"/> class.
        /// </summary>
        /// <param name="messageContent">The message content.</param>
        /// <exception cref="ArgumentNullException">The content of the BAC queue message cannot be null or empty.</exception>
        /// <exception cref="ArgumentOutOfRangeException">The content of the BAC queue message is not valid.</exception>
        public IdSpecQueueMessage(string messageContent) {
            // An empty or null content is rejected before splitting, so a queue message always has
            // at least a type keyword to test.
            if (string.IsNullOrEmpty(messageContent)) {
                throw new ArgumentNullException("messageContent");
            }

            // The wire format is one field per line: the type keyword, then either the five
            // processing fields or the file paths to delete.
            string[] dataProcessingMessageContent = messageContent.Split('\n');
            // A processing message needs exactly six lines (keyword, Guid, email, Ecodial version,
            // culture, IdSpec version), the same order MessageContent writes them in; new Guid
            // throws if the second line is not a Guid.
            if (dataProcessingMessageContent.Count() == 6 && string.Compare(dataProcessingMessageContent[0], "DataProcessingMessage", StringComparison.OrdinalIgnoreCase) == 0) {
                Initialize(new Guid(dataProcessingMessageContent[1]), new IdSpecDataProcessingParameter(dataProcessingMessageContent[2], dataProcessingMessageContent[3], dataProcessingMessageContent[4], dataProcessingMessageContent[5]));
            } else if (string.Compare(dataProcessingMessageContent[0], "DeletionMessage", StringComparison.OrdinalIgnoreCase) == 0) {
                // Every line after the keyword is taken as a path, so "DeletionMessage" alone
                // yields an empty list.
                Initialize(new Collection<string>(dataProcessingMessageContent.Skip(1).ToList()));
            } else {
                // Any other keyword, or a processing message with a wrong line count, ends here.
                throw new ArgumentOutOfRangeException("messageContent");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IdSpecQueueMessage" /> class.
        /// </summary>
        /// <param name="identifier">Guid corresponding to the file, to identify the same file once stored.</param>
        /// <param name="parameter">Target version in Ecodial version format.</param>
        public IdSpecQueueMessage(Guid identifier, IdSpecDataProcessingParameter parameter) {
            Initialize(identifier, parameter);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IdSpecQueueMessage" /> class.
        /// </summary>
        /// <param name="filesPathsToDelete">List of the files paths to delete.</param>
        public IdSpecQueueMessage(Collection<string> filesPathsToDelete) {
           Initialize(filesPathsToDelete);
        }

        private static string DataProcessingQueueName {
            get {
                // The queue name comes from settings and is prefixed with the local private-queue
                // path.
                return string.Format(CultureInfo.InvariantCulture, @".\Private$\{0}", Properties.Settings.Default.IdSpecProcessingQueueName);
            }
        }

        /// <summary>
        /// Gets the BAC message queue dedicated to Ecodial processing.
        /// </summary>
        public static MessageQueue IdSpecMessageQueue {
            get {
                // The queue is private (not shared on network).
                MessageQueue queue;

                // PC requires to use .\ (local machine) instead of using its IP.
                if (!MessageQueue.Exists(DataProcessingQueueName)) {
                    // The queue is created on first use if missing, which needs create rights for
                    // the running account.
                    queue = MessageQueue.Create(DataProcessingQueueName);
                } else {
                    queue = new MessageQueue(DataProcessingQueueName);
                }

                // The formatter must list string, as every message body is a plain string; reading
                // with another type fails to deserialize.
                queue.Formatter = new XmlMessageFormatter(new[] { typeof(string) });

                return queue;
            }
        }

        /// <summary>
        /// Gets the queue message content.
        /// </summary>
        public string MessageContent {
            get {
                if (IsDeletionMessage) {
                    if (FilesToDeleteList.Count() == 0) {
                        return "DeletionMessage";
                    } else {
                        // A deletion message with no files is written as the keyword only,
                        // mirroring how the parsing constructor reads it back.
                        return string.Format(CultureInfo.InvariantCulture, "{0}\n{1}", "DeletionMessage", string.Join("\n", FilesToDeleteList.ToArray()));
                    }
                } else {
                    return string.Format(CultureInfo.InvariantCulture, "{0}\n{1}\n{2}\n{3}\n{4}\n{5}", "DataProcessingMessage", ConversionProcessGuid.ToString(null, CultureInfo.InvariantCulture), UserEmail, TargetedEcodialVersion, TargetedCulture, IdSpecVersion);
                }
            }
        }

        /// <summary>
        /// Gets the targeted Ecodial version.
        /// </summary>
        public string TargetedEcodialVersion { get; private set; }

        /// <summary>
        /// Gets the IdSpec version.
        /// </summary>
        public string IdSpecVersion { get; private set; }

        private void Initialize(Guid identifier, IdSpecDataProcessingParameter parameter) {
            IsDeletionMessage = false;

            ConversionProcessGuid = identifier;
            UserEmail = parameter.Email;
            TargetedEcodialVersion = parameter.EcodialVersion;
            TargetedCulture = parameter.Culture;
            IdSpecVersion = parameter.IdSpecVersion;
        }

        /// <summary>
        /// Sends a message containing Ecodial conversion data.
        /// </summary>
        public void SendMessage() {
            // Each access to IdSpecMessageQueue opens a new queue object, so one instance is
            // taken for both the check and the send, then disposed.
            using (MessageQueue queue = IdSpecMessageQueue) {
                if (queue != null) {
                    queue.Send(MessageContent);
                }
            }
        }        
    }
}
