namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    using System;
    using System.IO;

    /// <summary>
    /// Logger for tracking service which facilitates the log of tracking data.
    /// </summary>
    /// <typeparam name="T">The type of the tracked data.</typeparam>
    public class TrackingLogger<T>
    {
        /// <summary>
        /// May be null. Every log call then does nothing instead of throwing.
        /// </summary>
        private ITrackingService<T> trackingService;

        #region public properties

        /// <summary>
        /// Gets or sets the tracking service.
        /// </summary>
        /// <value>The tracking service.</value>
        public ITrackingService<T> TrackingService
        {
            get { return this.trackingService; }
            set { this.trackingService = value; }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TrackingLogger&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="service">The tracking service.</param>
        public TrackingLogger(ITrackingService<T> service)
        {
            this.trackingService = service;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Log an application activation to the tracking service.
        /// </summary>
        /// <param name="activationKey">The activation key paired to the user.</param>
        public void LogApplicationActivation(string activationKey)
        {
            // Each Log method pairs one TrackingDataType with the string produced by
            // TrackingDataFormatter for that type.
            TrackingDataType dataType = TrackingDataType.ApplicationActivation;

            ApplicationActivation activation = new ApplicationActivation();
            activation.ActivationKey = activationKey;

            string activationValue = TrackingDataFormatter.FormatApplicationActivation(activation);

            this.LogTrackingData(dataType, activationValue);
        }

        /// <summary>
        /// Logs an application error.
        /// </summary>
        /// <param name="errorMessage">The error message (short description).</param>
        /// <param name="stackTrace">The stack trace.</param>
        /// <param name="additionInformation">The addition information (it may contain sensitive information).</param>
        public void LogApplicationError(string errorMessage, string stackTrace, string additionInformation)
        {
            // All three strings go to the formatter unchecked, so the additional information,
            // which may be sensitive, is recorded as given.
            this.LogTrackingData(TrackingDataType.ApplicationError, TrackingDataFormatter.FormatApplicationError(errorMessage, stackTrace, additionInformation));
        }

        /// <summary>
        /// Logs an Application Session
        /// </summary>
        /// <param name="eventKind">The event kind.</param>
        /// <param name="sessionId">An id to identify linked events.</param>
        /// <param name="eventParams">The event parameters.</param>
        public void LogApplicationSession(ApplicationSessionEventKind eventKind, Guid sessionId, string eventParams)
        {
            TrackingDataType dataType = TrackingDataType.ApplicationSession;

            ApplicationSession appSession = new ApplicationSession();
            appSession.SessionEvent = eventKind;
            appSession.SessionId = sessionId;
            appSession.EventParameters = eventParams;

            // The Guid links the start, end and other events of one session into one group.
            string appSessionValue = TrackingDataFormatter.FormatApplicationSession(appSession);
            this.LogTrackingData(dataType, appSessionValue);
        }

        /// <summary>
        /// Logs a top product.
        /// </summary>
        /// <param name="product">The product to log.</param>
        public void LogTopProduct(TopProduct product)
        {
            this.LogTrackingData(TrackingDataType.TopProduct, TrackingDataFormatter.FormatTopProduct(product));
        }

        /// <summary>
        /// Logs the current offer.
        /// </summary>
        /// <param name="offerId">The Identifier of the offer.</param>
        public void LogCurrentOffer(OfferIdentifier offerId)
        {
            // A null offer is dropped silently instead of logging an empty record.
            if (offerId != null)
            {
                this.LogTrackingData(TrackingDataType.CurrentOffer, TrackingDataFormatter.FormatOfferIdentifier(offerId));
            }
        }

        /// <summary>
        /// Logs a file.
        /// </summary>
        /// <param name="identifier">The file identifier.</param>
        /// <param name="fileInfo">The file information.</param>
        public void LogFile(string identifier, FileSystemInfo fileInfo)
        {
            this.LogTrackingData(TrackingDataType.File, TrackingDataFormatter.FormatFile(identifier, fileInfo));
        }

        /// <summary>
        /// Logs a function call.
        /// </summary>
        /// <param name="name">The function name.</param>
        /// <param name="parameters">The call parameters.</param>
        public void LogFunctionCall(string name, string parameters)
        {
            this.LogTrackingData(TrackingDataType.FunctionCall, TrackingDataFormatter.FormatFunctionCall(name, parameters));
        }

        /// <summary>
        /// Logs a function call end.
        /// </summary>
        /// <param name="name">The function name.</param>
        /// <param name="result">The execution result.</param>
        public void LogFunctionCallEnd(string name, string result)
        {
            this.LogTrackingData(TrackingDataType.FunctionCallEnd, TrackingDataFormatter.FormatFunctionCallEnd(name, result));
        }

        /// <summary>
        /// Logs a function duration.
        /// </summary>
        /// <param name="name">The function name.</param>
        /// <param name="duration">The execution duration.</param>
        public void LogFunctionDuration(string name, int duration)
        {
            this.LogTrackingData(TrackingDataType.FunctionDuration, TrackingDataFormatter.FormatFunctionDuration(name, duration));
        }

        /// <summary>
        /// Logs the hardware configuration.
        /// </summary>
        /// <param name="hardwareConfiguration">The hardware configuration.</param>
        public void LogHardwareConfiguration(HardwareConfiguration hardwareConfiguration)
        {
            // A null configuration is ignored, like a null offer.
            if (hardwareConfiguration != null)
            {
                this.LogTrackingData(TrackingDataType.HardwareConfiguration, TrackingDataFormatter.FormatHardwareConfiguration(hardwareConfiguration));
            }
        }

        /// <summary>
        /// Logs the software configuration.
        /// </summary>
        /// <param name="softwareConfiguration">The software configuration.</param>
        public void LogSoftwareConfiguration(SoftwareConfiguration softwareConfiguration)
        {
            if (softwareConfiguration != null)
            {
                // Uses the object's own ToString instead of TrackingDataFormatter, so the recorded
                // text follows SoftwareConfiguration.ToString.
                this.LogTrackingData(TrackingDataType.SoftwareConfiguration, softwareConfiguration.ToString());
            }
        }

        /// <summary>
        /// Logs the software list.
        /// </summary>
        /// <param name="softwareList">The software list.</param>
        public void LogSoftwareList(SoftwareList softwareList)
        {
            // A list with a null Applications collection is skipped as well as a null list.
            if (softwareList != null && softwareList.Applications != null)
            {
                this.LogTrackingData(TrackingDataType.SoftwareList, softwareList.ToString());
            }
        }

        /// <summary>
        /// Typed overload used by the Log methods above; the public string overload below lets
        /// callers give a custom type name.
        /// </summary>
        private void LogTrackingData(TrackingDataType type, string value)
        {
            // This check is repeated on each call because the property setter can replace or clear
            // the service at any time.
            if (this.TrackingService != null)
            {
                this.TrackingService.Log(new TrackingData(type, value));
            }
        }

        /// <summary>
        /// Logs tracking data.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="value">The value.</param>
        public void LogTrackingData(string type, string value)
        {
            if (this.TrackingService != null)
            {
                this.TrackingService.Log(new TrackingData(type, value));
            }
        }
        #endregion
    }
}
