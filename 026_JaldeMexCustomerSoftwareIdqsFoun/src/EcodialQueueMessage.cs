using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Messaging;
using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    /// <summary>
    /// Use to send data through customs queue
    /// </summary>
    public class EcodialQueueMessage : ConversionQueueMessage
    {
        #region Constructors

        /// <summary>
        /// This constructor initialize the message from a string
        /// </summary>
        /// <param name="messageContent">string content of the message</param>
        public EcodialQueueMessage(string messageContent)
        {
            // A null or empty content is rejected with ArgumentNullException at the end; any other
            // content that matches neither the eight-line data format nor the deletion format
            // throws ArgumentOutOfRangeException.
            if (!string.IsNullOrEmpty(messageContent))
            {
                // Split message contents
                var contents = messageContent.Split(new[] { '\n' }, StringSplitOptions.None);

                // Case of default message
                if ((contents.Count() == 8) && (string.Compare(contents[0], "DataProcessingMessage", StringComparison.OrdinalIgnoreCase) == 0))
                {
                    // Field order on the wire is type, guid, email, country, zip code, IP address,
                    // version, culture, but the parameter constructor takes email, zip code,
                    // country, version, culture, IP address, so the indexes are deliberately not
                    // sequential. Keep this mapping in step with MessageContent.
                    Initialize(
                        new Guid(contents[1]),
                        new EcodialDataProcessingParameter(
                            contents[2],
                            contents[4],
                            contents[3],
                            contents[6],
                            contents[7],
                            contents[5]));
                    // Returning here keeps a valid data message from reaching the deletion check
                    // and the exception below.
                    return;
                }

                // A deletion message has no fixed length: every line after the header is a file
                // path, and a bare "DeletionMessage" yields an empty list.
                if (string.Compare(
                    contents[0],
                    "DeletionMessage",
                    StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Initialize with the specified parameter
                    base.Initialize(new Collection<string>(contents.Skip(1).ToList()));
                    return;
                }

                // Error
                throw new ArgumentOutOfRangeException("messageContent");
            }

            // Reached only for null or empty content; every non-empty path has already returned or
            // thrown.
            throw new ArgumentNullException("messageContent");
        }

        /// <summary>
        /// This constructor initialize the message from specific parameters
        /// </summary>
        /// <param name="identifier">Identifier of the project</param>
        /// <param name="parameter">Parameter of the process</param>
        public EcodialQueueMessage(Guid identifier, EcodialDataProcessingParameter parameter)
        {
            // Initialize with the specified parameter
            Initialize(identifier, parameter);
        }

        /// <summary>
        /// This constructor initialize the message from a list of path to remove
        /// </summary>
        /// <param name="filesPathsToDelete">paths of the files to delete</param>
        public EcodialQueueMessage(Collection<string> filesPathsToDelete)
        {
            // Initialize with the specified parameter
            base.Initialize(filesPathsToDelete);
        }

        #endregion Constructors

        #region Public functions

        /// <summary>
        /// Name of the queue used
        /// </summary>
        private static string DataProcessingQueueName
        {
            get
            {
                // For example, with the default setting this yields
                // ".\Private$\EcodialDataProcessingQueue", a private queue on the local machine.
                return string.Format(
                    CultureInfo.InvariantCulture,
                    ".\\Private$\\{0}", // Private to the machine, need a MQ installed
                    Properties.Settings.Default.EcodialProcessingQueueName);
            }
        }

        /// <summary>
        /// Queue used to send messages to the Ecodial data processing queue
        /// </summary>
        public static MessageQueue EcodialMessageQueue
        {
            get
            {
                // Each access checks for the queue, creates it on first use, and returns a new
                // MessageQueue instance, so callers get a fresh object every time.
                MessageQueue messageQueue = !MessageQueue.Exists(DataProcessingQueueName)
                                                ? MessageQueue.Create(DataProcessingQueueName)
                                                : new MessageQueue(DataProcessingQueueName);

                // The formatter only knows string bodies, so a reader must use the same formatter
                // with typeof(string) to read MessageContent back.
                messageQueue.Formatter = new XmlMessageFormatter(new[] { typeof(string) });

                return messageQueue;
            }
        }

        /// <summary>
        /// Message content as string
        /// </summary>
        public string MessageContent
        {
            get
            {
                // Case of deletion message
                if (IsDeletionMessage)
                {
                    // With no paths, no trailing newline is written, so parsing it back gives an
                    // empty list rather than one empty path.
                    return FilesToDeleteList.Count() == 0
                               ? "DeletionMessage"
                               : string.Format(
                                   CultureInfo.InvariantCulture,
                                   "{0}\n{1}",
                                   "DeletionMessage",
                                   string.Join("\n", FilesToDeleteList.ToArray()));
                }

                // Produces exactly eight newline-separated fields, matching the count the string
                // constructor requires. A field that itself contains a newline would shift the
                // count and make the message unreadable.
                return
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "{0}\n{1}\n{2}\n{3}\n{4}\n{5}\n{6}\n{7}",
                        "DataProcessingMessage",
                        ConversionProcessGuid.ToString(null, CultureInfo.InvariantCulture),
                        UserEmail,
                        UserCountry,
                        UserZipCode,
                        UserIPAddress,
                        TargetedVersion,
                        TargetedCulture);
            }
        }

        /// <summary>
        /// User country
        /// </summary>
        public string UserCountry { get; private set; }

        /// <summary>
        /// User zip code
        /// </summary>
        public string UserZipCode { get; private set; }

        /// <summary>
        /// User IP address
        /// </summary>
        public string UserIPAddress { get; private set; }

        /// <summary>
        /// Targeted Ecodial version
        /// </summary>
        public string TargetedVersion { get; private set; }
        #endregion Public functions

        #region Private functions

        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <param name="identifier">Process identfier</param>
        /// <param name="parameter">Associated parameter</param>
        private void Initialize(Guid identifier, EcodialDataProcessingParameter parameter)
        {
            // Not a deletion message
            IsDeletionMessage = false;

            // Set current process guid
            ConversionProcessGuid = identifier;

            // User email
            UserEmail = parameter.Email;

            // Country
            UserCountry = parameter.Country;

            // Zip code
            UserZipCode = parameter.ZipCode;

            // Client IP
            UserIPAddress = parameter.ClientIPAddress;

            // Ecodial version
            TargetedVersion = parameter.Version;

            // Targeted culture
            TargetedCulture = parameter.Culture;
        }

        #endregion Private functions

        /// <summary>
        /// Sends the current message to the Ecodial data processing queue
        /// </summary>
        public void SendMessage()
        {
            // The getter is read once here, and the instance is disposed after the send.
            using (MessageQueue messageQueue = EcodialMessageQueue)
            {
                if (messageQueue != null)
                {
                    messageQueue.Send(MessageContent);
                }
            }
        }
    }
}
