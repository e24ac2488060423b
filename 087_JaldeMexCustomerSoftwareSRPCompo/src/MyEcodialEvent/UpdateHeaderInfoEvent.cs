/*
 * Declares a Prism event whose argument class is empty, so it only signals its subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent
{
    public class UpdateHeaderInfoEvent : CompositePresentationEvent<UpdateHeaderInfoEventArgs>
    {

    }

    public class UpdateHeaderInfoEventArgs
    {
    }
}
