/*
 * Defines a Prism event with an empty argument class, so publishing it signals subscribers without
 * data.
 */
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent
{
    public class RemoveGlobalLockEvent : CompositePresentationEvent<RemoveGlobalLockEventArgs>
    {
    }

    public class RemoveGlobalLockEventArgs
    {
    }
}
