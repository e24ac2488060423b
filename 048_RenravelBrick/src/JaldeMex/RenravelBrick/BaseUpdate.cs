/*
 * Base type for updates that run downloads on BackgroundWorker instances taken from a pool shared
 * by every instance in the process. StartDownload2 resolves the target file name and path. Then,
 * under StartDownloadLock, it scans DownloadContexts and refuses a second download by the same
 * instance. It claims an idle, unowned context, or adds one while fewer than
 * MaxDownloadsInParallel are in use. It sets the context's proxy and starts the caller's doWork
 * with the context as argument. IsDownloadBusy and CancelDownloadAsap read the same pool under the
 * same lock to report or flag this instance's running download.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace JaldeMex.RenravelBrick
{
    using FlxDotNetClient;

    public class BaseUpdate
    {
        private string _lastTriedDownloadPath;
        private string _errorMessages;
        protected bool _downloadAborted;
        /// <summary>
        /// Set by CancelDownloadAsap and cleared when a new download starts. Nothing in this class
        /// stops the worker, so work that should end early has to check this flag.
        /// </summary>
        internal bool cancelPending;
        private long _numDownloadProgressEvents;

        /// <summary>
        /// Public and static, so a change applies to every later StartDownload2 call on any
        /// instance.
        /// </summary>
        public static int MaxDownloadsInParallel = 2;
        protected static readonly object StartDownloadLock = new object();
        /// <summary>
        /// A context counts as in use while its worker is busy or its Update is set. StartDownload2
        /// treats only contexts with neither as free.
        /// </summary>
        protected static readonly List<DownloadContext> DownloadContexts = new List<DownloadContext>();

        public string LastTriedDownloadPath
        {
            get
            {
                return _lastTriedDownloadPath;
            }
            protected set
            {
                _lastTriedDownloadPath = value;
            }
        }

        public string ErrorsDuringLastDownload
        {
            get
            {
                return _errorMessages;
            }
            set
            {
                // Null or empty clears the text, and the first non-empty value replaces it. Later
                // values are appended after a separator, so setting "a" then "b" gives "a", the
                // separator, then "b".
                if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(_errorMessages))
                {
                    _errorMessages = value;
                    return;
                }
                _errorMessages = _errorMessages + StringTable.GetString27() + value;
            }
        }

        public bool IsDownloadBusy
        {
            get
            {
                bool busy = false;
                // An aborted instance reports false without checking any worker.
                if (!_downloadAborted)
                {
                    lock (StartDownloadLock)
                    {
                        foreach (DownloadContext context in DownloadContexts)
                        {
                            if (this == context.Update && context.Worker.IsBusy)
                            {
                                busy = true;
                            }
                        }
                    }
                }
                return busy;
            }
        }

        public long NumDownloadProgressEvents
        {
            get
            {
                return _numDownloadProgressEvents;
            }
            protected set
            {
                _numDownloadProgressEvents = value;
            }
        }

        /// <summary>
        /// Returns true only when this instance has a busy worker, and in that case it only raises
        /// cancelPending.
        /// </summary>
        public bool CancelDownloadAsap()
        {
            bool cancelled = false;
            if (IsDownloadBusy)
            {
                cancelPending = true;
                cancelled = true;
            }
            return cancelled;
        }

        /// <summary>
        /// Claims a shared context and runs doWork on its worker with that context as argument.
        /// Throws UnknownRenravelException when no file name can be derived from the address.
        /// </summary>
        internal StartDownloadResult StartDownload2(DownloadProperties properties, bool withExecute, DoWorkEventHandler doWork, ProxyDescription proxy)
        {
            DownloadContext freeContext;
            StartDownloadResult result = StartDownloadResult.Succeeded;
            // Clears errors collected by any earlier download of this instance.
            ErrorsDuringLastDownload = string.Empty;
            int usedContexts;

            // properties is a struct passed by value. A file name derived here reaches
            // LastTriedDownloadPath and the context, but not the caller's copy.
            if (string.IsNullOrEmpty(properties.TargetFileName))
            {
                string address = properties.DownloadAddress;
                int separatorIndex = address.LastIndexOf(StringTable.GetString28(), StringComparison.InvariantCultureIgnoreCase);
                // The name is everything after the last separator. With the separator at index 10
                // of a 20-character address, characters 11 to 19 are taken. A missing separator,
                // or one in the last position, throws instead.
                if (separatorIndex >= 0 && address.Length > separatorIndex + 1)
                {
                    properties.TargetFileName = address.Substring(separatorIndex + 1);
                }
                else
                {
                    throw new UnknownRenravelException(StringTable.GetString29() + properties.DownloadAddress);
                }
            }

            // Set before any context is claimed, so it holds the path even when the download is
            // refused.
            LastTriedDownloadPath = Path.Combine(properties.TargetFolderPath, properties.TargetFileName);

            lock (StartDownloadLock)
            {
                freeContext = null;
                usedContexts = 0;
                foreach (DownloadContext context in DownloadContexts)
                {
                    // Finding this instance in a used context ends the scan early. usedContexts
                    // may then be short of the true count, but the result is already decided.
                    if (context.Worker.IsBusy || context.Update != null)
                    {
                        usedContexts++;
                        if (this != context.Update)
                        {
                            continue;
                        }
                        result = StartDownloadResult.UpdateIsCurrentlyDownloaded;
                        break;
                    }
                    if (freeContext == null)
                    {
                        freeContext = context;
                    }
                }

                // With the default limit of 2, if one context is busy for another instance and no
                // idle context exists, usedContexts is 1 and a second context is created here.
                if (result == StartDownloadResult.Succeeded && usedContexts < MaxDownloadsInParallel && freeContext == null)
                {
                    Logger.LogInfo(StringTable.GetString30());
                    freeContext = new DownloadContext();
                    freeContext.Worker = new BackgroundWorker();
                    DownloadContexts.Add(freeContext);
                }

                if (result == StartDownloadResult.Succeeded && usedContexts < MaxDownloadsInParallel && freeContext != null)
                {
                    Logger.LogInfo(StringTable.GetString31());
                    // Reset so that a cancel flagged for an earlier download does not affect this
                    // one.
                    cancelPending = false;
                    freeContext.TargetFolderPath = properties.TargetFolderPath;
                    freeContext.TargetFileName = properties.TargetFileName;
                    freeContext.WithExecute = withExecute;
                    freeContext.Update = this;
                    // Default proxy credentials are turned on in every case. An explicit proxy
                    // adds its server and credentials, and a null proxy clears any left from an
                    // earlier use of this context.
                    freeContext.communicator.ProxyUseDefaultCredentials = true;
                    if (proxy != null)
                    {
                        freeContext.communicator.ProxyServer = proxy.ProxyAddress;
                        freeContext.communicator.ProxyCredentials = proxy.ProxyCredential;
                        Logger.LogInfo(StringTable.GetString32() + proxy.ProxyAddress);
                    }
                    else
                    {
                        freeContext.communicator.ProxyServer = null;
                        freeContext.communicator.ProxyCredentials = null;
                    }
                    // RunWorkerAsync passes the context, so doWork reads it from
                    // DoWorkEventArgs.Argument.
                    freeContext.Worker.DoWork += doWork;
                    freeContext.Worker.RunWorkerAsync(freeContext);
                }

                // Reached when the pool already has MaxDownloadsInParallel contexts in use, for
                // example two busy contexts under the default limit. No worker is started then,
                // even if an idle context exists.
                if (result == StartDownloadResult.Succeeded && usedContexts >= MaxDownloadsInParallel)
                {
                    Logger.LogWarn(StringTable.GetString33() + MaxDownloadsInParallel.ToString() + StringTable.GetString34() + usedContexts.ToString());
                    result = StartDownloadResult.MaxDownloadsInParallelReached;
                }

                if (result == StartDownloadResult.Succeeded && freeContext == null)
                {
                    Logger.LogError(StringTable.GetString35());
                    result = StartDownloadResult.NoWorkerFree;
                }
            }

            return result;
        }

        /// <summary>
        /// Attributes to be used in inheriting classes
        /// </summary>
        public struct DownloadProperties
        {
            public string TargetFolderPath;
            public string TargetFileName;
            public string DownloadAddress;
        }
    }
}
