using System;
using System.Reflection;
using System.Xml;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Contains solutions factories used by Project calculation model.
    /// </summary>
    public class ElectricalSolutionRessources
    {
        /// <summary>
        /// Built on first use of the class; the constructor reads the regulation area and settings
        /// at that moment, so both must be ready before any factory is requested.
        /// </summary>
        private static readonly ElectricalSolutionRessources instance = new ElectricalSolutionRessources();

        /// <summary>
        /// Readonly because only the constructor creates it; the area-change handler never replaces
        /// it.
        /// </summary>
        private readonly BusbarSolutionFactory busbarSolutionFactory;

        private CableSolutionFactory cableSolutionFactory;
        private MVCableSolutionFactory mvCableSolutionFactory;
        private MVProtectionSolutionFactory mvProtectionSolutionFactory;
        private CircuitBreakerSolutionFactory circuitBreakerSolutionFactory;
        private FuseCombinationUnitSolutionFactory fuseCombinationUnitSolutionFactory;
        private ContactorSolutionFactory contactorSolutionFactory;
        private ModularContactorSolutionFactory modularcontactorSolutionFactory;
        private ThermalRelaySolutionFactory thermalRelaySolutionFactory;
        private VariableSpeedDriveSolutionFactory variableSpeedDriveSolutionFactory;
        private SoftStarterSolutionFactory softStarterSolutionFactory;
        private SwitchSolutionFactory switchSolutionFactory;
        private UpsSolutionFactory upsSolutionFactory;
        private SurgeArresterSolutionFactory surgeArresterSolutionFactory;
        
        private ElectricalSolutionRessources()
        {
            cableSolutionFactory = CreateConductorFactoryInstance();
            mvCableSolutionFactory= CreateMVCableFactoryInstance();
            mvProtectionSolutionFactory = CreateMVProtectionFactoryInstance();
            circuitBreakerSolutionFactory = CreateCircuitBreakerFactoryInstance();
            fuseCombinationUnitSolutionFactory = CreateFuseCombinationUnitFactoryInstance();
            contactorSolutionFactory = CreateContactorFactoryInstance();
            modularcontactorSolutionFactory = CreateModularContactorFactoryInstance();
            thermalRelaySolutionFactory = CreateThermalRelayFactoryInstance();
            variableSpeedDriveSolutionFactory = CreateVariableSpeedDriveFactoryInstance();
            softStarterSolutionFactory = CreateSoftStarterFactoryInstance();
            switchSolutionFactory = CreateSwitchFactoryInstance();
            busbarSolutionFactory = CreateBusbarFactoryInstance();
            upsSolutionFactory = CreateUpsFactoryInstance();
            surgeArresterSolutionFactory = CreateSurgeArresterFactoryInstance();

            // Removing before adding keeps at most one subscription of this handler even if the
            // constructor were run again.
            ElectricalResourcesResources.Instance.RegulationAreaChanged -= Instance_RegulationAreaChanged;
            // The resources object holds a reference to this singleton through the handler for the
            // life of the process.
            ElectricalResourcesResources.Instance.RegulationAreaChanged += Instance_RegulationAreaChanged;
        }

        /// <summary>
        /// Gets the circuit breaker solution factory.
        /// </summary>
        public CircuitBreakerSolutionFactory CircuitBreakerSolutionFactory
        {
            get
            {
                return circuitBreakerSolutionFactory;
            }
        }


        /// <summary>
        /// Gets the fuse combination unit solution factory.
        /// </summary>
        public FuseCombinationUnitSolutionFactory FuseCombinationUnitSolutionFactory
        {
            get
            {
                return fuseCombinationUnitSolutionFactory;
            }
        }

        /// <summary>
        /// Gets the contactor solution factory.
        /// </summary>
        public ContactorSolutionFactory ContactorSolutionFactory
        {
            get
            {
                return contactorSolutionFactory;
            }
        }

        /// <summary>
        /// Gets the contactor solution factory.
        /// </summary>
        public ModularContactorSolutionFactory ModularContactorSolutionFactory
        {
            get
            {
                return modularcontactorSolutionFactory;
            }
        }

        /// <summary>
        /// Gets the thermal relay solution factory.
        /// </summary>
        public ThermalRelaySolutionFactory ThermalRelaySolutionFactory
        {
            get
            {
                return thermalRelaySolutionFactory;
            }
        }

        /// <summary>
        /// Gets the variable speed drive solution factory.
        /// </summary>
        public VariableSpeedDriveSolutionFactory VariableSpeedDriveSolutionFactory
        {
            get
            {
                return variableSpeedDriveSolutionFactory;
            }
        }

        /// <summary>
        /// Gets the soft starter solution factory.
        /// </summary>
        public SoftStarterSolutionFactory SoftStarterSolutionFactory
        {
            get
            {
                return softStarterSolutionFactory;
            }
        }

        /// <summary>
        /// Gets the switch solution factory.
        /// </summary>
        public SwitchSolutionFactory SwitchSolutionFactory
        {
            get
            {
                return switchSolutionFactory;
            }
        }

        /// <summary>
        /// Gets the Ups solution factory.
        /// </summary>
        public UpsSolutionFactory UpsSolutionFactory
        {
            get
            {
                return upsSolutionFactory;
            }
        }

        /// <summary>
        /// Gets the cable solution factory.
        /// </summary>
        public CableSolutionFactory CableSolutionFactory
        {
            get 
            {
                return cableSolutionFactory; 
            }
        }

        /// <summary>
        /// Gets the MV cable solution factory.
        /// </summary>
        public MVCableSolutionFactory MVCableSolutionFactory
        {
            get
            {
                return mvCableSolutionFactory;
            }
        }

        /// <summary>
        /// Gets the MV Protection solution factory.
        /// </summary>
        public MVProtectionSolutionFactory MVProtectionSolutionFactory
        {
            get
            {
                return mvProtectionSolutionFactory;
            }
        }

        /// <summary>
        /// Gets the busbar solution factory.
        /// </summary>
        /// <value>The busbar solution factory.</value>
        public BusbarSolutionFactory BusbarSolutionFactory
        {
            get
            {
                return busbarSolutionFactory;
            }
        }

        /// <summary>
        /// Gets the surge arrester solution factory.
        /// </summary>        
        public SurgeArresterSolutionFactory SurgeArresterSolutionFactory
        {
            get
            {
                return surgeArresterSolutionFactory;
            }
        }

        /// <summary>
        /// Gets the electrical ressources instance.
        /// </summary>
        public static ElectricalSolutionRessources Instance
        {
            get
            {
                return instance;
            }
        }

        void Instance_RegulationAreaChanged(object sender, EventArgs e)
        {
            // Only the cable and circuit breaker factories follow a regulation area change; every
            // other factory keeps the one chosen at startup.
            cableSolutionFactory = CreateConductorFactoryInstance();
            circuitBreakerSolutionFactory = CreateCircuitBreakerFactoryInstance();
        }

        private static CableSolutionFactory CreateConductorFactoryInstance()
        {
            string factoryClass = "";
            // Lookup starts at the configured area and walks up through parent areas until a
            // factory class is found.
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            // No resolver, so the settings XML cannot pull in external entities or DTDs.
            doc.XmlResolver = null;
            // The settings string must be well-formed XML, otherwise LoadXml throws and the
            // singleton fails to initialise.
            doc.LoadXml(Settings.Default.CableSolutionFactories);
            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                // The area is concatenated into the XPath, so an area name containing a quote
                // would break the expression.
                XmlNode factoryClassNode = doc.SelectSingleNode("//CableSolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }

            // The class name is resolved only in this assembly; an unknown name gives null from
            // GetType and Activator.CreateInstance then throws. The true flag allows a non-public
            // constructor.
            return (CableSolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass),true);
        }

        private static CircuitBreakerSolutionFactory CreateCircuitBreakerFactoryInstance()
        {
            string factoryClass = "";
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Settings.Default.CircuitBreakerSolutionFactories);
            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                // Same lookup as for cables, keyed on CircuitBreakerSolutionFactory elements.
                XmlNode factoryClassNode = doc.SelectSingleNode("//CircuitBreakerSolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }
            
            // Recreated on each regulation area change through the event handler.
            return (CircuitBreakerSolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass),true);
        }

        private static FuseCombinationUnitSolutionFactory CreateFuseCombinationUnitFactoryInstance()
        {
            string factoryClass = "";
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Settings.Default.FuseCombinationUnitSolutionFactories);
            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                XmlNode factoryClassNode = doc.SelectSingleNode("//FuseCombinationUnitSolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }
            
            return (FuseCombinationUnitSolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass), true);
        }

        private static ModularContactorSolutionFactory CreateModularContactorFactoryInstance()
        {
            string factoryClass = "";
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Settings.Default.ModularContactorSolutionFactories);

            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                XmlNode factoryClassNode = doc.SelectSingleNode("//ModularContactorSolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }

            return (ModularContactorSolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass), true);
        }

        private static ContactorSolutionFactory CreateContactorFactoryInstance()
        {
            string factoryClass = "";
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Settings.Default.ContactorSolutionFactories);

            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                XmlNode factoryClassNode = doc.SelectSingleNode("//ContactorSolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }

            return (ContactorSolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass), true);
        }

        private static ThermalRelaySolutionFactory CreateThermalRelayFactoryInstance()
        {
            string factoryClass = "";
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Settings.Default.ThermalRelaySolutionFactories);

            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                XmlNode factoryClassNode = doc.SelectSingleNode("//ThermalRelaySolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }

            return (ThermalRelaySolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass), true);
        }

        private static VariableSpeedDriveSolutionFactory CreateVariableSpeedDriveFactoryInstance()
        {
            string factoryClass = "";
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Settings.Default.VariableSpeedDriveSolutionFactories);

            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                XmlNode factoryClassNode = doc.SelectSingleNode("//VariableSpeedDriveSolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }

            return (VariableSpeedDriveSolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass), true);
        }

        private static SoftStarterSolutionFactory CreateSoftStarterFactoryInstance()
        {
            string factoryClass = "";
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Settings.Default.SoftStarterSolutionFactories);

            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                XmlNode factoryClassNode = doc.SelectSingleNode("//SoftStarterSolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }

            return (SoftStarterSolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass), true);
        }

        private static MVCableSolutionFactory CreateMVCableFactoryInstance()
        {
            string factoryClass = "";
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Settings.Default.MVCableSolutionFactories);
            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                XmlNode factoryClassNode = doc.SelectSingleNode("//MVCableSolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }

            return (MVCableSolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass),true);
        }

        private static MVProtectionSolutionFactory CreateMVProtectionFactoryInstance()
        {
            string factoryClass = "";
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Settings.Default.MVProtectionSolutionFactories);
            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                XmlNode factoryClassNode = doc.SelectSingleNode("//MVProtectionSolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }

            return (MVProtectionSolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass), true);
        }

        private static SwitchSolutionFactory CreateSwitchFactoryInstance()
        {
            string factoryClass = "";
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Settings.Default.SwitchSolutionFactories);
            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                XmlNode factoryClassNode = doc.SelectSingleNode("//SwitchSolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }

            return (SwitchSolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass), true);
        }

        private static UpsSolutionFactory CreateUpsFactoryInstance()
        {
            string factoryClass = "";
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Settings.Default.UpsSolutionFactories);

            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                XmlNode factoryClassNode = doc.SelectSingleNode("//UpsSolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }
            return (UpsSolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass), true);
        }

        private static SurgeArresterSolutionFactory CreateSurgeArresterFactoryInstance()
        {
            string factoryClass = "";
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(Settings.Default.SurgeArresterSolutionFactories);

            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                XmlNode factoryClassNode = doc.SelectSingleNode("//SurgeArresterSolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }

            return (SurgeArresterSolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass), true);
        }

        private static BusbarSolutionFactory CreateBusbarFactoryInstance()
        {
            string factoryClass = "";
            string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Chosen once at construction, which is why the busbar field can be readonly.
            doc.LoadXml(Settings.Default.BusbarSolutionFactories);
            //Recherche l'attribut class correspondant parmi les noeuds rudRegulationArea
            while (string.IsNullOrEmpty(factoryClass))
            {
                XmlNode factoryClassNode = doc.SelectSingleNode("//BusbarSolutionFactory[@RegulationArea='" + regulationArea + "']/@Class");
                if (factoryClassNode != null)
                    factoryClass = factoryClassNode.Value;
                else regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
            }

            return (BusbarSolutionFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(factoryClass), true);
        }
    }
}
