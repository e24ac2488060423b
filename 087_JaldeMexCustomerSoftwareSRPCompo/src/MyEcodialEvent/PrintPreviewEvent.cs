using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent
{
    /// <summary>
    /// Publish/Subscribe event for Print Preview
    /// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent"; in require class -> create instance of the event below
    /// </summary>
    public class PrintPreviewEvent : CompositePresentationEvent<PrintPreviewEventArgs>
    {
    }

    /// <summary>
    /// Contain the args for use in event PrintPreviewEvent
    /// </summary>
    public class PrintPreviewEventArgs
    { 

    }
}
