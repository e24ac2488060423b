/*
 * MultiPlatformUpdate wraps one update entry received from the multi-platform notification client.
 * Its properties read the entry's fields and convert them into this library's types, and it runs
 * downloads of that entry. StartDownload hands the static DoWork routine to StartDownload2 from
 * BaseUpdate. DoWork calls the entry's Download or DownloadAndExecute and passes
 * DownloadProgressDataReceived as the progress callback. That callback forwards each stage to
 * DownloadProgress subscribers, applies throttling and tells the client whether to continue.
 * AbortDownload, DoWork and the callback share state through _downloadAborted, cancelPending,
 * NumDownloadProgressEvents and ErrorsDuringLastDownload, which are inherited rather than declared
 * here.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Threading;
using INotificationUpdate = FlxDotNetClient.INotificationUpdate;
using InvalidSignatureException = FlxDotNetClient.InvalidSignatureException;
using NotificationPackageType = FlxDotNetClient.NotificationPackageType;
using NotificationSeverity = FlxDotNetClient.NotificationSeverity;
using NotificationUpdateStage = FlxDotNetClient.NotificationUpdateStage;
using NotificationUpdateStatus = FlxDotNetClient.NotificationUpdateStatus;
using UpdateStatusDelegate = FlxDotNetClient.UpdateStatusDelegate;
using Path = System.IO.Path;

namespace JaldeMex.RenravelBrick
{
    /// <summary>
    /// One update entry.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Use of external classes")]
    public class MultiPlatformUpdate : BaseUpdate, IRenravelUpdate, IRenravelNotification
    {
        #region Private Members

        /// <summary>
        /// Every informational property reads from this entry, and it is never replaced after
        /// construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly INotificationUpdate _notificationUpdate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly RenravelConnect _connect;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NotificationServer _notificationServer;
        /// <summary>
        /// Holds the product name from the settings file. When it is null or empty, ProductName
        /// falls back to the name on the server.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _productName = string.Empty;
        /// <summary>
        /// Holds the time of the previous progress callback. DoWork resets it to null at the start
        /// of each run, so the first Progress event of a run never sleeps.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? LastDateTime;
        /// <summary>
        /// This is asked at each Progress event whether to slow the download. Null disables
        /// throttling.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DownloadThrottleCallback _throttleDelegate;
        /// <summary>
        /// Backs DownloadProgress and is updated without locks. Readers copy it to a local before
        /// invoking it, so a concurrent unsubscribe cannot null it between the check and the call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler<DownloadProgressEventArgs> _downloadProgressHandler;

        #endregion

        #region Constructors / Destructors / Finalizers / Operators

        /// <summary>
        /// Only connect is checked for null. The other two arguments are stored as given.
        /// </summary>
        internal MultiPlatformUpdate(INotificationUpdate notificationUpdate, RenravelConnect connect, NotificationServer notificationServer)
        {
            if (connect == null)
            {
                throw new ArgumentNullException(StringTable.GetString143());
            }

            _connect = connect;
            _notificationServer = notificationServer;
            _notificationUpdate = notificationUpdate;
            // Starts as an empty string, not null, so readers can append to or compare it before
            // any download.
            ErrorsDuringLastDownload = string.Empty;
        }

        #endregion

        #region Events

        /// <summary>
        /// Called when progress data is received.
        /// </summary>
        public event EventHandler<DownloadProgressEventArgs> DownloadProgress
        {
            // Uses a compare-and-swap loop. It combines the new handler with a snapshot, and
            // CompareExchange stores the result only if the field still equals that snapshot.
            // Otherwise it retries with the newer value, so concurrent subscriptions are never
            // lost.
            add
            {
                EventHandler<DownloadProgressEventArgs> original = _downloadProgressHandler;
                EventHandler<DownloadProgressEventArgs> initialCombination;
                do
                {
                    initialCombination = original;

                    var combined = (EventHandler<DownloadProgressEventArgs>)Delegate.Combine(initialCombination, value);

                    // CompareExchange returns the value that was in the field. If another thread
                    // changed it since the snapshot, the references differ and the loop runs
                    // again.
                    original = Interlocked.CompareExchange(ref _downloadProgressHandler, combined, initialCombination);
                } while (!ReferenceEquals(original, initialCombination));
            }

            // Uses the same loop as add. Delegate.Remove drops the last matching occurrence. If
            // value was never subscribed, the result equals the snapshot and the field is left
            // unchanged.
            remove
            {
                EventHandler<DownloadProgressEventArgs> original = _downloadProgressHandler;
                EventHandler<DownloadProgressEventArgs> initialCombination;
                do
                {
                    initialCombination = original;

                    // ReSharper disable once DelegateSubtraction
                    var combined = (EventHandler<DownloadProgressEventArgs>)Delegate.Remove(initialCombination, value);

                    original = Interlocked.CompareExchange(ref _downloadProgressHandler, combined, initialCombination);
                } while (!ReferenceEquals(original, initialCombination));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the product update title.
        /// </summary>
        public string Title => _notificationUpdate.Title;

        /// <summary>
        /// Gets the product code for the notification.
        /// </summary>
        public string ProductCode => _notificationUpdate.ProductCode;

        /// <summary>
        /// Product name, using the value contained in the Lu Settings file 
        /// </summary>
        public string ProductNameFromLuSettingsFile
        {
            // This is write-only and overrides only ProductName. ProductNameOnServer keeps the
            // server's value.
            set { _productName = value; }
        }

        /// <summary>
        /// Gets the FNC product name.
        /// </summary>
        public string ProductName
        {
            get
            {
                // For example, an empty or null override returns the server's name, and any other
                // override wins.
                return string.IsNullOrEmpty(_productName) ? _notificationUpdate.ProductName : _productName;
            }
        }

        /// <summary>
        /// Gets the FNC product name.
        /// </summary>
        public string ProductNameOnServer
        {
            get
            {
                return _notificationUpdate.ProductName;
            }
        }

        /// <summary>
        /// Gets the product display name.
        /// </summary>
        public string ProductDisplayName => _notificationUpdate.ProductDisplayName;

        /// <summary>
        /// Gets the FNC product version.
        /// </summary>
        public string ProductVersion => _notificationUpdate.ProductVersion;

        /// <summary>
        /// Gets the id of the entry.
        /// </summary>
        public string Id => _notificationUpdate.ID;

        /// <summary>
        /// Gets the description of the entry.
        /// </summary>
        public string Description
        {
            get
            {
                // Strips trailing whitespace only. Leading whitespace is kept.
                return _notificationUpdate.Description.TrimEnd();
            }
        }

        /// <summary>
        /// Gets the security type of the update.
        /// </summary>
        public SecurityType SecurityType => _notificationUpdate.SecurityType == StringTable.GetString144() ? SecurityType.Signed : SecurityType.NotSigned;

        /// <summary>
        /// Gets the update availability date.
        /// </summary>
        public DateTime AvailabilityDate
        {
            get
            {
                DateTime availabilityDate;
                try
                {
                    // Parsing follows the current machine culture, so the same server string can
                    // give different dates on different machines.
                    availabilityDate = Convert.ToDateTime(_notificationUpdate.AvailabilityDate, CultureInfo.CurrentCulture);
                }
                catch (FormatException ex)
                {
                    Logger.LogError(StringTable.GetString145() + ex.Message);
                    // A format error is logged and gives DateTime.MinValue, so callers cannot tell
                    // an unparsable date from the earliest date.
                    availabilityDate = default(DateTime);
                }

                return availabilityDate;
            }
        }

        /// <summary>
        /// Gets the additional information address of the notification, as defined in server configuration.
        /// </summary>
        public string AdditionalInfoAddress => _notificationUpdate.AdditionalInfoURL;

        /// <summary>
        /// Gets the additional information address of the notification, as defined in server configuration.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "USP requirement")]
        public Uri AdditionalInfoUri
        {
            get
            {
                Uri additionalInfo = null;
                // A null address returns null without logging.
                if (_notificationUpdate.AdditionalInfoURL != null)
                {
                    try
                    {
                        // The Uri constructor needs an absolute address. A relative or malformed
                        // string is logged and gives null.
                        additionalInfo = new Uri(_notificationUpdate.AdditionalInfoURL);
                    }
                    catch (ArgumentNullException ex)
                    {
                        Logger.LogError(StringTable.GetString146() + ex.Message);
                        additionalInfo = null;
                    }
                    catch (UriFormatException ex)
                    {
                        Logger.LogError(StringTable.GetString147() + ex.Message);
                        additionalInfo = null;
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(StringTable.GetString148() + ex.Message);
                        additionalInfo = null;
                    }
                }

                return additionalInfo;
            }
        }

        /// <summary>
        /// Gets the severity level of the release.
        /// </summary>
        public SeverityType Severity
        {
            get
            {
                SeverityType severity;
                // Only the critical severity maps to Critical. Information and every other value
                // map to Normal.
                switch(_notificationUpdate.Severity)
                {
                    case NotificationSeverity.SigneriCritical:
                        severity = SeverityType.Critical;
                        break;

                    case NotificationSeverity.SigneriInformation:
                        severity = SeverityType.Normal;
                        break;

                    default:
                        severity = SeverityType.Normal;
                        break;
                }

                return severity;
            }
        }

        /// <summary>
        /// Gets the download URL address to use with the Download Methods.
        /// </summary>
        public string DownloadAddress => _notificationUpdate.DownloadURL;

        /// <summary>
        /// Gets the download URL address to use with the Download Methods.
        /// </summary>
        public Uri DownloadUri
        {
            get
            {
                try
                {
                    // A null address reaches the constructor and is logged through the
                    // ArgumentNullException branch. Exceptions of other types propagate to the
                    // caller.
                    return new Uri(DownloadAddress);
                }
                catch (ArgumentNullException ex)
                {
                    Logger.LogError(StringTable.GetString149() + ex.Message);
                    return null;
                }
                catch (UriFormatException ex)
                {
                    Logger.LogError(StringTable.GetString150() + ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the size in bytes of the file (or files) to download.
        /// </summary>
        public long DownloadSize => _notificationUpdate.DownloadSize;

        /// <summary>
        /// Gets the additional install instructions - as defined in server configuration.
        /// </summary>
        public string AdditionalInstallInstructions => _notificationUpdate.AdditionalInstallInstructions;

        /// <summary>
        /// Gets the type of the update.
        /// </summary>
        public UpdateType UpdateType
        {
            get
            {
                UpdateType updateType;
                // Any package type not listed maps to Unknown rather than throwing.
                switch(_notificationUpdate.PackageType)
                {
                    case NotificationPackageType.SingleFile:
                        updateType = UpdateType.SingleFile;
                        break;

                    case NotificationPackageType.FileSync:
                        updateType = UpdateType.FileSync;
                        break;

                    case NotificationPackageType.Manifest:
                        updateType = UpdateType.Manifest;
                        break;

                    case NotificationPackageType.WebUpdate:
                        updateType = UpdateType.WebUpdate;
                        break;

                    default:
                        updateType = UpdateType.Unknown;
                        break;
                }

                return updateType;
            }
        }

        /// <summary>
        /// Gets or sets the caller method called when progress event is received from multi-platform server.
        /// </summary>
        public DownloadThrottleCallback ThrottleCallback
        {
            get { return _throttleDelegate; }
            set { _throttleDelegate = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Start the download process.
        /// </summary>
        /// <param name="targetFolderPath">Target folder.</param>
        /// <param name="targetFileName">Target file name.</param>
        /// <param name="proxyDescription"> a ProxyDescription instance.</param>
        /// <param name="withExecute"> if true, the update is executed after download.</param>
        /// <returns>
        /// An instance of StartDownloadResult class that contains operation status.
        /// </returns>
        public StartDownloadResult StartDownload(string targetFolderPath, string targetFileName, ProxyDescription proxyDescription = null, bool withExecute = false)
        {
            // Combines this entry's download address with the caller's target folder and file
            // name.
            var downloadProperties = new DownloadProperties
                                {
                                    DownloadAddress = DownloadAddress,
                                    TargetFileName = targetFileName,
                                    TargetFolderPath = targetFolderPath,
                                };

            StartDownloadResult startDownloadStatus;

            // Once AbortDownload has run, every later call returns LastWasAborted without
            // starting. Nothing in this class clears _downloadAborted.
            if (_downloadAborted)
            {
                startDownloadStatus = StartDownloadResult.LastWasAborted;
            }
            else
            {
                // Passes the static DoWork as the work routine. DoWork later finds this instance
                // through the context's Update.
                startDownloadStatus = StartDownload2(downloadProperties, withExecute, DoWork, proxyDescription);
            }

            return startDownloadStatus;
        }

        /// <summary>
        /// Called when item needs to be downloaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "USP requirement")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Use an Enumeration dedicated for standard message")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "the Argument not null has been tested before")]
        private static void DoWork(object sender, DoWorkEventArgs eventArgs)
        {
            // A null or wrong-typed Argument is rejected here with ArgumentException.
            if (!(eventArgs.Argument is DownloadContext))
            {
                throw new ArgumentException(StringTable.GetString151());
            }

            DownloadContext context = eventArgs.Argument as DownloadContext;
            // The end of each run clears context.Update, so a context reused after a finished run
            // is rejected here.
            if (context == null || context.Update == null)
            {
                throw new ArgumentException(StringTable.GetString152());
            }

            Exception workerException = null;
            // Only a MultiPlatformUpdate can be run by this routine. Any other update type gets
            // UnknownRenravelException.
            var update = context.Update as MultiPlatformUpdate;

            if (update == null)
            {
                throw new UnknownRenravelException(StringTable.GetString153());
            }

            try
            {
                // Clearing LastDateTime keeps the throttle from measuring a gap back into a
                // previous download.
                update.LastDateTime = null;
                Logger.LogInfo(StringTable.GetString154() + context.WithExecute + StringTable.GetString155() + update.DownloadAddress);

                // WithExecute selects DownloadAndExecute. Both branches pass the same progress
                // callback and communicator.
                if(context.WithExecute)
                {
                    update._notificationUpdate.DownloadAndExecute(
                        context.TargetFolderPath, 
                        context.TargetFileName, 
                         new UpdateStatusDelegate(update.DownloadProgressDataReceived), context.communicator);
                }
                else
                {
                    update._notificationUpdate.Download(
                        context.TargetFolderPath, 
                        context.TargetFileName,
                        new UpdateStatusDelegate(update.DownloadProgressDataReceived), context.communicator);
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded and kept rather than rethrown. The caller learns of it
                // through the WORKER_EXCEPTION event and ErrorsDuringLastDownload.
                update.ErrorsDuringLastDownload = StringTable.GetString156() + ex.GetType() + StringTable.GetString157() + ex.Message;
                Logger.LogError(update.ErrorsDuringLastDownload);

                workerException = ex;
            }

            // If files have an invalid or unapproved signature, and the "keep files with bad signature" option is disabled,
            // Then invalid files are deleted
            if (workerException != null && workerException.GetType() == typeof(InvalidSignatureException) 
                && !SharedBrickHelpers.KeepFilesWithBadSignature())
            {
                // Deletion is attempted only when the exception's exact type is
                // InvalidSignatureException, since subclasses fail the GetType comparison. A
                // failed delete is logged and swallowed, so the ending events below still fire.
                try
                {
                    string downloadedFile = Path.Combine(context.TargetFolderPath, context.TargetFileName);
                    Logger.LogInfo(StringTable.GetString158() + downloadedFile);
                    File.Delete(downloadedFile);
                }
                catch (Exception ex)
                {
                    Logger.LogError(StringTable.GetString159() + ex.Message);
                }
            }

            // One snapshot serves both ending events, so they reach the same subscribers.
            var progressHandler = update._downloadProgressHandler;
            // On failure, subscribers get WORKER_EXCEPTION carrying the exception first. The -1
            // values mark sizes as not applicable.
            if (workerException != null && progressHandler != null)
            {
                var endingEventArgs = new DownloadProgressEventArgs(DownloadStage.WORKER_EXCEPTION, -1, -1, workerException);
                progressHandler(update, endingEventArgs);
            }

            // With subscribers, WORKER_ENDING is always raised, or WORKER_DOWNLOAD_CANCELLED when
            // a cancel was pending. The pending flag is reset only on this path, so without
            // subscribers it stays set for the next download.
            if (progressHandler != null)
            {
                var endingEventArgs = new DownloadProgressEventArgs(DownloadStage.WORKER_ENDING, -1, -1, null);

                if (update.cancelPending)
                {
                    endingEventArgs.SetStage(DownloadStage.WORKER_DOWNLOAD_CANCELLED);
                    update.cancelPending = false;
                }

                progressHandler(update, endingEventArgs);
            }

            Logger.LogInfo(StringTable.GetString160() + update.Title);

            // Detaching DoWork from the worker and clearing the update happen together under
            // StartDownloadLock. Any other code holding that lock sees either both changes or
            // neither.
            lock (StartDownloadLock)
            {
                context.Worker.DoWork -= DoWork;
                context.Update = null;
            }
        }

        /// <summary>
        /// Called on each download progress event.
        /// </summary>
        /// <param name="notificationupdatestage">The type of progress event.</param>
        /// <param name="bytesTotal">The total size in bytes of the downloaded data.</param>
        /// <param name="progressValue">The size in bytes of the downloaded data.</param>
        /// <param name="notificationUpdate">The notification object.</param>
        /// <param name="exception">The exception - NULL when download progresses normaly, filled when a fatale error occurs.</param>
        /// <returns>
        /// The NotificationUpdateStatus telling whether the download goes on or is cancelled.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Ignore and continue")]
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes", Justification = "Use an Enumeration dedicated for standard message")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "USP requirement")]
        private NotificationUpdateStatus DownloadProgressDataReceived(NotificationUpdateStage notificationupdatestage, long bytesTotal, long progressValue, INotificationUpdate notificationUpdate, Exception exception)
        {
            // Throwing here propagates into the client's Download or DownloadAndExecute call,
            // where DoWork's catch records it.
            if (notificationUpdate == null)
            {
                ErrorsDuringLastDownload = StringTable.GetString161();
                throw new ArgumentException(ErrorsDuringLastDownload);
            }

            // The callback must belong to this entry. The message records both IDs, the stage and
            // the number of download contexts to help trace a mismatched callback.
            if (notificationUpdate.ID != this.Id)
            {
                ErrorsDuringLastDownload = string.Format(StringTable.GetString162(), Id, notificationUpdate.ID, notificationupdatestage, BaseUpdate.DownloadContexts.Count);
                throw new UnknownRenravelException(ErrorsDuringLastDownload);
            }

            // After an abort, each callback returns Cancel at once, without counting, logging or
            // raising events.
            if(_downloadAborted)
            {
                Logger.LogError(string.Format(StringTable.GetString163(), Id, Title));

                // tells the MultiPlatform server that downloading process is cancelled and must be abandoned
                return NotificationUpdateStatus.Cancel;
            }

            // Manage counter
            NumDownloadProgressEvents++;

            // Every non-Progress stage is logged. Progress stages are logged only when the
            // counter, which counts callbacks of all stages, is a multiple of 25, such as the 25th
            // or 50th call.
            if (notificationupdatestage != NotificationUpdateStage.Progress || (notificationupdatestage == NotificationUpdateStage.Progress && NumDownloadProgressEvents % 25 == 0))
            {
                Logger.LogInfo(
                    string.Format(
                        StringTable.GetString164(), 
                        notificationupdatestage, 
                        notificationUpdate.ID, 
                        notificationUpdate.Title,
                        bytesTotal, 
                        progressValue, 
                        exception));
            }

            // The Exception stage sets a generic message. If an exception object is also passed,
            // the next check overwrites that message with the exception's own text.
            if (notificationupdatestage == NotificationUpdateStage.Exception)
            {
                ErrorsDuringLastDownload = StringTable.GetString165();
            }

            if (exception != null)
            {
                ErrorsDuringLastDownload = StringTable.GetString166() + exception.Message;
            }

            // Stages are mapped by name through Enum.Parse, so each client stage name needs a
            // DownloadStage member of the same name or this throws ArgumentException.
            DownloadProgressEventArgs eventArgs = new DownloadProgressEventArgs((DownloadStage)Enum.Parse(typeof(DownloadStage), notificationupdatestage.ToString()), bytesTotal, progressValue, exception);

            var progressHandler = _downloadProgressHandler;
            if (progressHandler != null)
            {
                progressHandler(this, eventArgs);
            }

            // A pending cancel is only logged here. The return value below is what stops the
            // download.
            if (cancelPending)
            {
                Logger.LogInfo(StringTable.GetString167() + notificationupdatestage);
            }

            // Short-circuit order means ThrottleCallback is invoked only for Progress stages.
            // Sleeping also needs a previous callback time in this run.
            if (notificationupdatestage == NotificationUpdateStage.Progress &&
                ThrottleCallback != null && ThrottleCallback() && LastDateTime.HasValue)
            {
                var timeSpan = DateTime.Now - LastDateTime.Value;
                // The delay is twice the gap since the previous callback. For example, a gap of
                // 150.7 ms casts to 150 and sleeps 300 ms. Gaps under 1 ms give 0 and no sleep.
                int downloadDelay = (int)timeSpan.TotalMilliseconds * 2;
                if (downloadDelay > 0)
                {
                    // The sleep blocks the thread that invoked the callback, which slows the
                    // download itself.
                    Thread.Sleep(downloadDelay);

                    if (NumDownloadProgressEvents % 25 == 0)
                    {
                        Logger.LogInfo(StringTable.GetString168() + downloadDelay);
                    }
                }
            }

            // This is set after any sleep, so the next gap measures time since the sleep ended,
            // not including it.
            LastDateTime = DateTime.Now;

            // Cancel makes the client abandon the download, and OK lets it continue.
            return cancelPending ? NotificationUpdateStatus.Cancel : NotificationUpdateStatus.OK;
        }

        /// <summary>
        /// Aborts the running download process.
        /// </summary>
        /// <param name="reason">reason for the abort.</param>
        public void AbortDownload(string reason)
        {
            // The flag is set before anything else and whether or not anyone is subscribed. The
            // next callback then returns Cancel, and later StartDownload calls are refused.
            _downloadAborted = true;

            var progressHandler = _downloadProgressHandler;
            if (progressHandler != null)
            {
                // The error text and the FNC_DOWNLOAD_FAIL event are produced only when there are
                // subscribers. Without them, only the flag changes.
                string cancelEvent = StringTable.GetString169();
                if (!string.IsNullOrEmpty(reason))
                {
                    // The reason is appended only when it is not null or empty.
                    cancelEvent += StringTable.GetString170() + reason;
                }

                ErrorsDuringLastDownload = cancelEvent;
                var eventArgs = new DownloadProgressEventArgs(DownloadStage.FNC_DOWNLOAD_FAIL, -1, -1, null);

                progressHandler(this, eventArgs);
            }
        }

        #endregion
    }
}
