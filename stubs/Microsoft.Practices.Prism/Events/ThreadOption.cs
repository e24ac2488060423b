// Stand-in for Prism's ThreadOption (Prism is not served): the thread a subscriber is called on.
namespace Microsoft.Practices.Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread
    }
}
