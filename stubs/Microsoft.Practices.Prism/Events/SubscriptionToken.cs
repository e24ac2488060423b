// Stand-in for Prism's SubscriptionToken (Prism is not served): identifies one subscription.
namespace Microsoft.Practices.Prism.Events
{
    public class SubscriptionToken
    {
    }
}
