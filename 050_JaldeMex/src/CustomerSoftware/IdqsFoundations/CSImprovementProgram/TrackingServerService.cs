using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Policy;
using System.Threading;
using System.Web.Services.Protocols;
using JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram.Properties;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram
{
    /// <summary>
    /// Implementation of the object dealing with data transfer to the tracking web service.
    /// </summary>
    public sealed class TrackingServerService : ITrackingServerService, IDisposable
    {
        #region Private Members

        /// <summary>
        /// Web service wrapper.
        /// </summary>
        private readonly TrackingWebServiceProxy webServiceProxy;

        /// <summary>
        /// upload bandwith [in bits/s]
        /// </summary>
        private double bandwidth;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating the instance containing the TrackingMonitoringService in charge of raising events.
        /// </summary>
        /// <value>The monitoring service.</value>
        public ITrackingMonitoringService MonitoringService
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the type of the server to use.
        /// </summary>
        /// <value>The type of the server.</value>
        public TrackingServerType ServerType
        {
            get
            {
                // With no wrapper the getter reports Project and the setter does nothing.
                if (this.webServiceProxy != null)
                {
                    return this.webServiceProxy.ServerType;
                }
                else
                {
                    return TrackingServerType.Project;
                }
            }
            set
            {
                if (this.webServiceProxy != null)
                {
                    this.webServiceProxy.ServerType = value;
                }
            }
        }

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="serverType">Type of the server to use</param>
        public TrackingServerService(TrackingServerType serverType)
            : this(serverType, null)
        {
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="serverType">Type of the server to use</param>
        /// <param name="monitoringService">Event manager</param>
        public TrackingServerService(TrackingServerType serverType, ITrackingMonitoringService monitoringService)
        {
            MonitoringService = monitoringService;

            try
            {
                // If the wrapper cannot be created, the field stays null. Every public member then
                // degrades to a no-op or a default result instead of throwing.
                this.webServiceProxy = new TrackingWebServiceProxy(serverType, false);
            }
            catch (Exception exception)
            {
                if (this.MonitoringService != null)
                {
                    // The event is raised only when a monitoring service was supplied. Constructor
                    // failures are otherwise silent.
                    this.CreateFeedbackEvent(
                         Resources.CodeException,
                         Resources.MessageProxyUnavailable
                        + " "
                        + string.Format(CultureInfo.InvariantCulture, Resources.MessageProxyUnavailableDetails, serverType)
                        + "("
                        + exception.Message
                        + ")",
                         "TrackingServerService.TrackingServerService",
                         FeedbackEventSeverity.Error);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Uses the custom server located at the specified custom address.
        /// </summary>
        /// <param name="url">Custom URL where to upload data</param>
        /// <returns>
        /// The result of the operation
        /// </returns>
        public ITrackingResult UseCustomServer(Url url)
        {
            if (this.webServiceProxy != null)
            {
                // A null url leaves the current server unchanged, yet success is still returned.
                this.webServiceProxy.UseCustomServer(url);
            }

            return new TrackingSuccess();
        }

        /// <summary>
        /// Determines whether the current server is available.
        /// </summary>
        /// <returns>
        /// TRUE if server is available, FALSE otherwise.
        /// </returns>
        public bool IsServerAvailable()
        {
            bool serverAvailable = false;

            if (this.webServiceProxy != null)
            {
                // new Uri throws UriFormatException for a malformed Url, and it is not caught
                // here.
                serverAvailable = this.IsConnectionAvailable(new Uri(this.webServiceProxy.Url));
            }

            // The warning is also raised when the wrapper is missing, with an empty URL in the
            // message.
            if (!serverAvailable && this.MonitoringService != null)
            {
                this.CreateFeedbackEvent(
                    string.Empty,
                    string.Format(CultureInfo.InvariantCulture, Resources.MessageServerUnavailable, this.webServiceProxy != null ? this.webServiceProxy.Url : string.Empty),
                    "TrackingServerService.IsServerAvailable",
                    FeedbackEventSeverity.Warning);
            }

            return serverAvailable;
        }

        /// <summary>
        /// Sends the specified file to the web service.
        /// </summary>
        /// <param name="data">Data to be sent</param>
        /// <returns>
        /// The result of the operation
        /// </returns>
        public ITrackingResult Send(byte[] data)
        {
            TrackingResult result = new TrackingSuccess();

            int sleepingTime;

            // Null data or a missing web-service wrapper skips the upload and still returns
            // TrackingSuccess.
            if (data != null && this.webServiceProxy != null)
            {
                try
                {
                    // Sleep time is data.Length divided by the stored bandwidth, converted from
                    // seconds to milliseconds and rounded up. With 8000 bytes and a bandwidth of
                    // 4000 the sleep is 2000 ms. When the bandwidth is still zero the quotient is infinity, or NaN for
                    // empty data. Neither parses as an int, so the pause becomes 0 instead of
                    // throwing.
                    if (!int.TryParse(Math.Ceiling((1000.0 * data.Length) / this.bandwidth).ToString(CultureInfo.CurrentCulture), out sleepingTime))
                    {
                        sleepingTime = 0;
                    }

                    // The proxy is configured lazily, on the first network use, because the
                    // wrapper is built with configureProxy set to false.
                    if (this.webServiceProxy.Proxy == null)
                    {
                        this.webServiceProxy.ConfigureProxy();
                    }

                    this.webServiceProxy.StoreRecords(data);

                    // The pause comes after the upload, so it spaces out consecutive Send calls
                    // rather than delaying this one.
                    Thread.Sleep(sleepingTime);
                }
                catch (IOException exception)
                {
                    // Each caught exception is turned into an Error feedback event and a
                    // TrackingFailure result. Exceptions of any other type propagate to the
                    // caller.
                    return this.CreateFeedbackEventFromException(exception, string.Empty, "TrackingServerService.Send");
                }
                catch (ArgumentException exception)
                {
                    return this.CreateFeedbackEventFromException(exception, string.Empty, "TrackingServerService.Send");
                }
                catch (NotSupportedException exception)
                {
                    return this.CreateFeedbackEventFromException(exception, string.Empty, "TrackingServerService.Send");
                }
                catch (ObjectDisposedException exception)
                {
                    return this.CreateFeedbackEventFromException(exception, string.Empty, "TrackingServerService.Send");
                }
                catch (WebException exception)
                {
                    return this.CreateFeedbackEventFromException(exception, string.Empty, "TrackingServerService.Send");
                }
                catch (SoapException exception)
                {
                    return this.CreateFeedbackEventFromException(exception, string.Empty, "TrackingServerService.Send");
                }
            }

            return result;
        }

        /// <summary>
        /// Computes the available upload bandwidth of the machine.
        /// </summary>
        /// <returns>
        /// The available upload bandwidth [in bits/s]
        /// </returns>
        public double ComputeAvailableUploadBandwidth()
        {
            double uploadBandWidth = 0;
            Stopwatch watch = new Stopwatch();

            // Without a web-service wrapper no measurement is possible. A warning is raised and 0
            // is returned without updating the stored bandwidth.
            if (this.webServiceProxy == null)
            {
                if (this.MonitoringService != null)
                {
                    this.CreateFeedbackEvent(
                        string.Empty,
                        Resources.MessageProxyUnavailable,
                        "TrackingServerService.ComputeAvailableUploadBandwidth",
                        FeedbackEventSeverity.Warning);
                }

                return uploadBandWidth;
            }

            if (this.webServiceProxy.Proxy == null)
            {
                this.webServiceProxy.ConfigureProxy();
            }

            try
            {
                //// First pass to initialise elapsed (can be quite erratic)
                byte[] buffer = new byte[1];
                watch.Start();

                if (this.webServiceProxy.TestUploadFile(buffer))
                {
                    watch.Stop();

                    // The first pass sends a single byte, so its time is mostly connection setup.
                    // Subtracting it from the second reading isolates the cost of the extra
                    // payload.
                    double firstEllapsedTime = watch.ElapsedMilliseconds;

                    //// Real pass for bandwidth estimation
                    buffer = new byte[8000];
                    // Start resumes the stopwatch without resetting it, so the second reading is
                    // cumulative and includes the first pass. That is why the first time is
                    // subtracted below.
                    watch.Start();

                    if (this.webServiceProxy.TestUploadFile(buffer))
                    {
                        watch.Stop();

                        // A zero difference would divide by zero, so the bandwidth stays 0 in that
                        // case.
                        double secondEllapsedTime = watch.ElapsedMilliseconds - firstEllapsedTime;

                        // Compute average speed in bits/s
                        if (secondEllapsedTime != 0)
                        {
                            // Elapsed time is in milliseconds, and the factor 1000 converts the
                            // rate to per second. For example, 8000 bytes over 40 ms gives 200000.
                            // The figure counts buffer bytes, not bits.
                            uploadBandWidth = (1000 * buffer.Length) / secondEllapsedTime;
                        }
                    }
                    else if (this.MonitoringService != null)
                    {
                        this.CreateFeedbackEvent(
                            string.Empty,
                            string.Format(CultureInfo.InvariantCulture, Resources.MessageUploadFileFailed, this.webServiceProxy.Url),
                            "TrackingServerService.ComputeAvailableUploadBandwidth",
                            FeedbackEventSeverity.Warning);
                    }
                }
                else if (this.MonitoringService != null)
                {
                    this.CreateFeedbackEvent(
                        string.Empty,
                        string.Format(CultureInfo.InvariantCulture, Resources.MessageUploadFileFailed, this.webServiceProxy.Url),
                        "TrackingServerService.ComputeAvailableUploadBandwidth",
                        FeedbackEventSeverity.Warning);
                }
            }
            catch (IOException exception)
            {
                this.CreateFeedbackEventFromException(exception, Resources.CodeException, "TrackingServerService.ComputeAvailableUploadBandwidth");
            }
            catch (UnauthorizedAccessException exception)
            {
                this.CreateFeedbackEventFromException(exception, Resources.CodeException, "TrackingServerService.ComputeAvailableUploadBandwidth");
            }
            catch (ArgumentException exception)
            {
                this.CreateFeedbackEventFromException(exception, Resources.CodeException, "TrackingServerService.ComputeAvailableUploadBandwidth");
            }
            catch (System.Security.SecurityException exception)
            {
                this.CreateFeedbackEventFromException(exception, Resources.CodeException, "TrackingServerService.ComputeAvailableUploadBandwidth");
            }
            catch (NotSupportedException exception)
            {
                this.CreateFeedbackEventFromException(exception, Resources.CodeException, "TrackingServerService.ComputeAvailableUploadBandwidth");
            }

            // The result is stored even when measurement failed, leaving 0. Later Send calls then
            // skip pacing.
            this.bandwidth = uploadBandWidth;
            return uploadBandWidth;
        }

        /// <summary>
        /// Sets the upload bandwidth (used to set when the server should start sending a previous stored file).
        /// </summary>
        /// <param name="maxBandwidth">Maximum upload speed allowed [used when no communication is to be done on service startup]</param>
        /// <returns>The result of the operation</returns>
        public ITrackingResult SetBandwidth(double maxBandwidth)
        {
            // The value is used as-is by Send. A zero or negative value disables pacing, because
            // the division gives a non-int result or a negative sleep.
            this.bandwidth = maxBandwidth;

            return new TrackingSuccess();
        }

        /// <summary>
        /// Releases the web-service reference.
        /// </summary>
        public void Dispose()
        {
            if (this.webServiceProxy != null)
            {
                this.webServiceProxy.Dispose();
            }
        }

        #region Private Methods

        /// <summary>
        /// Determines whether a connection to a URI [such as webservices] can be established.
        /// </summary>
        /// <param name="uri">Uri to test</param>
        /// <returns>
        ///   <c>true</c> if [is connection available] [the specified URI]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsConnectionAvailable(Uri uri)
        {
            var req = WebRequest.Create(uri);

            try
            {
                if (this.webServiceProxy != null && this.webServiceProxy.Proxy == null)
                {
                    this.webServiceProxy.ConfigureProxy();
                }

                // If the wrapper is null, this dereference throws. IsServerAvailable only calls
                // this method when the wrapper exists.
                req.Proxy = this.webServiceProxy.Proxy;
                req.UseDefaultCredentials = false;

                // Any response counts as available. WebException, including HTTP error statuses,
                // maps to false. Other exception types propagate.
                WebResponse result = req.GetResponse();
                result.Close();
                return true;
            }
            catch (WebException exception)
            {
                if (exception.Response != null)
                {
                    exception.Response.Close();
                }

                return false;
            }
        }

        /// <summary>
        /// Create a feedback event from an exception.
        /// </summary>
        /// <param name="exception">Exception describing the event</param>
        /// <param name="code">Code of the event</param>
        /// <param name="emitter">Emitter of the event</param>
        /// <returns>
        /// Outcome of the operation
        /// </returns>
        private TrackingResult CreateFeedbackEventFromException(Exception exception, string code, string emitter)
        {
            IFeedbackEvent feedbackEvent = this.CreateFeedbackEvent(
                        code,
                        exception.Message,
                        emitter,
                        FeedbackEventSeverity.Error);

            return new TrackingFailure(feedbackEvent, exception);
        }

        /// <summary>
        /// Creates the feedback event.
        /// </summary>
        /// <param name="code">Code of the event</param>
        /// <param name="message">Message of the event</param>
        /// <param name="emitter">Emitter of the event</param>
        /// <param name="severity">Event severity</param>
        /// <returns>
        /// A new feedback event
        /// </returns>
        private IFeedbackEvent CreateFeedbackEvent(string code, string message, string emitter, FeedbackEventSeverity severity)
        {
            // The event is built and returned even without a monitoring service, so callers can
            // still wrap it in a TrackingFailure.
            IFeedbackEvent feedbackEvent = new MemoryFeedbackEvent(code, DateTime.Now, message, emitter, severity);

            if (this.MonitoringService != null)
            {
                this.MonitoringService.AddFeedbackEvent(feedbackEvent);
            }

            return feedbackEvent;
        }
        #endregion
        #endregion
    }
}
