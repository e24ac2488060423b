/*
 * Prism event with an empty argument class; subscribers are notified but receive no data.
 */
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent
{
    public class TemplateSelectorEvent : CompositePresentationEvent<TemplateSelectorEventArgs>
    {

    }

    public class TemplateSelectorEventArgs
    {
    }
}
