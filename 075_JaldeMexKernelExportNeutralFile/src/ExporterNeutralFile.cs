using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.Kernel.ExportNeutralFile.Converters;
using JaldeMex.Kernel.ExportNeutralFile.Data;
using JaldeMex.Kernel.ExportNeutralFile.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using ElectricalNetwork = JaldeMex.Kernel.ExportNeutralFile.Data.ElectricalNetwork;
using NetworkTopology = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetwork;
using TopologyTerminal = JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Terminal;
using ElectricalComponent = JaldeMex.Kernel.ExportNeutralFile.Data.ElectricalComponent;
using ElectricalProject = JaldeMex.Kernel.ExportNeutralFile.Data.ElectricalProject;
using Equipment = JaldeMex.Kernel.ExportNeutralFile.Data.Equipment;

namespace JaldeMex.Kernel.ExportNeutralFile
{
    public class ExporterNeutralFile
    {
        #region Declaration Section

        private readonly NetworkTopology _currentElectricalNetwork;
        private readonly ElectricalProject _currentelectricalProject;
        private readonly NetworkCalculationController _networkCalculationController;

        /// <summary>
        /// Topology component to the exported components made from it (copies, RCDs, contactors and
        /// the like). Functions are built from this map.
        /// </summary>
        private readonly Dictionary<ElectricalNetworkComponent, List<ElectricalComponent>> _componentList;
        private readonly List<ElectricalDevice> _devices;
        private readonly List<ProductPack> _productPacks;
        private readonly Dictionary<Guid, ElectricalNetworkExploitationMode> _explotationModes;
        private readonly Dictionary<string, Equipment> _equipmentDictionary; 

        /// <summary>
        /// Topology component to its exported function. Equipment builders read it after functions
        /// exist.
        /// </summary>
        private Dictionary<ElectricalNetworkComponent, ElectricalFunction> _componentFunctionBinder; 
        private Dictionary<string, string> _componentToDeviceMapper; 
        private Dictionary<string, string> _componentToProductMapper;
        private Dictionary<Guid,List<ConnectionContext>> _connectionDictionary;
        private readonly  List<Equipment> _listEquipment;
        /// <summary>
        /// Maps each topology terminal id to an exported terminal id. Connections are resolved
        /// through this list.
        /// </summary>
        private readonly List<Terminal> _listTerminal;
        /// <summary>
        /// Terminals from unbalanced connections, held over to be paired across connections at the
        /// end.
        /// </summary>
        private List<Terminal> _listTerminalB = new List<Terminal>();
        private List<Terminal> _listTerminalA = new List<Terminal>();

        #endregion

        /// <summary>
        /// The project object is filled in place and serialized as it is. Schema versions are
        /// written to it at construction.
        /// </summary>
        public ExporterNeutralFile(NetworkTopology currentElectricalNetwork,
                                   ElectricalProject electricalProjectToExport,
                                   NetworkCalculationController networkCalculationController)
        {
            _currentElectricalNetwork = currentElectricalNetwork;
            _currentelectricalProject = electricalProjectToExport;
            _networkCalculationController = networkCalculationController;

            _componentList = new Dictionary<ElectricalNetworkComponent, List<ElectricalComponent>>();
            _componentFunctionBinder = new Dictionary<ElectricalNetworkComponent, ElectricalFunction>();
            _componentToProductMapper = new Dictionary<string, string>();
            _componentToDeviceMapper = new Dictionary<string, string>();
            _devices = new List<ElectricalDevice>();
            _productPacks = new List<ProductPack>();
            _explotationModes = new Dictionary<Guid, ElectricalNetworkExploitationMode>();
            _equipmentDictionary = new Dictionary<string, Equipment>();
            _connectionDictionary = new Dictionary<Guid, List<ConnectionContext>>();
            _listEquipment = new List<Equipment>();
            _listTerminal = new List<Terminal>();

            PopulateXsdVersions();
        }

        /// <summary>
        /// Hook for derived exporters to wire a motor directly through its contactors. The base
        /// class never uses that path.
        /// </summary>
        protected virtual bool IsConnectMotorContactApplicable(Connection connection,
                                                      Dictionary<ElectricalNetworkComponent, List<ElectricalComponent>> 
                                                          compList)
        {
            return false;
        }

        /// <summary>
        /// Reads the version attribute from the root element of each embedded schema and stores it
        /// in the project, so the file records which schema versions it was written against. This
        /// runs in the constructor, so a missing resource makes construction throw.
        /// </summary>
        private void PopulateXsdVersions()
        {
            XmlDocument xmlDoc = new XmlDocument();
            
		    // A fixed culture keeps the decimal point parsing stable whatever the machine's
		    // regional settings are.
		    CultureInfo ci = new CultureInfo("en-US");
            string xmlTaxonomy = string.Empty;

            xmlTaxonomy = GetResourceTextFile("CommercialTaxonomy.xsd");
            xmlDoc.Load(new StringReader(xmlTaxonomy));
            // Throws if the root element has no version attribute, because GetNamedItem then
            // returns null. The 0 fallback covers only a document with no root element.
            _currentelectricalProject.commercialTaxonomyVersion = xmlDoc.DocumentElement != null ? Convert.ToDecimal(xmlDoc.DocumentElement.Attributes.GetNamedItem("version", "").Value, ci) : 0;

            xmlTaxonomy = string.Empty;
            xmlTaxonomy = GetResourceTextFile("ElectricalTaxonomy.xsd");
            xmlDoc.Load(new StringReader(xmlTaxonomy));
            _currentelectricalProject.electricalTaxonomyVersion = xmlDoc.DocumentElement !=null ? Convert.ToDecimal(xmlDoc.DocumentElement.Attributes.GetNamedItem("version", "").Value, ci) : 0;

            xmlTaxonomy = string.Empty;
            xmlTaxonomy = GetResourceTextFile("ProductRangeValues.xsd");
            xmlDoc.Load(new StringReader(xmlTaxonomy));
            _currentelectricalProject.productRangeValuesVersion = xmlDoc.DocumentElement != null ? Convert.ToDecimal(xmlDoc.DocumentElement.Attributes.GetNamedItem("version", "").Value, ci) : 0;

            xmlTaxonomy = string.Empty;
            xmlTaxonomy = GetResourceTextFile("ElectricalProject.xsd");
            xmlDoc.Load(new StringReader(xmlTaxonomy));
            _currentelectricalProject.formatVersion = xmlDoc.DocumentElement != null ? Convert.ToDecimal(xmlDoc.DocumentElement.Attributes.GetNamedItem("version", "").Value, ci) : 0;

        }
        /// <summary>
        /// Loads a text resource embedded in this assembly under the data namespace prefix. It
        /// throws when the resource does not exist, so a renamed schema file fails at construction
        /// and does not leave a version at 0.
        /// </summary>
        private string GetResourceTextFile(string filename)
        {
            string result = string.Empty;

            using (Stream stream = GetType().Assembly.GetManifestResourceStream("JaldeMex.Kernel.ExportNeutralFile.Data." + filename))
            {
                if (stream != null)
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        result = sr.ReadToEnd();
                    }
                else
                    throw new Exception("Populate XSD version failed");
            }
            return result;
        }

        #region Export

        /// <summary>
        /// Runs a full export: resets the generators and caches, builds the network first, then
        /// products, then equipment, writes the file, then validates it. The order is required,
        /// because products and equipment read dictionaries filled while the network is built.
        /// </summary>
        public void Export(string path)
        {
            // Reset clears the caches filled by earlier calls on the same instance.
            Reset();

            _currentelectricalProject.Network = this.ExportNetwork();
            _currentelectricalProject.Products = this.ExportProducts();
            _currentelectricalProject.Equipments=this.ExportEquipments();

            // CompId links a pack to its topology component only while equipment and product maps
            // are built. It is cleared before serializing so the internal id does not appear in
            // the file.
            if(_currentelectricalProject.Products.ProductList1!=null)
            foreach(ProductPack pack in _currentelectricalProject.Products.ProductList1.Pack)
            {
                pack.CompId = null;
            }

            // ExportProducts as written here leaves ProductSet null. This loop matters for derived
            // exporters that fill it.
            if(_currentelectricalProject.Products.ProductSet!=null)
            foreach(ProductGenericDescriptor desc in _currentelectricalProject.Products.ProductSet.Product)
            {
                desc.CompId = null;
            }
            this.ExportFile(path);
            // Validation runs on the written file. Validate swallows its errors, so a
            // schema-invalid file still counts as a successful export.
            this.Validate(path);
        }

        /// <summary>
        /// The order of the steps is required. Functions need the components, and the exploitation
        /// modes map that BuildExploitationModes fills. Equipment needs the component-to-device and
        /// component-to-product maps filled while devices and packs are built, and the function
        /// binder filled by BuildElectricalFunctions.
        /// </summary>
        private ElectricalNetwork ExportNetwork()
        {
            ElectricalNetwork electricalNetwork = new ElectricalNetwork();
            // Throws if the solution item has no frequency, because .Value is read directly.
            electricalNetwork.Frequency = _currentElectricalNetwork.ElectricalDistributionSolutionItem.Frequency.Value;
            electricalNetwork.FrequencySpecified = true;
            BuildComponentDeviceAndProduct(electricalNetwork);
            BuildComponentConnections(electricalNetwork);
            BuildExploitationModes(electricalNetwork);
            BuildElectricalFunctions(electricalNetwork);

            BuildEquipmentSwitchBoard();
            BuildEquipmentBtsDistribution();

            return electricalNetwork;
        }
        /// <summary>
        /// Rough text check of a written file. On each line it takes the first quoted value of a
        /// Terminal element, and the second and third attribute values of a Connection element. It
        /// depends on the serializer putting each element on one line with attributes in that
        /// order. It is not called from Export.
        /// </summary>
        private void ValidateConnections(string path)
        {
            try
            {
                string line;
                StreamReader originalXMLFile = new StreamReader(path);
                List<string> terminalList = new List<string>();
                List<string> connList = new List<string>();
                while ((line = originalXMLFile.ReadLine()) != null)
                {
                    if (line.Contains("Terminal id="))
                    {
                        terminalList.Add(line.Split('"')[1]);
                    }
                    else if (line.Contains("Connection id="))
                    {
                        // Quote-split indices 3 and 5 are the second and third attribute values.
                        // With id first, these are the two endpoints.
                        connList.Add(line.Split('"')[3]);
                        connList.Add(line.Split('"')[5]);
                    }
                }
                // Only the counts are compared. A terminal used twice can balance one that is
                // unused, and the log then reports all connected.
                if (terminalList.Count != connList.Count)
                {
                    Log4NetLogger.Info(GetType(), "These Terminals are not connected");
                    foreach (var item in terminalList.Where(x => !connList.Contains(x)).ToList())
                    {
                        Log4NetLogger.Info(GetType(), item);
                    }
                }
                else
                {
                    Log4NetLogger.Info(GetType(), "All Terminals have connection");
                }
                originalXMLFile.Close();
            }
            catch (Exception e)
            {
                Log4NetLogger.Info(GetType(), e.Message);
            }
        }

        /// <summary>
        /// One equipment entry per LV switchboard, listing the devices, functions and product packs
        /// of the components it encloses. Supplied circuit breakers and fuse units are left out
        /// because they were never exported.
        /// </summary>
        private void BuildEquipmentSwitchBoard()
        {

            List<string> eqComponentList = new List<string>();
            List<string> eqFunctionList = new List<string>();
            List<string> eqDeviceList = new List<string>();
            List<string> eqProductList = new List<string>();
            foreach (var item in _currentElectricalNetwork.LVSwitchboardDictionary.Values)
            {
                // The id lists are shared between switchboards and cleared for each one. The
                // creator copies them with Distinct().ToArray() for functions and devices, so
                // clearing them here does not alter equipment already built.
                eqComponentList.Clear();
                eqFunctionList.Clear();
                eqDeviceList.Clear();
                eqProductList.Clear();
                foreach (var enclosedComponent in item.EnclosedComponentDictionary.Values)
                {
                    ElectricalNetworkComponent component = enclosedComponent as ElectricalNetworkComponent;

                    if (enclosedComponent is NetCircuitBreaker || enclosedComponent is NetFuseCombinationUnit)
                    {
                        if (component.ElectricalComponent.ComponentChangeChoice.ToString() != SwitchgearChoice.Supplied.ToString())
                        {
                            EquipmentCreateHelper(component, ref eqComponentList, ref eqFunctionList, ref eqDeviceList, ref eqProductList);
                        }
                    }
                    else
                    {
                        EquipmentCreateHelper(component, ref eqComponentList, ref eqFunctionList, ref eqDeviceList, ref eqProductList);
                    }
                }
                CreateNetLvSwitchBoardEquipment(eqDeviceList, eqFunctionList, eqProductList, item);
            }
        }

        /// <summary>
        /// One equipment entry per busway distribution, collecting the components directly
        /// connected to its terminals on either side. Cables are left out, busway runs are kept,
        /// and supplied breakers and fuse units are skipped.
        /// </summary>
        private void BuildEquipmentBtsDistribution()
        {
            foreach (var item in _currentElectricalNetwork.ElectricalComponents.Values)
            {
                List<string> eqComponentList = new List<string>();
                List<string> eqFunctionList = new List<string>();
                List<string> eqDeviceList = new List<string>();
                List<string> eqProductList = new List<string>();

                if (item.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetBtsDistribution)
                {
                    eqComponentList.Clear();
                    eqFunctionList.Clear();
                    eqDeviceList.Clear();
                    eqProductList.Clear();
                    foreach (var connection in item.AllTerminals)
                    {
                        // Unconnected terminals contribute nothing.
                        if (connection.Value.ConnectedConnection != null)
                        {
                            var inputComponent =  connection.Value.ConnectedConnection.NetworkComponentInput;

                            var outputComponent = connection.Value.ConnectedConnection.NetworkComponentOutput;

                            

                            // Each connection has this distribution at one end. Checking both ends
                            // against its id picks up the neighbour whichever direction the
                            // connection runs.
                            if (inputComponent.Id != item.Id)
                            {
                                if (inputComponent is NetCircuitBreaker || inputComponent is NetFuseCombinationUnit)
                                {
                                    if (inputComponent.ElectricalComponent.ComponentChangeChoice.ToString() != SwitchgearChoice.Supplied.ToString())
                                    {
                                        EquipmentCreateHelper(inputComponent, ref eqComponentList, ref eqFunctionList, ref eqDeviceList, ref eqProductList);
                                    }
                                }
                                else if (inputComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts)
                                {
                                    EquipmentCreateHelper(inputComponent, ref eqComponentList, ref eqFunctionList, ref eqDeviceList, ref eqProductList);
                                }
                                else if (inputComponent.ElectricalNetworkComponentType!=ElectricalNetworkComponentTypeEnumeration.NetCable)
                                {
                                    EquipmentCreateHelper(inputComponent, ref eqComponentList, ref eqFunctionList, ref eqDeviceList, ref eqProductList);
                                }
                            }

                            if (outputComponent.Id != item.Id)
                            {
                                if (outputComponent is NetCircuitBreaker || outputComponent is NetFuseCombinationUnit)
                                {
                                    if (outputComponent.ElectricalComponent.ComponentChangeChoice.ToString() != SwitchgearChoice.Supplied.ToString())
                                    {
                                        EquipmentCreateHelper(outputComponent, ref eqComponentList, ref eqFunctionList, ref eqDeviceList, ref eqProductList);
                                    }
                                }
                                else if (outputComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts)
                                {
                                    EquipmentCreateHelper(outputComponent, ref eqComponentList, ref eqFunctionList, ref eqDeviceList, ref eqProductList);
                                }
                                else if (outputComponent.ElectricalNetworkComponentType != ElectricalNetworkComponentTypeEnumeration.NetCable)
                                {
                                    EquipmentCreateHelper(outputComponent, ref eqComponentList, ref eqFunctionList, ref eqDeviceList, ref eqProductList);
                                }
                            }
                        }

                    }
                    // The cast yields null if a component reports the distribution type but is not
                    // a NetBtsDistribution.
                    CreateNetBtsDistributionEquipment(eqDeviceList, eqFunctionList, eqProductList, item as NetBtsDistribution);
                }
            }
        }

        /// <summary>
        /// Appends the exported ids of one topology component to the equipment lists: its
        /// components, plus the device and pack mapped to each. A component with no device or pack
        /// mapping adds only its component id. The ref modifiers are not needed for the appends,
        /// because the lists are mutated in place.
        /// </summary>
        private void EquipmentCreateHelper(ElectricalNetworkComponent componentTo, ref List<string> eqComponentList, ref List<string> eqFunctionList, ref List<string> eqDeviceList, ref List<string> eqProductList)
        {

            if (_componentList.ContainsKey(componentTo))
            {
                foreach (var value in _componentList[componentTo])
                {
                    eqComponentList.Add(value.id);
                    if (_componentToDeviceMapper.ContainsKey(value.id))
                        eqDeviceList.Add(_componentToDeviceMapper[value.id]);
                    if (_componentToProductMapper.ContainsKey(value.id))
                        eqProductList.Add(_componentToProductMapper[value.id]);
                }
            }
            // A function is added only when BuildElectricalFunctions produced one for this
            // component, so this must run after that step.
            if (_componentFunctionBinder.ContainsKey(componentTo))
                eqFunctionList.Add(_componentFunctionBinder[componentTo].id);
        }

        /// <summary>
        /// Converts every topology component into one or more exported components, and builds their
        /// devices and product packs. Types not listed in the switch are skipped without any
        /// message.
        /// </summary>
        private void BuildComponentDeviceAndProduct(ElectricalNetwork network)
        {
            network.Components = new ElectricalNetworkComponents();
            network.Devices = new ElectricalNetworkDevices();
            foreach (var component in _currentElectricalNetwork.ElectricalComponents.Values)
            {
                ElectricalComponent electricalComponent=null;
                ElectricalDevice electricalDevice = null;
                ProductPack productPack = null;

                switch (component.ElectricalNetworkComponentType)
                {
                    case ElectricalNetworkComponentTypeEnumeration.NetSource:
                                    //exporter for netsource
                        electricalComponent = ElectricalComponentConverter.CreateNetSource(component as NetSource);
                        this.BuildComponentTerminals(component, electricalComponent, false);
                        AddToComponentList(component, electricalComponent);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetLVNetworkFeeder:
                                       //exporter for netlvnetworkfeeder
                        electricalComponent=ElectricalComponentConverter.CreateNetLvNetworkFeeder(component as NetLvNetworkFeeder);
                        this.BuildComponentTerminals(component, electricalComponent, false);
                        AddToComponentList(component, electricalComponent);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetSynchronousGenerator:
                                    //exporter for NetSynchronousGenerator
                        electricalComponent = ElectricalComponentConverter.CreateNetSynchronousGenerator(component as NetSynchronousGenerator);
                        this.BuildComponentTerminals(component, electricalComponent, false);
                        AddToComponentList(component, electricalComponent);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetPowerTransformer:
                                   //exporter for NetPowerTransformer
                        electricalComponent = ElectricalComponentConverter.CreateNetPowerTransformer(component as NetPowerTransformer);
                        this.BuildComponentTerminals(component, electricalComponent, false);
                        // Transformers, UPS and capacitors get one device and one pack each,
                        // regardless of ComponentCount.
                        this.BuildCommercialTransformer(component, BuildDevices(component, electricalComponent));
                        AddToComponentList(component, electricalComponent);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetLVPowerTransformer:
                                       //exporter for NetLVPowerTransformer
                        electricalComponent = ElectricalComponentConverter.CreateNetLVPowerTransformer(component as NetLVPowerTransformer);
                        this.BuildComponentTerminals(component, electricalComponent, false);
                        this.BuildCommercialTransformer(component, BuildDevices(component, electricalComponent));
                        AddToComponentList(component, electricalComponent);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetUps:
                                       //exporter for NetUps
                        electricalComponent = ElectricalComponentConverter.CreateNetUPS(component as NetUps);
                        this.BuildComponentTerminals(component, electricalComponent, false);
                        this.BuildCommercialUPS(component, BuildDevices(component, electricalComponent));
                        AddToComponentList(component, electricalComponent);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetCapacitor:                        
                                       //exporter for netcapacitor
                        electricalComponent = ElectricalComponentConverter.CreateNetCapacitor(component as NetCapacitor);
                        this.BuildComponentTerminals(component, electricalComponent, false);
                        this.BuildCommercialCapacitor(component, BuildDevices(component, electricalComponent));
                        AddToComponentList(component, electricalComponent);
                        break;

                    // Loads, motors, cables, busway runs, drives and protection devices are
                    // exported once per ComponentCount, so a line with ComponentCount 4 becomes
                    // four components and four devices under one product pack.
                    case ElectricalNetworkComponentTypeEnumeration.NetLoad:
                        if (component is NetSocket)
                        {
                            BuildNumberOfSocketLoadComponent(component);
                        }
                        else if(component is NetLighting)
                        {
                            BuildNumberOfLightingLoadComponent(component);
                        }
                        else
                            BuildNumberOfPassiveLoadComponent(component);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetAsynchronousMotor:
                        BuidNumberofAsynchronousMotor(component);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetBusbar:
                                       //exporter for netbusbar
                        electricalComponent = ElectricalComponentConverter.CreateNetBusbar(component as NetBusbar);
                        // Busbars export only terminals that are connected, with one terminal per
                        // downstream copy. They get no device or product.
                        this.BuildNumberOfComponentTerminals(component, electricalComponent);
                        AddToComponentList(component, electricalComponent);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetBtsDistribution:
                        //exporter for NetBtsDistribution
                        electricalComponent = ElectricalComponentConverter.CreateNetBtsDistribution(component as NetBtsDistribution);
                        BuildNumberOfComponentTerminals(component, electricalComponent);
                        electricalDevice = BuildDevices(component, electricalComponent);
                        // The distribution's product pack goes into _productPacks. The pack
                        // returned here is not used by this case.
                        productPack = BuildCommercialBts(component,
                                                         new List<ElectricalDevice> { electricalDevice });
                        AddToComponentList(component, electricalComponent);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetBtsLighting:
                        //exporter for NetBtsLighting
                        electricalComponent = ElectricalComponentConverter.CreateNetBtsLighting(component as NetBtsLighting);
                        BuildNumberOfComponentTerminals(component, electricalComponent);
                        electricalDevice = BuildDevices(component, electricalComponent);
                        productPack = BuildCommercialBts(component,
                                                         new List<ElectricalDevice> { electricalDevice });
                        // The busway lighting equipment is keyed by its first component id, so
                        // BuildElectricalFunctions can attach the function id to it later.
                        CreateNetBtsLightingEquipment(electricalDevice, productPack, component as NetBtsLighting);
                        AddToComponentList(component, electricalComponent);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetBts:
                        NetBts netBts = component as NetBts;
                        // Direct-link busway runs and cables are not exported as components.
                        // Connections that reference their terminals then find no exported
                        // terminals.
                        if (netBts != null && !(netBts.IsDirectLink))
                        {
                            BuildNumberOfBtsComponents(component);
                        }
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetCable:
                                       //exporter for netcable
                        NetCable netCalble = component as NetCable;
                        if (netCalble != null && !(netCalble.IsDirectLink))
                        {
                            BuildNumberOfCableComponent(component);
                        }
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetMVCable:
                                       //exporter for netmvcable
                        electricalComponent = ElectricalComponentConverter.CreateNetMvCable(component as NetMVCable);
                        this.BuildComponentTerminals(component, electricalComponent, false);
                                       // The MV cable gets one device and a cable pack, with no
                                       // ComponentCount expansion.
                                       this.BuildCommercialCable(component, new List<ElectricalDevice> {BuildDevices(component, electricalComponent)});
                        AddToComponentList(component, electricalComponent);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetVariableSpeedDrive:
                                       //exporter for netvariablespeeddrive
                        BuildNumberofVSD(component);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker:
                                       //exporter for netcircuitbreaker
                        if (component.OwnerFunctionalBlock.BlockType != FunctionalBlockTypeEnumeration.BranchConnectionPoint)
                            if (component.ElectricalComponent.ComponentChangeChoice.Value != SwitchgearChoice.Supplied.ToString())
                            {
                                BuildNumberofCircuitBreaker(component);
                            }
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetSwitch:
                        //exporter for NetSwitch
                        ExportNetSwitch(component);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit:
                        if (component.ElectricalComponent.ComponentChangeChoice.Value != SwitchgearChoice.Supplied.ToString())
                        {
                            BuildNumberOfFuseCombinationUnit(component);
                        }
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetMVProtection:
                                       //exporter for netmvprotection
                        electricalComponent = ElectricalComponentConverter.CreateNetMvProtection(component as NetMVProtection);
                        this.BuildComponentTerminals(component, electricalComponent, false);
                        this.AddToComponentList(component, electricalComponent);
                        break;

                    case ElectricalNetworkComponentTypeEnumeration.NetMVSwitchgear:
                                       //exporter for netmvswitch
                        electricalComponent = ElectricalComponentConverter.CreateNetMvSwitch(component as NetMVSwitchgear);
                        this.BuildComponentTerminals(component, electricalComponent, false);
                        this.AddToComponentList(component, electricalComponent);
                        break;

                    // Surge arresters also export the circuit breakers in their functional block,
                    // as coupled devices.
                    case ElectricalNetworkComponentTypeEnumeration.NetSurgeArrester:
                        BuildNumberofSurgeArrester(component);
                        break;                                    

                }
            }

            // Flattens the per-topology-component lists in dictionary enumeration order. The
            // exported order is not guaranteed to follow insertion.
            List<ElectricalComponent> tempNetworkComponentList = new List<ElectricalComponent>();
            foreach (var c in _componentList.Values)
            {
                tempNetworkComponentList.AddRange(c);
            }
            network.Components.Component = tempNetworkComponentList.ToArray();
            network.Devices.Device = _devices.ToArray();
        }


        /// <summary>
        /// One exported motor per ComponentCount. Motors get no device or product pack here.
        /// </summary>
        private void BuidNumberofAsynchronousMotor(ElectricalNetworkComponent currentComponent)
        {
            // A ComponentCount of zero exports nothing for this component. A null count throws.
            for (int i = 0; i < currentComponent.ElectricalComponent.ComponentCount.Value; i++)
            {

                ElectricalComponent electricalComponent = null;
                electricalComponent = ElectricalComponentConverter.CreateNetMotor(currentComponent as NetAsynchronousMotor);
                this.BuildComponentTerminals(currentComponent, electricalComponent, false);

                AddToComponentList(currentComponent, electricalComponent);
            }
        }

        private void BuildNumberOfSocketLoadComponent(ElectricalNetworkComponent currentComponent)
        {
            for (int i = 0; i < currentComponent.ElectricalComponent.ComponentCount.Value; i++)
            {

                ElectricalComponent electricalComponent = null;
                electricalComponent = ElectricalComponentConverter.CreateNetSocket(currentComponent as NetSocket);
                this.BuildComponentTerminals(currentComponent, electricalComponent, false);
                AddToComponentList(currentComponent, electricalComponent);   
            }
        }

        private void BuildNumberOfLightingLoadComponent(ElectricalNetworkComponent currentComponent)
        {
            for (int i = 0; i < currentComponent.ElectricalComponent.ComponentCount.Value; i++)
            {

                ElectricalComponent electricalComponent = null;
                electricalComponent = ElectricalComponentConverter.CreateNetLighting(currentComponent as NetLighting);
                this.BuildComponentTerminals(currentComponent, electricalComponent, false);
                AddToComponentList(currentComponent, electricalComponent);
            }
        }

        /// <summary>
        /// Terminal export for busbars and busway distribution. A terminal is emitted only when it
        /// is connected, and it is repeated once per copy of the component at the other end (read
        /// from the connection's input terminal owner). For example, a busbar feeding a cable with
        /// ComponentCount 3 gets three terminals for that tap, so each cable copy has its own
        /// endpoint.
        /// </summary>
        private void BuildNumberOfComponentTerminals(ElectricalNetworkComponent currentComponent, ElectricalComponent newComponent)
        {
            List<ElectricalComponentTerminal> tempTerminalList = new List<ElectricalComponentTerminal>();
            newComponent.Terminals = new ElectricalComponentTerminals();
            
            foreach (var ct in currentComponent.AllTerminals.OrderBy(x => x.Value.Type))
            {
                // Unconnected terminals produce no exported terminal, so a busbar with four
                // terminals and two connections exports only the connected ones.
                if(ct.Value.ConnectedConnection!=null)
                {
                // The count comes from the input-side owner of the connection. For a terminal on
                // the input side that owner is this component itself.
                for (int i = 0; i < ct.Value.ConnectedConnection.InputTerminal.OwnerComponent.ElectricalComponent.ComponentCount.Value; i++)
                {
                    ElectricalComponentTerminal electricalComponentTerminal = new ElectricalComponentTerminal
                    {
                        id = ReferenceIdGenerator.NextElectricalComponentTerminalID,
                        Polarity = ConvertEnum.ConvertPolarityKernel(ct.Value.Polarity),
                        PolaritySpecified = true,
                        SystemEarthingManagement = ConvertEnum.ConvertSEA(ct.Value.SEA),
                        SystemEarthingManagementSpecified = true,
                        Voltage = ct.Value.Vr,
                        VoltageSpecified = true

                    };

                    Terminal newTerminal = new Terminal
                        {
                            CurrentComponentTerminal = ct.Value.Id,
                            NewComponentTerminal = electricalComponentTerminal.id
                        };
                    _listTerminal.Add(newTerminal);
                    tempTerminalList.Add(electricalComponentTerminal);
                    }
                }
               
            }
            newComponent.Terminals.Terminal = tempTerminalList.ToArray();
        }
        

        private void BuildNumberOfFuseCombinationUnit(ElectricalNetworkComponent currentComponent)
        {
            ExportNetFuseCombinationUnit(currentComponent);
        }

        private void BuildNumberofCircuitBreaker(ElectricalNetworkComponent currentComponent)
        {
            ExportNetCircuitBreakers(currentComponent);
        }

        private void BuildNumberofSurgeArrester(ElectricalNetworkComponent currentComponent)
        {
            ExportNetSurgeArresters(currentComponent);
        }
        
        /// <summary>
        /// Busway runs: one component and one device per copy, then a single pack whose instances
        /// list every copy.
        /// </summary>
        private void BuildNumberOfBtsComponents(ElectricalNetworkComponent currentComponent)
        {
            ElectricalComponent electricalComponent = null;
            List<ElectricalDevice> devices = new List<ElectricalDevice>();

            for (int i = 0; i < currentComponent.ElectricalComponent.ComponentCount.Value; i++)
            {
                electricalComponent = ElectricalComponentConverter.CreateNetBts(currentComponent as NetBts);
                this.BuildComponentTerminals(currentComponent, electricalComponent, false);
                devices.Add(BuildDevices(currentComponent, electricalComponent));
                AddToComponentList(currentComponent, electricalComponent);
            }

            this.BuildCommercialBts(currentComponent, devices);
        }

        /// <summary>
        /// Cables: one component and one device per copy, then a single cable pack whose instances
        /// list every copy.
        /// </summary>
        private void BuildNumberOfCableComponent(ElectricalNetworkComponent currentComponent)
        {
            ElectricalComponent electricalComponent = null;
            List<ElectricalDevice> devices = new List<ElectricalDevice>();
            for (int i = 0; i < currentComponent.ElectricalComponent.ComponentCount.Value; i++)
            {
                electricalComponent = ElectricalComponentConverter.CreateNetCable(currentComponent as NetCable);
                this.BuildComponentTerminals(currentComponent, electricalComponent, false);
                devices.Add(BuildDevices(currentComponent, electricalComponent));
                AddToComponentList(currentComponent, electricalComponent);
            }
            this.BuildCommercialCable(currentComponent, devices);
        }

        private void BuildNumberOfPassiveLoadComponent(ElectricalNetworkComponent currentComponent)
        {
            for (int i = 0; i < currentComponent.ElectricalComponent.ComponentCount.Value; i++)
            {

                ElectricalComponent electricalComponent = null;
                electricalComponent = ElectricalComponentConverter.CreateNetLoad(currentComponent as NetLoad);
                this.BuildComponentTerminals(currentComponent, electricalComponent, false);
                AddToComponentList(currentComponent, electricalComponent);
            }
        }

        /// <summary>
        /// Variable speed drives: one component and one device per copy, then a single drive pack.
        /// </summary>
        private void BuildNumberofVSD(ElectricalNetworkComponent currentComponent)
        {
            ElectricalComponent electricalComponent = null;
            List<ElectricalDevice> devices = new List<ElectricalDevice>();
            for (int i = 0; i < currentComponent.ElectricalComponent.ComponentCount.Value; i++)
            {
                electricalComponent = ElectricalComponentConverter.CreateNetVariableSpeedDrive(currentComponent as NetVariableSpeedDrive);
                this.BuildComponentTerminals(currentComponent, electricalComponent, false);
                devices.Add(BuildDevices(currentComponent, electricalComponent));
                AddToComponentList(currentComponent, electricalComponent);
            }
            this.BuildCommercialVariableSpeedDrive(currentComponent, devices);
        }

        /// <summary>
        /// Builds the equipment for a busway lighting run from its single device and pack. It is
        /// keyed in _equipmentDictionary by the device's first component id, which must be unique.
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        private void CreateNetBtsLightingEquipment(ElectricalDevice device, ProductPack pack, NetBtsLighting netBtsLighting)
        {
            Equipment eqpTemp = new Equipment
            {
                id = ReferenceIdGenerator.NextEquipmentID,
                Properties = new EquipmentProperties() { Name = netBtsLighting.Name.ToString() }
            };

            Equipment_Electrical electricalTemp = ElectricalEquipmentConverter.CreateNetBtsLighting(netBtsLighting, _currentElectricalNetwork.ElectricalDistributionSolutionItem.Frequency.Value);
            electricalTemp.Devices = new string[] { device.id };

            Equipment_Commercial comercialTemp = ComercialEquipmentGenearator.CommercialCreateNetBtsLighting(netBtsLighting, pack.id, _currentElectricalNetwork.ElectricalDistributionSolutionItem.Frequency.Value);

            eqpTemp.Electrical = electricalTemp;
            eqpTemp.Commercial = comercialTemp;

            _equipmentDictionary.Add(device.Components[0], eqpTemp);
        }

        /// <summary>
        /// Maps each component of the device to the pack. When a component is already mapped, the
        /// first pack wins, so later packs (for example a separate RCD) do not replace it in
        /// equipment lists.
        /// </summary>
        private void FillProductDictionary(ElectricalDevice device, string productpackId)
        {
            foreach (var compId in device.Components)
            {
                if (!_componentToProductMapper.ContainsKey(compId))
                    _componentToProductMapper.Add(compId, productpackId);
            }
        }

        /// <summary>
        /// Duplicate device and function ids are removed, but product pack ids go through as
        /// collected.
        /// </summary>
        private void CreateNetBtsDistributionEquipment(List<string> deviceIds, List<string> functionIds, List<string> productPackIds, NetBtsDistribution netBtsDistribution)
        {
            Equipment eqpTemp = new Equipment
            {
                id = ReferenceIdGenerator.NextEquipmentID,
                Properties = new EquipmentProperties() { Name = netBtsDistribution.Name.ToString() }
            };

            Equipment_Electrical electricalTemp = ElectricalEquipmentConverter.CreateNetBtsDistribution(netBtsDistribution, _currentElectricalNetwork.ElectricalDistributionSolutionItem.Frequency.Value);
            electricalTemp.Functions = functionIds.Distinct().ToArray();
            electricalTemp.Devices = deviceIds.Distinct().ToArray();

            Equipment_Commercial comercialTemp = ComercialEquipmentGenearator.CommercialCreateNetBtsDistribution(netBtsDistribution, productPackIds, _currentElectricalNetwork.ElectricalDistributionSolutionItem.Frequency.Value);

            eqpTemp.Electrical = electricalTemp;
            eqpTemp.Commercial = comercialTemp;

            _listEquipment.Add(eqpTemp);
        }

        private void CreateNetLvSwitchBoardEquipment(List<string> deviceIds, List<string> functionIds, List<string> productPackIds, NetLVSwitchboard item)
        {
            Equipment eqpTemp = new Equipment
            {
                id = ReferenceIdGenerator.NextEquipmentID,
                Properties = new EquipmentProperties() { Name = item.Name.ToString() }
            };

            Equipment_Electrical electricalTemp = ElectricalEquipmentConverter.CreateNetLVSwitchBoard(item, _currentElectricalNetwork.ElectricalDistributionSolutionItem.Frequency.Value);
            electricalTemp.Functions = functionIds.Distinct().ToArray();
            electricalTemp.Devices = deviceIds.Distinct().ToArray();

            Equipment_Commercial comercialTemp = ComercialEquipmentGenearator.CommercialCreateNetLVSwitchBoard(item, productPackIds, _currentElectricalNetwork.ElectricalDistributionSolutionItem.Frequency.Value);

            eqpTemp.Electrical = electricalTemp;
            eqpTemp.Commercial = comercialTemp;

            _listEquipment.Add(eqpTemp);
        }


        /// <summary>
        /// Exports a fuse combination unit. Each copy is the fuse plus, when there is an RCD, an
        /// RCD component. An integrated RCD shares one device with the fuse. A separate RCD gets
        /// its own device and later its own pack, linked to the fuse pack id.
        /// </summary>
        private void ExportNetFuseCombinationUnit(ElectricalNetworkComponent currentComponent)
        {
            NetFuseCombinationUnit netFuse = currentComponent as NetFuseCombinationUnit;
            if (netFuse == null)
            {
                return;
            }

            // Only three of these buckets are used here. The full set keeps the same keys across
            // all protection exporters.
            Dictionary<DeviceType, List<ElectricalDevice>> deviceTypeMapper = new Dictionary<DeviceType, List<ElectricalDevice>>();
            deviceTypeMapper.Add(DeviceType.OnlyCircuitBreaker, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.SeparatedRCD, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.WithContactor, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.WithSoftStarter, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.WithThermalRelay, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.IntegratedRCD, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.None, new List<ElectricalDevice>());

            if(currentComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
            {
                for (int i = 0; i < currentComponent.ElectricalComponent.ComponentCount.Value; i++)
                {
                    ElectricalComponent fuseComponent = ElectricalComponentConverter.CreateNetFuseCombinationUnit(netFuse);
                    if (fuseComponent != null)
                    {
                        BuildComponentTerminals(currentComponent, fuseComponent, false);
                        // The RCD terminals are built with isExclude = true, so they are reached
                        // only through the dummy wiring in connection building.
                        if (netFuse.ElectricalComponent.HasRcd.Value)
                        {
                            ElectricalComponent fuseRCD = ElectricalComponentConverter.CreateFuseRcd(netFuse);
                            this.BuildComponentTerminals(currentComponent, fuseRCD, true);
                            if (netFuse.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                            {
                                deviceTypeMapper[DeviceType.IntegratedRCD].Add(BuildDevices(currentComponent, fuseComponent, fuseRCD));
                            }
                            else
                            {
                                deviceTypeMapper[DeviceType.None].Add(BuildDevices(currentComponent, fuseComponent));
                                deviceTypeMapper[DeviceType.SeparatedRCD].Add(BuildDevices(currentComponent, fuseRCD));
                            }
                            AddToComponentList(currentComponent, fuseComponent, fuseRCD);
                        }
                        else
                        {
                            deviceTypeMapper[DeviceType.OnlyCircuitBreaker].Add(BuildDevices(currentComponent, fuseComponent));
                            AddToComponentList(currentComponent, fuseComponent);
                        }
                    }
                }

                // Packs are built once, after the loop, so one pack covers all copies of the unit.
                if (netFuse.ElectricalComponent.HasRcd.Value)
                {
                    if (netFuse.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                    {
                        BuildCommercialFuse(currentComponent, deviceTypeMapper[DeviceType.IntegratedRCD]);
                    }
                    else
                    {
                        // With a separate RCD, the RCD pack is built with the fuse pack's id.
                        ProductPack noneRpdProductPack = BuildCommercialFuseCombinationUnit(currentComponent, deviceTypeMapper[DeviceType.None]);
                        BuildCommercialSepearatedRCD(currentComponent, deviceTypeMapper[DeviceType.SeparatedRCD], noneRpdProductPack.id);
                    }
                }
                else
                {
                    BuildCommercialFuse(currentComponent, deviceTypeMapper[DeviceType.OnlyCircuitBreaker]);
                }
            }
        }

        /// <summary>
        /// Exports a switch as a single component (ComponentCount is not used), with an optional
        /// RCD split the same way as for circuit breakers.
        /// </summary>
        private void ExportNetSwitch(ElectricalNetworkComponent currentComponent)
        {
            Dictionary<DeviceType, List<ElectricalDevice>> deviceTypeMapper = new Dictionary<DeviceType, List<ElectricalDevice>>();
            deviceTypeMapper.Add(DeviceType.OnlyCircuitBreaker, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.SeparatedRCD, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.WithContactor, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.WithSoftStarter, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.WithThermalRelay, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.IntegratedRCD, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.None, new List<ElectricalDevice>());

            if (currentComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetSwitch)
            {
                ElectricalComponent switchComponent = null;
                NetSwitch netSwitch = currentComponent as NetSwitch;
                switchComponent = ElectricalComponentConverter.CreateNetSwitch(netSwitch);
                this.BuildComponentTerminals(currentComponent, switchComponent, false);
                // The null check guards only this branch. The later HasRcd read dereferences
                // netSwitch directly, so a non-NetSwitch object of this type throws there.
                if (netSwitch != null && netSwitch.ElectricalComponent.HasRcd.Value)
                {
                    ElectricalComponent switchRCD = ElectricalComponentConverter.CreateSwitchRcd(netSwitch);
                    this.BuildComponentTerminals(currentComponent, switchRCD, true);
                    if (netSwitch.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                    {
                        deviceTypeMapper[DeviceType.IntegratedRCD].Add(BuildDevices(currentComponent, switchComponent, switchRCD));
                    }
                    else
                    {
                        deviceTypeMapper[DeviceType.None].Add(BuildDevices(currentComponent, switchComponent));
                        deviceTypeMapper[DeviceType.SeparatedRCD].Add(BuildDevices(currentComponent, switchRCD));
                    }
                    AddToComponentList(currentComponent, switchComponent, switchRCD);
                }
                else
                {
                    deviceTypeMapper[DeviceType.OnlyCircuitBreaker].Add(BuildDevices(currentComponent, switchComponent));
                    AddToComponentList(currentComponent, switchComponent);
                }

                if (netSwitch.ElectricalComponent.HasRcd.Value)
                {
                    if (netSwitch.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                    {
                        this.BuildCommercialSwitch(currentComponent, deviceTypeMapper[DeviceType.IntegratedRCD]);
                    }
                    else
                    {
                        ProductPack noneRpdProductPack = this.BuildCommercialSwitchComponentUnit(currentComponent, deviceTypeMapper[DeviceType.None]);
                        this.BuildCommercialSepearatedRCD(currentComponent, deviceTypeMapper[DeviceType.SeparatedRCD], noneRpdProductPack.id);
                    }
                }
                else
                {
                    this.BuildCommercialSwitch(currentComponent, deviceTypeMapper[DeviceType.OnlyCircuitBreaker]);
                }
            }
        }

    

        /// <summary>
        /// Exports a circuit breaker per copy: the breaker, an optional RCD (integrated or
        /// separate), a contactor for HasContactor and another for NeedModularContactor, a soft
        /// starter when the block holds a motor, and a thermal relay when one was sized. Commercial
        /// packs follow after the loop, one per accessory type, covering all copies.
        /// </summary>
        private void ExportNetCircuitBreakers(ElectricalNetworkComponent currentComponent)
        {
            NetCircuitBreaker netCircuit = currentComponent as NetCircuitBreaker;
            if (netCircuit == null)
            {
                return;
            }

            // currentSolution is used only for the thermal relay voltage range. If the solution is
            // not a CircuitBreakerSolution and a relay exists, this throws at that point.
            CircuitBreakerSolution currentSolution = netCircuit.CurrentSolution as CircuitBreakerSolution;

            Dictionary<DeviceType, List<ElectricalDevice>> deviceTypeMapper = new Dictionary<DeviceType, List<ElectricalDevice>>();
            deviceTypeMapper.Add(DeviceType.OnlyCircuitBreaker, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.SeparatedRCD, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.WithContactor, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.WithSoftStarter, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.WithThermalRelay, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.IntegratedRCD, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.None, new List<ElectricalDevice>());


            if (currentComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
            {
                
                ElectricalComponent circuitBreaker = null;
                List<ElectricalDevice> modularContactorDevices = new List<ElectricalDevice>();
                for (int i = 0; i < currentComponent.ElectricalComponent.ComponentCount.Value; i++)
                {
                    circuitBreaker = ElectricalComponentConverter.CreateNetCircuitBreaker(netCircuit);
                    if (circuitBreaker != null)
                    {
                        this.BuildComponentTerminals(currentComponent, circuitBreaker, false);
                        if (netCircuit.ElectricalComponent.HasRcd.Value)
                        {
                            ElectricalComponent rcdComponent = ElectricalComponentConverter.CreateRcd(netCircuit);
                            this.BuildComponentTerminals(currentComponent, rcdComponent, true);
                            if (netCircuit.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                            {
                                deviceTypeMapper[DeviceType.IntegratedRCD].Add(BuildDevices(currentComponent, circuitBreaker, rcdComponent));
                            }
                            else
                            {
                                deviceTypeMapper[DeviceType.None].Add(BuildDevices(currentComponent, circuitBreaker));
                                deviceTypeMapper[DeviceType.SeparatedRCD].Add(BuildDevices(currentComponent, rcdComponent));
                            }
                            AddToComponentList(currentComponent, circuitBreaker, rcdComponent);
                        }
                        else
                        {
                            deviceTypeMapper[DeviceType.OnlyCircuitBreaker].Add(BuildDevices(currentComponent, circuitBreaker));
                            AddToComponentList(currentComponent, circuitBreaker);
                        }
                        // Modular contactors are kept apart from the WithContactor bucket, so each
                        // contactor pack lists only the devices of its own kind.
                        if (netCircuit.ElectricalComponent.HasContactor.Value)
                        {
                            ElectricalComponent contactorComponent = ElectricalComponentConverter.CreateContactor(netCircuit);
                            this.BuildComponentTerminals(currentComponent, contactorComponent, true);
                            deviceTypeMapper[DeviceType.WithContactor].Add(BuildDevices(currentComponent, contactorComponent));
                            AddToComponentList(currentComponent, contactorComponent);
                        }

                        if(netCircuit.ElectricalComponent.NeedModularContactor !=null && netCircuit.ElectricalComponent.NeedModularContactor.Value )
                        {
                            ElectricalComponent contactorComponent = ElectricalComponentConverter.CreateContactor(netCircuit);
                            this.BuildComponentTerminals(currentComponent, contactorComponent, true);
                            modularContactorDevices.Add(BuildDevices(currentComponent, contactorComponent));
                            AddToComponentList(currentComponent, contactorComponent);
                        }

                        if (netCircuit.ElectricalComponent.HasSoftStarter.Value)
                        {
                            // A soft starter is exported only when the breaker sits in a motor
                            // load block that has an asynchronous motor. Otherwise the flag has no
                            // effect on components, though a soft starter pack is still built
                            // below with an empty device list.
                            MotorLoadBlock motorLoadBlock = netCircuit.OwnerFunctionalBlock as MotorLoadBlock;
                            if (motorLoadBlock != null)
                            {
                                var netAsyncMotor = motorLoadBlock.RetrieveNetworkComponent(ElectricalNetworkComponentTypeEnumeration.NetAsynchronousMotor) as NetAsynchronousMotor;

                                if (netAsyncMotor != null)
                                {
                                    ElectricalComponent softStarterComponent = ElectricalComponentConverter.CreateSoftStarter(netCircuit, netAsyncMotor);
                                    this.BuildComponentTerminals(currentComponent, softStarterComponent, true);
                                    deviceTypeMapper[DeviceType.WithSoftStarter].Add(BuildDevices(currentComponent, softStarterComponent));
                                    AddToComponentList(currentComponent, softStarterComponent);
                                }
                            }
                        }

                        // A thermal relay counts as present when its sizing has a current solution
                        // with a non-empty id.
                        if (netCircuit.ThermalRelaySizingResult.CurrentSolution != null && netCircuit.ThermalRelaySizingResult.CurrentSolution.Id != Guid.Empty)
                        {
                            ElectricalComponent thermalRelayComponent = ElectricalComponentConverter.CreateThermalRelay(netCircuit);
                            this.BuildComponentTerminals(currentComponent, thermalRelayComponent, true);
                            deviceTypeMapper[DeviceType.WithThermalRelay].Add(BuildDevices(currentComponent, thermalRelayComponent));
                            AddToComponentList(currentComponent, thermalRelayComponent);
                        }
                    }
                }

                if (netCircuit.ElectricalComponent.HasRcd.Value)
                {
                    if (netCircuit.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                    {
                        this.BuildCommercialCircuitBreaker(currentComponent, deviceTypeMapper[DeviceType.IntegratedRCD]);
                    }
                    else
                    {
                        ProductPack noneRpdProductPack = this.BuildCommercialCB(currentComponent, deviceTypeMapper[DeviceType.None]);
                        this.BuildCommercialSepearatedRCD(currentComponent, deviceTypeMapper[DeviceType.SeparatedRCD], noneRpdProductPack.id);
                    }
                }
                else
                {
                    this.BuildCommercialCircuitBreaker(currentComponent, deviceTypeMapper[DeviceType.OnlyCircuitBreaker]);
                }

                if (netCircuit.ElectricalComponent.HasContactor.Value)
                {
                    this.BuildCommercialContactor(currentComponent, deviceTypeMapper[DeviceType.WithContactor]);
                }

                if (netCircuit.ElectricalComponent.NeedModularContactor!=null && netCircuit.ElectricalComponent.NeedModularContactor.Value)
                {
                    this.BuildModularContactor(currentComponent, modularContactorDevices);
                }

                if (netCircuit.ElectricalComponent.HasSoftStarter.Value)
                {
                    this.BuildCommercialSoftStarter(currentComponent, deviceTypeMapper[DeviceType.WithSoftStarter]);
                }


                // circuitBreaker is not null only if the last copy converted. This keeps the relay
                // pack from being built when no breaker was produced.
                if (netCircuit.ThermalRelaySizingResult.CurrentSolution != null && netCircuit.ThermalRelaySizingResult.CurrentSolution.Id != Guid.Empty && circuitBreaker != null)
                {
                    this.BuildCommercialThermalRelay(currentComponent, deviceTypeMapper[DeviceType.WithThermalRelay],
                                                     currentSolution.IBreakDevice.VoltageMin,
                                                     currentSolution.IBreakDevice.VoltageMax);
                }
            }
        }

        /// <summary>
        /// Exports a surge arrester together with the circuit breakers of its functional block.
        /// Depending on whether the disconnector and the breaker's RCD are integrated, it groups
        /// arrester, breaker and RCD into shared or separate devices, then builds matching packs.
        /// </summary>
        private void ExportNetSurgeArresters(ElectricalNetworkComponent currentComponent)
        {
            NetSurgeArrester netSurgeArrester = currentComponent as NetSurgeArrester;
            ElectricalComponent circuitBreaker = null;
            ElectricalNetworkComponent circuitBreakerComponent = null;
            if (netSurgeArrester == null)
            {
                return;
            }

            Dictionary<DeviceType, List<ElectricalDevice>> deviceTypeMapper = new Dictionary<DeviceType, List<ElectricalDevice>>();
            deviceTypeMapper.Add(DeviceType.IntegratedSPD, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.SeparatedSPD, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.IntegratedRCD, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.SeparatedRCD, new List<ElectricalDevice>());
            deviceTypeMapper.Add(DeviceType.None, new List<ElectricalDevice>());


            if (currentComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetSurgeArrester)
            {
               
                ElectricalComponent SurgeArrester = null;
                for (int i = 0; i < currentComponent.ElectricalComponent.ComponentCount.Value; i++)
                {
                    SurgeArrester = ElectricalComponentConverter.CreateNetSurgeArrester(netSurgeArrester);
                    if (netSurgeArrester != null)
                    {
                        this.BuildComponentTerminals(currentComponent, SurgeArrester, false);

                        // The first sorted component of the block is taken as the associated
                        // breaker for devices and packs. The cast below assumes it is a
                        // NetCircuitBreaker.
                        List<ElectricalNetworkComponent> components = netSurgeArrester.OwnerFunctionalBlock.SortedElectricalComponents();

                        // An empty block throws here.
                        circuitBreakerComponent = components[0];
                        // Every NetCircuitBreaker in the block is converted again for each
                        // arrester copy, separately from the plain breaker export, which skips
                        // breakers in branch connection points.
                        foreach (var component in components.OfType<NetCircuitBreaker>())
                        {
                            if (component != null)
                            {
                                circuitBreaker = ElectricalComponentConverter.CreateNetCircuitBreaker(component);
                                this.BuildComponentTerminals(component, circuitBreaker, false);
                                if (component.ElectricalComponent.HasRcd.Value)
                                {
                                    ElectricalComponent rcdComponent = ElectricalComponentConverter.CreateRcd(component);
                                    this.BuildComponentTerminals(component, rcdComponent, true);
                                    if (component.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                                    {
                                        if (netSurgeArrester.CurrentSolution.DisconnectorType.ToString() == "Integrated")
                                        {
                                            deviceTypeMapper[DeviceType.IntegratedSPD].Add(BuildDevices(currentComponent, SurgeArrester, circuitBreaker, rcdComponent));
                                        }
                                        else
                                        {
                                            deviceTypeMapper[DeviceType.None].Add(BuildDevices(currentComponent, SurgeArrester));
                                            // Separated devices are credited to the first block
                                            // component (circuitBreakerComponent), not to the
                                            // breaker being iterated. With several breakers in the
                                            // block, all of them are grouped under the first.
                                            deviceTypeMapper[DeviceType.IntegratedRCD].Add(BuildDevices(circuitBreakerComponent, circuitBreaker, rcdComponent));
                                        }
                                    }
                                    else
                                    {
                                        if (netSurgeArrester.CurrentSolution.DisconnectorType.ToString() == "Integrated")
                                        {
                                            deviceTypeMapper[DeviceType.IntegratedSPD].Add(BuildDevices(currentComponent, SurgeArrester, circuitBreaker));
                                            deviceTypeMapper[DeviceType.SeparatedRCD].Add(BuildDevices(circuitBreakerComponent, rcdComponent));
                                        }
                                        else
                                        {
                                            deviceTypeMapper[DeviceType.None].Add(BuildDevices(currentComponent, SurgeArrester));
                                            deviceTypeMapper[DeviceType.SeparatedSPD].Add(BuildDevices(circuitBreakerComponent, circuitBreaker));
                                            deviceTypeMapper[DeviceType.SeparatedRCD].Add(BuildDevices(circuitBreakerComponent, rcdComponent));
                                        }
                                    }
                                    // The arrester and the breaker/RCD are recorded under
                                    // different topology keys, so each gets its own electrical
                                    // function.
                                    AddToComponentList(currentComponent, SurgeArrester);
                                    AddToComponentList(circuitBreakerComponent, circuitBreaker, rcdComponent);
                                }
                                else
                                {
                                    if (netSurgeArrester.CurrentSolution.DisconnectorType.ToString() == "Integrated")
                                    {
                                        deviceTypeMapper[DeviceType.IntegratedSPD].Add(BuildDevices(currentComponent, SurgeArrester, circuitBreaker));
                                       
                                    }
                                    else
                                    {
                                        deviceTypeMapper[DeviceType.None].Add(BuildDevices(currentComponent, SurgeArrester));
                                        deviceTypeMapper[DeviceType.SeparatedSPD].Add(BuildDevices(circuitBreakerComponent, circuitBreaker));
                                    }
                                    // With no RCD, the breaker is stored under the arrester's key,
                                    // unlike the RCD case above.
                                    AddToComponentList(currentComponent, SurgeArrester, circuitBreaker);
                                }
                            }
                        }
                        // Pack creation sits inside the copy loop but runs only on the last copy,
                        // so one set of packs covers the devices of all copies.
                        if (i < currentComponent.ElectricalComponent.ComponentCount.Value - 1)
                            continue;
                        NetCircuitBreaker netCircuitBreaker = circuitBreakerComponent as NetCircuitBreaker;
                        if (netCircuitBreaker.ElectricalComponent.HasRcd.Value)
                        {
                            if (netCircuitBreaker.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                            {
                                if (netSurgeArrester.CurrentSolution.DisconnectorType.ToString() == "Integrated")
                                {
                                    this.BuildCommercialSurgeArrester(currentComponent, deviceTypeMapper[DeviceType.IntegratedSPD]);
                                }
                                else
                                {
                                    this.BuildCommercialSPD(currentComponent, deviceTypeMapper[DeviceType.None]);
                                    this.BuildCommercialCircuitBreaker(circuitBreakerComponent, deviceTypeMapper[DeviceType.IntegratedRCD]);
                                }
                            }
                            else
                            {
                                if (netSurgeArrester.CurrentSolution.DisconnectorType.ToString() == "Integrated")
                                {
                                    ProductPack noneRpdProductPack = this.BuildCommercialSurgeArrester(currentComponent, deviceTypeMapper[DeviceType.IntegratedSPD]);
                                    this.BuildCommercialSepearatedRCD(circuitBreakerComponent, deviceTypeMapper[DeviceType.SeparatedRCD], noneRpdProductPack.id);
                                }
                                else
                                {
                                    this.BuildCommercialSPD(currentComponent, deviceTypeMapper[DeviceType.None]);
                                    ProductPack noneRpdProductPack = this.BuildCommercialCB(circuitBreakerComponent, deviceTypeMapper[DeviceType.SeparatedSPD]);
                                    this.BuildCommercialSepearatedRCD(circuitBreakerComponent, deviceTypeMapper[DeviceType.SeparatedRCD], noneRpdProductPack.id);
                                }
                            }
                        }
                        else
                        {
                            if (netSurgeArrester.CurrentSolution.DisconnectorType.ToString() == "Integrated")
                            {
                                this.BuildCommercialSurgeArrester(currentComponent, deviceTypeMapper[DeviceType.IntegratedSPD]);
                            }
                            else
                            {
                                this.BuildCommercialSPD(currentComponent, deviceTypeMapper[DeviceType.None]);
                                this.BuildCommercialCircuitBreaker(circuitBreakerComponent, deviceTypeMapper[DeviceType.SeparatedSPD]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Device grouping two components, a protection device and its integrated RCD, under one
        /// product instance. Both component ids map to this device.
        /// </summary>
        private ElectricalDevice BuildDevices(ElectricalNetworkComponent currentComponent, ElectricalComponent circuitBreakerComponent, ElectricalComponent rcdComponent)
        {
            ElectricalDevice electricalDevice;

            ElectricalDevice tempElectricalDevice = new ElectricalDevice
            {
                id = ReferenceIdGenerator.NextElectricalDeviceID,
                ProductInstance = ReferenceIdGenerator.NextProductInstanceID,
                FunctionalName = currentComponent.Name.Value,
                Components = new[] {circuitBreakerComponent.id, rcdComponent.id}
            };
            electricalDevice = tempElectricalDevice;
            FillDeviceDictionary(circuitBreakerComponent.id, electricalDevice.id);
            FillDeviceDictionary(rcdComponent.id, electricalDevice.id);
            _devices.Add(electricalDevice);

            return electricalDevice;
        }

        /// <summary>
        /// Device grouping an arrester, breaker and RCD when both the disconnector and the RCD are
        /// integrated.
        /// </summary>
        private ElectricalDevice BuildDevices(ElectricalNetworkComponent currentComponent, ElectricalComponent SurgeArresterComponent, ElectricalComponent circuitBreakerComponent, ElectricalComponent rcdComponent)
        {
            ElectricalDevice electricalDevice;

            ElectricalDevice tempElectricalDevice = new ElectricalDevice
            {
                id = ReferenceIdGenerator.NextElectricalDeviceID,
                ProductInstance = ReferenceIdGenerator.NextProductInstanceID,
                FunctionalName = currentComponent.Name.Value,
                Components = new[] { SurgeArresterComponent.id, circuitBreakerComponent.id, rcdComponent.id }
            };
            electricalDevice = tempElectricalDevice;
            FillDeviceDictionary(SurgeArresterComponent.id, electricalDevice.id);
            FillDeviceDictionary(circuitBreakerComponent.id, electricalDevice.id);
            FillDeviceDictionary(rcdComponent.id, electricalDevice.id);
            _devices.Add(electricalDevice);

            return electricalDevice;
        }

        /// <summary>
        /// The first device recorded for a component wins. Later devices do not overwrite it.
        /// </summary>
        private void FillDeviceDictionary(string componentId, string deviceId)
        {
            if (!_componentToDeviceMapper.ContainsKey(componentId))
                _componentToDeviceMapper.Add(componentId, deviceId);
        }

        private void BuildCommercialRcd(ElectricalNetworkComponent currentComponent, List<ElectricalDevice> electricalDevice)
        {
            if (currentComponent is NetCircuitBreaker)
            {
                this.BuildCommercialCircuitBreaker(currentComponent, electricalDevice).ResidualCurrentDevice = ProductPackConverter.ConvertRCD(currentComponent);
            }
            if (currentComponent is NetSwitch)
            {
                this.BuildCommercialSwitch(currentComponent, electricalDevice).ResidualCurrentDevice = ProductPackConverter.ConvertRCD(currentComponent);
            }
        }

        private void ExportNetMvProtection(ElectricalNetworkComponent currentComponent)
        {
            
            if (currentComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetMVProtection)
            {
                NetMVProtection netMVProtection = currentComponent as NetMVProtection;
                if (netMVProtection == null)
                {
                    return;
                }
                ElectricalComponent MVProtectionComponent = ElectricalComponentConverter.CreateNetMvProtection(netMVProtection);
                
                if (MVProtectionComponent != null)
                {
                    AddToComponentList(currentComponent, MVProtectionComponent);
                }
            }
        }

        /// <summary>
        /// Single-component device. Every call advances both the device and the product-instance id
        /// generators.
        /// </summary>
        private ElectricalDevice BuildDevices(ElectricalNetworkComponent currentComponent, ElectricalComponent newComponent)
        {
            ElectricalDevice electricalDevice;

            ElectricalDevice tempElectricalDevice = new ElectricalDevice
            {
                id = ReferenceIdGenerator.NextElectricalDeviceID,
                ProductInstance = ReferenceIdGenerator.NextProductInstanceID,
                FunctionalName = currentComponent.Name.Value,
                Components = new[] {newComponent.id}
            };
            electricalDevice = tempElectricalDevice;
            _devices.Add(electricalDevice);
            FillDeviceDictionary(newComponent.id, electricalDevice.id);
            return electricalDevice;
        }

        /// <summary>
        /// Exports one terminal per topology terminal, ordered by terminal type so the order is the
        /// same for every copy. Connection building relies on Terminal[0] and Terminal[1] following
        /// that order.
        /// </summary>
        private void BuildComponentTerminals(ElectricalNetworkComponent currentComponent, ElectricalComponent newComponent, bool isExclude)
        {
            int count = 0;
            newComponent.Terminals = new ElectricalComponentTerminals();
            // The array is sized from AllTerminals.Count, and the loop fills exactly that many
            // slots, so it has no null holes.
            newComponent.Terminals.Terminal = new ElectricalComponentTerminal[currentComponent.AllTerminals.Count];
            foreach (var ct in currentComponent.AllTerminals.OrderBy(x => x.Value.Type))
            {
                ElectricalComponentTerminal electricalComponentTerminal = new ElectricalComponentTerminal
                    {
                        id = ReferenceIdGenerator.NextElectricalComponentTerminalID,
                        Polarity = ConvertEnum.ConvertPolarityKernel(ct.Value.Polarity),
                        PolaritySpecified = true,
                        SystemEarthingManagement = ConvertEnum.ConvertSEA(ct.Value.SEA),
                        SystemEarthingManagementSpecified = true,
                        Voltage = ct.Value.Vr,
                        VoltageSpecified = true

                    };

                Terminal newTerminal = new Terminal
                    {
                        CurrentComponentTerminal = ct.Value.Id,
                        NewComponentTerminal = electricalComponentTerminal.id
                    };

                newComponent.Terminals.Terminal[count] = electricalComponentTerminal;
                count++;

                // Components built with isExclude = true (residual-current devices, contactors,
                // soft starters, thermal relays) are kept out of _listTerminal. No topology
                // connection can then pick them by CurrentComponentTerminal, and they are only
                // wired through the dummy logic.
                if (!isExclude)
                {
                    _listTerminal.Add(newTerminal);
                }
            }
        }



        /// <summary>
        /// Returns the mapping records for a component's first two exported terminals. A terminal
        /// with no record in _listTerminal gets a fresh record holding only its exported id, so the
        /// caller always receives two non-null values.
        /// </summary>
        private Tuple<Terminal, Terminal> GetTerminals(ElectricalComponent comp)
        {
            var ec_term1 = comp.Terminals.Terminal[0];
            var ec_term2 = comp.Terminals.Terminal[1];
            
            Terminal first = _listTerminal.Find(x => x.NewComponentTerminal == ec_term1.id);
            Terminal second = _listTerminal.Find(x => x.NewComponentTerminal == ec_term2.id);

            if (first == null)
            {
                first = new Terminal();
                first.NewComponentTerminal = ec_term1.id;
            }
            if (second == null)
            {
                second = new Terminal();
                second.NewComponentTerminal = ec_term2.id;
            }

            return new Tuple<Terminal, Terminal>(first, second);
        }
        /// <summary>
        /// Builds every power connection by pairing exported terminals on side B (input terminal of
        /// a topology connection) with terminals on side A (output terminal), index by index.
        /// Pairing is positional, so terminalB[i] and terminalA[i] must describe the same physical
        /// link. That works only because each list is filled in the same order: component terminals
        /// were registered in _listTerminal in creation order, and the dummy lists walk components
        /// in the same sequence.
        /// </summary>
        private void BuildComponentConnections(ElectricalNetwork network)
        {
            network.PowerConnections = new ElectricalNetworkPowerConnections();
            List<Terminal> terminalB = new List<Terminal>();
            List<Terminal> terminalA = new List<Terminal>();
            List<ElectricalComponentConnection> electricalComponentConnectionList = new List<ElectricalComponentConnection>();
           

            foreach (var connection in _currentElectricalNetwork.Connections.Values)
            {
                terminalB.Clear();
                terminalA.Clear();
                // IsConnectMotorContactApplicable is a virtual hook that returns false here, so
                // this branch only runs in a derived exporter that overrides it. When it runs, it
                // assumes the output side owns at least one exported component (the contactors)
                // and the input side owns at least one (the motor). Otherwise the indexers and [0]
                // throw.
                if (IsConnectMotorContactApplicable(connection, _componentList))
                {
                    var contactors = _componentList[connection.NetworkComponentOutput];
                    var motor = _componentList[connection.NetworkComponentInput][0];

                    // GetTerminals reads Terminal[0] and Terminal[1], so every component used in
                    // this branch must have at least two exported terminals.
                    var motor_term = GetTerminals(motor);
                    var cont1_term = GetTerminals(contactors[0]);
                        
                    // The motor's first terminal opens side B. The first contactor's second
                    // terminal closes side A after the loop, so the chain reads motor -> extra
                    // contactors -> first contactor. For one motor and three contactors, B =
                    // [motor.1, c1.1, c2.1] and A = [c1.2, c2.2, c0.2], which gives three
                    // connections.
                    terminalB.Add(motor_term.Item1);

                    for (int ci = 1; ci < contactors.Count; ci++)
                    {
                        var cont2_term = GetTerminals(contactors[ci]);
                        // The second contactor is linked only when the first contactor's
                        // functional name has no residual-current dummy components. If a dummy
                        // exists, it is wired through the dummy path, and linking it here would
                        // connect it twice.
                        if (ci == 1)
                        {
                            string type =
                                connection.NetworkComponentOutput.ElectricalNetworkComponentType.ToString();

                            if (GetListOfDummyTerminals(contactors[0].FunctionalName, type, network).Count == 0)
                            {
                                terminalB.Add(cont2_term.Item1);
                                terminalA.Add( cont2_term.Item2);
                            }
                        }
                        else
                        {
                            terminalB.Add(cont2_term.Item1);
                            terminalA.Add(cont2_term.Item2);
                        }
                    }
                    terminalA.Add(cont1_term.Item2);
                }
                else
                {
                    // Inputs owned by any branch-connection-point block get special handling. Only
                    // the branch's second terminal is compared against this connection by name, to
                    // tell the through connection from the tapped one.
                    if (connection.InputTerminal.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BranchConnectionPoint
                        || connection.InputTerminal.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BranchConnectionPointCore
                        || connection.InputTerminal.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BranchConnectionPointDistribution
                        || connection.InputTerminal.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BranchConnectionPointPlug)
                    {
                        List<TopologyTerminal> branchConnectionTerminals = connection.InputTerminal.OwnerFunctionalBlock.AllTerminals.Values.ToList();
                        // A branch block with a single terminal adds nothing to either list. Its
                        // connection then falls to the count comparison below with both lists
                        // empty and produces no connection.
                        if (branchConnectionTerminals.Count > 1)
                        {
                            // If the second terminal of the branch block is not connected, no
                            // connection matches it.
                            string otherConnectionName = branchConnectionTerminals[1].ConnectedConnection != null ? branchConnectionTerminals[1].ConnectedConnection.Name : null;
                            // Only connections other than the one on the block's second terminal
                            // get the dummy insertion. The matching one is wired directly, just
                            // below.
                            if (connection.Name != otherConnectionName)
                            {
                                //Issue with Export of dummyConmponent in BranchConnectionPoint
                                if (connection.InputTerminal.OwnerComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker ||
                                    connection.InputTerminal.OwnerComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit ||
                                    connection.InputTerminal.OwnerComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetSwitch)
                                {
                                    string componenttype =
                                        connection.InputTerminal.OwnerComponent.
                                            ElectricalNetworkComponentType.ToString();

                                    // The dummies are the separately exported residual-current
                                    // components that share the protection device's functional
                                    // name. They must sit in series between the device and the
                                    // downstream terminal, so each needs its own pair of
                                    // endpoints.
                                    List<ElectricalComponent> electricalComponentsWithDummy =
                                        GetListOfDummyTerminals(connection.InputTerminal.OwnerComponent.Name.ToString(),
                                                                componenttype, network);
                                    // Dummy terminals were built with isExclude = true and so are
                                    // missing from _listTerminal. They are added here with no
                                    // CurrentComponentTerminal so the lookups below can find them
                                    // by exported id. The Any check keeps repeat connections from
                                    // adding duplicates.
                                    foreach (var electricalComponent in electricalComponentsWithDummy)
                                    {
                                        foreach (var component in electricalComponent.Terminals.Terminal)
                                        {
                                            Terminal terminalComponent = new Terminal();
                                            terminalComponent.NewComponentTerminal = component.id;
                                            if (!_listTerminal.Any(term => terminalComponent.NewComponentTerminal == term.NewComponentTerminal))
                                            {
                                                _listTerminal.Add(terminalComponent);
                                            } 
                                        }
                                    }

                                    // Order matters for the positional pairing. Side A starts with
                                    // the downstream terminal, then each dummy adds its first
                                    // terminal to B and its second to A, and finally the device's
                                    // own input terminal closes B. With one dummy, B = [dummy.1,
                                    // device], A = [downstream, dummy.2]: device -> dummy.2 and
                                    // dummy.1 -> downstream.
                                    terminalA.AddRange(_listTerminal.Where(terminal => terminal.CurrentComponentTerminal == connection.OutputTerminal.Id).ToList());

                                    for (int i = 0; i < electricalComponentsWithDummy.Count; i++)
                                    {
                                        // Assumes every dummy has at least two exported terminals,
                                        // Terminal[0] and Terminal[1].
                                        terminalB.AddRange(_listTerminal.Where(terminal => terminal.NewComponentTerminal == electricalComponentsWithDummy[i].Terminals.Terminal[0].id).ToList());
                                        terminalA.AddRange(_listTerminal.Where(terminal => terminal.NewComponentTerminal == electricalComponentsWithDummy[i].Terminals.Terminal[1].id).ToList());
                                    }

                                    terminalB.AddRange(_listTerminal.Where(terminal=>terminal.CurrentComponentTerminal==connection.InputTerminal.Id).ToList());
                                }
                                else
                                {
                                    terminalB.AddRange(_listTerminal.Where(terminal => terminal.CurrentComponentTerminal == connection.InputTerminal.Id).ToList());
                                    terminalA.AddRange(_listTerminal.Where(terminal => terminal.CurrentComponentTerminal == connection.OutputTerminal.Id).ToList());
                                }
                            }
                            else
                            {
                                terminalB.AddRange(_listTerminal.Where(terminal => terminal.CurrentComponentTerminal == connection.InputTerminal.Id).ToList());
                                terminalA.AddRange(_listTerminal.Where(terminal => terminal.CurrentComponentTerminal == connection.OutputTerminal.Id).ToList());
                            }
                        }
                    }
                    //Issue with Export of dummyConmponent
                    else if (connection.InputTerminal.OwnerComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker ||
                             connection.InputTerminal.OwnerComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit ||
                             connection.InputTerminal.OwnerComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetSwitch)
                    {

                        string componenttype = connection.InputTerminal.OwnerComponent.ElectricalNetworkComponentType.ToString();

                        // The match is by the device's name as text. Two devices with the same
                        // name would pull in each other's dummies.
                        List<ElectricalComponent> electricalComponentsWithDummy = GetListOfDummyTerminals(connection.InputTerminal.OwnerComponent.Name.ToString(), componenttype, network);

                        foreach (var electricalComponent in electricalComponentsWithDummy)
                        {
                            foreach (var component in electricalComponent.Terminals.Terminal)
                            {
                                Terminal terminalComponent = new Terminal();
                                terminalComponent.NewComponentTerminal = component.id;
                                if (!_listTerminal.Any(term => terminalComponent.NewComponentTerminal == term.NewComponentTerminal))
                                {
                                    _listTerminal.Add(terminalComponent);
                                }
                            }
                        }
                        terminalA.AddRange(_listTerminal.Where(terminal => terminal.CurrentComponentTerminal == connection.OutputTerminal.Id).ToList());

                        for (int i = 0; i < electricalComponentsWithDummy.Count; i++)
                        {
                            terminalB.AddRange(_listTerminal.Where(terminal => terminal.NewComponentTerminal == electricalComponentsWithDummy[i].Terminals.Terminal[0].id).ToList());
                            terminalA.AddRange(_listTerminal.Where(terminal => terminal.NewComponentTerminal == electricalComponentsWithDummy[i].Terminals.Terminal[1].id).ToList());
                        }

                        terminalB.AddRange(_listTerminal.Where(terminal => terminal.CurrentComponentTerminal == connection.InputTerminal.Id).ToList());
                    }
                    else
                    {
                        // Plain case: every exported copy of the input terminal is paired with
                        // every exported copy of the output terminal. When ComponentCount is above
                        // 1, each copy contributes one entry, so the copies pair up in creation
                        // order.
                        terminalB.AddRange(_listTerminal.Where(terminal => terminal.CurrentComponentTerminal == connection.InputTerminal.Id).ToList());
                        terminalA.AddRange(_listTerminal.Where(terminal => terminal.CurrentComponentTerminal == connection.OutputTerminal.Id).ToList());
                    }
                }

                // Balanced lists are written immediately, but only when neither end is a supplied
                // switchgear and neither end is an existing wiring system. In any of those cases
                // this connection writes nothing.
                if (terminalB.Count == terminalA.Count)
                {
                    if (connection.NetworkComponentInput.ElectricalComponent.ComponentChangeChoice.Value != SwitchgearChoice.Supplied.ToString())
                    {
                        if (connection.NetworkComponentOutput.ElectricalComponent.ComponentChangeChoice.Value != SwitchgearChoice.Supplied.ToString())
                        {
                            // This check compares ComponentChangeChoice.ToString() while its
                            // neighbours compare .Value. The two forms are kept as they are,
                            // because changing one changes which connections are skipped.
                            if (connection.NetworkComponentInput.ElectricalComponent.ComponentChangeChoice.ToString() != WiringSystemChoice.Existing.ToString())
                            {
                                if (connection.NetworkComponentOutput.ElectricalComponent.ComponentChangeChoice.Value != WiringSystemChoice.Existing.ToString())
                                {
                                    for (int term = 0; term < terminalB.Count; term++)
                                    {
                                        ElectricalComponentConnection temp = new ElectricalComponentConnection
                                        {
                                            id = ReferenceIdGenerator.NextElectricalComponentConnectionID,
                                            EndpointA = terminalA[term].NewComponentTerminal,
                                            EndpointB = terminalB[term].NewComponentTerminal
                                        };
                                        temp.Orientations = new ConnectionOrientationList()
                                        {
                                            Default = new ConnectionOrientationListDefault()
                                            {
                                                Value = ConnectionOrientation.A_to_B
                                            }
                                        };
                                        electricalComponentConnectionList.Add(temp);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Unbalanced lists are deferred into the instance-level _listTerminalB and
                    // _listTerminalA, so terminals from different connections can be paired later.
                    // When the input is neither supplied nor existing, only side B is kept and
                    // side A of this connection is discarded by the continue.
                    if (connection.NetworkComponentInput.ElectricalComponent.ComponentChangeChoice.ToString() != SwitchgearChoice.Supplied.ToString())
                    {
                        if (connection.NetworkComponentInput.ElectricalComponent.ComponentChangeChoice.ToString() != WiringSystemChoice.Existing.ToString())
                        {
                            for (int i = 0; i < terminalB.Count; i++)
                            {
                                _listTerminalB.Add(terminalB[i]);
                            }
                            continue;
                        }
                    }
                    // Reached only when the input end is supplied or existing. Side A is then kept
                    // unless the output end is supplied.
                    if (connection.NetworkComponentOutput.ElectricalComponent.ComponentChangeChoice.ToString() != SwitchgearChoice.Supplied.ToString())
                    {
                        for (int i = 0; i < terminalA.Count; i++)
                        {
                            _listTerminalA.Add(terminalA[i]);
                        }
                    }
                }
            }

            // The deferred terminals are paired only if the totals across all unbalanced
            // connections match. Otherwise none of them produce a connection. Reset clears
            // _listTerminalA and _listTerminalB, so each Export pairs only its own terminals.
            if (_listTerminalB.Count == _listTerminalA.Count)
            {
                for (int term = 0; term < _listTerminalA.Count; term++)
                {
                    ElectricalComponentConnection temp = new ElectricalComponentConnection
                    {
                        id = ReferenceIdGenerator.NextElectricalComponentConnectionID,
                        EndpointA = _listTerminalA[term].NewComponentTerminal,
                        EndpointB = _listTerminalB[term].NewComponentTerminal
                    };
                    temp.Orientations = new ConnectionOrientationList()
                    {
                        Default = new ConnectionOrientationListDefault()
                        {
                            Value = ConnectionOrientation.A_to_B
                        }
                    };
                    electricalComponentConnectionList.Add(temp);
                }
            }

            network.PowerConnections.Connection = electricalComponentConnectionList.ToArray();
        }

        private class ConnectionContext
        {
            public string EndpointA { get; set; }
            public string EndpointB { get; set; }
        }

        private void AddConnectionsForDirectLink(List<ElectricalComponentConnection> connectionList,
                                                 ConnectionContext connectionContext)
        {
            ElectricalComponentConnection temp = new ElectricalComponentConnection
                {
                    id = ReferenceIdGenerator.NextElectricalComponentConnectionID,
                    EndpointA = connectionContext.EndpointA,
                    EndpointB = connectionContext.EndpointB,
                };

            temp.Orientations = new ConnectionOrientationList()
                {
                    Default = new ConnectionOrientationListDefault()
                        {
                            Value = ConnectionOrientation.A_to_B
                        }
                };
            connectionList.Add(temp);
        }

    
        private List<ElectricalComponent> GetListOfDummyTerminals(string componentName, string componenttype, ElectricalNetwork network)
        {
            List<ElectricalComponent> temp = new List<ElectricalComponent>();
            foreach (ElectricalComponent component in network.Components.Component)
            {

                if (component.FunctionalName == componentName)
                {
                    if (componenttype == "NetCircuitBreaker" && component.SwitchComponent.Item is ElectricalComponent_Power && ((ElectricalComponent_Power)component.SwitchComponent.Item).Item is ElectricalComponent_Contactor)
                    {
                        continue;
                    }
                    else if (componenttype == "NetCircuitBreaker" && component.SwitchComponent.Item is ElectricalComponent_Power && ((ElectricalComponent_Protection)((ElectricalComponent_Power)component.SwitchComponent.Item).Item).Item is ElectricalComponent_ResidualCurrent)
                    {
                        temp.Add(component);
                    }
                    else if (componenttype == "NetSwitch" && component.SwitchComponent.Item is ElectricalComponent_Power && ((ElectricalComponent_Power)component.SwitchComponent.Item).Item.GetType().Name == "ElectricalComponent_Protection" && ((ElectricalComponent_Protection)((ElectricalComponent_Power)component.SwitchComponent.Item).Item).Item is ElectricalComponent_ResidualCurrent)
                    {
                        temp.Add(component);
                    }
                    else if (componenttype == "NetFuseCombinationUnit" && component.SwitchComponent.Item is ElectricalComponent_Power && ((ElectricalComponent_Power)component.SwitchComponent.Item).Item.GetType().Name == "ElectricalComponent_Protection" && ((ElectricalComponent_Protection)((ElectricalComponent_Power)component.SwitchComponent.Item).Item).Item is ElectricalComponent_ResidualCurrent)
                    {
                        temp.Add(component);
                    }
                }
            }
            return temp;
        }

        /// <summary>
        /// One exported mode per topology mode, keyed by the topology id so functions can refer to
        /// them. Add throws on a duplicate id, and Reset clears this map first.
        /// </summary>
        private void BuildExploitationModes(ElectricalNetwork network)
        {
            network.ExploitationModes = new ElectricalNetworkExploitationModes();
            network.ExploitationModes.ExploitationMode =
               new ElectricalNetworkExploitationMode[_currentElectricalNetwork.ExploitationModeDictionary.Count];

            for (int count = 0; count < _currentElectricalNetwork.ExploitationModeDictionary.Count; count++)
            {
                string exploitationId = ReferenceIdGenerator.NextElectricalNetworkExploitationModeID;
                // ElementAt on dictionary values walks from the start each time. The index order
                // must match the array slot being filled.
                ExploitationMode exploitationComponent = _currentElectricalNetwork.ExploitationModeDictionary.Values.ElementAt(count);
                ElectricalNetworkExploitationMode tempExploitationModes =
                    new ElectricalNetworkExploitationMode
                        {
                            id = exploitationId,
                            Name = exploitationComponent.Name.Value
                        };

                network.ExploitationModes.ExploitationMode[count] = tempExploitationModes;
                _explotationModes.Add(exploitationComponent.Id, tempExploitationModes);
            }
        }

        /// <summary>
        /// One function per topology component that has exported components. Must run after all
        /// components are built.
        /// </summary>
        private void BuildElectricalFunctions(ElectricalNetwork network)
        {
            network.Functions = new ElectricalNetworkFunctions();
            List<ElectricalFunction> electricalFunctions = new List<ElectricalFunction>();

            foreach (var value in _componentList)
            {
                ElectricalFunction function = ElectricalFunctionConverter.CreateElectricalFunction(value.Key, value.Value, _explotationModes, _networkCalculationController);
                if (function != null)
                {
                    function.id = ReferenceIdGenerator.NextElectricalFunctionID;
                    // The function id is drawn even when the function is dropped, so ids can skip
                    // numbers.
                    if (value.Key != null)
                        electricalFunctions.Add(function);

                    // Links busway lighting equipment to its function through the shared first
                    // component id.
                    if (_equipmentDictionary.ContainsKey(function.Components[0]))
                    {
                        _equipmentDictionary[function.Components[0]].Electrical.Functions = new string[] { function.id };
                    }
                    // Add throws if this component is already bound. Reset clears the binder
                    // before each export.
                    _componentFunctionBinder.Add(value.Key, function);
                }
            }

            network.Functions.Function = electricalFunctions.ToArray();
        }

        /// <summary>
        /// Groups exported components under their topology component. A null converter result is
        /// ignored without any message.
        /// </summary>
        private void AddToComponentList(ElectricalNetworkComponent currentComponent, ElectricalComponent newComponent)
        {
            if (newComponent != null)
            {
                if (_componentList.ContainsKey(currentComponent))
                    _componentList[currentComponent].Add(newComponent);
                else
                {
                    _componentList.Add(currentComponent, new List<ElectricalComponent> {newComponent});
                }
            }
        }
      
        /// <summary>
        /// Adds both components or neither. If either is null, the other is dropped as well.
        /// </summary>
        private void AddToComponentList(ElectricalNetworkComponent currentComponent, ElectricalComponent baseComponent, ElectricalComponent integratedComponent)
        {
            if (baseComponent != null && integratedComponent != null)
            {
                if (_componentList.ContainsKey(currentComponent))
                    _componentList[currentComponent].AddRange(new List<ElectricalComponent> {baseComponent, integratedComponent}); 
                else
                {
                    _componentList.Add(currentComponent, new List<ElectricalComponent> { baseComponent, integratedComponent }); 
                }
            }
        }
        #endregion

        #region Commercial Tab

        #region Commercial Equipment

        /// <summary>
        /// Switchboard and distribution equipment come first, then busway lighting equipment.
        /// </summary>
        private ElectricalProjectEquipments ExportEquipments()
        {
            _listEquipment.AddRange(_equipmentDictionary.Values.ToArray());
            return new ElectricalProjectEquipments()
                {
                    Equipment = _listEquipment.ToArray()
                };
        }

        #endregion

        #region Commercial Products

        /// <summary>
        /// Virtual so derived exporters can add a product set. Here only the pack list is filled.
        /// </summary>
        protected virtual ProductList ExportProducts()
        {
            ProductList productList = new ProductList();
            productList.ProductList1 = new ProductListProductList();
            productList.ProductList1.Pack = _productPacks.ToArray();

            return productList;
        }

        /// <summary>
        /// A transformer pack with a single instance. If the component is neither transformer type,
        /// the product stays null.
        /// </summary>
        private ProductPack BuildCommercialTransformer(ElectricalNetworkComponent component, ElectricalDevice device)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();
            productPack.Instances.Instance = new ProductInstance[1];
            productPack.Instances.Instance[0] = new ProductInstance()
                                                    {
                                                        id = device.ProductInstance
                                                    };
            productPack.Product = new ProductPackProduct();
            productPack.Product.Transformer = new ProductPackProductTransformer[1];

            CommercialProduct_Transformer transformer = null;
            if (component is NetLVPowerTransformer)
            {
                transformer = ProductPackConverter.ConvertNetLVPowerTransformer(component);
            }
            if (component is NetPowerTransformer)
            {
                transformer = ProductPackConverter.ConvertNetPowerTransformer(component);
            }
            productPack.Product.Transformer[0] = new ProductPackProductTransformer();
            productPack.Product.Transformer[0].Transformer = transformer;

            _productPacks.Add(productPack);
            FillProductDictionary(device, productPack.id);
            return productPack;
        }

        private ProductPack BuildCommercialBts(ElectricalNetworkComponent component, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();

            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                {
                    id = device.ProductInstance
                });
                FillProductDictionary(device, productPack.id);
            }

            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.BTS = new ProductPackProductBTS[1];

            var btsDistribution = ProductPackConverter.ConvertNetBts(component);


            productPack.Product.BTS[0] = new ProductPackProductBTS();
            productPack.Product.BTS[0].BTS = btsDistribution;
            // CompId is a temporary link back to the topology component and is cleared before the
            // file is written.
            productPack.CompId = component.Id.ToString();

            _productPacks.Add(productPack);
            return productPack;
        }

        private void BuildCommercialCable(ElectricalNetworkComponent component, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();

            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                {
                    id = device.ProductInstance
                });
                FillProductDictionary(device, productPack.id);
            }

            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.Cable = new ProductPackProductCable[1];

            CommercialProduct_Cable cable = null;

            if (component is NetMVCable)
            {
                cable = ProductPackConverter.ConvertNetMVCable(component);
            }
            // Both type checks run, so for a type that matches both, the later conversion wins.
            if (component is NetCable)
            {
                cable = ProductPackConverter.ConvertNetCableTransformer(component);
            }

            productPack.Product.Cable[0] = new ProductPackProductCable();
            productPack.Product.Cable[0].Cable = cable;

            _productPacks.Add(productPack);
        }

        private void BuildCommercialCapacitor(ElectricalNetworkComponent currentComponent, ElectricalDevice device)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();
            productPack.Instances.Instance = new ProductInstance[1];
            productPack.Instances.Instance[0] = new ProductInstance()
                                                    {
                                                        id = device.ProductInstance
                                                    };
            productPack.Product = new ProductPackProduct();
            productPack.Product.Capacitor = new ProductPackProductCapacitor[1];
            CommercialProduct_Capacitor currentcapacitor =
                ProductPackConverter.ConvertNetCapacitor(currentComponent);
            productPack.Product.Capacitor[0] = new ProductPackProductCapacitor();
            productPack.Product.Capacitor[0].Capacitor = currentcapacitor;
            FillProductDictionary(device, productPack.id);
            _productPacks.Add(productPack);
        }

        private void BuildCommercialVariableSpeedDrive(ElectricalNetworkComponent component, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();

            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                {
                    id = device.ProductInstance
                });
                FillProductDictionary(device, productPack.id);
            }

            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.VariableSpeedDrive = new ProductPackProductVariableSpeedDrive[1];

            var variableSpeedDrive = ProductPackConverter.ConvertVariableSpeedDrive(component);

            productPack.Product.VariableSpeedDrive[0] = new ProductPackProductVariableSpeedDrive();
            productPack.Product.VariableSpeedDrive[0].VariableSpeedDrive = variableSpeedDrive;
            _productPacks.Add(productPack);
        }

        private void BuildCommercialThermalRelay(ElectricalNetworkComponent component, List<ElectricalDevice> devices, double voltageMin, double voltageMax)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();

            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                {
                    id = device.ProductInstance
                });
                FillProductDictionary(device, productPack.id);
            }

            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.ThermalRelay = new ProductPackProductThermalRelay[1];

            var thermalRelay = ProductPackConverter.ConvertThermalRelay(component);

            productPack.Product.ThermalRelay[0] = new ProductPackProductThermalRelay();
            productPack.Product.ThermalRelay[0].ThermalRelay = thermalRelay;
            _productPacks.Add(productPack);
        }

        private void BuildCommercialContactor(ElectricalNetworkComponent component, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();

            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                {
                    id = device.ProductInstance
                });
                FillProductDictionary(device, productPack.id);
            }

            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.Contactor = new ProductPackProductContactor[1];

            var contactor = ProductPackConverter.ConvertContactor(component);

            productPack.Product.Contactor[0] = new ProductPackProductContactor();
            productPack.Product.Contactor[0].Contactor = contactor;
            productPack.CompId = component.Id.ToString();
            _productPacks.Add(productPack);
        }

        private void BuildModularContactor(ElectricalNetworkComponent component, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();

            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                {
                    id = device.ProductInstance
                });
                FillProductDictionary(device, productPack.id);
            }

            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.Contactor = new ProductPackProductContactor[1];

            var contactor = ProductPackConverter.ConvertModularContactor(component);

            productPack.Product.Contactor[0] = new ProductPackProductContactor();
            productPack.Product.Contactor[0].Contactor = contactor;
            productPack.CompId = component.Id.ToString();
            _productPacks.Add(productPack);
        }

        /// <summary>
        /// Circuit breaker pack used when the RCD is separate. It returns the whole pack so the
        /// caller can pass its id to the separate RCD pack. The RCD branch adds the device only
        /// when the solution is integrated.
        /// </summary>
        private ProductPack BuildCommercialCB(ElectricalNetworkComponent component, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();
            
            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                                      {
                                          id = device.ProductInstance
                                      });
                FillProductDictionary(device, productPack.id);
            }

            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.CircuitBreaker = new ProductPackProductCircuitBreaker[1];

            productPack.Product.CircuitBreaker[0] = new ProductPackProductCircuitBreaker();

            var circuitBreakerProduct = ProductPackConverter.ConvertNetCircuitBreaker(component);

            (productPack.Product.CircuitBreaker[0]).CircuitBreaker = circuitBreakerProduct;

            var tripUnitProduct = ProductPackConverter.ConvertTripUnit(component);

            (productPack.Product.CircuitBreaker[0]).TripUnit = tripUnitProduct;
            var motorMechanismProduct = ProductPackConverter.ConvertMotorMechanism(component);

            (productPack.Product.CircuitBreaker[0]).MotorMechanism = motorMechanismProduct;

            NetCircuitBreaker netCircuitBreaker = component as NetCircuitBreaker;
            if (netCircuitBreaker != null && netCircuitBreaker.RcdSizingResult != null && netCircuitBreaker.RcdSizingResult.CurrentSolution != null)
            {
                if (netCircuitBreaker.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                {
                    CommercialProduct_ResidualCurrentDevice rcdComponent = ProductPackConverter.ConvertRCD(component);
                    productPack.Product.CircuitBreaker[0].ResidualCurrentDevice = rcdComponent;
                }
            }

            productPack.CompId = component.Id.ToString();
            _productPacks.Add(productPack);
            return productPack;
        }


        /// <summary>
        /// Surge arrester pack. Trip unit and motor mechanism come from the first component of the
        /// arrester's block. When the disconnector is integrated, the breaker and an integrated RCD
        /// are included.
        /// </summary>
        private ProductPack BuildCommercialSurgeArrester(ElectricalNetworkComponent component, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();

            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                {
                    id = device.ProductInstance
                });
                FillProductDictionary(device, productPack.id);
            }
            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.SurgeArrester = new ProductPackProductSurgeArrester[1];

            productPack.Product.SurgeArrester[0] = new ProductPackProductSurgeArrester();

            NetSurgeArrester netSurgeArrester = component as NetSurgeArrester;
            // netSurgeArrester is dereferenced here before the null check below, so that check
            // cannot catch a non-arrester argument.
            ElectricalNetworkComponent netCircuitBreaker = netSurgeArrester.OwnerFunctionalBlock.SortedElectricalComponents()[0];

            var surgeArrester = ProductPackConverter.ConvertNetSurgeArrester(component, _currentElectricalNetwork.ElectricalDistributionSolutionItem);

            (productPack.Product.SurgeArrester[0]).SurgeArrester = surgeArrester;

            var tripUnitProduct = ProductPackConverter.ConvertTripUnit(netCircuitBreaker);

            (productPack.Product.SurgeArrester[0]).TripUnit = tripUnitProduct;
            var motorMechanismProduct = ProductPackConverter.ConvertMotorMechanism(netCircuitBreaker);

            (productPack.Product.SurgeArrester[0]).MotorMechanism = motorMechanismProduct;

            if (netSurgeArrester != null)                  
            {
                if (netSurgeArrester.CurrentSolution.DisconnectorType.ToString() == "Integrated")
                {
                    CommercialProduct_CircuitBreaker circuitBreakerProduct = ProductPackConverter.ConvertNetCircuitBreaker(netCircuitBreaker);
                    (productPack.Product.SurgeArrester[0]).CircuitBreaker = circuitBreakerProduct;

                    NetCircuitBreaker innerCircuitBreaker = netCircuitBreaker as NetCircuitBreaker;
                    if (innerCircuitBreaker != null && innerCircuitBreaker.RcdSizingResult != null && innerCircuitBreaker.RcdSizingResult.CurrentSolution != null)
                    {
                        if (innerCircuitBreaker.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                        {
                            CommercialProduct_ResidualCurrentDevice rcdComponent = ProductPackConverter.ConvertRCD(netCircuitBreaker);
                            (productPack.Product.SurgeArrester[0]).ResidualCurrentDevice = rcdComponent;
                        }
                    }
                }
            }
            _productPacks.Add(productPack);
            return productPack;
        }

        /// <summary>
        /// Same content as BuildCommercialSurgeArrester, without the RCD part. It returns the inner
        /// product node, not the pack.
        /// </summary>
        private ProductPackProductSurgeArrester BuildCommercialSPD(ElectricalNetworkComponent component, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();

            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                {
                    id = device.ProductInstance
                });
                FillProductDictionary(device, productPack.id);
            }
            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.SurgeArrester = new ProductPackProductSurgeArrester[1];

            productPack.Product.SurgeArrester[0] = new ProductPackProductSurgeArrester();

            NetSurgeArrester netSurgeArrester = component as NetSurgeArrester;
            ElectricalNetworkComponent netCircuitBreaker = netSurgeArrester.OwnerFunctionalBlock.SortedElectricalComponents()[0];

            var surgeArrester = ProductPackConverter.ConvertNetSurgeArrester(component, _currentElectricalNetwork.ElectricalDistributionSolutionItem);

            (productPack.Product.SurgeArrester[0]).SurgeArrester = surgeArrester;

            var tripUnitProduct = ProductPackConverter.ConvertTripUnit(netCircuitBreaker);

            (productPack.Product.SurgeArrester[0]).TripUnit = tripUnitProduct;
            var motorMechanismProduct = ProductPackConverter.ConvertMotorMechanism(netCircuitBreaker);

            (productPack.Product.SurgeArrester[0]).MotorMechanism = motorMechanismProduct;

            if (netSurgeArrester != null)
            {
                if (netSurgeArrester.CurrentSolution.DisconnectorType.ToString() == "Integrated")
                {
                    CommercialProduct_CircuitBreaker circuitBreakerProduct = ProductPackConverter.ConvertNetCircuitBreaker(netCircuitBreaker);
                    (productPack.Product.SurgeArrester[0]).CircuitBreaker = circuitBreakerProduct;
                }
            }
            _productPacks.Add(productPack);
            return productPack.Product.SurgeArrester[0];
        }

        

        /// <summary>
        /// Fuse pack used when the RCD is separate. The RCD branch writes into CircuitBreaker[0],
        /// which is never created in this pack.
        /// </summary>
        private ProductPack BuildCommercialFuseCombinationUnit(ElectricalNetworkComponent component, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();
            
            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                {
                    id = device.ProductInstance
                });
                FillProductDictionary(device, productPack.id);
            }

            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.FuseCombinationUnit = new ProductPackProductFuseCombinationUnit[1];

            productPack.Product.FuseCombinationUnit[0] = new ProductPackProductFuseCombinationUnit();

            var fuseProduct = ProductPackConverter.ConvertNetFuse(component);

            (productPack.Product.FuseCombinationUnit[0]).Fuse = fuseProduct;

            var fuseCarrier = ProductPackConverter.ConvertFuseCarrier(component);

            (productPack.Product.FuseCombinationUnit[0]).FuseCarrier = fuseCarrier;

            NetFuseCombinationUnit netFuseCombinationUnit = component as NetFuseCombinationUnit;
            if (netFuseCombinationUnit != null && netFuseCombinationUnit.RcdSizingResult != null &&
                netFuseCombinationUnit.RcdSizingResult.CurrentSolution != null)
            {
                if (netFuseCombinationUnit.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                {
                    CommercialProduct_ResidualCurrentDevice rcdComponent = ProductPackConverter.ConvertRCD(component);
                    productPack.Product.CircuitBreaker[0].ResidualCurrentDevice = rcdComponent;
                }
            }

            _productPacks.Add(productPack);
            
            return productPack;
        }

        private ProductPackProductCircuitBreaker BuildCommercialCircuitBreaker(ElectricalNetworkComponent component, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();

            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                                      {
                                          id = device.ProductInstance
                                      });
                FillProductDictionary(device, productPack.id);
            }

            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.CircuitBreaker = new ProductPackProductCircuitBreaker[1];

            productPack.Product.CircuitBreaker[0] = new ProductPackProductCircuitBreaker();

            var curcuitbreakerProduct = ProductPackConverter.ConvertNetCircuitBreaker(component);

            (productPack.Product.CircuitBreaker[0]).CircuitBreaker = curcuitbreakerProduct;
           
            var tripUnitProduct = ProductPackConverter.ConvertTripUnit(component);

            (productPack.Product.CircuitBreaker[0]).TripUnit = tripUnitProduct;
            var motorMechanismProduct = ProductPackConverter.ConvertMotorMechanism(component);

            (productPack.Product.CircuitBreaker[0]).MotorMechanism = motorMechanismProduct;

            NetCircuitBreaker netCircuitBreaker = component as NetCircuitBreaker;
            if (netCircuitBreaker != null && netCircuitBreaker.RcdSizingResult != null && netCircuitBreaker.RcdSizingResult.CurrentSolution != null)
            {
                if (netCircuitBreaker.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                {
                    CommercialProduct_ResidualCurrentDevice rcdComponent = ProductPackConverter.ConvertRCD(component);
                    productPack.Product.CircuitBreaker[0].ResidualCurrentDevice = rcdComponent;
                }
            }

            productPack.CompId = component.Id.ToString();
            _productPacks.Add(productPack);
            
            return productPack.Product.CircuitBreaker[0];
        }

        /// <summary>
        /// Separate RCD pack. The ID parameter, the id of the main device's pack, is received but
        /// not stored on this pack.
        /// </summary>
        private ProductPackProductResidualCurrentDevice BuildCommercialSepearatedRCD(ElectricalNetworkComponent component, List<ElectricalDevice> devices, string ID)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();
            
            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                                      {
                                          id = device.ProductInstance
                                      });
                FillProductDictionary(device, productPack.id);
            }
            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.ResidualCurrentDevice = new ProductPackProductResidualCurrentDevice[1];

            productPack.Product.ResidualCurrentDevice[0] = new ProductPackProductResidualCurrentDevice();

            var rcdProduct = ProductPackConverter.ConvertRCD(component);

            (productPack.Product.ResidualCurrentDevice[0]).ResidualCurrentDevice = rcdProduct;
            productPack.CompId = component.Id.ToString();
            _productPacks.Add(productPack);
            return productPack.Product.ResidualCurrentDevice[0];
        }

        private ProductPackProductSwitch BuildCommercialSwitch(ElectricalNetworkComponent component, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();

            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                {
                    id = device.ProductInstance
                });
                FillProductDictionary(device, productPack.id);
            }

            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.Switch = new ProductPackProductSwitch[1];

            productPack.Product.Switch[0] = new ProductPackProductSwitch();

            var switchProduct = ProductPackConverter.ConvertNetSwitch(component);

            productPack.Product.Switch[0].Switch = switchProduct;

            NetSwitch netSwitch = component as NetSwitch;
            if (netSwitch != null && netSwitch.RcdSizingResult != null && netSwitch.RcdSizingResult.CurrentSolution != null)
            {
                if (netSwitch.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                {
                    CommercialProduct_ResidualCurrentDevice rcdComponent = ProductPackConverter.ConvertRCD(component);
                    productPack.Product.Switch[0].ResidualCurrentDevice = rcdComponent;
                }
            }

            productPack.CompId = component.Id.ToString();
            _productPacks.Add(productPack);
            
            return productPack.Product.Switch[0];
        }

        private ProductPack BuildCommercialSwitchComponentUnit(ElectricalNetworkComponent component, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();
            
            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                {
                    id = device.ProductInstance
                });
                FillProductDictionary(device, productPack.id);
            }

            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.Switch = new ProductPackProductSwitch[1];

            productPack.Product.Switch[0] = new ProductPackProductSwitch();

            var switchProduct = ProductPackConverter.ConvertNetSwitch(component);

            (productPack.Product.Switch[0]).Switch = switchProduct;

            NetSwitch netSwitch = component as NetSwitch;
            if (netSwitch != null && netSwitch.RcdSizingResult != null && netSwitch.RcdSizingResult.CurrentSolution != null)
            {
                if (netSwitch.RcdSizingResult.CurrentSolution.Implementation.ToString() == "Integrated")
                {
                    CommercialProduct_ResidualCurrentDevice rcdComponent = ProductPackConverter.ConvertRCD(component);
                    productPack.Product.Switch[0].ResidualCurrentDevice = rcdComponent;
                }
            }

            productPack.CompId = component.Id.ToString();
            _productPacks.Add(productPack);
            
            return productPack;
        }

        /// <summary>
        /// Fuse pack for an integrated or missing RCD. No RCD product and no CompId are set.
        /// </summary>
        private ProductPackProductFuseCombinationUnit BuildCommercialFuse(ElectricalNetworkComponent component, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();
            
            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                {
                    id = device.ProductInstance
                });
                FillProductDictionary(device, productPack.id);
            }

            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.FuseCombinationUnit = new ProductPackProductFuseCombinationUnit[1];

            productPack.Product.FuseCombinationUnit[0] = new ProductPackProductFuseCombinationUnit();

            var fuseProduct = ProductPackConverter.ConvertNetFuse(component);

            (productPack.Product.FuseCombinationUnit[0]).Fuse = fuseProduct;

            var fuseCarrier = ProductPackConverter.ConvertFuseCarrier(component);

            (productPack.Product.FuseCombinationUnit[0]).FuseCarrier = fuseCarrier;

            
            _productPacks.Add(productPack);
            
            return productPack.Product.FuseCombinationUnit[0];
        }

        private void BuildCommercialUPS(ElectricalNetworkComponent currentComponent, ElectricalDevice device)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();
            productPack.Instances.Instance = new ProductInstance[1];
            productPack.Instances.Instance[0] = new ProductInstance()
            {
                id = device.ProductInstance
            };
            productPack.Product = new ProductPackProduct();
            productPack.Product.UPS = new ProductPackProductUPS[1];
            CommercialProduct_UPS ups =
                ProductPackConverter.ConvertUPS(currentComponent);
            productPack.Product.UPS[0] = new ProductPackProductUPS();
            productPack.Product.UPS[0].UPS = ups;
            FillProductDictionary(device, productPack.id);
            _productPacks.Add(productPack);
        }

        private void BuildCommercialSoftStarter(ElectricalNetworkComponent currentComponent, List<ElectricalDevice> devices)
        {
            ProductPack productPack = new ProductPack() { id = ReferenceIdGenerator.NextProductPackID };
            productPack.Instances = new ProductPackInstances();

            var tempInstances = new List<ProductInstance>();

            foreach (var device in devices)
            {
                tempInstances.Add(new ProductInstance()
                {
                    id = device.ProductInstance
                });
                FillProductDictionary(device, productPack.id);
            }

            productPack.Instances.Instance = tempInstances.ToArray();

            productPack.Product = new ProductPackProduct();
            productPack.Product.SoftStarter = new ProductPackProductSoftStarter[1];

            var softStarter = ProductPackConverter.ConvertSoftStarter(currentComponent);

            productPack.Product.SoftStarter[0] = new ProductPackProductSoftStarter();
            productPack.Product.SoftStarter[0].SoftStarter = softStarter;
            _productPacks.Add(productPack);
        }

        #endregion

        #endregion

        #region Export Validate Reset
        /// <summary>
        /// Writes the whole project with XmlSerializer, overwriting any existing file. Errors are
        /// logged and rethrown, so Export stops before validating.
        /// </summary>
        private void ExportFile(string path)
        {
            StreamWriter sw = null;
            var enterpriseFilePath = path;
            try
            {
                sw = new StreamWriter(enterpriseFilePath);
                var exportedStatsXml = new XmlSerializer(typeof(ElectricalProject));
                exportedStatsXml.Serialize(sw, _currentelectricalProject);
                Log4NetLogger.Info(GetType(), "Exported Successfully");
            }
            catch (Exception ex)
            {
                Log4NetLogger.Info(GetType(), ex);
                throw;
            }
            finally
            {
                // The writer is closed even when serialization fails, which releases the file
                // handle.
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                }
            }
        }

        /// <summary>
        /// All validation errors are swallowed here. Whatever the validator reports by its own
        /// means is the only trace.
        /// </summary>
        private void Validate(string fileName)
        {
            try
            {
                var xmlValidator = new XmlValidator();
                xmlValidator.Validate(fileName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Restarts id numbering and clears the caches that must not carry over between exports.
        /// </summary>
        private void Reset()
        {
            ReferenceIdGenerator.Reset();
            _componentList.Clear();
            _explotationModes.Clear();
            _devices.Clear();
            _componentFunctionBinder.Clear();
            _componentToDeviceMapper.Clear();
            _componentToProductMapper.Clear();
            _productPacks.Clear();
            _equipmentDictionary.Clear();
            _listEquipment.Clear();
            _listTerminal.Clear();
            _listTerminalA.Clear();
            _listTerminalB.Clear();
        }

        #endregion
    }
}
