using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using Connection = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Connection;
using System.Xml.Serialization;
using System.Linq.Expressions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.SRP.Diagram
{
    using System.Collections.Generic;
    using System.Reflection;

    using log4net;

    public partial class SingleLineDiagramData
    {
        /// <summary>
        /// Returns the name of the component owning the given connection point.
        /// </summary>
        /// <param name="connectionPointIdentifier"></param>
        public string GetOppositeConnectedComponentName(Guid connectionPointIdentifier)
        {
            // Returned when no cloned component has a first input or first output with this
            // identifier, so callers get a single space, not null or empty.
            string res = " ";
            //retrieve component and connectionpoint: 
            foreach (KeyValuePair<Guid, BusinessComponent> entry in this.ClonedBusinessComponents)
            {
                // A match on a first output gives the network name of the component owning that
                // output.
                if ((entry.Value.FirstOutput != null) && (entry.Value.FirstOutput.BusinessIdentifier == connectionPointIdentifier))
                {
                    return electricalNetwork.GetElectricalNetworkComponentWithElectricalComponent((entry.Value).BusinessIdentifier).Name.DisplayedValue;
                }
                else if ((entry.Value.FirstInput != null) && (entry.Value.FirstInput.BusinessIdentifier == connectionPointIdentifier))
                {
                    // A fake component has no network name of its own: the name is taken from the
                    // single downstream output of its linked component.
                    if (entry.Value.IsFake)
                    {
                        Dictionary<Connection, ElectricalNetworkComponent> downstreamNetworkComponentsLinked = ElectricalNetwork.GetDownstreamElectricalOutputComponentList(electricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(entry.Value.LinkedBusinessComponentIdentifier));
                        // Zero or several downstream outputs leave the name ambiguous, so the
                        // search goes on through the remaining components and may end with the
                        // default.
                        if (downstreamNetworkComponentsLinked.Count != 1)
                        {
                            continue;
                        }
                        return downstreamNetworkComponentsLinked.First().Value.Name.DisplayedValue;
                    }
                    return electricalNetwork.GetElectricalNetworkComponentWithElectricalComponent((entry.Value).BusinessIdentifier).Name.DisplayedValue;

                }
            }
            return res;
        }
        /// <summary>
        /// Returns the connection point linked to the given one, either through a business connection
        /// or through the neighbouring component inside the same complexe component.
        /// </summary>
        /// <param name="businessConnectionPoint"></param>
        public BusinessConnectionPoint GetOppositeConnectedConnectionPoint(BusinessConnectionPoint businessConnectionPoint)
        {
            //Retrieve in the businessConnections pair linked to our Connection Point :
            foreach (KeyValuePair<Guid, BusinessConnection> entry in this.businessConnections)
            {
                // Comparing ComponentGuid first is a cheap filter before the full point
                // comparison; a point matches whichever side of the connection it sits on.
                if (
                    entry.Value.FirstPoint.ComponentGuid == businessConnectionPoint.ComponentGuid
                    && entry.Value.FirstPoint == businessConnectionPoint
                    )
                {
                    return entry.Value.SecondPoint;
                }
                else if (
                    entry.Value.SecondPoint.ComponentGuid == businessConnectionPoint.ComponentGuid
                    && entry.Value.SecondPoint == businessConnectionPoint
                    )
                {
                    return entry.Value.FirstPoint;
                }
            }
            //Complëxe component case...
            BusinessComponent businessComponent = ClonedBusinessComponents[businessConnectionPoint.OwnerIdentifier];
            BusinessComplexeComponent owner = businessComponent.OwnerComponent;
            if (owner == null)
            {
                return null;
            }
            BusinessComponent previousBusinessComponent = null;
            BusinessComponent upstreamBusinessComponent = null;
            BusinessComponent downstreamBusinessComponent = null;
            // Relies on the enumeration order of the owner's cloned components as the chain order:
            // the entry before this component counts as upstream and the one after as downstream.
            foreach (BusinessComponent component in owner.ClonedBusinessComponents.Values)
            {
                // Checked before the match test so the loop stops one step after finding the
                // component, with the next component as downstream.
                if (previousBusinessComponent == businessComponent)
                {
                    downstreamBusinessComponent = component;
                    break;
                }
                else if (component == businessComponent)
                {
                    upstreamBusinessComponent = previousBusinessComponent;
                }
                previousBusinessComponent = component;
            }
            // Input and DirectUpsInput points link to the output of the previous component in the
            // chain; Output points link to the input of the next one. Other point types, or the
            // ends of the chain, give null.
            if (((businessConnectionPoint.PointType == ConnectionPointType.Input)
                || (businessConnectionPoint.PointType == ConnectionPointType.DirectUpsInput)) && (upstreamBusinessComponent != null))
            {
                return upstreamBusinessComponent.FirstOutput;
            }
            else if ((businessConnectionPoint.PointType == ConnectionPointType.Output) && (downstreamBusinessComponent != null))
            {
                return downstreamBusinessComponent.FirstInput;
            }
            return null;
        }
        /// <summary>
        /// Returns the busbar at the left end of the coupling reached from the given terminal.
        /// Falls back to the busbar owning the terminal or sitting across the coupler, and returns
        /// null when no coupling or busbar is found.
        /// </summary>
        private NetBusbar getMostLeftBusbarOfCoupling(Terminal couplableTerminal)
        {
            NetBusbar directCouplableBusbar = null;
            ICoupling leftCoupling = null;
            List<ICouplable> leftCouplables = null;
            //Find out if left Coupling is :
            //BusbarFront coupler
            ICoupler container = null;
            // A terminal owned by a coupler is handled differently from one owned by a couplable
            // component: the coupling is read from the coupler, not from the owner.
            container = couplableTerminal.OwnerFunctionalBlock as ICoupler;
            if (container != null)
            {
                leftCoupling = container.ParentCoupling;
                if (couplableTerminal is ICouplable)
                {
                    leftCouplables = CouplingManager.GetDirectCouplableAttachedToGivenCouplableWithoutCable(
                        couplableTerminal as ICouplable, null, new Collection<ICouplable>(), Guid.Empty).ToList();
                }
                //No left coupling -> no entity directlyAttached let's see if Bf is attached to a busbar
                if (leftCoupling == null)
                {
                    Terminal leftTerminal;
                    // Whichever coupler terminal is not the given one is treated as the left side,
                    // so entering by either terminal leads across the coupler.
                    if (container.FirstCouplerTerminal != couplableTerminal)
                    {
                        leftTerminal = container.FirstCouplerTerminal;
                    }
                    else
                    {
                        leftTerminal = container.SecondCouplerTerminal;
                    }
                    if (leftTerminal != null)
                    {
                        if (leftTerminal.ConnectedConnection != null)
                        {
                            ICouplable leftOppositeCouplable = leftTerminal.ConnectedConnection.FindOppositeTerminal(leftTerminal).OwnerComponent as ICouplable;
                            if
                                (leftOppositeCouplable != null)
                            {
                                // Stays null when the opposite couplable is not a busbar;
                                // leftCoupling and leftCouplables are still set from it.
                                directCouplableBusbar = leftOppositeCouplable as NetBusbar;
                                leftCoupling = leftOppositeCouplable.ParentCoupling;
                                leftCouplables = CouplingManager.GetDirectCouplableAttachedToGivenCouplableWithoutCable(
                                    leftOppositeCouplable, null, new Collection<ICouplable>(), Guid.Empty).ToList();
                            }
                        }
                    }
                }
            }
            else
            {
                ICouplable ownerCouplable = couplableTerminal.OwnerComponent as ICouplable;
                if (ownerCouplable != null)
                {
                    directCouplableBusbar = ownerCouplable as NetBusbar;
                    leftCoupling = ownerCouplable.ParentCoupling;
                    leftCouplables = CouplingManager.GetDirectCouplableAttachedToGivenCouplableWithoutCable(
                                ownerCouplable, null, new Collection<ICouplable>(), Guid.Empty).ToList(); ;
                }
            }
            if (leftCoupling != null)
            {
                if (leftCouplables != null)
                {
                    foreach (ICouplable searchMostLeftBusbarCouplable in leftCouplables)
                    {
                        bool concernedRightCouplersFound = false;
                        // A couplable is the leftmost busbar when none of its terminals is wired
                        // to a coupler of leftCoupling through a point flagged IsRightCoupler; the
                        // first couplable that passes wins, so the order of leftCouplables decides
                        // the result when several pass.
                        foreach (Terminal aTerminal in searchMostLeftBusbarCouplable.AllTerminals.Values)
                        {
                            Terminal connectedTerminal;
                            if ((aTerminal.ConnectedConnection != null)
                                &&
                                ((connectedTerminal = aTerminal.ConnectedConnection.FindOppositeTerminal(aTerminal))
                                 != null) && (connectedTerminal.Type == TerminalType.Coupler)
                                && ((IDictionary<Guid, ICoupler>)leftCoupling.Couplers).ContainsKey(connectedTerminal.OwnerFunctionalBlock.Id))
                            {
                                // Throws KeyNotFoundException if the connected terminal's
                                // component was never cloned into ClonedBusinessComponents.
                                BusinessComponent connectedComponent =
                                  ClonedBusinessComponents[connectedTerminal.OwnerComponent.ElectricalComponent.Id];
                                BusinessConnectionPoint connectedPoint = null;
                                if (connectedComponent.ClonedConnectionPoints.ContainsKey(connectedTerminal.Id))
                                {
                                    connectedPoint = connectedComponent.ClonedConnectionPoints[connectedTerminal.Id];
                                }
                                else if (connectedComponent.IsLinkedToFake)
                                {
                                    connectedComponent = ClonedBusinessComponents[connectedComponent.LinkedBusinessComponentIdentifier];
                                    if (connectedComponent.ClonedConnectionPoints.ContainsKey(connectedTerminal.Id))
                                    {
                                        connectedPoint = connectedComponent.ClonedConnectionPoints[connectedTerminal.Id];
                                    }
                                }
                                if (connectedPoint != null)
                                {
                                    if (connectedPoint.IsRightCoupler)
                                    {
                                        concernedRightCouplersFound = true;
                                        break;
                                    }
                                }

                            }
                        }
                        if (!concernedRightCouplersFound)
                        {
                            // May be null when the first passing couplable is not a busbar; the
                            // loop still stops there instead of trying later couplables.
                            directCouplableBusbar = searchMostLeftBusbarCouplable as NetBusbar;
                            break;
                        }
                    }
                }
            }
            return directCouplableBusbar;
        }
        public void AfterDeserialization()
        {
            // Each complex component refreshes its inner components after loading; the cast throws
            // if a non-complex component was stored in businessComplexeComponents.
            foreach (BusinessComponent compositeComponent in businessComplexeComponents.Values)
            {
                ((BusinessComplexeComponent)compositeComponent).UpdateComponents();
            }
        }

        
        private static readonly ILog log =
        LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #region Mapping methods

        /// <summary>
        /// Static lookup tables built once per type from kernel values to their schematic
        /// counterparts; a kernel value absent from a table has no mapping.
        /// </summary>
        private static Dictionary<FunctionalBlockTypeEnumeration, ComplexeComponentType> kernelToSchematicComplexeComponentTypeMapping = initializeKernelToSchematicComplexeComponentTypeMapping();
        private static Dictionary<TerminalType, ConnectionPointType> kernelToSchematicConnectionPointTypeMapping = initializeKernelToSchematicConnectionPointTypeMapping();
        private static Dictionary<CableConductors, VisualConductorTypes> kernelToSchematicPolarityTypeMapping = initializeKernelToSchematicPolarityTypeMapping();
        private static Dictionary<SystemEarthingArrangementEnumeration, VisualSeaTypes> kernelToSchematicSystemEarthingArrangementMapping = initializeKernelToSchematicSystemEarthingArrangementMapping();
        private static Dictionary<EarthConnectionTypeOfEnumeration, VisualEarthConnectionTypeOfTypes> kernelToSchematicEarthConnectionTypeOfMapping = initializeKernelToSchematicEarthConnectionTypeOfMapping();
        private static Dictionary<bool, VisualDDRTypes> kernelToSchematicDDRMapping = initializeKernelToDDRMapping();
        private static Dictionary<bool, VisualUpstreamProtectionTypes> kernelToSchematicUpstreamProtectionMapping = initializeKernelToUpstreamProtectionMapping();
        private static Dictionary<bool, VisualContactorTypes> kernelToSchematicContactorMapping = initializeKernelToContactorMapping();
        private static Dictionary<bool, VisualModularContactorTypes> kernelToSchematicModularContactorMapping = initializeKernelToModularContactorMapping();

        private static Dictionary<bool, VisualReversingTypes> kernelToSchematicReversingMapping = initializeKernelToReversingMapping();
        private static Dictionary<string, VisualProtectionMVTypeOf> kernelToSchematicVisualProtectionMVTypeOfMapping =
            initializeKernelToVisualProtectionMVTypeOfMapping();
        private static Dictionary<SwitchgearChoice, VisualNoProtection> kernelToSchematicVisualNoProtectionMapping =
            initializeKernelToVisualNoProtectionOfMapping();
        private static Dictionary<string, VisualMotorStarterTypes> kernelToSchematicMotorStarterMapping = initializeKernelToMotorStarterTypesMapping();
        private static Dictionary<UpsR1R2Connection, VisualUpsTypes> kernelToSchematicUpsMapping = initializeKernelToUpsMapping();
        private static Dictionary<UpsTransfo, VisualTransfoUpsTypes> kernelToSchematicUpsTransfoMapping = initializeKernelToUpsTransfoMapping();
        private static Dictionary<bool, VisualFeedTypeOfTypes> kernelToSchematicFeedTypeOfMapping = initializeKernelToSchematicFeedTypeOfMapping();

        private static Dictionary<bool, ActionItemSwitchStateTypes> kernelToSchematicActionItemSwitchStateTypeMapping = initializeKernelToSchematicActionItemSwitchStateTypeMapping();
        private static Dictionary<bool, ActionItemCableStateTypes> kernelToSchematicActionItemCableStateTypeMapping = initializeKernelToSchematicActionItemCableStateTypeMapping();

        private static Dictionary<bool, NotificationManualChoiceStateTypes> kernelToSchematicNotificationItemManualChoiceStateTypeMapping = initializeKernelToSchematicNotificationItemManualChoiceStateTypeMapping();

        private static Dictionary<bool, NotificationSelectivityStateTypes> kernelToSchematicNotificationItemSelectivityStateTypeMapping = initializeKernelToSchematicNotificationItemSelectivityStateTypeMapping();

        private static Dictionary<string, NotificationSolutionErrorStateTypes> kernelToSchematicNotificationItemSolutionErrorStateTypeMapping = initializeKernelToSchematicNotificationItemSolutionErrorStateTypeMapping();

        private static Dictionary<string, PowerComboSymbolStateTypes> kernelToSchematicPowerComboSymbolStateTypeMapping = initializeKernelToSchematicPowerComboSymbolStateTypeMapping();

        private static Dictionary<WiringSystemChoice, VisualDirectLink> kernelToSchematicVisualDirectLinkMapping =
            initializeKernelToVisualDirectLinkOfMapping();

        #endregion
        
    }

    /// <summary>
    /// Carries a component's position before and after a move, plus components that overlap it
    /// without being connected to it.
    /// </summary>
    public class SingleLineDiagramDataComponentMovedEventArg : SingleLineDiagramDataComponentEventArg
    {
        private Point newPosition;
        private Point oldPosition;
        private Dictionary<Guid, Guid> notConnectedOverlappingComponents;

        public SingleLineDiagramDataComponentMovedEventArg(BusinessComponent businessComponent, Point newPosition, Point oldPosition)
            : base(businessComponent)
        {
            this.newPosition = newPosition;
            this.oldPosition = oldPosition;
            // Starts empty for each event so handlers can add overlapping pairs without a null
            // check.
            this.notConnectedOverlappingComponents = new Dictionary<Guid,Guid>();
        }

        public Point NewPosition
        {
            get
            {
                return newPosition;
            }
        }

        public Point OldPosition
        {
            get
            {
                return oldPosition;
            }
        }

        /// <summary>
        /// Components which overlap the businessComponent, on which the event is raised. 
        /// But there's no connection.
        /// </summary>
        public Dictionary<Guid, Guid> NotConnectedOverlappingComponents
        {
            get
            {
                return notConnectedOverlappingComponents;
            }
        }
    }

    /// <summary>
    /// Describes a change to one visual aspect of a component. Each constructor sets
    /// VisualChangedType and exactly one matching field; the other fields keep their default
    /// values, so a reader should check VisualChangedType before reading the property that belongs
    /// to it.
    /// </summary>
    public class SingleLineDiagramDataComponentVisualChangedEventArg : SingleLineDiagramDataComponentEventArg
    {
        private VisualUpsTypes visualUpsChangedType;
        private VisualTransfoUpsTypes visualTransfoUpsChangedTypes;
        private VisualConductorTypes visualConductorChangedType;
        private VisualMotorStarterTypes visualMotorStarterChangedType;
        private VisualSeaTypes visualSEAChangedType;
        private VisualDDRTypes visualDDRChangedType;
        private VisualUpstreamProtectionTypes visualUpstreamProtectionChangedType;
        private VisualContactorTypes visualContactorChangedType;
        private VisualModularContactorTypes visualModularContactorChangedType;
        private VisualEarthConnectionTypeOfTypes visualEarthConnectionTypeOfChangedType;
        private VisualFeedTypeOfTypes visualFeedTypeOfChangedType;
        private VisualReversingTypes visualReversingChangedType;
        private VisualChangedType visualChangedType;
        private VisualLVLVTransformerTypes visualLVLVTransformerTypes;
        private VisualAnnotationVisibleTypes visualAnnotationVisibleType;
        private VisualProtectionMVTypeOf visualProtectionMVTypeOf;
        private VisualNoProtection _visualNoProtection;
        private VisualDirectLink _visualDirectLink;

        #region  builder methods

        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualConductorTypes visualConductorChangedType)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.Conductor;
            this.visualConductorChangedType = visualConductorChangedType;
        }

        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualUpsTypes visualUpsChangedType)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.Ups;
            this.visualUpsChangedType = visualUpsChangedType;
        }

        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualTransfoUpsTypes visualTransfoUpsTypes)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.UpsTransfo;
            this.visualTransfoUpsChangedTypes = visualTransfoUpsTypes;
        }

        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualMotorStarterTypes visualMotorStarterChangedType)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.MotorStarter;
            this.visualMotorStarterChangedType = visualMotorStarterChangedType;
        }

        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualReversingTypes visualReversingChangedType)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.IsReversing;
            this.visualReversingChangedType = visualReversingChangedType;
        }

        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualFeedTypeOfTypes visualFeedTypeOfType)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.FeedState;
            this.visualFeedTypeOfChangedType = visualFeedTypeOfType;
        }

        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualSeaTypes visualSeaChangedType)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.SEA;
            this.visualSEAChangedType = visualSeaChangedType;
        }

        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualDDRTypes visualDDRChangedType)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.DDR;
            this.visualDDRChangedType = visualDDRChangedType;
        }
        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualNoProtection visualNoProtection)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.NoProtection;
            this._visualNoProtection = visualNoProtection;
        }
        
        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualUpstreamProtectionTypes visualUpstreamProtectionChangedType)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.UpstreamProtection;
            this.visualUpstreamProtectionChangedType = visualUpstreamProtectionChangedType;
        }

        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualContactorTypes visualContactorChangedType)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.Contactor;
            this.visualContactorChangedType = visualContactorChangedType;
        }
         public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualModularContactorTypes visualModularContactorChangedType)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.ModularContactor;
            this.visualModularContactorChangedType = visualModularContactorChangedType;
        }
         public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualEarthConnectionTypeOfTypes visualEarthConnectionTypeOfChangedType)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.EarthConnectionTypeOf;
            this.visualEarthConnectionTypeOfChangedType = visualEarthConnectionTypeOfChangedType;
        }

        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualLVLVTransformerTypes visualLVLVTransformerType)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.LVLVTransformerType;
            this.visualLVLVTransformerTypes = visualLVLVTransformerType;
        }
        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualAnnotationVisibleTypes visualAnnotationVisibleType)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.AnnotationVisibleType;
            this.visualAnnotationVisibleType = visualAnnotationVisibleType;
        }
        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualProtectionMVTypeOf visualProtectionMVTypeOf)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.ProtectionMVTypeOf;
            this.visualProtectionMVTypeOf = visualProtectionMVTypeOf;
        }

        public SingleLineDiagramDataComponentVisualChangedEventArg(BusinessComponent businessComponent, VisualDirectLink visualDirectLink)
            : base(businessComponent)
        {
            this.visualChangedType = VisualChangedType.DirectLink;
            this._visualDirectLink = visualDirectLink;
        }
        #endregion

       
        #region Properties

        /// <summary>
        /// Tells which one of the properties below carries the new value for this event.
        /// </summary>
        public VisualChangedType VisualChangedType
        {
            get
            {
                return this.visualChangedType;
            }
        }
        public VisualAnnotationVisibleTypes VisualAnnotationVisibleType
        {
            get
            {
                return this.visualAnnotationVisibleType;
            }
        }
        public VisualProtectionMVTypeOf VisualProtectionMVTypeOf
        {
            get
            {
                return this.visualProtectionMVTypeOf;
            }
        }
        public VisualConductorTypes VisualConductorChangedType
        {
            get
            {
                return this.visualConductorChangedType;
            }
        }
        public VisualUpsTypes VisualUpsChangedType
        {
            get
            {
                return this.visualUpsChangedType;
            }
        }
        public VisualNoProtection VisualNoProtection
        {
            get
            {
                return this._visualNoProtection;
            }
        }
        public VisualTransfoUpsTypes VisualTransfoUpsChangedTypes
        {
            get
            {
                return this.visualTransfoUpsChangedTypes;
            }
        }
        public VisualEarthConnectionTypeOfTypes VisualEarthConnectionTypeOfChangedType
        {
            get
            {
                return this.visualEarthConnectionTypeOfChangedType;
            }
        }
        public VisualSeaTypes VisualSeaChangedType
        {
            get
            {
                return this.visualSEAChangedType;
            }
        }
        public VisualFeedTypeOfTypes VisualFeedTypeOfChangedType
        {
            get
            {
                return this.visualFeedTypeOfChangedType;
            }
        }
        public VisualDDRTypes VisualDDRChangedType
        {
            get
            {
                return this.visualDDRChangedType;
            }
        }
        public VisualUpstreamProtectionTypes VisualUpstreamProtectionChangedType
        {
            get
            {
                return this.visualUpstreamProtectionChangedType;
            }
        }
        public VisualContactorTypes VisualContactorChangedType
        {
            get
            {
                return this.visualContactorChangedType;
            }
        }
        public VisualModularContactorTypes VisualModularContactorChangedType
        {
            get
            {
                return this.visualModularContactorChangedType;
            }
        }
        public VisualReversingTypes VisualReversingChangedType
        {
            get
            {
                return this.visualReversingChangedType;
            }
        }
        public VisualLVLVTransformerTypes VisualLVLVTransformerTypes
        {
            get
            {
                return this.visualLVLVTransformerTypes;
            }
        }
        public VisualMotorStarterTypes VisualMotorStarterChangedType
        {
            get
            {
                return this.visualMotorStarterChangedType;
            }
        }
        public VisualDirectLink VisualDirectLink
        {
            get
            {
                return this._visualDirectLink;
            }
        }
        #endregion
    }
}
