// Stand-in for the Composite Application Library's ThreadOption (not served).
namespace Microsoft.Practices.Composite.Wpf.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread
    }
}
