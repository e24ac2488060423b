using System;
using System.Linq;
using System.Threading;
using JaldeMex.CustomerSoftware.Pace.Shell.ViewModel;
using JaldeMex.Tests.NSwaggClient;
using Xunit;

namespace JaldeMex.Tests.Shell
{
    /// <summary>The start page's news, read from a feed on this machine as the start page view sets it.</summary>
    public class NewsTests
    {
        [Fact]
        public void News_FeedOnThisMachine_ShowsItsItemsNewestFirst_WithTheirLinks()
        {
            const string Feed = "<rss version='2.0'><channel><title>News</title><link>http://127.0.0.1/</link><description>d</description>" +
                "<item><title>First</title><link>http://127.0.0.1/a</link><pubDate>Mon, 01 Jun 2026 10:00:00 GMT</pubDate></item>" +
                "<item><title>Second</title><link>http://127.0.0.1/b</link><pubDate>Tue, 02 Jun 2026 10:00:00 GMT</pubDate></item></channel></rss>";
            using (var server = new NSwaggGateway(Feed))
            {
                var news = new RssInformationViewModel("t084news_" + Guid.NewGuid().ToString("N"));
                var shown = new ManualResetEventSlim();
                news.PropertyChanged += (sender, e) => { if (e.PropertyName == "SyndicationItems" && news.SyndicationItems.Count > 0) shown.Set(); };

                // With no proxy configured the download goes direct (the system proxy's answer was taken for a failure).
                news.RssFeeds = new[] { new Uri(server.BaseUrl + "news/rss.xml?culture=en-US&country=INT") };

                Assert.True(shown.Wait(20000));
                Assert.Equal(new[] { "Second http://127.0.0.1/b", "First http://127.0.0.1/a" },
                    news.SyndicationItems.Select(i => i.Title.Text + " " + i.Links[0].Uri.AbsoluteUri));
                news.Dispose();
            }
        }
    }
}
