using System;

using Microsoft.Practices.Prism.Events;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent
{
    /// <summary>
    /// Publish/Subscribe event for Component Created
    /// Using: add  JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.MyEcodialEvent"; in require class -> create instance of the event below
    /// </summary>
    public class ComponentCreatedEvent : CompositePresentationEvent<ComponentCreatedEventArgs>
    { 

    }

    /// <summary>
    /// Contain the args for use in event ComponentCreatedEvent
    /// </summary>
    public class ComponentCreatedEventArgs
    {
        public Guid CreatedComponent { get; set; }

        public ComponentCreatedEventArgs(Guid createdComponentId)
        {
            this.CreatedComponent = createdComponentId;
        }
    }
}
