using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Security.Principal;
using System.Text;
using JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram.Properties;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Identification;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram
{
   /// <summary>
   /// Utility class used to log and send tracking events.
   /// </summary>
   public sealed class TrackingService:ITrackingService, ITrackingService<ICollection<FileInfo>>, IDisposable
   {
      /// <summary>
      /// Crypto key used to obfuscate private user information such as window user and computer identifier.
      /// </summary>
      private const string CryptoKey = "<CRYPTO_KEY_PLACEHOLDER>";

      /// <summary>
      /// Records service.
      /// </summary>
      private readonly ITrackingRecordsService<ICollection<FileInfo>> recordsService;

      /// <summary>
      /// Server service.
      /// </summary>
      private readonly ITrackingServerService serverService;

      /// <summary>
      /// Tracking unique identifier.
      /// </summary>
      private readonly TrackingIdentifier currentTrackingIdentifier;

      /// <summary>
      /// Worker used to send tracking data.
      /// </summary>
      private readonly BackgroundWorker sendWorker;

      /// <summary>
      /// Determines whether or not the service is started.
      /// </summary>
      private bool isEnabled;

      /// <summary>
      /// Service used to handle feedback events.
      /// </summary>
      private ITrackingMonitoringService monitoringService;

      /// <summary>
      /// Gets the current tracking identifier.
      /// </summary>
      public TrackingIdentifier CurrentIdentifier
      {
         get { return currentTrackingIdentifier; }
      }

      /// <summary>
      /// Gets the record service.
      /// </summary>
      public ITrackingRecordsService<ICollection<FileInfo>> RecordsService
      {
         get { return recordsService; }
      }

      /// <summary>
      /// Gets the server service.
      /// </summary>
      public ITrackingServerService ServerService
      {
         get { return serverService; }
      }

      /// <summary>
      /// Gets a value indicating whether the service is enabled.
      /// </summary>
      public bool Enabled
      {
         get { return isEnabled; }
      }

      /// <summary>
      /// Gets or sets the feedback event service.
      /// </summary>
      public ITrackingMonitoringService MonitoringService
      {
         get { return monitoringService; }

         set
         {
            // A child service's monitoring is filled in only if it has none yet. Replacing it here
            // does not overwrite a child's existing service.
            if ((recordsService != null) && (recordsService.MonitoringService == null))
            {
               recordsService.MonitoringService = value;
            }

            if ((serverService != null) && (serverService.MonitoringService == null))
            {
               serverService.MonitoringService = value;
            }

            monitoringService = value;
         }
      }

      /// <summary>
      /// Event that is triggered when the service is committed.
      /// </summary>
      public event EventHandler<StoredDataEventArgs<ICollection<FileInfo>>> Committed;

      /// <summary>
      /// Event that is triggered when the service is being committed.
      /// </summary>
      public event EventHandler Committing;

      /// <summary>
      /// Event that is triggered when a track is logged.
      /// </summary>
      public event EventHandler<TrackingRecordEventArgs> Logged;

      /// <summary>
      /// Event that is triggered when a track is being logged.
      /// </summary>
      public event EventHandler Logging;

      /// <summary>
      /// Event that is triggered when data are sent to the server.
      /// </summary>
      public event EventHandler<StoredDataEventArgs<ICollection<FileInfo>>> SentToServer;

      /// <summary>
      /// Event that is triggered when data have been sent to the remote server.
      /// </summary>
      public event EventHandler<SentCompletedEventArgs> SentCompleted;

      /// <summary>
      /// Event that is triggered when data are going to be sent to the remote server.
      /// </summary>
      public event EventHandler SendingToServer;

      /// <summary>
      /// Event that is triggered when the service is started.
      /// </summary>
      public event EventHandler Started;

      /// <summary>
      /// Event that is triggered when the service is starting.
      /// </summary>
      public event EventHandler Starting;

      /// <summary>
      /// Event that is triggered when the service is stopped.
      /// </summary>
      public event EventHandler Stopped;

      /// <summary>
      /// Event that is triggered when the service is stopping.
      /// </summary>
      public event EventHandler Stopping;
      
      /// <summary>
      /// Initializes a new instance of the <see cref="TrackingService"/> class.
      /// </summary>
      /// <param name="applicationId">The current application identifier.</param>
      /// <param name="serverType">The output endpoint server type.</param>
      /// <exception cref="ArgumentException">Occurs when the application identifier or its name propery is null.</exception>
      public TrackingService(ApplicationIdentifier applicationId, TrackingServerType serverType)
      {
         // Both the identifier and its Name must be non-null. The user identifier is computed once
         // here and reused for every record.
         if ((applicationId == null) || (applicationId.Name == null))
         {
            throw new ArgumentException("Invalid application identifier.");
         }

         // The same monitoring instance is shared by both child services and this service, so all
         // feedback events are collected in one place.
         ITrackingMonitoringService monitoring = new MemoryMonitoringService();
         recordsService = new TrackingRecordsService(monitoring);
         serverService = new TrackingServerService(serverType, monitoring);
         monitoringService = monitoring;

         var id = new TrackingIdentifier();
         id.ApplicationId = applicationId;
         id.UserId = GetUserId();
         currentTrackingIdentifier = id;

         // Commits that finish inside the records service, such as asynchronous ones, are
         // forwarded as this service's Committed event.
         recordsService.DataCommitted += OnRecordsServiceDataCommitted;

         var worker = new BackgroundWorker();
         worker.WorkerSupportsCancellation = true;
         worker.WorkerReportsProgress = true;
         sendWorker = worker;
         sendWorker.DoWork += OnSendWorkerDoWork;
         sendWorker.ProgressChanged += OnSendWorkerProgressChanged;
         sendWorker.RunWorkerCompleted += OnSendWorkerCompleted;
      }

      /// <summary>
      /// Switches to custom configuration service.
      /// </summary>
      /// <param name="url">The tracking endpoint url.</param>
      public void UseCustomServer(Url url)
      {
         var service = serverService as TrackingServerService;

         if (service != null)
         {
            service.UseCustomServer(url);
         }
      }

      /// <summary>
      /// Switches to another tracking server type.
      /// </summary>
      /// <param name="serverType">Type of the server.</param>
      public void UseServer(TrackingServerType serverType)
      {
         var service = serverService as TrackingServerService;

         if (service != null)
         {
            service.ServerType = serverType;
         }
      }

      /// <summary>
      /// Logs the specified data.
      /// </summary>
      /// <param name="data">The data.</param>
      /// <returns></returns>
      public ITrackingResult Log(TrackingData data)
      {
         try
         {
            if (!isEnabled)
            {
               // A disabled service is not treated as an error here. The call returns a success
               // result that carries an informative event.
               IFeedbackEvent evt = CreateFeedbackEvent(Resources.CodeServiceDisabled, Resources.MessageServiceDisabled, "TrackingService.Log", FeedbackEventSeverity.Informative);
               return new TrackingSuccess(evt);
            }

            if (Logging != null)
            {
               Logging(this, EventArgs.Empty);
            }

            // The timestamp is taken before the lock, so it records when Log was called rather
            // than when the lock was obtained.
            var record = new TrackingRecord(currentTrackingIdentifier, data, DateTime.Now);

            // The flag is checked again inside the lock because StopService may clear it between
            // the first check and this point. In that case the record is dropped without an error.
            lock (padlock)
            {
               if (isEnabled)
               {
                  recordsService.Log(record);
               }
            }

            if (Logged != null)
            {
               Logged(this, new TrackingRecordEventArgs(record));
            }
         }
         catch (Exception exception)
         {
            return CreateFeedbackEventFromException(exception, "TrackingService.Log");
         }

         return new TrackingSuccess();
      }

      /// <summary>
      /// Commits the records.
      /// </summary>
      /// <returns></returns>
      public ITrackingResult Commit()
      {
         try
         {
            if (!isEnabled)
            {
               IFeedbackEvent evt = CreateFeedbackEvent(Resources.CodeServiceDisabled, Resources.MessageServiceDisabled, "TrackingService.Commit", FeedbackEventSeverity.Informative);
               return new TrackingSuccess(evt);
            }

            if (Committing != null)
            {
               Committing(this, EventArgs.Empty);
            }

            lock (padlock)
            {
               // If the service was stopped after the first check, nothing is committed and the
               // method still returns success.
               if (isEnabled)
               {
                  ICollection<FileInfo> storedFiles = null;
                  storedFiles = recordsService.CommitLoggedRecords();

                  // A null collection from the records service raises no Committed event.
                  if (storedFiles != null && Committed != null)
                  {
                     Committed(this, new StoredDataEventArgs<ICollection<FileInfo>>(storedFiles));
                  }
               }
            }
         }
         catch (ArgumentException exception)
         {
            // Committed is also raised on failure, with the exception, so subscribers see both
            // outcomes. Only ArgumentException and SystemException are caught here, and any other
            // exception propagates to the caller.
            if (Committed != null)
            {
               Committed(this, new StoredDataEventArgs<ICollection<FileInfo>>(exception));
            }

            return CreateFeedbackEventFromException(exception, "TrackingService.Commit");
         }
         catch (SystemException exception)
         {
            if (Committed != null)
            {
               Committed(this, new StoredDataEventArgs<ICollection<FileInfo>>(exception));
            }

            return CreateFeedbackEventFromException(exception, "TrackingService.Commit");
         }

         return new TrackingSuccess();
      }

      /// <summary>
      /// Commits asynchronously.
      /// </summary>
      /// <returns></returns>
      public ITrackingResult CommitAsync()
      {
         ITrackingResult result = null;
         
         try
         {
            if (!isEnabled)
            {
               IFeedbackEvent evt = CreateFeedbackEvent(Resources.CodeServiceDisabled, Resources.MessageServiceDisabled, "TrackingService.CommitAsync", FeedbackEventSeverity.Informative);
               return new TrackingSuccess(evt);
            }

            if (Committing != null)
            {
               Committing(this, EventArgs.Empty);
            }

            lock (padlock)
            {
               if (isEnabled)
               {
                  result = recordsService.CommitAsync();
               }
            }
         }
         catch (Exception exception)
         {
            return CreateFeedbackEventFromException(exception, "TrackingService.CommitAsync");
         }

         // A null result from the records service is replaced by a plain success.
         return result ?? new TrackingSuccess();
      }

      /// <summary>
      /// Sends tracking data files asynchronously.
      /// </summary>
      /// <returns></returns>
      public ITrackingResult SendAsync()
      {
         try
         {
            // This is a cheap check done outside the lock. Disabled, empty or busy each return a
            // warning failure without raising SendingToServer.
            if (!isEnabled || recordsService.StoredData.Count <= 0 || sendWorker.IsBusy)
            {
               return new TrackingFailure(CreateFeedbackEvent(Resources.CodeServiceDisabled, Resources.MessageServiceDisabled, "TrackingService.SendAsync", FeedbackEventSeverity.Warning));
            }

            if (SendingToServer != null)
            {
               SendingToServer(this, EventArgs.Empty);
            }

            lock (padlock)
            {
               // The state is checked again under the lock because StopService or a send may
               // change it after the first check.
               if (isEnabled && recordsService.StoredData.Count > 0)
               {
                  // All file contents are read here, on the calling thread and under the lock. A
                  // read error returns a failure before the worker starts, so nothing is sent from
                  // a partial read.
                  var data = new List<byte[]>();

                  try
                  {
                     foreach (FileInfo file in recordsService.StoredData)
                     {
                        data.Add(File.ReadAllBytes(file.FullName));
                     }
                  }
                  catch (IOException exception)
                  {
                     return CreateFeedbackEventFromException(exception, "TrackingService.SendAsync");
                  }
                  catch (ArgumentException exception)
                  {
                     return CreateFeedbackEventFromException(exception, "TrackingService.SendAsync");
                  }
                  catch (UnauthorizedAccessException exception)
                  {
                     return CreateFeedbackEventFromException(exception, "TrackingService.SendAsync");
                  }
                  catch (SecurityException exception)
                  {
                     return CreateFeedbackEventFromException(exception, "TrackingService.SendAsync");
                  }
                  catch (NotSupportedException exception)
                  {
                     return CreateFeedbackEventFromException(exception, "TrackingService.SendAsync");
                  }

                  try
                  {
                     // IsBusy is checked again inside the lock because the earlier check ran
                     // outside it. RunWorkerAsync throws InvalidOperationException on a busy
                     // worker, and that is caught below.
                     if (!sendWorker.IsBusy)
                     {
                        sendWorker.RunWorkerAsync(data);
                     }
                  }
                  catch (InvalidOperationException exception)
                  {
                     return CreateFeedbackEventFromException(exception, "TrackingService.SendAsync");
                  }
               }
            }
         }
         catch (Exception exception)
         {
            return CreateFeedbackEventFromException(exception, "TrackingService.SendAsync");
         }

         return new TrackingSuccess();
      }

      /// <summary>
      /// Sends tracking data files.
      /// </summary>
      /// <returns></returns>
      public ITrackingResult Send()
      {
         ITrackingResult result = new TrackingSuccess();

         try
         {
            if (!isEnabled || recordsService.StoredData.Count <= 0)
            {
               return new TrackingFailure(CreateFeedbackEvent(Resources.CodeServiceDisabled, Resources.MessageServiceDisabled, "TrackingService.Send", FeedbackEventSeverity.Warning));
            }

            if (SendingToServer != null)
            {
               SendingToServer(this, EventArgs.Empty);
            }

            lock (padlock)
            {
               if (isEnabled && recordsService.StoredData.Count > 0)
               {
                  try
                  {
                     // The loop works on a copy of StoredData because each successful file is
                     // cleared from the records service inside the loop. Enumerating the live
                     // collection while it is being changed would throw.
                     foreach (FileInfo file in recordsService.StoredData.ToList())
                     {
                        byte[] data = File.ReadAllBytes(file.FullName);
                        result = serverService.Send(data);

                        if (result != null && result.Success)
                        {
                           var files = new List<FileInfo>();
                           files.Add(file);
                           // Each file is cleared right after its own send succeeds. If a later
                           // file fails, only the files still unsent remain stored.
                           OnFilesSentToServer(files);
                        }
                        else
                        {
                           if (SentCompleted != null)
                           {
                              SentCompleted(this, new SentCompletedEventArgs(result));
                           }

                           // Sending stops at the first null or failed result. SentCompleted is
                           // raised with that result, and the remaining files stay stored for a
                           // later send.
                           return result;
                        }
                     }
                  }
                  catch (IOException exception)
                  {
                     return CreateFeedbackEventFromException(exception, "TrackingService.Send");
                  }
                  catch (ArgumentException exception)
                  {
                     return CreateFeedbackEventFromException(exception, "TrackingService.Send");
                  }
                  catch (UnauthorizedAccessException exception)
                  {
                     return CreateFeedbackEventFromException(exception, "TrackingService.Send");
                  }
                  catch (SecurityException exception)
                  {
                     return CreateFeedbackEventFromException(exception, "TrackingService.Send");
                  }
                  catch (NotSupportedException exception)
                  {
                     return CreateFeedbackEventFromException(exception, "TrackingService.Send");
                  }
               }
            }

            // After a full pass, SentCompleted carries the result of the last file sent.
            if (SentCompleted != null)
            {
               SentCompleted(this, new SentCompletedEventArgs(result));
            }
         }
         catch (Exception exception)
         {
            return CreateFeedbackEventFromException(exception, "TrackingService.Send");
         }

         return result;
      }

      /// <summary>
      /// Cancels the asynchronous process.
      /// </summary>
      /// <returns></returns>
      public ITrackingResult CancelSendAsync()
      {
         try
         {
            // With the service disabled or no stored data, this returns a success result.
            // StopService depends on that so it can still disable the service when there is
            // nothing to cancel.
            if (!isEnabled || recordsService.StoredData.Count == 0)
            {
               return new TrackingSuccess(CreateFeedbackEvent(Resources.CodeServiceDisabled, Resources.MessageServiceDisabled, "TrackingService.CancelAsync", FeedbackEventSeverity.Informative));
            }

            lock (padlock)
            {
               if (isEnabled && recordsService.StoredData.Count > 0)
               {
                  try
                  {
                     if (sendWorker.IsBusy)
                     {
                        // CancelAsync only requests cancellation. The worker checks
                        // CancellationPending between files, so a file that is already being sent
                        // finishes before the loop stops.
                        sendWorker.CancelAsync();
                     }
                  }
                  catch (InvalidOperationException exception)
                  {
                     return CreateFeedbackEventFromException(exception, "TrackingService.CancelAsync");
                  }
               }
            }
         }
         catch (Exception exception)
         {
            return CreateFeedbackEventFromException(exception, "TrackingService.CancelAsync");
         }

         return new TrackingSuccess();
      }

      /// <summary>
      /// Starts the service.
      /// </summary>
      /// <returns></returns>
      public ITrackingResult StartService()
      {
         if (Starting != null)
         {
            Starting(this, EventArgs.Empty);
         }

         lock (padlock)
         {
            isEnabled = true;
         }

         // Started is raised only if the flag is still set after the lock is released.
         if (Started != null && isEnabled)
         {
            Started(this, EventArgs.Empty);
         }

         return new TrackingSuccess();
      }

      /// <summary>
      /// Stops the service.
      /// </summary>
      /// <returns></returns>
      public ITrackingResult StopService()
      {
         if (Stopping != null)
         {
            Stopping(this, EventArgs.Empty);
         }

         ITrackingResult result = CancelSendAsync();

         // StopService clears the flag only when cancellation reports success. A failed cancel
         // returns that failure and leaves the service enabled, so Stopped is not raised.
         if (result.Success)
         {
            lock (padlock)
            {
               isEnabled = false;
            }

            if (Stopped != null && !isEnabled)
            {
               Stopped(this, EventArgs.Empty);
            }
         }

         return result;
      }

      /// <summary>
      /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
      /// </summary>
      public void Dispose()
      {
         // Only the two child services are disposed here.
         recordsService.Dispose();
         serverService.Dispose();
      }

      /// <summary>
      /// Gets the user identifier.
      /// </summary>
      /// <returns></returns>
      private static UserIdentifier GetUserId()
      {
         var id = new UserIdentifier();
         id.WindowsUser = GetWindowsUser();
         id.AccountType = GetAccountType();
         id.ComputerIdentifier = GetComputerIdentifier();

         
         return id;
      }

      /// <summary>
      /// Gets the type of the account.
      /// </summary>
      /// <returns></returns>
      private static AccountType GetAccountType()
      {
         WindowsIdentity currentWindowsIdentity = WindowsIdentity.GetCurrent();

         if (currentWindowsIdentity != null)
         {
            if (currentWindowsIdentity.IsGuest)
            {
               return AccountType.Guest;
            }

            if (currentWindowsIdentity.IsAnonymous)
            {
               return AccountType.Anonymous;
            }

            var currentWindowsPrincipal = new WindowsPrincipal(currentWindowsIdentity);

            if (currentWindowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator))
            {
               return AccountType.Administrator;
            }

            if (currentWindowsPrincipal.IsInRole(WindowsBuiltInRole.PowerUser))
            {
               return AccountType.PowerUser;
            }

            if (currentWindowsPrincipal.IsInRole(WindowsBuiltInRole.User))
            {
               return AccountType.User;
            }

            return AccountType.System;
         }

         return AccountType.Other;
      }

      /// <summary>
      /// Retrieves the unique computer identifier, the encrypted physical address of the first network interface.
      /// </summary>
      /// <returns>A string representing the encrypted physical address of the first network interface, or an empty string.</returns>
      private static string GetComputerIdentifier()
      {
         var result = string.Empty;

         try
         {
            // The identifier comes from the first interface in the order the platform returns
            // them. It is empty when there are no interfaces, when the query throws
            // NetworkInformationException, or when encryption fails.
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();

            if (interfaces.Length > 0)
            {
               result = Encrypt(interfaces[0].GetPhysicalAddress().ToString(), CryptoKey);
            }
         }
         catch(NetworkInformationException)
         {
         }

         return result;
      }

      /// <summary>
      /// Gets the current windows user name.
      /// </summary>
      /// <returns></returns>
      private static string GetWindowsUser()
      {
         var result = string.Empty;

         try
         {
            WindowsIdentity current = WindowsIdentity.GetCurrent();

            if (current != null)
            {
               // The user name is encrypted before it is stored. A SecurityException, or an
               // encryption failure, leaves the result empty.
               result = Encrypt(current.Name, CryptoKey);
            }
         }
         catch (SecurityException)
         {
         }

         return result;
      }

      private readonly object padlock = new object();

      /// <summary>
      /// Encrypts the specified text.
      /// </summary>
      /// <param name="toEncrypt">The text to encrypt.</param>
      /// <param name="key">The key to use.</param>
      /// <returns></returns>
      private static string Encrypt(string toEncrypt, string key)
      {
         // Argument and disposal errors are swallowed, so the caller gets an empty string instead
         // of an exception.
         var result = string.Empty;

         try
         {
            byte[] bytes = Encoding.UTF8.GetBytes(toEncrypt);

            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
               // MD5 gives a 16-byte hash, which TripleDES accepts as a two-part key. The same key
               // string therefore always gives the same cipher key.
               byte[] hashKey = md5.ComputeHash(Encoding.UTF8.GetBytes(key));

               using (TripleDESCryptoServiceProvider cryptoService = new TripleDESCryptoServiceProvider())
               {
                  cryptoService.Key = hashKey;
                  // ECB with no IV is deterministic, so the same input always produces the same
                  // output. This keeps the user and computer identifiers stable across runs.
                  cryptoService.Mode = CipherMode.ECB;
                  cryptoService.Padding = PaddingMode.PKCS7;

                  ICryptoTransform encryptor = cryptoService.CreateEncryptor();
                  byte[] cypheredText = encryptor.TransformFinalBlock(bytes, 0, bytes.Length);
                  md5.Clear();
                  cryptoService.Clear();

                  // PKCS7 pads the input to whole 8-byte blocks before Base64 encoding. For
                  // example, a 12-character address becomes 16 bytes and then a 24-character
                  // string.
                  result = Convert.ToBase64String(cypheredText, 0, cypheredText.Length);
               }
            }
         }
         catch (ArgumentException)
         {
         }
         catch (ObjectDisposedException)
         {
         }

         return result;
      }

      /// <summary>
      /// Starts the asynchronous process of sending tracking data.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
      private void OnSendWorkerDoWork(object sender, DoWorkEventArgs e)
      {
         CreateFeedbackEvent(Resources.CodeAsync, Resources.MessageWorkerStarted, "TrackingService.OnSendWorkerDoWork", FeedbackEventSeverity.Informative);

         // The argument is the list of file contents that SendAsync read while holding the lock.
         IList<byte[]> data = e.Argument as IList<byte[]>;
         e.Result = new TrackingSuccess();
         // This starts as not cancelled, so a run that finishes or fails is never reported as
         // cancelled.
         e.Cancel = false;
         int index = 0;

         foreach (byte[] fileData in data)
         {
            index++;

            if (!sendWorker.CancellationPending)
            {
               e.Result = serverService.Send(fileData);

               // On a null or failed result the worker stops at once and leaves that result in
               // e.Result. The completed handler then passes it to SentCompleted, and the files
               // not yet sent stay stored.
               if (e.Result == null || ((ITrackingResult) e.Result).Failure)
               {
                  CreateFeedbackEvent(string.Empty, Resources.MessageSendFailed, "TrackingService.OnSendWorkerDoWork", FeedbackEventSeverity.Error);
                  return;
               }

               // Progress is an integer percentage of files sent so far. For example, 3 files
               // report 33, 66 and 100. The file bytes go along as user state so the progress
               // handler can clear that file.
               sendWorker.ReportProgress((100 * index) / data.Count, fileData);
            }
            else
            {
               CreateFeedbackEvent(Resources.CodeAsync, Resources.MessageWorkerCancelled, "TrackingServerService.OnSendWorkerDoWork", FeedbackEventSeverity.Informative);
               e.Cancel = true;
               return;
            }
         }
      }

      /// <summary>
      /// Occurs when the asynchronous process reports progress.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="System.ComponentModel.ProgressChangedEventArgs"/> instance containing the event data.</param>
      private void OnSendWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
      {
         var fileData = e.UserState as byte[];
         
         if (fileData != null)
         {
            CreateFeedbackEvent(Resources.CodeAsync, Resources.MessageWorkerReportsProgress, "TrackingServerService.OnSendWorkerProgressChanged", FeedbackEventSeverity.Informative);

            var sent = new List<byte[]>();
            sent.Add(fileData);
            // The worker only has byte arrays, not paths, so the sent bytes are mapped back to
            // stored files before those files are cleared from the records service.
            OnFilesSentToServer(TrackingFilesService.RetrieveFiles(sent));
         }
      }

      /// <summary>
      /// Occurs when the asynchronous process has completed.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
      private void OnSendWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         CreateFeedbackEvent(string.Empty, Resources.MessageWorkerDone, "TrackingService.OnSendWorkerCompleted", FeedbackEventSeverity.Informative);

         if (SentCompleted != null)
         {
            // Cancelled is checked first because RunWorkerCompletedEventArgs.Result throws when
            // the work was cancelled. A cancelled run reports the cancelled flag instead of a
            // result.
            SentCompleted(this, e.Cancelled ? new SentCompletedEventArgs(true) : new SentCompletedEventArgs(e.Result as ITrackingResult));
         }
      }

      /// <summary>
      /// Occurs when the records monitoring service commits logged data.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.StoredDataEventArgs{ICollection{FileInfo}}"/> instance containing the event data.</param>
      private void OnRecordsServiceDataCommitted(object sender, StoredDataEventArgs<ICollection<FileInfo>> e)
      {
         if (Committed != null)
         {
            Committed(this, e);
         }
      }

      /// <summary>
      /// Occurs when files have been sent to the server.
      /// </summary>
      /// <param name="sentFiles">The sent files.</param>
      private void OnFilesSentToServer(ICollection<FileInfo> sentFiles)
      {
         // Stored records are cleared before the event is raised, so SentToServer handlers already
         // see the updated storage.
         recordsService.ClearStoredRecords(sentFiles);

         if (SentToServer != null)
         {
            SentToServer(this, new StoredDataEventArgs<ICollection<FileInfo>>(sentFiles));
         }
      }

      /// <summary>
      /// Creates a <see cref="MemoryFeedbackEvent"/> instance and adds it to the monitoring service
      /// if there is one.
      /// </summary>
      /// <param name="code">The code.</param>
      /// <param name="message">The message.</param>
      /// <param name="emitter">The emitter.</param>
      /// <param name="severity">The severity.</param>
      /// <returns></returns>
      private IFeedbackEvent CreateFeedbackEvent(string code, string message, string emitter, FeedbackEventSeverity severity)
      {
         IFeedbackEvent evt = new MemoryFeedbackEvent(code, DateTime.Now, message, emitter, severity);

         // The property is read here, so an event is recorded only when a monitoring service is
         // set. The event is still returned either way.
         if (MonitoringService != null)
         {
            MonitoringService.AddFeedbackEvent(evt);
         }

         return evt;
      }

      /// <summary>
      /// Creates a feedback event that copies the exception's message, and
      /// returns a <see cref="TrackingFailure"/> instance from it.
      /// </summary>
      /// <param name="exception">The exception.</param>
      /// <param name="emitter">The emitter.</param>
      /// <returns></returns>
      private ITrackingResult CreateFeedbackEventFromException(Exception exception, string emitter)
      {
         // The failure carries both the feedback event and the original exception, and the
         // exception message is copied into the event.
         return new TrackingFailure(CreateFeedbackEvent(Resources.CodeException, exception.Message, emitter, FeedbackEventSeverity.Error), exception);
      }
   }
}
