using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using BtsLink = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.BtsLink;
using BtsLighting = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.BtsLighting;
using BtsDistribution = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.BtsDistribution;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Class of the kernel controller.
    /// </summary>
    public partial class KernelController
    {
        #region Electrical Component properties delegates

        internal void InitializeComponentElectricalPropertiesDelegate(IHasElectricalProperty theElectricalPropertyOwner)
        {            
            // Determine the use case type enumeration to use for this electrical component
            ExploitationElectricalNetworkComponent neo = theElectricalPropertyOwner as ExploitationElectricalNetworkComponent;
            // For an exploitation component, the use case is chosen from the type of the component
            // it wraps (OwnerObject.ElectricalComponent), while the delegates are still wired on
            // the exploitation component's own properties.
            IHasElectricalProperty earlierOwner = (neo == null) ? theElectricalPropertyOwner : neo.OwnerObject.ElectricalComponent;

            KernelUseCaseTypeEnumeration kuctEnum = KernelUseCaseTypeEnumeration.Unknown;
            // The first matching type test wins, so a derived type must be tested before any of
            // its base types; moving a branch below a broader one silently changes the use case
            // for that type. An owner matching no branch stays Unknown and gets no delegates at
            // all.
            if (earlierOwner is ElectricalDistribution)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyElectricalDistribution;
            }
            else if (earlierOwner is Cable)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyCable;
            }
            else if (earlierOwner is MVCable)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyMVCable;
            }
            else if (earlierOwner is BtsLink)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyBtsLink;
            }
            else if (earlierOwner is BtsLighting)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyBtsLighting;
            }
            else if (earlierOwner is BtsDistribution)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyBtsDistribution;
            }
            else if (earlierOwner is LVLVPowerTransformer)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyLVPowerTransformer;
            }
            else if (earlierOwner is PowerTransformer)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyPowerTransformer;
            }
            else if (earlierOwner is HVNetworkFeeder)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyHVNetworkFeeder;
            }
            else if (earlierOwner is Socket)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertySocket;
            }
            else if (earlierOwner is Lighting)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyLighting;
            }
            else if (earlierOwner is PassiveLoad)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyPassiveLoad;
            }
            else if (earlierOwner is CircuitBreaker)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyCircuitBreaker;
            }
            else if (earlierOwner is MVSwitchgear)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyMVSwitchgear;
            }
            else if (earlierOwner is MVProtection)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyMVProtection;
            }
            else if (earlierOwner is Busbar)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyBusbar;
            }
            else if (earlierOwner is Capacitor)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyCapacitor;
            }
            else if (earlierOwner is Switch)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertySwitch;
            }
            else if (earlierOwner is FuseCombinationUnit)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyFuseCombinationUnit;
            }
            else if (earlierOwner is NetLVSwitchboard)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyLVSwitchboard;
            }
            else if (earlierOwner is NetworkItem)
            {
                // NetworkItem is a broad test; types placed after it are only reached when they do
                // not derive from NetworkItem.
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyFunctionalBlock;
            }
            else if (earlierOwner is CableMethodOfInstallation)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyCableMethodOfInstallation;
            }
            else if (earlierOwner is SynchronousGenerator)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertySynchronousGenerator;
            }
            else if (earlierOwner is ExploitationMode)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyExploitationMode;
            }
            // CurveSetting in HV is different
            else if (earlierOwner is CurveSettings || earlierOwner is ProtectionFunctionSetting || earlierOwner is MVRelayProtectionFunctionSetting)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyCurveSettings;
            }
            else if (earlierOwner is RcdFunctionSetting || earlierOwner is RcdCurveSettings)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyRcdCurveSettings;
            }
            else if (earlierOwner is SurgeArrester)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertySurgeArrester;
            }
            else if (earlierOwner is LVNetworkFeeder)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyLVNetworkFeeder;
            }
            else if (earlierOwner is AsynchronousMotor)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyAsynchronousMotor;
            }
            else if (earlierOwner is VariableSpeedDrive)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyVariableSpeedDrive;
            }
            else if (earlierOwner is Ups)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyUps;
            }
            else if (earlierOwner is MotorStarterChoiceController)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyMotorStarterChoiceController;
            }
            else if (earlierOwner is Connection)
            {
                kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangePropertyConnection;
            }

            // UC found, associate the delegate to all properties
            if (kuctEnum != KernelUseCaseTypeEnumeration.Unknown)
            {
                // Each electrical property is visited once, as listed by the cached property info
                // map for the owner type; the owner's current values are read at this moment, so
                // properties replaced later are not wired.
                foreach (PropertyInfo electricalPropertyInfo in this.BuildComponentElectricalPropertyInfoListAndCache(theElectricalPropertyOwner).Values)
                {
                    ElectricalProperty theElectricalProperty = (ElectricalProperty)electricalPropertyInfo.GetValue(theElectricalPropertyOwner, null);

                    // We do not want to associate UC to Component selection and Change properties
                    // Initialize only classic electricalproperties with UC
                    if (!IsChangeComponentTypeProperty(theElectricalProperty))
                    {
                        // Ordinary properties get the change use case selected above; every
                        // property shares the same locked use case and the same locked-state
                        // rollback handler.
                        InitializePropertyDelegate(theElectricalPropertyOwner, electricalPropertyInfo.Name, theElectricalProperty,
                            ((UseCaseChangeProperty)this.GetUseCase(kuctEnum)).LaunchUseCase,
                            ((UseCaseChangePropertyLocked)this.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyLocked)).LaunchUseCase,
                            this.ManagePropertyLockedStateChangeRollBack);

                    }
                    else if (IsChangeComponentTypeProperty(theElectricalProperty))
                    {
                        // Wiring system type and component change choice properties are routed to
                        // the wiring system use case instead of the owner's change-property use
                        // case.
                        UseCaseChangeWiringSystem uc = (UseCaseChangeWiringSystem)GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangeWiringSystem);
                        InitializePropertyDelegate(theElectricalPropertyOwner, electricalPropertyInfo.Name, theElectricalProperty,
                                                        uc.ChangePropertyDelegateImpl,
                                                        ((UseCaseChangePropertyLocked)this.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChangePropertyLocked)).LaunchUseCase,
                                                        this.ManagePropertyLockedStateChangeRollBack);
                    }
                }
            }
        }

        /// <summary>
        /// An algorithm to find Mutualised  Electrical Components to update the solution accordingly in case of change.
        /// </summary>
        /// <returns></returns>
        public List<Guid> FindMutuaLisedElectricalComponents()
        {
            // Holds the ids of components that belong to a non-main block of a synchronized group,
            // each listed once.
            List<Guid> listOfElectrcalComponentsToOmit = new List<Guid>();

            foreach (ElectricalNetworkComponent electricalNetworkComponent in CurrentProject.CurrentElectricalNetwork.ElectricalComponents.Values)
            {
                // Only drives and starter controllers are examined; other component types never
                // contribute ids.
                if (electricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.VSD
                    || electricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.StarterChoiceController
                    || electricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.StarterHandledController)
                {
                    SourceBlock sourceBlock;

                    sourceBlock = electricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;

                    // A group of one block has nothing shared to report, so at least two
                    // synchronized blocks are required.
                    if (sourceBlock != null && sourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                    {
                        // null check has been done on one line above 
                        // ReSharper disable PossibleNullReferenceException
                        List<Guid> electricalComponentsOnMainSynchronizeFb = sourceBlock.ParentManager.MainSynchronizedFunctionalBlock.SynchronizedElectricalComponents.Select(component => component.Id).ToList();
                        // ReSharper restore PossibleNullReferenceException

                        foreach (var guid in (sourceBlock.ParentManager.SynchronizedFunctionalBlocks.SelectMany(functionalBlock => functionalBlock.SynchronizedElectricalComponents, (functionalBlock, component) => component.Id).ToList().Except(electricalComponentsOnMainSynchronizeFb)).ToList().Where(guid => !listOfElectrcalComponentsToOmit.Contains(guid)))
                        {
                            // Ids present on the main synchronized block are excluded, so only the
                            // copies on the other blocks of the group are returned. Except already
                            // removes duplicates inside one group, and the Contains filter removes
                            // ids already added from an earlier group; the result is empty when no
                            // group qualifies.
                            listOfElectrcalComponentsToOmit.Add(guid);
                        }
                    }
                }
            }

            return listOfElectrcalComponentsToOmit;
        }

        internal void ResetComponentElectricalPropertiesDelegate(IHasElectricalProperty theElectricalPropertyOwner)
        {
            foreach (PropertyInfo ownerPropertyInfo in this.BuildComponentElectricalPropertyInfoListAndCache(theElectricalPropertyOwner).Values)
            {
                ElectricalProperty ep = (ElectricalProperty)ownerPropertyInfo.GetValue(theElectricalPropertyOwner, null);

                // Wiring system type and component change choice properties are left wired, so
                // they keep their owner and delegates after a reset.
                if (!IsChangeComponentTypeProperty(ep))
                {
                    ResetPropertyDelegate(ep);
                }
            }
        }

        private static bool IsChangeComponentTypeProperty(ElectricalProperty prop)
        {
            // A null property is never treated as a change-type property, so callers route it
            // through the ordinary branch.
            return prop != null && (prop.Key == "FB.EC.WiringSystemType" || prop.Key == "EC.CMP.ATT.ComponentChangeChoice");
        }

        #endregion

        #region Node properties management

        internal void InitializeComponentElectricalPropertiesDelegate(ElectricalNetworkComponent theElectricalPropertyOwner)
        {
            KernelUseCaseTypeEnumeration kuctEnum = KernelUseCaseTypeEnumeration.Unknown;
            // This test is always true here, since the value was just set to Unknown.
            if (kuctEnum == KernelUseCaseTypeEnumeration.Unknown)
            {
                // For components, the name is useful, especially for cables.
                // To find it on the graphic Viewer
                if (theElectricalPropertyOwner != null)
                {
                    kuctEnum = KernelUseCaseTypeEnumeration.UseCaseChangeNamePropertyNetworkItem;
                }
            }

            if (kuctEnum != KernelUseCaseTypeEnumeration.Unknown)
            {
                // Only the property named "Name" is wired, and only to the change-name use case;
                // no locked or rollback delegates are set here, and OwnerObject is left as it was.
                PropertyInfo electricalPropertyInfo = theElectricalPropertyOwner.GetType().GetProperty("Name");
                ElectricalProperty electricalProperty = null;
                // An owner without a Name property, or with a null Name, is left untouched without
                // error.
                if (electricalPropertyInfo != null)
                    electricalProperty = (ElectricalProperty)electricalPropertyInfo.GetValue(theElectricalPropertyOwner, null);

                if (electricalProperty != null)
                {
                    electricalProperty.OwnerObjectPropertyName = electricalPropertyInfo.Name;
                    electricalProperty.ChangePropertyDelegateToCall = ((UseCaseChangeProperty)this.GetUseCase(kuctEnum)).LaunchUseCase;
                }
            }
        }

        #endregion

        #region Common Part

        private static void InitializePropertyDelegate(IHasElectricalProperty theOwnerObject, string theOwnerPropertyName, ElectricalProperty theElectricalProperty,
            ChangePropertyDelegate theChangePropertyDelegate, ChangeIsLockedPropertyDelegate theChangeIsLockedPropertyDelegate,
            ForceChangeIsLockedPropertyDelegate theForceChangeIsLockedPropertyDelegateToCall)
        {
            // elec prop can be null when it depends on the regulation,
            //  it requires to protect the logic within a regulation switch
            if (theElectricalProperty == null)
            {
                // A null property is tolerated only for an owner property whose name contains
                // "Discrimination": the owner is treated as an ExploitationNetCircuitBreaker,
                // asked to rebuild that property, and the rebuilt value is wired instead. Any
                // other null property stops initialization with the owner type, property name and
                // current regulation area in the message.
                if (theOwnerPropertyName.Contains("Discrimination"))
                {
                    (theOwnerObject as ExploitationNetCircuitBreaker).UpdateDiscriminationProperty();
                    theElectricalProperty = (theOwnerObject as ExploitationNetCircuitBreaker).Discrimination;
                }
                else
                {
                    throw new ArgumentNullException("theElectricalProperty", "object [" + theOwnerObject.GetType().FullName + "." + theOwnerPropertyName + "] property is null in regulation [" + ElectricalResourcesResources.Instance.RegulationAreaSetting + "]");
                }
            }

            // All five links are overwritten together, so wiring a property again replaces any
            // handlers from an earlier owner.
            theElectricalProperty.OwnerObject = theOwnerObject;
            theElectricalProperty.OwnerObjectPropertyName = theOwnerPropertyName;
            theElectricalProperty.ChangePropertyDelegateToCall = theChangePropertyDelegate;
            theElectricalProperty.ChangePropertyIsLockedDelegateToCall = theChangeIsLockedPropertyDelegate;
            theElectricalProperty.ForceChangeIsLockedPropertyDelegateToCall = theForceChangeIsLockedPropertyDelegateToCall;
        }

        private static void ResetPropertyDelegate(ElectricalProperty theElectricalProperty)
        {
            // Clearing every link detaches the property from its owner, so later edits to it
            // trigger no use case.
            if (theElectricalProperty != null)
            {
                theElectricalProperty.OwnerObject = null;
                theElectricalProperty.OwnerObjectPropertyName = null;
                theElectricalProperty.ChangePropertyDelegateToCall = null;
                theElectricalProperty.ChangePropertyIsLockedDelegateToCall = null;
                theElectricalProperty.ForceChangeIsLockedPropertyDelegateToCall = null;
            }
        }
        #endregion
    }

}
