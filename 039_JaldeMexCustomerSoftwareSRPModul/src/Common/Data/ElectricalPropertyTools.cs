#region

using System;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.PhaseConnection;

#endregion

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Data
{
    /// <summary>
    /// Static helpers that choose the value a property grid cell shows for a network element and
    /// set how that cell is rendered.
    /// </summary>
    public sealed class ElectricalPropertyTools
    {
        /// <summary>
        /// The private constructor leaves the static Instance field as the only way to get an
        /// object of this type.
        /// </summary>
        private ElectricalPropertyTools()
        {
        }

        /// <summary>
        /// Gets the electrical property tools instance
        /// </summary>
        public static ElectricalPropertyTools Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Search the concrete type of the object datagrid and return the matching property.
        /// </summary>
        /// <param name="element">current datagrid source object</param>
        /// <param name="propertyName">The name of the Ep to get</param>
        /// <returns>the display value of the corresponging ep</returns>
        public static object GetPropertyToDisplay(object element, string propertyName)
        {
            // A null element or an unmatched property name both give null, so the cell shows
            // nothing and no exception is raised.
            object rt = null;
            if (element == null)
                return rt;
            // The lookup runs on the runtime type, so a property redeclared on a derived class is
            // read instead of the base class one.
            PropertyInfo pi = ElectricalProperty.GetMostSpecificProperty(element.GetType(),
                                                                        propertyName);

            if (pi != null)
            {
                rt = pi.GetValue(element, null);
            }

            return rt;
        }

        /// <summary>
        /// Get the value to display in the property datagrid
        /// Differents case:
        /// (+) RcdResult , ResultLock and ManualChoiceHyperlink ==> the datagrid cell will be fed separatly via binding,
        /// so we return null.
        /// (+) Othewise we return an object of concrete type property defined
        /// in the kernel library like IntegerElectricalProperty.
        /// This object is for example supposed to have a Value property of type integer, eg: 230
        /// and a DisplayValue property of type string, eg: 230V
        /// </summary>
        /// <param name="block">the block datagrid source</param>
        /// <param name="propertyData">the propertyData created from the xaml config file</param>
        /// <param name="mainId">Main id variable used to get exploitation coponent </param>
        /// <returns>the value to display first in the cell of the property datagrid</returns>
        public static object GetPropertyFromName(NetworkItem block, ElectricalPropertyData propertyData, Guid mainId)
        {
            // Names that match no case below, and blocks that are neither an
            // ElectricalNetworkComponent nor a NetLVSwitchboard, return null.
            object rt = null;

            // These name checks run before any type test, so these cells get their cell type and a
            // null value for every kind of block.
            if (propertyData.Name == "ResultLock")
            {
                propertyData.PropertyCellType = ElectricalPropertyCellType.ResultLock;
                return null;
            }
            if (propertyData.Name == "RcdResultLock")
            {
                propertyData.PropertyCellType = ElectricalPropertyCellType.RcdResultLock;
                return null;
            }

            if (propertyData.Name == "ManualChoiceHyperlink")
            {
                propertyData.PropertyCellType = ElectricalPropertyCellType.ManualChoiceHyperlink;
                return null;
            }

            if (propertyData.Name == "MotorStarterWizard")
            {
                propertyData.PropertyCellType = ElectricalPropertyCellType.MotorStarterWizardHyperlink;

                // Only an interconnection switch has a value for this cell, the upstream
                // protection flag of its switchgear. Every other block returns null.
                NetInterconnectionSwitch netInterconnectionSwitch = block as NetInterconnectionSwitch;
                if (netInterconnectionSwitch != null) return ((Switchgear)netInterconnectionSwitch.ElectricalComponent).HasUpstreamProtection;
                return null;
            }

            //Cable
            if (block is NetCable && (propertyData.Name == "Thdi3"))
            {
                // Exploitation values are per operating state. The dictionary indexer throws if
                // mainId has no entry, and the cast throws if the stored entry has another type.
                propertyData.IsExploitationModeValue = true;
                var networkComponent = (NetCable)block;
                var exploitationNetworkComponent = (ExploitationNetCable)networkComponent.ExploitationElectricalComponentDictionary[mainId];
                return exploitationNetworkComponent.Thdi3;
            }

            //BTS
            if (block is NetBts && (propertyData.Name == "Thdi3"))
            {
                propertyData.IsExploitationModeValue = true;
                var networkComponent = (NetBts)block;
                var exploitationNetworkComponent = (ExploitationNetBtsLink)networkComponent.ExploitationElectricalComponentDictionary[mainId];
                return exploitationNetworkComponent.Thdi3;
            }

            //BTS Distribution
            if (block is NetBtsDistribution && (propertyData.Name == "Thdi3"))
            {
                propertyData.IsExploitationModeValue = true;
                var networkComponent = (NetBtsDistribution)block;
                var exploitationNetworkComponent = (ExploitationNetBtsDistribution)networkComponent.ExploitationElectricalComponentDictionary[mainId];
                return exploitationNetworkComponent.Thdi3;
            }

            //BTS Lighting
            if (block is NetBtsLighting && (propertyData.Name == "Thdi3"))
            {
                propertyData.IsExploitationModeValue = true;
                var networkComponent = (NetBtsLighting)block;
                var exploitationNetworkComponent = (ExploitationNetBtsLighting)networkComponent.ExploitationElectricalComponentDictionary[mainId];
                return exploitationNetworkComponent.Thdi3;
            }

            // A NetCable that is also a NetBts takes this branch first, and the matching name
            // returns before the NetBts branch is reached.
            if (block is NetCable)
            {
                if ((propertyData.Name == "IncomeName") || (propertyData.Name == "OutcomeName"))
                {
                    propertyData.PropertyCellType = ElectricalPropertyCellType.InOutComingName;
                    var networkComponent = (NetCable)block;
                    // The cast assumes a cable's displayed result is always a distributed constant
                    // result; any other result type throws here.
                    var distributedConstantDisplayResult = (DistributedConstantDisplayResult)networkComponent.DisplayedResult;
                    if (propertyData.Name == "IncomeName")
                    {
                        // DataSource gets the same name that is returned, so the InOutComingName
                        // cell has its source as well as its first value.
                        propertyData.DataSource = distributedConstantDisplayResult.IncomeName;
                        return distributedConstantDisplayResult.IncomeName;
                    }
                    if (propertyData.Name == "OutcomeName")
                    {
                        propertyData.DataSource = distributedConstantDisplayResult.OutcomeName;
                        return distributedConstantDisplayResult.OutcomeName;
                    }
                }
            }

            if (block is NetBts)
            {
                if ((propertyData.Name == "IncomeName") || (propertyData.Name == "OutcomeName"))
                {
                    propertyData.PropertyCellType = ElectricalPropertyCellType.InOutComingName;
                    var networkComponent = (NetBts)block;
                    var distributedConstantDisplayResult = (DistributedConstantDisplayResult)networkComponent.DisplayedResult;
                    if (propertyData.Name == "IncomeName")
                    {
                        propertyData.DataSource = distributedConstantDisplayResult.IncomeName;
                        return distributedConstantDisplayResult.IncomeName;
                    }
                    if (propertyData.Name == "OutcomeName")
                    {
                        propertyData.DataSource = distributedConstantDisplayResult.OutcomeName;
                        return distributedConstantDisplayResult.OutcomeName;
                    }
                }
            }

            //Verif Exploitation NetCircuitBreaker ==> GetExploitationModeValue
            if (block is NetCircuitBreaker && (propertyData.Name == "IsClosed"))
            {
                // Breakers, fuse units and switches are all read through IExploitationModeSwitch,
                // so any stored state that implements it works here.
                propertyData.IsExploitationModeValue = true;
                var networkComponent = (NetCircuitBreaker)block;
                var exploitationNetworkComponent = (IExploitationModeSwitch)networkComponent.ExploitationElectricalComponentDictionary[mainId];
                return exploitationNetworkComponent.IsClosed;
            }

            if (block is NetFuseCombinationUnit)
            {
                if (propertyData.Name == "IsClosed")
                {
                    propertyData.IsExploitationModeValue = true;
                    var networkComponent = (NetFuseCombinationUnit)block;
                    var exploitationNetworkComponent = (IExploitationModeSwitch)networkComponent.ExploitationElectricalComponentDictionary[mainId];
                    return exploitationNetworkComponent.IsClosed;
                }
            }

            // For a UPS only the R1 switch state comes from the exploitation component. Its other
            // properties fall through to the generic lookup below.
            if (block is NetUps && (propertyData.Name == "IsR1Closed"))
            {
                propertyData.IsExploitationModeValue = true;
                var networkComponent = (NetUps)block;
                var exploitationNetworkComponent = (ExploitationNetUps)networkComponent.ExploitationElectricalComponentDictionary[mainId];
                return exploitationNetworkComponent.IsR1Closed;
            }

            if (block is NetSwitch && (propertyData.Name == "IsClosed"))
            {
                propertyData.IsExploitationModeValue = true;
                var networkComponent = (NetSwitch)block;
                var exploitationNetworkComponent = (IExploitationModeSwitch)networkComponent.ExploitationElectricalComponentDictionary[mainId];
                return exploitationNetworkComponent.IsClosed;
            }

            //Verif Exploitation Load and Distribution
            if (block is ElectricalNetworkComponent)
            {
                // Ku and Ks are tested before the KernelSource switch, so for loads and
                // distribution components the exploitation value wins over any configured source.
                var networkComponent = (ElectricalNetworkComponent)block;
                if (networkComponent.ElectricalComponent is AbstractLoad)
                {
                    if (propertyData.Name == "Ku")
                    {
                        propertyData.IsExploitationModeValue = true;
                        var exploitationNetworkComponent = (ExploitationNetLoad)networkComponent.ExploitationElectricalComponentDictionary[mainId];
                        return exploitationNetworkComponent.Ku;
                    }
                }

                if (networkComponent.ElectricalComponent is IDistributionComponent)
                {
                    if (propertyData.Name == "Ks")
                    {
                        propertyData.IsExploitationModeValue = true;
                        var exploitationNetworkComponent = (ExploitationComponentWihtKs)networkComponent.ExploitationElectricalComponentDictionary[mainId];
                        return exploitationNetworkComponent.Ks;
                    }
                }

                // A null KernelSource leaves rt null for network components, while the switchboard
                // branch reads the board itself in that case.
                if (propertyData.KernelSource != null)
                {
                    // The comparison is case-insensitive, so "DisplaySolution" and
                    // "displaysolution" pick the same source. A value matching no case leaves rt
                    // null.
                    switch (propertyData.KernelSource.ToLower(System.Globalization.CultureInfo.CurrentCulture))
                    {
                        case "component":
                            rt = GetPropertyToDisplay(networkComponent.ElectricalComponent, propertyData.Name);
                            break;
                        case "solution":
                            rt = GetPropertyToDisplay(networkComponent.CurrentSolution, propertyData.Name);
                            break;
                        case "displaysolution":
                            rt = GetPropertyToDisplay(networkComponent.DisplayedResult, propertyData.Name);
                            break;
                        case "rcddisplaysolution":
                            // These casts throw if the component does not implement the interface,
                            // so the config must only pair these sources with matching blocks.
                            rt = GetPropertyToDisplay(((IHasRcdResult)networkComponent).RcdDisplayedResult, propertyData.Name);
                            break;
                        case "contactordisplaysolution":
                            rt = GetPropertyToDisplay(((IHasContactorResult)networkComponent).ContactorDisplayedResult, propertyData.Name);
                            break;
                        case "thermalrelaydisplaysolution":
                            rt = GetPropertyToDisplay(((IHasThermalRelayResult)networkComponent).ThermalRelayDisplayedResult, propertyData.Name);
                            break;
                        case "softstarterdisplaysolution":
                            rt = GetPropertyToDisplay(((IHasSoftStarterResult)networkComponent).SoftStarterDisplayedResult, propertyData.Name);
                            break;
                        case "connection":
                            // This reads the phase connection of the owning functional block and
                            // ignores propertyData.Name.
                            rt = PhaseConnectionFinder.GetConnectionProperty(networkComponent.OwnerFunctionalBlock);
                            break;
                        case "functionalblock":
                            rt = GetPropertyToDisplay(networkComponent.OwnerFunctionalBlock, propertyData.Name);
                            break;
                    }
                }
            }
            else
            {
                if (block is NetLVSwitchboard)
                {
                    var netLVSwitchboard = block as NetLVSwitchboard;
                    // Here, unlike above, a null or unknown source falls back to reading the
                    // property on the switchboard itself.
                    String kernelSource = propertyData.KernelSource == null
                                              ? null
                                              : propertyData.KernelSource.ToLower(System.Globalization.CultureInfo.CurrentCulture);
                    switch (kernelSource)
                    {
                        case "displaysolution":
                            rt = GetPropertyToDisplay(netLVSwitchboard.DisplayedResult, propertyData.Name);
                            break;
                        default:
                            rt = GetPropertyToDisplay(netLVSwitchboard, propertyData.Name);
                            break;
                    }
                }
            }

            return rt;
        }

        /// <summary>
        /// Provides the computed property type given the provided property name.
        /// </summary>
        /// <param name="ep">The ElectricalProperty name to provide the value for</param>
        /// <returns>The cell datagrid type to which the property corresponds.</returns>
        public static ElectricalPropertyCellType
            GetElectricalPropertyCellType(ElectricalProperty ep)
        {
            // Null and any property type not listed below both map to Empty.
            if (ep == null) return ElectricalPropertyCellType.Empty;

            // Flags enums and list properties are all shown as a ComboBox.
            if (ep is FlagsEnumElectricalProperty)
                return ElectricalPropertyCellType.ComboBox;

            // List<string/int/double>
            if (ep is IListElectricalProperty<string> ||
                ep is IListElectricalProperty<int> ||
                ep is IListElectricalProperty<double>)
                return ElectricalPropertyCellType.ComboBox;

            //IntegerElectricalProperty, DoubleElectricalProperty, StringElectricalProperty
            if (ep is IntegerElectricalProperty ||
                ep is DoubleElectricalProperty ||
                ep is StringElectricalProperty)
                return ElectricalPropertyCellType.TextBox;

            // BooleanElectricalProperty
            if (ep is BooleanElectricalProperty) return ElectricalPropertyCellType.CheckBox;

            return ElectricalPropertyCellType.Empty;
        }

        /// <summary>
        /// Get object type name
        /// </summary>
        /// <param name="componentType">Object to compute type</param>
        /// <returns>returns short type name</returns>
        public static string GetShortNameFromType(Type componentType)
        {
            // A null type gives an empty string instead of an exception.
            String shortName = string.Empty;
            if (componentType != null)
            {
                string fullName = componentType.FullName;
                // Only the last dot is used, so "A.B.Outer+Inner" gives "Outer+Inner", and a name
                // with no dot is returned whole.
                int lastPointPos = fullName.LastIndexOf('.');
                shortName = lastPointPos > -1 ? fullName.Substring((lastPointPos + 1)) : fullName;
            }
            ;
            return shortName;
        }

        private static readonly ElectricalPropertyTools instance = new ElectricalPropertyTools();
    }
}
