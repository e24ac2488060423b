#region Using Statements

using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using System.Xml.Serialization;

using JaldeMex.RenravelDataCollectorBrick;
using JaldeMex.SoftwareUpdate;
using JaldeMex.SutContracts;
using JaldeMex.SutService;

#endregion

/// <summary>
/// Process-wide store of usage groups, reached through GetInstance. Every set method counts one
/// change in _StoreCount. The archive worker saves when that count runs ahead of _LoadCount and
/// rotates the archive every 30 days. The cleanup worker uploads and deletes the rotated copy.
/// </summary>
public sealed class UsageDataManager
{
    /// <summary>
    /// List of application groups found and which contains application usage and
    /// characteristic archive data.
    /// </summary>
    private List<GroupInfo> _GroupInfos;

    /// <summary>
    /// List of snapshot data for archiving inside the archive file.
    /// </summary>
    private List<DataInfo> _StoreInfos;

    /// <summary>
    /// Start time of the current archive period.
    /// </summary>
    private DateTime _LastArchiveTime;

    /// <summary>
    /// Schema version.
    /// </summary>
    private readonly string _SchemaVersion = StringCache.GetString3();

    /// <summary>
    /// Archive delay in ms
    /// </summary>
    private int _SaveDelayMs = 10 * 60 * 1000;

    /// <summary>
    /// Sleep time of the archive worker in ms
    /// </summary>
    private int _WorkerSleepMs = 10 * 60 * 1000;

    /// <summary>
    /// Sleep time of the cleanup worker in ms
    /// </summary>
    private int _CleanupIntervalMs = 60 * 60 * 1000;

    /// <summary>
    /// Use in threads to protect internal data.
    /// </summary>
    private readonly object _Lock = new object();

    /// <summary>
    /// BackgroundWorker to handle periodic archiving.
    /// </summary>
    private readonly BackgroundWorker _Archivebw;

    /// <summary>
    /// BackgroundWorker to handle periodic moving of archived files.
    /// </summary>
    private readonly BackgroundWorker _Cleanupbw;

    /// <summary>
    /// Flag to indicate we wish to terminate the background workers.
    /// </summary>
    private bool _EndThreads;

    /// <summary>
    /// Store the counter value the last time the archive file was written.
    /// </summary>
    private long _StoreCount;

    /// <summary>
    /// Store the counter value the last time the archive file was read.
    /// </summary>
    private long _LoadCount;

    /// <summary>
    /// Set once the archive worker has started.
    /// </summary>
    public bool IsWorkerActive;

    /// <summary>
    /// Last time file was archived.
    /// </summary>
    private DateTime _LastSaveTime;

    /// <summary>
    /// Flag to indicate we wish to terminate the background worker used to move archived files.
    /// </summary>
    private bool _CleanupEndThread;

    /// <summary>
    /// Constructor
    /// </summary>
    protected UsageDataManager()
    {
        // Initialize
        _GroupInfos = new List<GroupInfo>();
        _StoreInfos = new List<DataInfo>();

        // Construct the background worker object for writing the archive file.
        _Archivebw = new BackgroundWorker();

        // Register the callback to begin archiving.
        this._Archivebw.DoWork += this.ArchiveWorker_DoWork;

        // Construct the background worker object for archiving the archived files.
        this._Cleanupbw = new BackgroundWorker();

        // Register the callback to begin cleanup.
        this._Cleanupbw.DoWork += this.CleanupWorker_DoWork;

        // One clock reading is used, so the period start and the last save time begin equal.
        // LoadArchive later replaces the period start with the one stored in the file.
        DateTime now;
        // Start the archive period now.
        this.SetLastArchiveTime(now = DateTime.Now);
        // Consider the data saved now.
        this.SetLastSaveTime(now);

        Global.Log.Info(StringCache.GetString4());
    }

    /// <summary>
    /// Singleton implementation.
    /// </summary>
    private static readonly UsageDataManager _Instance = new UsageDataManager();

    public DateTime GetLastArchiveTime()
    {
        return _LastArchiveTime;
    }

    private void SetLastArchiveTime(DateTime value)
    {
        _LastArchiveTime = value;
    }


    /// <summary>
    /// Path of the current archive file.
    /// </summary>
    public static string GetArchivePath()
    {
        return Path.Combine(SutGlobals.ServiceDataFolder, StringCache.GetString0());
    }

    /// <summary>
    /// Get temporary file name for writing
    /// </summary>
    private static string GetTempArchivePath()
    {
        return Path.Combine(SutGlobals.ServiceDataFolder, StringCache.GetString1());
    }

    /// <summary>
    /// Get the path the archive file is moved to when a new archive period starts.
    /// </summary>
    public static string GetBackupPath()
    {
        return Path.Combine(SutGlobals.ServiceDataFolder, StringCache.GetString2());
    }

    /// <summary>
    /// Get the current archive write delay
    /// </summary>
    public int GetSaveDelayMs()
    {
        return _SaveDelayMs;
    }

    /// <summary>
    /// Set the current archive write delay
    /// </summary>
    public void SetSaveDelayMs(int value)
    {
        _SaveDelayMs = value;
    }

    /// <summary>
    /// Get the sleep time of the archive worker.
    /// </summary>
    public int GetWorkerSleepMs()
    {
        return _WorkerSleepMs;
    }

    /// <summary>
    /// Set the sleep time of the archive worker.
    /// </summary>
    public void SetWorkerSleepMs(int value)
    {
        _WorkerSleepMs = value;
    }

    /// <summary>
    /// Get the sleep time of the cleanup worker.
    /// </summary>
    public int GetCleanupIntervalMs()
    {
        return this._CleanupIntervalMs;
    }

    /// <summary>
    /// Set the sleep time of the cleanup worker.
    /// </summary>
    public void SetCleanupIntervalMs(int value)
    {
        _CleanupIntervalMs = value;
    }

    /// <summary>
    /// Get the instance of the data store
    /// </summary>
    public static UsageDataManager GetInstance()
    {
        return _Instance;
    }

    /// <summary>
    /// Clear all data
    /// </summary>
    public void ClearGroups()
    {
        Global.Log.Info(StringCache.GetString5());
        lock (_Lock)
        {
            _GroupInfos.Clear();
        }
    }

    /// <summary>
    /// Kick off the background work to create the archive file and handle archived files.
    /// </summary>
    public void StartWorkers()
    {
        Global.Log.Info(StringCache.GetString6() + GetWorkerSleepMs().ToString() + StringCache.GetString7() + GetCleanupIntervalMs().ToString());
        // The stop flags are cleared before the workers run, so a restart after StopWorkers loops
        // again. RunWorkerAsync throws while a worker is still busy, so after StopWorkers wait
        // until AreWorkersBusy returns false.
        this._EndThreads = false;
        this._CleanupEndThread = false;
        this._Archivebw.RunWorkerAsync();
        this._Cleanupbw.RunWorkerAsync();
    }

    /// <summary>
    /// End the background workers that handle archiving and moving archived files.
    /// </summary>
    public void StopWorkers()
    {
        Global.Log.Info(StringCache.GetString8());
        // This only sets the flags. Each loop sees them after its current sleep, so the workers
        // can run on for up to the worker sleep or the cleanup interval (10 and 60 minutes by
        // default).
        this._EndThreads = true;
        this._CleanupEndThread = true;
    }

    /// <summary>
    /// Indicate if the background worker to archive is still active.
    /// </summary>
    public bool AreWorkersBusy()
    {
        return this._Archivebw.IsBusy || this._Cleanupbw.IsBusy;
    }

    /// <summary>
    /// Get the time of last archive operation.
    /// </summary>
    public DateTime GetLastSaveTime()
    {
        return _LastSaveTime;
    }

    private void SetLastSaveTime(DateTime value)
    {
        _LastSaveTime = value;
    }
    #region ArchiveStore operations

    /// <summary>
    /// Background work to create the archive file
    /// </summary>
    private void ArchiveWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        this.IsWorkerActive = true;

        Global.Log.Info(StringCache.GetString9() + _StoreCount.ToString() + StringCache.GetString10() + _LoadCount.ToString() + StringCache.GetString11() + GetLastSaveTime().ToString());
        bool store;
        while (!_EndThreads)
        {
            try
            {
                // Reset on every pass so the log line below appears only after a successful save
                // in this pass.
                store = false;
                lock (_Lock)
                {
                    // Nothing is saved unless a set method changed data since the last successful
                    // save. A failed save leaves both counters as they are, so the next pass tries
                    // again.
                    if (_StoreCount > _LoadCount)
                    {
                        // Saves early once more than 100 changes are pending, otherwise once the
                        // save delay has passed. Example: with 250 changes counted and 140 saved,
                        // 110 are pending and the save happens at once. With 40 pending it waits
                        // until 10 minutes after the last save. The check only runs once per
                        // worker sleep.
                        if (_StoreCount - _LoadCount > 100 || ((DateTime.Now - this.GetLastSaveTime()).TotalMilliseconds > this.GetSaveDelayMs()))
                        {
                            store = SaveArchive();
                            if (store)
                            {
                                _LoadCount = _StoreCount;
                                this.SetLastSaveTime(DateTime.Now);
                            }
                        }
                    }
                }

                if (store) Global.Log.Info(StringCache.GetString12() + _LoadCount.ToString());

                // Checked after the save, so data just written goes with the rotated file. The
                // period is over once 30 days have passed since its start. RotateArchive takes the
                // lock itself.
                if (DateTime.Now - GetLastArchiveTime() > new TimeSpan(30, 0, 0, 0))
                    RotateArchive();
            }
            catch (Exception ex)
            {
                Global.Log.Error(StringCache.GetString13(), ex);
            }

            // The sleep is outside the try, so a failing pass still waits a full interval before
            // the next one.
            Thread.Sleep(this.GetWorkerSleepMs());
        }
    }

    /// <summary>
    /// Cleanup the archive files (move the archive aside, delete original and allow data to continue building up for memory).
    /// </summary>
    private void RotateArchive()
    {
        try
        {
            lock (_Lock)
            {
                // File.Move throws when the target exists, so any earlier backup is deleted first,
                // even one the cleanup worker has not uploaded yet.
                if (File.Exists(GetBackupPath()))
                    File.Delete(GetBackupPath());
                // If the archive file is missing the move throws and the period start is not
                // reset, so rotation is tried again on the next pass.
                File.Move(GetArchivePath(), GetBackupPath());
                // The new period starts only after the file has been moved aside.
                SetLastArchiveTime(DateTime.Now);
            }

            Global.Log.Info(StringCache.GetString14() + GetBackupPath());

            ClearGroups();

            lock (_Lock)
            {
                // Force update of archive to start from scratch in the new format.
                SaveArchive();
            }
        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString15(), ex);
        }
    }
    
    /// <summary>
    /// Shutdown the store, most likely on system shutdown.
    /// </summary>
    internal void FlushArchive()
    {
        try
        {
            Global.Log.Info(StringCache.GetString16() + _StoreCount.ToString() + StringCache.GetString10() + _LoadCount.ToString());
            bool store = false;
            lock (_Lock)
            {
                // Unlike the worker, this saves whenever any change is pending, without waiting
                // for 100 changes or the save delay. It is called from OnStop and OnShutdown.
                if (_StoreCount > _LoadCount)
                {
                    store = SaveArchive();
                    if (store)
                    {
                        _LoadCount = _StoreCount;
                        this.SetLastSaveTime(DateTime.Now);
                    }
                }
            }

            if (store) Global.Log.Info(StringCache.GetString17() + _LoadCount.ToString());

        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString18(), ex);
        }
    }

    /// <summary>
    /// Background work to handle the moved archive file
    /// </summary>
    private void CleanupWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        // Waits 3 seconds before its first action. The server URL is requested once per worker
        // start, not on every pass.
        Thread.Sleep(3 * 1000);
        Global.Log.Info(StringCache.GetString19());
        RequestServerUrlReload();
        while (!_CleanupEndThread)
        {
            try
            {
                // The backup is deleted only when every group was uploaded. Otherwise it stays,
                // and the whole file is processed again after the next cleanup interval (one hour
                // by default).
                if (File.Exists(GetBackupPath()))
                {
                    Global.Log.Info(StringCache.GetString20());
                    if (UsageDataManager.GetInstance().ProcessBackupArchive())
                    {
                        Global.Log.Info(StringCache.GetString21());
                        File.Delete(GetBackupPath());
                    }
                }
            }
            catch (Exception ex)
            {
                Global.Log.Error(StringCache.GetString22(), ex);
            }

            Thread.Sleep(GetCleanupIntervalMs());
        }
    }

    /// <summary>
    /// Ask for a reload of the URL in case it changes.
    /// </summary>
    private static void RequestServerUrlReload()
    {
        try
        {
            using (System.Net.WebClient wc = new System.Net.WebClient())
            {
                string url = RenravelDataCollectorProfile.GetServerUrl();
                int len = url.Length;
                // The length check keeps an empty URL from being indexed at -1. Only one trailing
                // slash is removed, so a URL ending in two slashes keeps one.
                if (len > 0 && url[len - 1] == '/')
                    url = url.Substring(0, len - 1);

                url += StringCache.GetString31();
                Global.Log.Info(StringCache.GetString32() + url);
                // The response body is only logged. Any failure, including a timeout or a null
                // URL, is logged here and not rethrown.
                using (Stream stream = wc.OpenRead(url))  // throws an Exception if TimeOut
                {
                    Global.Log.Info(StringCache.GetString33());
                    // Open the streams and read the URI.
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        string indata = sr.ReadToEnd();
                        Global.Log.Info(StringCache.GetString34() + indata);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString35(), ex);
        }
    }

    /// <summary>
    /// Remove obsolete files, then load the moved archive and upload each of its groups.
    /// </summary>
    private bool ProcessBackupArchive()
    {
        Global.Log.Info(StringCache.GetString23() + RenravelDataCollectorProfile.GetServerUrl());
        bool return_code = false;
        // Remove the FNC files that are no longer being updated, if they still exist.
        string dirPath = SutGlobals.FncStorageFolder;
        try
        {
            // A failure to delete this folder is logged and does not stop the upload below.
            if (System.IO.Directory.Exists(dirPath))
            {
                System.IO.Directory.Delete(dirPath, true);
                Global.Log.Info(StringCache.GetString24());
            }
        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString25() + dirPath + StringCache.GetString26(), ex);
        }

        List<GroupInfo> groupInfos = null;
        try
        {
            DateTime lastArchiveTime;
            // True only if the load succeeds and every group uploads. A file with no groups counts
            // as success.
            if (LoadArchiveFile(GetBackupPath(), out lastArchiveTime, ref groupInfos))
            {
                return_code = true;
                foreach (GroupInfo groupInfo in groupInfos)
                {
                    // A failed group does not stop the others. On the retry, groups that already
                    // succeeded are uploaded again.
                    if (!groupInfo.UploadGroup())
                        return_code = false;
                }
            }
        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString27(), ex);
            return_code = false;
        }

        Global.Log.Info(StringCache.GetString28() + return_code);
        return return_code;
    }

    public void RewindTimestamps()
    {
        // Moves both times back 40 days, past the 30-day rotation limit and the 10-minute save
        // delay. The next worker pass then saves any pending changes and rotates the archive.
        this.SetLastSaveTime(this.GetLastSaveTime() - new TimeSpan(40, 0, 0, 0));
        SetLastArchiveTime(GetLastArchiveTime() - new TimeSpan(40, 0, 0, 0));
        Global.Log.Info(StringCache.GetString29() + GetLastSaveTime().ToString() + StringCache.GetString30() + GetLastArchiveTime().ToString());
    }
    #endregion ArchiveStore operations

    #region GroupInfo operations
    /// <summary>
    /// Get or create the group
    /// </summary>
    public GroupInfo GetGroup(GroupSelector selector, bool create)
    {
        GroupInfo result = null;

        //find the specific group
        foreach (GroupInfo info in _GroupInfos)
        {
            // Groups match on product code and on group name, ignoring case under the current
            // culture.
            if (info.ProductCode == selector.ProductCode &&
                info.GroupName.Equals(selector.GroupName, StringComparison.CurrentCultureIgnoreCase))
            {
                result = info;
                break;
            }
        }

        // Only with create set is a missing group added and a version registered. Lookups with
        // create false change nothing.
        if (result == null & create)
        {
            //Brand new group
            result = new GroupInfo(selector.ProductCode, selector.GroupName);

            _GroupInfos.Add(result);
        }

        if (result != null & create)
        {
            // The version registered is the one in the selector, not the productVersion argument
            // that the set methods pass on.
            result.RegisterProductVersion(selector.ProductVersion);
        }

        return result;
    }

    /// <summary>
    /// Set a numeric product value
    /// </summary>
    /// <param name="productVersion">Full version of the product PROV</param>
    /// <param name="value">Value to store</param>
    public void SetNumericValue(GroupSelector selector, string productVersion, double value)
    {
        lock (_Lock)
        {
            GetGroup(selector, create: true).SetNumericValue(productVersion, value);
            // Every write counts once. The archive worker compares this count with _LoadCount to
            // decide whether to save.
            this._StoreCount += 1;
        }
    }

    /// <summary>
    /// Set a string product value
    /// </summary>
    /// <param name="productVersion">Full version of the product PROV</param>
    /// <param name="value">Value to store</param>
    public void SetStringValue(GroupSelector selector, string productVersion, string value)
    {
        lock (_Lock)
        {
            GetGroup(selector, create: true).SetStringValue(productVersion, value);
            this._StoreCount += 1;
        }
    }

    /// <summary>
    /// Get a numeric product value.
    /// </summary>
    /// <param name="productVersion">Full version of the product PROD</param>
    /// <param name="value">Returned value</param>
    public bool TryGetNumericValue(GroupSelector selector, string productVersion, out double value)
    {
        lock (_Lock)
        {
            bool rc = false;
            // -1 is returned when no group matches, so check the return value rather than the number.
            value = -1;
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null)
            {
                rc = gi.TryGetNumericValue(productVersion, ref value);
            }
            return rc;
        }
    }

    /// <summary>
    /// Get a string product value.
    /// </summary>
    /// <param name="productVersion">Full version of the product PROD</param>
    /// <param name="value">Returned value</param>
    public bool TryGetStringValue(GroupSelector selector, string productVersion, out string value)
    {
        lock (_Lock)
        {
            bool rc = false;
            // String.Empty is returned when no group matches.
            value = String.Empty;
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null)
            {
                rc = gi.TryGetStringValue(productVersion, ref value);
            }
            return rc;
        }
    }

    /// <summary>
    /// Add to a product counter.
    /// </summary>
    /// <param name="productVersion">Full version of the product PROD</param>
    /// <param name="value">Value to add</param>
    public void SetNumericAggregate(GroupSelector selector, string productVersion, double value)
    {
        lock (_Lock)
        {
            GetGroup(selector, create: true).IncrementCounter(productVersion, value);
            this._StoreCount += 1;
        }
    }

    /// <summary>
    /// Get a product counter value.
    /// </summary>
    /// <param name="productVersion">Full version of the product PROD</param>
    /// <param name="value">Returned value</param>
    public bool TryGetNumericAggregate(GroupSelector selector, string productVersion, out double value)
    {
        lock (_Lock)
        {
            bool rc = false;
            value = -1;
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null)
            {
                rc = gi.TryGetCounter(productVersion, ref value);
            }
            return rc;
        }
    }

    /// <summary>
    /// Get a selector for every application group.
    /// </summary>
    public void GetAllGroupSelectors(out List<GroupSelector> groupSelectors)
    {
        lock (_Lock)
        {
            groupSelectors = new List<GroupSelector>();
            foreach (GroupInfo gi in _GroupInfos)
            {
                // Selectors built here carry no product version.
                groupSelectors.Add(new GroupSelector(gi.ProductCode, productVersion: null, groupName: gi.GroupName));
            }
        }
    }

    /// <summary>
    /// Get the group versions from group 
    /// </summary>
    public bool GetRegisteredVersions(GroupSelector selector, out List<string> productVersions)
    {
        lock (_Lock)
        {
            bool rc = false;
            productVersions = new List<string>();
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null)
            {
                productVersions = gi.RegisteredProductVersions;
                rc = true;
            }
            return rc;
        }
    }

    /// <summary>
    /// Get all PROD containing counters
    /// </summary>
    public void GetProductCounterNames(GroupSelector selector, out List<string> prods)
    {
        lock (_Lock)
        {
            prods = new List<string>();
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null)
            {
                foreach (string prod in gi.ProductCounters.Keys)
                {
                    prods.Add(prod);
                }
            }
        }
    }

    /// <summary>
    /// Get all PROV containing numeric characteristic
    /// </summary>
    public void GetNumericProductNames(GroupSelector selector, out List<string> prods)
    {
        lock (_Lock)
        {
            prods = new List<string>();
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null)
            {
                foreach (string prod in gi.NumericProductValues.Keys)
                {
                    prods.Add(prod);
                }
            }
        }
    }

    /// <summary>
    /// Get all PROV containing string characteristic
    /// </summary>
    public void GetStringProductNames(GroupSelector selector, out List<string> prods)
    {
        lock (_Lock)
        {
            prods = new List<string>();
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null)
            {
                foreach (string prod in gi.StringProductValues.Keys)
                {
                    prods.Add(prod);
                }
            }
        }
    }

    /// <summary>
    /// Get all PROV containing min/avg/max values.
    /// </summary>
    public void GetMinMaxAvgProductNames(GroupSelector selector, out List<string> prods)
    {
        lock (_Lock)
        {
            prods = new List<string>();
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null)
            {
                foreach (string prod in gi.ProductMinMaxAvgValues.Keys)
                {
                    prods.Add(prod);
                }
            }
        }
    }

    /// <summary>
    /// Get all PROV containing appliation(s)
    /// </summary>
    public void GetApplicationNames(GroupSelector selector, out List<string> applications)
    {
        lock (_Lock)
        {
            applications = new List<string>();
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null)
            {
                foreach (string application in gi.ApplicationInfos.Keys)
                {
                    applications.Add(application);
                }
            }
        }
    }

    /// <summary>
    /// Get the value names of an application
    /// </summary>
    public void GetApplicationValueNames(GroupSelector selector, string application, out List<string> applications)
    {
        lock (_Lock)
        {
            applications = new List<string>();
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null && gi.ApplicationInfos != null && gi.ApplicationInfos.ContainsKey(application))
            {
                ApplicationInfo ai = gi.ApplicationInfos[application];
                if (ai != null && ai.ApplicationValues != null)
                {
                    foreach (string name in ai.ApplicationValues.Keys)
                    {
                        applications.Add(name);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Get the characteristic names of an application
    /// </summary>
    public void GetApplicationCharacteristicNames(GroupSelector selector, string application, out List<string> characteristics)
    {
        lock (_Lock)
        {
            characteristics = new List<string>();
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null && gi.ApplicationInfos != null && gi.ApplicationInfos.ContainsKey(application))
            {
                ApplicationInfo ai = gi.ApplicationInfos[application];
                if (ai != null && ai.ApplicationCharacteristics != null)
                {
                    foreach (string name in ai.ApplicationCharacteristics.Keys)
                    {
                        characteristics.Add(name);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Update the min/max/avg value of a product.
    /// </summary>
    /// <param name="selector">Product information</param>
    /// <param name="productVersion">Full version of the product PROV</param>
    /// <param name="value">Value to add</param>
    public void SetMinMaxValue(GroupSelector selector, string productVersion, double value)
    {
        lock (_Lock)
        {
            GetGroup(selector, create: true).UpdateMinMaxAvg(productVersion, value);
            this._StoreCount += 1;
        }
    }

    /// <summary>
    /// Get the min/max/avg value of a product.
    /// </summary>
    /// <param name="selector">Product information</param>
    /// <param name="productVersion">Full version of the product PROV</param>
    /// <param name="value">Returned value</param>
    public bool TryGetMinMaxAvg(GroupSelector selector, string productVersion, out MinMaxAvgNou value)
    {
        lock (_Lock)
        {
            bool rc = false;
            value = null;
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null)
            {
                rc = gi.TryGetMinMaxAvg(productVersion, ref value);
            }
            return rc;
        }
    }

    /// <summary>
    /// Set a numeric application value
    /// </summary>
    /// <param name="selector">Product information</param>
    /// <param name="productVersion">Full version of the product PROD</param>
    /// <param name="application">name of the application the data belongs to</param>
    /// <param name="value">Value to store</param>
    public void SetApplicationNumericValue(GroupSelector selector, string productVersion, string application, double value)
    {
        lock (_Lock)
        {
            GetGroup(selector, create: true).SetApplicationValue(productVersion, application, value);
            this._StoreCount += 1;
        }
    }

    /// <summary>
    /// Get a numeric application value
    /// </summary>
    /// <param name="selector">Product information</param>
    /// <param name="productVersion">Full version of the product PROD</param>
    /// <param name="application">name of the application the data belongs to</param>
    /// <param name="value">Returned value</param>
    public bool TryGetApplicationNumericValue(GroupSelector selector, string productVersion, string application, out double value)
    {
        lock (_Lock)
        {
            bool rc = false;
            value = -1;
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null)
            {
                rc = gi.TryGetApplicationValue(productVersion, application, ref value);
            }
            return rc;
        }
    }

    /// <summary>
    /// Set an application characteristic
    /// </summary>
    /// <param name="selector">Product information</param>
    /// <param name="productVersion">Full version of the product PROD</param>
    /// <param name="application">name of the application the data belongs to</param>
    /// <param name="value">Value to store</param>
    public void SetApplicationStringValue(GroupSelector selector, string productVersion, string application, string value)
    {
        lock (_Lock)
        {
            GetGroup(selector, create: true).SetApplicationCharacteristic(productVersion, application, value);
            this._StoreCount += 1;
        }
    }

    /// <summary>
    /// Get the application characteristic value;
    /// Warning: only works for string characteristic values
    /// </summary>
    /// <param name="selector">Product information</param>
    /// <param name="productVersion">Full version of the product PROD</param>
    /// <param name="application">name of the application the data belongs to</param>
    /// <param name="value">Returned value</param>
    public bool TryGetApplicationStringValue(GroupSelector selector, string productVersion, string application, out string value)
    {
        lock (_Lock)
        {
            bool rc = false;
            value = StringCache.GetString36();
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null)
            {
                rc = gi.TryGetApplicationCharacteristic(productVersion, application, ref value);
            }
            return rc;
        }
    }

    /// <summary>
    /// Get unique product registration Product version from a group.
    /// </summary>
    public List<string> GetVersionsForGroup(GroupSelector selector)
    {
        lock (_Lock)
        {
            List<string> cr = new List<string>();
            GroupInfo gi = GetGroup(selector, create: false);
            if (gi != null)
            {
                cr = gi.RegisteredProductVersions;
            }
            return cr;
        }
    }
    #endregion GroupInfo operations

    #region Archive operations
    /// <summary>
    /// Create the archive file.
    /// </summary>
    public bool SaveArchive()
    {
        String tmpfile = GetArchivePath();
        string tmpTempWritefile = GetTempArchivePath();

        Global.Log.Info(StringCache.GetString37() + tmpfile);
        bool rc = false;

        // The start of the current period, not the save time. LoadArchiveFile restores it from
        // the last entry.
        DateTime lastArchiveTime = GetLastArchiveTime();
        // Every save appends another entry to _StoreInfos and writes the whole list. Each entry
        // points at the group list in use, not a copy of it.
        _StoreInfos.Add(new DataInfo()
        {
            _LastArchiveTime = lastArchiveTime,
            _SchemaVersion = this._SchemaVersion,
            _GroupInfos = _GroupInfos,
        });

        try
        {
            // Verify we have our own directory
            if (!Directory.Exists(SutGlobals.ServiceDataFolder))
            {
                Directory.CreateDirectory(SutGlobals.ServiceDataFolder);
            }

            // Create the stopwatch, used to time the serialization.
            Stopwatch sw = new Stopwatch();
            // Time to the begining of serialization
            sw.Start();

            // Serialize the product store.
            using (FileStream fileStream = new FileStream(tmpTempWritefile, FileMode.Create))
            {
                // Written to the temp file first. The archive path is only touched by the
                // compression step, so a failure while serializing leaves the previous archive in
                // place.
                XmlSerializer serializer = new XmlSerializer(typeof(List<DataInfo>));
                serializer.Serialize(fileStream, _StoreInfos);
            }

            // Stop the stopwatch
            sw.Stop();

            // The stopwatch covers serialization only, not compression.
            Global.Log.Info(StringCache.GetString38() + sw.ElapsedMilliseconds + StringCache.GetString39());
            // The temp file is removed only after compression succeeds. After an exception it
            // stays and the save reports false.
            FileCompression.CompressFile(tmpTempWritefile, tmpfile);
            File.Delete(tmpTempWritefile);
            rc = true;
        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString40(), ex);
        }

        return rc;
    }

    /// <summary>
    /// Load the archive file and take over its groups.
    /// </summary>
    public void LoadArchive()
    {
        Global.Log.Info(StringCache.GetString41());
        DateTime lastArchiveTime;
        List<GroupInfo> groupInfos = null;
        // LoadArchiveFile clears the groups in memory even when it fails, so after a failed load
        // the store starts empty.
        if (this.LoadArchiveFile(GetArchivePath(), out lastArchiveTime, ref groupInfos))
        {
            ClearGroups();
            // The period start comes from the file, so a restart keeps counting toward the 30-day
            // rotation instead of starting a new period.
            this.SetLastArchiveTime(lastArchiveTime);
            this._GroupInfos = groupInfos;
        }

        Global.Log.Info(StringCache.GetString42());
    }

    /// <summary>
    /// Load the archive file.
    /// </summary>
    private bool LoadArchiveFile(string archivePath, out DateTime lastArchiveTime, ref List<GroupInfo> groupInfos)
    {
        bool rc = false;
        // Stays at now when the file cannot be used.
        lastArchiveTime = System.DateTime.Now;
        groupInfos = null;
        Global.Log.Info(StringCache.GetString43() + archivePath);

        String currentArchivePath = archivePath;
        String currentArchiveTempWritePath = GetTempArchivePath();

        // Loading the current archive empties both lists before reading, whether or not the load
        // succeeds. Another file (the moved archive) is read aside and leaves the live lists as they are.
        bool current = archivePath == GetArchivePath();
        if (current)
        {
            this._GroupInfos.Clear();
            this._StoreInfos.Clear();
        }
        if (File.Exists(currentArchivePath))
        {
            try
            {
                // Decompresses into the same temp path SaveArchive writes through, so the two must
                // not run at once.
                if (FileCompression.DecompressFile(currentArchivePath, currentArchiveTempWritePath))
                {
                    // Create the stopwatch, used to time the deserialization.
                    Stopwatch sw = new Stopwatch();
                    // Time to the begining of deserialization
                    sw.Start();

                    // De-serialize the snapshot store.
                    using (FileStream fs = new FileStream(currentArchiveTempWritePath, FileMode.Open))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(List<DataInfo>));
                        List<DataInfo> storeInfos = (List<DataInfo>)serializer.Deserialize(fs);
                        if (current)
                            _StoreInfos = storeInfos;
                        if (storeInfos.Count > 0)
                        {
                            // Only the last entry counts: its period start, schema version and
                            // groups.
                            lastArchiveTime = storeInfos[storeInfos.Count - 1]._LastArchiveTime;
                            string sv = storeInfos[storeInfos.Count - 1]._SchemaVersion;
                            // On a schema mismatch the groups are not taken and false is returned.
                            // Entries loaded from the current archive still stay in _StoreInfos
                            // and are written again by the next save.
                            if (!sv.Equals(_SchemaVersion, StringComparison.OrdinalIgnoreCase))
                            {
                                Global.Log.Error(StringCache.GetString44() + sv + StringCache.GetString45() + this._SchemaVersion);
                            }
                            else
                            {
                                groupInfos = storeInfos[storeInfos.Count - 1]._GroupInfos;
                                Global.Log.Info(StringCache.GetString46() + sw.ElapsedMilliseconds + StringCache.GetString39());
                                rc = true;
                            }
                        }
                    }

                    // Stop the stopwatch
                    sw.Stop();

                    File.Delete(currentArchiveTempWritePath);
                    // The temp copy is deleted only on this path. After an exception it stays
                    // until the next save or load reuses it.
                    return rc; 
                }

                // Reached only when decompression reports failure. A missing archive returns false
                // without an error.
                Global.Log.Error(StringCache.GetString47() + archivePath);
            }
            catch (Exception ex)
            {
                Global.Log.Error(StringCache.GetString48(), ex);
                rc = false;
            }
        }

        Global.Log.Info(StringCache.GetString49() + rc);
        return rc;
    }

    /// <summary>
    /// Store all data to file.
    /// </summary>
    public void SaveGroups()
    {
        Stopwatch sw;

        // Writes the bare, uncompressed group list, which is a different format from the archive.
        // It uses the temp path that SaveArchive and LoadArchiveFile create and delete, so this
        // file does not survive their next run.
        string tmpfile = GetTempArchivePath();
        Global.Log.Info(StringCache.GetString50() + tmpfile);

        try
        {
            // Create the stopwatch, used to time the serialization.
            sw = new Stopwatch();
            // Time to the begining of serialization
            sw.Start();

            // Serialize the product store.
            using (FileStream fileStream = new FileStream(tmpfile, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<GroupInfo>));
                serializer.Serialize(fileStream, _GroupInfos);
            }

            sw.Stop();

            Global.Log.Info(StringCache.GetString51() + sw.ElapsedMilliseconds + StringCache.GetString39());
        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString52(), ex);
        }
    }

    /// <summary>
    /// Load all data from file.
    /// </summary>
    public void LoadGroups()
    {
        String currentArchivePath = GetTempArchivePath();

        Global.Log.Info(StringCache.GetString53() + currentArchivePath);
        try
        {
            // Create the stopwatch, used to time the deserialization.
            Stopwatch sw = new Stopwatch();
            // Time to the begining of deserialization
            sw.Start();

            // De-serialize the product store.
            using (FileStream fs = new FileStream(currentArchivePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<GroupInfo>));
                // _GroupInfos is replaced only when deserialization succeeds. On failure the
                // current groups stay.
                _GroupInfos = (List<GroupInfo>)serializer.Deserialize(fs);
            }

            // Stop the stopwatch
            sw.Stop();

            Global.Log.Info(StringCache.GetString54() + sw.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString55(), ex);
        }
    }
    #endregion Archive operations
}
