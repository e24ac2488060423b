/*
 * Loads news items from one or more RSS feeds and keeps them in a latest_news.xml cache under a
 * per-application local data folder. The constructor creates that folder, wires a BackgroundWorker
 * and shows any cached items at once. Setting RssFeeds or RssFeed starts a download run unless one
 * is already running. The worker fetches each feed in turn into backupFeeds. On completion the
 * feeds are merged, sorted newest first, written over the cache, and the visible items are
 * reloaded from it, capped by MaximumItemsDisplayed and without titles containing "Error". Most
 * network, file and parse errors are swallowed, leaving the current items in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.ServiceModel.Syndication;
using System.Windows.Input;
using System.IO;
using System.Xml;
using JaldeMex.CustomerSoftware.PACE.CSProxyManagement;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.CustomerSoftware.Pace.Shell.Properties;

namespace JaldeMex.CustomerSoftware.Pace.Shell.ViewModel
{
    public class RssInformationViewModel : ViewModelBase, IDisposable
    {

        #region Fields

        /// <summary>
        /// Cache file name, combined with the application folder in the constructor.
        /// </summary>
        private const string LatestNewsFile = "latest_news.xml";

        /// <summary>
        /// Backing store for SyndicationItems; FillFromBackupFile clears and refills it, and the
        /// property hands out read-only wrappers over it.
        /// </summary>
        private readonly ObservableCollection<SyndicationItem> syndicationItems;
        private readonly FileInfo backupFile;

        /// <summary>
        /// Default from settings, also used as the fallback when RssWebSite is set to null.
        /// </summary>
        private Uri rssWebSite = new Uri(Settings.Default.DefaultWebSiteAddress);
        private Uri rssSharepointWebSite;
        private string rssSharepointWebSiteLabel;
        private ICommand navigateCommand;
        /// <summary>
        /// -1 means no cap; FillFromBackupFile applies the cap only when the value is zero or more,
        /// so any negative value is unlimited.
        /// </summary>
        private int maximumItemsDisplayed = -1;
        private readonly BackgroundWorker backgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Starts unsignaled; the worker waits on it after each DownloadFileAsync, and the
        /// DownloadFileCompleted handler sets it.
        /// </summary>
        private readonly System.Threading.ManualResetEvent resetEvent = new System.Threading.ManualResetEvent(false);
        private Uri[] rssFeeds;
        /// <summary>
        /// Filled by the worker thread and read by CreateBackup after completion; DownloadAsync
        /// replaces it with an empty list before each run.
        /// </summary>
        private IList<SyndicationFeed> backupFeeds;
        private Uri rssFeed;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="T:RssInformationViewModel"/> class.
        /// </summary>
        public RssInformationViewModel(string applicationId)
        {
            syndicationItems = new ObservableCollection<SyndicationItem>();
            backupFeeds = new List<SyndicationFeed>();

            // The folder lives under LocalApplicationData and is keyed by applicationId; it is
            // created here if missing so that later cache writes have a directory.
            var appFolder = ShellToolkit.Helpers.Tools.GetApplicationDirectory(Environment.SpecialFolder.LocalApplicationData, applicationId, true);
            if (!appFolder.Exists)
            {
                appFolder.Create();
            }
            backupFile = new FileInfo(Path.Combine(appFolder.FullName, LatestNewsFile));
            // Handlers are wired before any feed can be set, because setting a feed starts the
            // worker.
            InitializeBackgroundWorker();
            // Existing cache content is shown immediately, before any download finishes.
            if (backupFile.Exists)
            {
                FillFromBackupFile();
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Runs when the worker completes. It merges backupFeeds, writes the result to the cache
        /// and reloads from it. If no feed was downloaded, mergedFeed stays null, and both the
        /// cache and the visible items are kept. All SystemException and ApplicationException
        /// failures are swallowed.
        /// </summary>
        private void CreateBackup()
        {
            try
            {
                SyndicationFeed mergedFeed = null;
                if (backupFeeds != null)
                {
                    foreach (SyndicationFeed feedItem in backupFeeds)
                    {
                        // Folds the list pairwise: with feeds A, B and C, the first pass returns A
                        // itself, the second builds B's items united with A's, and the third adds
                        // C's. Union drops items that compare equal by default equality.
                        mergedFeed = MergeFeeds(feedItem, mergedFeed);
                    }
                }

                if (mergedFeed != null)
                {
                    if (mergedFeed.Items != null)
                    {
                        // Newest first, so the cap applied in FillFromBackupFile keeps the most
                        // recent items.
                        var sorted = mergedFeed.Items.OrderByDescending((p) => p.PublishDate);
                        mergedFeed.Items = sorted;
                    }
                    if (mergedFeed.Items != null && syndicationItems != null)
                    {
                        foreach (var item in mergedFeed.Items)
                        {
                            // These additions are temporary: the FillFromBackupFile call below
                            // clears the collection and refills it from the written file.
                            syndicationItems.Add(item);
                        }
                    }

                    if (backupFile != null)
                    {
                        // FileMode.Create truncates any existing cache, so the file holds only
                        // this run's merged feed, in RSS 2.0 format.
                        using (var stream = new FileStream(backupFile.FullName, FileMode.Create, FileAccess.Write, FileShare.Write))
                        {
                            using (XmlWriter writer = XmlWriter.Create(stream))
                            {
                                mergedFeed.SaveAsRss20(writer);
                                writer.Flush();
                            }
                            stream.Close();
                        }
                    }
                    
                    // Reloading from the file applies the cap and the "Error" filter; the
                    // notification makes bindings read a fresh SyndicationItems wrapper.
                    FillFromBackupFile();
                    OnPropertyChanged("SyndicationItems");
                }
            }
            catch (SystemException)
            {
            }
            catch (ApplicationException)
            {
            }
        }

        /// <summary>
        /// The first feed is required. When the second is null, the first is returned as is.
        /// Otherwise a new feed is built from the items alone, so title and other feed-level data
        /// are not carried over.
        /// </summary>
        private SyndicationFeed MergeFeeds(SyndicationFeed feed, SyndicationFeed feed2)
        {
            if (feed == null)
            {
                throw new ArgumentNullException("feed");
            }
            if (feed2 == null)
            {
                return feed;
            }

            return new SyndicationFeed(feed.Items.Union(feed2.Items));
        }

        /// <summary>
        /// Clears the items and adds them back from the cache file in file order. The cap counts
        /// every item read, including skipped "Error" items: with a cap of 3 and an "Error" item
        /// among the first three, only 2 items are shown.
        /// </summary>
        private void FillFromBackupFile()
        {
            int itemCount = 0;
            try
            {
                if (File.Exists(backupFile.FullName))
                {
                    using (XmlReader reader = XmlReader.Create(backupFile.FullName))
                    {
                        var feed = SyndicationFeed.Load(reader);

                        if (feed != null)
                        {
                            syndicationItems.Clear();

                            // Drops less recent feeds
                            foreach (var item in feed.Items)
                            {
                                if (this.MaximumItemsDisplayed >= 0)
                                {
                                    if (itemCount >= this.MaximumItemsDisplayed)
                                    {
                                        break;
                                    }
                                    itemCount++;
                                }
                                // Do not take items reporting an error
                                if (item.Title == null || item.Title.Text == null || !item.Title.Text.Contains("Error"))
                                {
                                    syndicationItems.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (XmlException)
            {
                // An XmlException means the cache cannot be parsed, so the file is deleted and the
                // next load does not hit the same failure; errors while deleting are ignored.
                try
                {
                    File.Delete(backupFile.FullName);
                }
                catch (SystemException)
                {
                }
                catch (ApplicationException)
                {
                }
            }
            catch (SystemException)
            {
            }
            catch (ApplicationException)
            {
            }
        }

        /// <summary>
        /// While the worker is busy, the call does nothing, so a feed list set during a run starts
        /// no new run; the callback argument is not invoked here.
        /// </summary>
        private void DownloadAsync(System.Action callback)
        {
            if (!backgroundWorker.IsBusy)
            {
                // A fresh list ensures that only feeds from this run are merged into the next
                // cache.
                backupFeeds = new List<SyndicationFeed>();
                backgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Points the client's BaseAddress at the URI plus a no-cache query of the current tick
        /// count (for example "?no-cache=12345"), then applies the proxy from ProxyManager's
        /// default strategy; any failure leaves the client as it was.
        /// </summary>
        private void ConfigureProxy(WebClient wc, Uri uri)
        {
            try
            {
                var strategy = ProxyManager.GetDefaultStrategy();
                strategy.Verbose = VerboseLevel.Verbose;

                wc.BaseAddress = uri.AbsoluteUri + "?no-cache=" + DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture);
                ProxyManager.ConfigureProxy(wc, strategy);
            }
            catch (ApplicationException)
            {
            }
            catch (SystemException)
            {
                // ignore it
            }
        }

        private void InitializeBackgroundWorker()
        {
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Runs on a worker thread with a single WebClient for all feeds; the proxy is configured
        /// from the first feed only.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WebClient wc = new WebClient();

            if (RssFeeds != null && RssFeeds.Count() > 0)
            {
                ConfigureProxy(wc, RssFeeds.First());
                // DownloadFileCompleted is raised for success, error or cancellation alike, so the
                // wait below is always released once a download has been started.
                wc.DownloadFileCompleted += delegate
                {
                    resetEvent.Set();
                };

                foreach (var rssItem in rssFeeds)
                {
                    // GetTempFileName creates an empty file, which is why existence alone is not
                    // enough and the length is checked below.
                    FileInfo fileName = new FileInfo(Path.GetTempFileName());
                    try
                    {
                        if (!String.IsNullOrEmpty(rssItem.AbsoluteUri) && Uri.IsWellFormedUriString(rssItem.AbsoluteUri, UriKind.RelativeOrAbsolute))
                        {
                            // Starting the download asynchronously and then blocking on the event
                            // makes each feed download finish before the next starts; Reset rearms
                            // the event for the next feed.
                            wc.DownloadFileAsync(rssItem, fileName.FullName);
                            resetEvent.WaitOne();
                            resetEvent.Reset();

                            // An empty file is skipped; a parse failure is caught below, and only
                            // that feed is dropped.
                            if (File.Exists(fileName.FullName) && File.ReadAllBytes(fileName.FullName).Length > 0)
                            {
                                using (FileStream stream = new FileStream(fileName.FullName, FileMode.Open))
                                {
                                    using (XmlReader reader = XmlReader.Create(stream))
                                    {
                                        backupFeeds.Add(SyndicationFeed.Load(reader));
                                    }
                                }
                            }
                        }
                    }
                    catch (ApplicationException)
                    {
                    } 
                    catch (SystemException)
                    {
                        // ignore it
                    }
                    finally
                    {
                        try
                        {
                            // The temporary file is removed after every feed, whatever the
                            // outcome; deletion errors are ignored.
                            fileName.Delete();
                        }
                        catch (SystemException)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Completion is where CreateBackup runs, after every feed has been attempted.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CreateBackup();
        }

        #endregion Methods
        #region Properties

        /// <summary>
        /// Gets or sets rss Web Site.
        /// </summary>
        public Uri RssWebSite
        {
            get
            {
                return this.rssWebSite;
            }
            set
            {
                // Setting null stores the default address, not null.
                if (!Equals(this.rssWebSite, value))
                {
                    this.rssWebSite = value ?? new Uri(Settings.Default.DefaultWebSiteAddress);
                    this.OnPropertyChanged("RssWebSite");
                }
            }
        }

        public Uri RssSharepointWebSite
        {
            get
            {
                return this.rssSharepointWebSite;
            }
            set
            {
                if (!Equals(this.rssSharepointWebSite, value))
                {
                    this.rssSharepointWebSite = value;
                    this.OnPropertyChanged("RssSharepointWebSite");
                }

                // When no label has been set, the label defaults to the address's AbsoluteUri; an
                // explicit label is never overwritten.
                if (string.IsNullOrEmpty(rssSharepointWebSiteLabel))
                {
                    this.RssSharepointWebSiteLabel = this.RssSharepointWebSite.AbsoluteUri;
                }
            }
        }

        public string RssSharepointWebSiteLabel
        {
            get { return this.rssSharepointWebSiteLabel;}
            set
            {
                if (!Equals(this.rssSharepointWebSiteLabel, value))
                {
                    this.rssSharepointWebSiteLabel = value;
                    this.OnPropertyChanged("RssSharepointWebSiteLabel");
                }
            }
        }

        /// <summary>
        /// Single rss feed
        /// </summary>
        public Uri RssFeed
        {
            get
            {
                return rssFeed;
            }
            // Wraps the single address in a one-element array and, through RssFeeds, starts a
            // download; no change notification is raised for RssFeed.
            set
            {
                rssFeed = value;
                RssFeeds = new Uri[] { value };
            }
        }

        /// <summary>
        /// List of rss feeds
        /// </summary>
        public Uri[] RssFeeds
        {
            get
            {
                return this.rssFeeds;
            }

            // Every assignment, even of the same array, asks for a download run.
            set
            {
                rssFeeds = value;
                DownloadAsync( CreateBackup);
            }
        }

        /// <summary>
        /// Set the maximum displayed items: -1 means no limit.
        /// </summary>
        public int MaximumItemsDisplayed 
        { 
            get
            {
                return maximumItemsDisplayed;
            }

            // The SyndicationItems notification does not re-filter the collection; a new cap takes
            // effect at the next FillFromBackupFile.
            set
            {
                maximumItemsDisplayed = value;
                OnPropertyChanged("MaximumItemsDisplayed");
                OnPropertyChanged("SyndicationItems");
            }
        }

        /// <summary>
        /// Gets SyndicationItems
        /// </summary>
        public ReadOnlyObservableCollection<SyndicationItem> SyndicationItems
        {
            get
            {
                // Each read returns a new wrapper over the same collection, so later adds and
                // clears stay visible through it.
                return new ReadOnlyObservableCollection<SyndicationItem>(syndicationItems);
            }
        }

        #endregion Properties
        #region Commands

        /// <summary>
        /// Gets the NavigateCommand.
        /// </summary>

        public ICommand NavigateCommand
        {
            get
            {
                // Created lazily on first access and reused afterwards.
                if (navigateCommand == null)
                {
                    navigateCommand = new RelayCommand<string>(WebHelper.Navigate, WebHelper.CanNavigate);
                }

                return this.navigateCommand;
            }
        }

        #endregion Commands
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~RssInformationViewModel()
        {
            Dispose(false);
        }

        /// <summary>
        /// The finalizer path (false) releases nothing; the worker and the event are closed only
        /// through Dispose().
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.backgroundWorker.Dispose();
                this.resetEvent.Close();
            }
        }

        #endregion
    }
}
