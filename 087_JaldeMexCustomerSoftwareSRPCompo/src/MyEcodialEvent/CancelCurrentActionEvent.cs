using System;

using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent
{
    /// <summary>
    /// Publish/Subscribe event for Cancel Current Action
    /// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent"; in require class -> create instance of the event below
    /// </summary>
    public class CancelCurrentActionEvent : CompositePresentationEvent<CancelCurrentActionEventArgs>
    { 

    }

    /// <summary>
    /// Contain the args for use in event CancelCurrentActionEvent
    /// </summary>
    public class CancelCurrentActionEventArgs
    { 

    }
}
