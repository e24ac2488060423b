// Events of the infrastructure's TaskManagerEvent family that carry diagram (089) and topology (074)
// types, which the infrastructure part (087) does not reference; they are declared here, in the GUI
// controller that publishes them (the screens of 039 subscribe).
namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Represents a change of the kind of values that the diagram's annotations show.
    /// </summary>
    public class AnnotationTypeChangedEvent : CompositePresentationEvent<AnnotationTypeChangedEventArgs> { }

    public class AnnotationTypeChangedEventArgs
    {
        public BusinessAnnotationDisplayMode businessAnnotationDisplayMode;

        public AnnotationTypeChangedEventArgs(BusinessAnnotationDisplayMode businessAnnotationDisplayMode)
        {
            this.businessAnnotationDisplayMode = businessAnnotationDisplayMode;
        }
    }

    /// <summary>
    /// Represents a connection made or changed between two functional blocks.
    /// </summary>
    public class ConnectionChangedEvent : CompositePresentationEvent<ConnectionChangedEventArgs> { }

    public class ConnectionChangedEventArgs
    {
        public ConnectionChangedEventArgs(FunctionalBlock fbFrom, FunctionalBlock fbTo)
        {
            FbFrom = fbFrom;
            FbTo = fbTo;
        }

        public FunctionalBlock FbFrom { get; private set; }

        public FunctionalBlock FbTo { get; private set; }
    }
}
