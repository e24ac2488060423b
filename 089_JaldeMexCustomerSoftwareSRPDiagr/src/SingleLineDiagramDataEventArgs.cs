using System;
using System.Collections.ObjectModel;

using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;

namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    /// <summary>
    /// Base event data of the diagram events about one business component.
    /// </summary>
    public class SingleLineDiagramDataComponentEventArg : EventArgs
    {
        private BusinessComponent businessComponent;

        public SingleLineDiagramDataComponentEventArg(BusinessComponent businessComponent)
        {
            this.businessComponent = businessComponent;
        }

        public BusinessComponent BusinessComponent
        {
            get { return businessComponent; }
        }
    }

    /// <summary>
    /// A business component changed.
    /// </summary>
    public class SingleLineDiagramDataComponentChangedEventArg : SingleLineDiagramDataComponentEventArg
    {
        public SingleLineDiagramDataComponentChangedEventArg(BusinessComponent businessComponent)
            : base(businessComponent)
        {
        }
    }

    /// <summary>
    /// A component was resized: the move data plus its new size.
    /// </summary>
    public class SingleLineDiagramDataComponenResizedEventArg : SingleLineDiagramDataComponentMovedEventArg
    {
        private Size newSize;

        public SingleLineDiagramDataComponenResizedEventArg(BusinessComponent businessComponent, Point newPosition, Point oldPosition, Size newSize)
            : base(businessComponent, newPosition, oldPosition)
        {
            this.newSize = newSize;
        }

        public Size NewSize
        {
            get { return newSize; }
        }
    }

    /// <summary>
    /// The action tool item of a component changed: the switch state of a switch, or the cable state
    /// of a circuit. The state that the constructor does not set stays None.
    /// </summary>
    public class SingleLineDiagramDataComponentActionToolItemStateChangedEventArg : SingleLineDiagramDataComponentEventArg
    {
        private ActionItemSwitchStateTypes actionItemSwitchStateType;
        private ActionItemCableStateTypes actionItemCableStateType;

        public SingleLineDiagramDataComponentActionToolItemStateChangedEventArg(BusinessComponent businessComponent, ActionItemSwitchStateTypes actionItemSwitchStateType)
            : base(businessComponent)
        {
            this.actionItemSwitchStateType = actionItemSwitchStateType;
        }

        public SingleLineDiagramDataComponentActionToolItemStateChangedEventArg(BusinessComponent businessComponent, ActionItemCableStateTypes actionItemCableStateType)
            : base(businessComponent)
        {
            this.actionItemCableStateType = actionItemCableStateType;
        }

        public ActionItemSwitchStateTypes ActionItemSwitchStateType
        {
            get { return actionItemSwitchStateType; }
        }

        public ActionItemCableStateTypes AtionItemCableStateType
        {
            get { return actionItemCableStateType; }
        }
    }

    /// <summary>
    /// The manual choice state of a component changed; IsDDR tells an RCD result or a transformer lock
    /// from the other manual choices.
    /// </summary>
    public class SingleLineDiagramDataComponentManualChoiceStateChangedEventArg : SingleLineDiagramDataComponentEventArg
    {
        private NotificationManualChoiceStateTypes notificationManualChoiceStateType;
        private bool isDDR;

        public SingleLineDiagramDataComponentManualChoiceStateChangedEventArg(BusinessComponent businessComponent, NotificationManualChoiceStateTypes notificationManualChoiceStateType, bool isDDR)
            : base(businessComponent)
        {
            this.notificationManualChoiceStateType = notificationManualChoiceStateType;
            this.isDDR = isDDR;
        }

        public NotificationManualChoiceStateTypes NotificationManualChoiceStateType
        {
            get { return notificationManualChoiceStateType; }
        }

        public bool IsDDR
        {
            get { return isDDR; }
        }
    }

    /// <summary>
    /// The selectivity state of a component changed.
    /// </summary>
    public class SingleLineDiagramDataComponentSelectivityStateChangedEventArg : SingleLineDiagramDataComponentEventArg
    {
        private NotificationSelectivityStateTypes notificationSelectivityStateType;

        public SingleLineDiagramDataComponentSelectivityStateChangedEventArg(BusinessComponent businessComponent, NotificationSelectivityStateTypes notificationSelectivityStateType)
            : base(businessComponent)
        {
            this.notificationSelectivityStateType = notificationSelectivityStateType;
        }

        public NotificationSelectivityStateTypes NotificationSelectivityStateType
        {
            get { return notificationSelectivityStateType; }
        }
    }

    /// <summary>
    /// The solution error state of a component changed.
    /// </summary>
    public class SingleLineDiagramDataComponentSolutionErrorStateChangedEventArg : SingleLineDiagramDataComponentEventArg
    {
        private NotificationSolutionErrorStateTypes notificationSolutionErrorStateType;

        public SingleLineDiagramDataComponentSolutionErrorStateChangedEventArg(BusinessComponent businessComponent, NotificationSolutionErrorStateTypes notificationSolutionErrorStateType)
            : base(businessComponent)
        {
            this.notificationSolutionErrorStateType = notificationSolutionErrorStateType;
        }

        public NotificationSolutionErrorStateTypes NotificationSolutionErrorStateType
        {
            get { return notificationSolutionErrorStateType; }
        }
    }

    /// <summary>
    /// The power combo symbol state of a component changed.
    /// </summary>
    public class SingleLineDiagramDataComponentPowerComboSymbolStateChangedEventArg : SingleLineDiagramDataComponentEventArg
    {
        private PowerComboSymbolStateTypes powerComboSymbolStateType;

        public SingleLineDiagramDataComponentPowerComboSymbolStateChangedEventArg(BusinessComponent businessComponent, PowerComboSymbolStateTypes powerComboSymbolStateType)
            : base(businessComponent)
        {
            this.powerComboSymbolStateType = powerComboSymbolStateType;
        }

        public PowerComboSymbolStateTypes PowerComboSymbolStateType
        {
            get { return powerComboSymbolStateType; }
        }
    }

    /// <summary>
    /// A component was shown or hidden.
    /// </summary>
    public class SingleLineDiagramDataComponentVisibilityChangedEventArg : SingleLineDiagramDataComponentEventArg
    {
        private bool visible;

        public SingleLineDiagramDataComponentVisibilityChangedEventArg(BusinessComponent businessComponent, bool visible)
            : base(businessComponent)
        {
            this.visible = visible;
        }

        public bool Visible
        {
            get { return visible; }
        }
    }

    /// <summary>
    /// A connection point was added to a component.
    /// </summary>
    public class SingleLineDiagramDataComponentConnectionPointAddedEventArg : SingleLineDiagramDataComponentEventArg
    {
        private BusinessConnectionPoint businessConnectionPoint;

        public SingleLineDiagramDataComponentConnectionPointAddedEventArg(BusinessComponent businessComponent, BusinessConnectionPoint businessConnectionPoint)
            : base(businessComponent)
        {
            this.businessConnectionPoint = businessConnectionPoint;
        }

        public BusinessConnectionPoint BusinessConnectionPoint
        {
            get { return businessConnectionPoint; }
        }
    }

    /// <summary>
    /// A connection point was removed from a component.
    /// </summary>
    public class SingleLineDiagramDataComponentConnectionPointRemovedEventArg : SingleLineDiagramDataComponentEventArg
    {
        private BusinessConnectionPoint businessConnectionPoint;

        public SingleLineDiagramDataComponentConnectionPointRemovedEventArg(BusinessComponent businessComponent, BusinessConnectionPoint businessConnectionPoint)
            : base(businessComponent)
        {
            this.businessConnectionPoint = businessConnectionPoint;
        }

        public BusinessConnectionPoint BusinessConnectionPoint
        {
            get { return businessConnectionPoint; }
        }
    }

    /// <summary>
    /// A connection point of a component moved.
    /// </summary>
    public class SingleLineDiagramDataComponentConnectionPointMovedEventArg : SingleLineDiagramDataComponentEventArg
    {
        private BusinessConnectionPoint businessConnectionPoint;

        public SingleLineDiagramDataComponentConnectionPointMovedEventArg(BusinessComponent businessComponent, BusinessConnectionPoint businessConnectionPoint)
            : base(businessComponent)
        {
            this.businessConnectionPoint = businessConnectionPoint;
        }

        public BusinessConnectionPoint BusinessConnectionPoint
        {
            get { return businessConnectionPoint; }
        }
    }

    /// <summary>
    /// A connection point of a component was replaced by another.
    /// </summary>
    public class SingleLineDiagramDataComponentConnectionPointChangedEventArg : SingleLineDiagramDataComponentEventArg
    {
        private BusinessConnectionPoint oldBusinessConnectionPoint;
        private BusinessConnectionPoint newBusinessConnectionPoint;

        public SingleLineDiagramDataComponentConnectionPointChangedEventArg(BusinessComponent businessComponent, BusinessConnectionPoint oldBusinessConnectionPoint, BusinessConnectionPoint newBusinessConnectionPoint)
            : base(businessComponent)
        {
            this.oldBusinessConnectionPoint = oldBusinessConnectionPoint;
            this.newBusinessConnectionPoint = newBusinessConnectionPoint;
        }

        public BusinessConnectionPoint OldBusinessConnectionPoint
        {
            get { return oldBusinessConnectionPoint; }
        }

        public BusinessConnectionPoint NewBusinessConnectionPoint
        {
            get { return newBusinessConnectionPoint; }
        }
    }

    /// <summary>
    /// An annotation of a component changed (value, visibility or display mode).
    /// </summary>
    public class SingleLineDiagramDataComponentAnnotationChangedEventArg : EventArgs
    {
        private Annotation annotation;
        private ComponentAnnotationChangedType componentAnnotationChangedType;

        public SingleLineDiagramDataComponentAnnotationChangedEventArg(Annotation annotation, ComponentAnnotationChangedType componentAnnotationChangedType)
        {
            this.annotation = annotation;
            this.componentAnnotationChangedType = componentAnnotationChangedType;
        }

        public Annotation Annotation
        {
            get { return annotation; }
        }

        public ComponentAnnotationChangedType ComponentAnnotationChangedType
        {
            get { return componentAnnotationChangedType; }
        }
    }

    /// <summary>
    /// Functional blocks were pasted; the diagram marks them.
    /// </summary>
    public class SingleLineDiagramDataComponentsPastedEventArg : EventArgs
    {
        private Collection<Guid> functionalBlockIdentifier;

        public SingleLineDiagramDataComponentsPastedEventArg(Collection<Guid> functionalBlockIdentifier)
        {
            this.functionalBlockIdentifier = functionalBlockIdentifier;
        }

        public Collection<Guid> FunctionalBlockIdentifier
        {
            get { return functionalBlockIdentifier; }
        }
    }

    /// <summary>
    /// A connection was added to or removed from the diagram, with the graphical points it joins.
    /// A listener that draws the connection reports through Succeed whether it could; with no
    /// listener the connection stands.
    /// </summary>
    public class SingleLineDiagramDataConnectionEventArg : EventArgs
    {
        private BusinessConnection businessConnection;
        private Guid graphicalInputPointIdentifier;
        private Guid graphicalOutputPointIdentifier;
        private bool succeed = true;

        public SingleLineDiagramDataConnectionEventArg(BusinessConnection businessConnection, Guid graphicalInputPointIdentifier, Guid graphicalOutputPointIdentifier)
        {
            this.businessConnection = businessConnection;
            this.graphicalInputPointIdentifier = graphicalInputPointIdentifier;
            this.graphicalOutputPointIdentifier = graphicalOutputPointIdentifier;
        }

        public BusinessConnection BusinessConnection
        {
            get { return businessConnection; }
        }

        public Guid GraphicalInputPointIdentifier
        {
            get { return graphicalInputPointIdentifier; }
        }

        public Guid GraphicalOutputPointIdentifier
        {
            get { return graphicalOutputPointIdentifier; }
        }

        public bool Succeed
        {
            get { return succeed; }
            set { succeed = value; }
        }
    }

    /// <summary>
    /// The edit mode of the diagram changed.
    /// </summary>
    public class SingleLineDiagramDataEditModeChangedEventArg : EventArgs
    {
        private SingleLineDiagramDataEditModeEnumeration newEditMode;
        private SingleLineDiagramDataEditModeEnumeration oldEditMode;

        public SingleLineDiagramDataEditModeChangedEventArg(SingleLineDiagramDataEditModeEnumeration newEditMode, SingleLineDiagramDataEditModeEnumeration oldEditMode)
        {
            this.newEditMode = newEditMode;
            this.oldEditMode = oldEditMode;
        }

        public SingleLineDiagramDataEditModeEnumeration NewEditMode
        {
            get { return newEditMode; }
        }

        public SingleLineDiagramDataEditModeEnumeration OldEditMode
        {
            get { return oldEditMode; }
        }
    }

    /// <summary>
    /// The current exploitation mode of the diagram changed.
    /// </summary>
    public class SingleLineDiagramDataExploitationModeChangedEventArg : EventArgs
    {
        private Guid newModeExploitationIdentifier;
        private Guid previousModeExploitationIdentifier;

        public SingleLineDiagramDataExploitationModeChangedEventArg(Guid newModeExploitationIdentifier, Guid previousModeExploitationIdentifier)
        {
            this.newModeExploitationIdentifier = newModeExploitationIdentifier;
            this.previousModeExploitationIdentifier = previousModeExploitationIdentifier;
        }

        public Guid NewModeExploitationIdentifier
        {
            get { return newModeExploitationIdentifier; }
        }

        public Guid PreviousModeExploitationIdentifier
        {
            get { return previousModeExploitationIdentifier; }
        }
    }
}
