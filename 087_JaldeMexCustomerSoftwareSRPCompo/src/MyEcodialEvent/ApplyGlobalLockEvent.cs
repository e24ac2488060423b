using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent
{
    /// <summary>
    /// Publish/Subscribe event for Apply Global Lock
    /// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent"; in require class -> create instance of the event below
    /// </summary>
    public class ApplyGlobalLockEvent : CompositePresentationEvent<ApplyGlobalLockEventArgs>
    { 

    }

    /// <summary>
    /// Contain the args for use in event ApplyGlobalLockEvent
    /// </summary>
    public class ApplyGlobalLockEventArgs
    { 

    }
}
