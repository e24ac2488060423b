using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using SurgeArrester = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.SurgeArrester;
using Socket = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Socket;
using PowerTransformer = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PowerTransformer;
using PassiveLoad = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PassiveLoad;
using Lighting = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Lighting;
using HVNetworkFeeder = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.HVNetworkFeeder;
using LVNetworkFeeder = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.LVNetworkFeeder;
using FuseCombinationUnit = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FuseCombinationUnit;
using CircuitBreaker = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.CircuitBreaker;
using Capacitor = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Capacitor;
using Cable = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable;
using Busbar = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Busbar;
using AsynchronousMotor = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AsynchronousMotor;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.DefaultProperties
{
    public class DefaultPropertyManager
    {
        private readonly ElectricalEquipment.ElectricalDistribution electricalDistribution;

        private readonly Dictionary<String, List<IDefaultPropertyLink>> allDefaultProperties = new Dictionary<string, List<IDefaultPropertyLink>>();

        private readonly List<IDefaultPropertyLink> cableDefaultProperties = new List<IDefaultPropertyLink>();

        private readonly List<IDefaultPropertyLink> btsDefaultProperties = new List<IDefaultPropertyLink>();

        private readonly List<IDefaultPropertyLink> circuitBreakerDefaultProperties = new List<IDefaultPropertyLink>();

        private readonly List<IDefaultPropertyLink> fuseCombinationUnitDefaultProperties = new List<IDefaultPropertyLink>();

        private readonly List<IDefaultPropertyLink> capacitorDefaultProperties = new List<IDefaultPropertyLink>();

        private readonly List<IDefaultPropertyLink> busbarDefaultProperties = new List<IDefaultPropertyLink>();

        private readonly List<IDefaultPropertyLink> ligthningtProperties = new List<IDefaultPropertyLink>();

        private readonly List<IDefaultPropertyLink> motorDefaultProperties = new List<IDefaultPropertyLink>();

        private readonly List<IDefaultPropertyLink> passiveLoadDefaultProperties = new List<IDefaultPropertyLink>();

        private readonly List<IDefaultPropertyLink> socketProperties = new List<IDefaultPropertyLink>();

        private List<IDefaultPropertyLink> sourceDefaultProperties = new List<IDefaultPropertyLink>();

        private readonly List<IDefaultPropertyLink> lvNetworkFeederDefaultProperties = new List<IDefaultPropertyLink>();

        private readonly List<IDefaultPropertyLink> surgeDefaultProperties = new List<IDefaultPropertyLink>();

        private readonly List<IDefaultPropertyLink> powerTransformerDefaultProperties = new List<IDefaultPropertyLink>();  

        public DefaultPropertyManager(ElectricalEquipment.ElectricalDistribution electricalDistribution)
        {
            this.electricalDistribution = electricalDistribution;
            InitializeDefaultProperties();
        }

        public IDefaultPropertyLink FindDefaultPropertyLink(ElectricalProperty property)
        {
            // Dictionary value order is not defined, so when several links match the same
            // property, which one comes back first is not guaranteed. Use FindDefaultPropertyLinks
            // when all the matches matter.
            foreach(List<IDefaultPropertyLink> list in allDefaultProperties.Values)
            {
                foreach(IDefaultPropertyLink propertyLink in list)
                {
                    if (propertyLink.IsDefaultProperty(property, electricalDistribution))
                    {
                        return propertyLink;
                    }
                }
            }
            // Null means no registered link governs this property for the current distribution.
            // Callers must handle it.
            return null;
        }

        /// <summary>
        /// Returns every matching link, never null. The list is empty when nothing matches. A
        /// shared list, such as the Bts one registered under three keys, is scanned once per key, so
        /// its matches can appear twice.
        /// </summary>
        public List<IDefaultPropertyLink> FindDefaultPropertyLinks(ElectricalProperty property)
        {
            List<IDefaultPropertyLink> links = new List<IDefaultPropertyLink>();
            foreach (List<IDefaultPropertyLink> list in allDefaultProperties.Values)
            {
                foreach (IDefaultPropertyLink propertyLink in list)
                {
                    if (propertyLink.IsDefaultProperty(property, electricalDistribution))
                    {
                        links.Add(propertyLink);
                    }
                }
            }
            return links;
        }

        /// <summary>
        /// Each link decides for itself through IsDefautApplicable whether it applies to this
        /// network component. Links are applied in the order they were added to the type's list.
        /// </summary>
        public void ApplyComponentDefaultProperties(ElectricalNetworkComponent netComponent)
        {
            ElectricalEquipment.ElectricalComponent component = netComponent.ElectricalComponent;
            // The key must match what InitializeDefaultProperties registers with typeof(...).Name.
            // Two classes with the same short name in different namespaces would share one entry.
            string componentTypeName = component.GetType().Name;
            // Lookup uses the runtime type's short Name, not its base type or namespace. A
            // subclass of a registered type finds no entry and gets no defaults, and so does any
            // type with no key here.
            if (!allDefaultProperties.ContainsKey(componentTypeName)) return;
            foreach(IDefaultPropertyLink propertyLink in allDefaultProperties[componentTypeName])
            {
                if (propertyLink.IsDefautApplicable(netComponent))
                {
                    propertyLink.ApplyDefault(component, electricalDistribution);
                }
            }
        }

        /// <summary>
        /// The Initialize calls must fill the lists before the Add calls below store them in the
        /// dictionary. Dictionary.Add throws if the same type name is registered twice.
        /// </summary>
        private void InitializeDefaultProperties()
        {
            InitializeCableDefaultProperties();
            InitializeBtsDefaultProperties();
            InitializePassiveLoadDefaultProperties();
            InitializeLightingDefaultProperties();
            InitializeSocketDefaultProperties();
            InitializeCircuitBreakerDefaultProperties();
            InitializeFuseCombinationUnitDefaultProperties();
            IntializeSourceDefaultProperties();
            InitializeMotorDefaultProperties();
            InitializeCapacitorDefaultProperties();
            InitializeBusbarDefaultProperties();
            InitializeSurgeDefualtProperties();
            InitializePowerTransformerDefaultProperties();

            allDefaultProperties.Add(typeof(Cable).Name, cableDefaultProperties);
            allDefaultProperties.Add(typeof(BtsDistribution).Name, btsDefaultProperties);
            // BtsDistribution, BtsLink and BtsLighting map to the same list, so the links built by
            // AddBtsDefaultProperty apply to all three. Adding a link for one of them also changes the
            // others.
            allDefaultProperties.Add(typeof(BtsLink).Name, btsDefaultProperties);
            allDefaultProperties.Add(typeof(BtsLighting).Name, btsDefaultProperties);
            allDefaultProperties.Add(typeof(PassiveLoad).Name, passiveLoadDefaultProperties);
            allDefaultProperties.Add(typeof(Lighting).Name, ligthningtProperties);
            allDefaultProperties.Add(typeof(Socket).Name, socketProperties);
            allDefaultProperties.Add(typeof(CircuitBreaker).Name, circuitBreakerDefaultProperties);
            allDefaultProperties.Add(typeof(FuseCombinationUnit).Name, fuseCombinationUnitDefaultProperties);
            // The source list is registered only for HVNetworkFeeder; an LV supply takes the cables'
            // neutral request, as SourceBlock hands it on, and generators take no source defaults.
            allDefaultProperties.Add(typeof(HVNetworkFeeder).Name, sourceDefaultProperties);
            allDefaultProperties.Add(typeof(LVNetworkFeeder).Name, lvNetworkFeederDefaultProperties);
            allDefaultProperties.Add(typeof(AsynchronousMotor).Name, motorDefaultProperties);
            allDefaultProperties.Add(typeof(Capacitor).Name, capacitorDefaultProperties);
            allDefaultProperties.Add(typeof(Busbar).Name, busbarDefaultProperties);
            allDefaultProperties.Add(typeof(SurgeArrester).Name, surgeDefaultProperties);
            allDefaultProperties.Add(typeof(PowerTransformer).Name, powerTransformerDefaultProperties);
            allDefaultProperties.Add(typeof(ElectricalEquipment.InternationalIec.LVLVPowerTransformer).Name, powerTransformerDefaultProperties);
        }

        private void IntializeSourceDefaultProperties()
        {
            // VrHvSourceProperty is used in place of the plain generic link for the rated voltage.
            // The frequency link next to it uses the generic one.
            VrHvSourceProperty vrHvSourcePropertyLink = new VrHvSourceProperty(sourc => sourc.Vr, ed => ed.VrHv);
            sourceDefaultProperties.Add(vrHvSourcePropertyLink);
            DefaultPropertyLink<HVNetworkFeeder> frequencyLink = new DefaultPropertyLink<HVNetworkFeeder>(sourc => sourc.Frequency, ed => ed.Frequency);
            sourceDefaultProperties.Add(frequencyLink);
            lvNetworkFeederDefaultProperties.Add(new DefaultPropertyLink<LVNetworkFeeder>(feeder => feeder.CablesNeutralPhaseCsaRequested, ed => ed.CablesNeutralPhaseCsaRequested));
        }

        private void InitializeBusbarDefaultProperties()
        {
            DefaultPropertyLink<Busbar> compensationThresholdPropertyLink = new DefaultPropertyLink<Busbar>(bus => bus.ReactivePowerForCompensationThreshold, ed => ed.ReactivePowerForCompensationThreshold);
            busbarDefaultProperties.Add(compensationThresholdPropertyLink);
            compensationThresholdPropertyLink = new DefaultPropertyLink<Busbar>(bus => bus.TargetCosPhi, ed => ed.TargetCosPhi);
            busbarDefaultProperties.Add(compensationThresholdPropertyLink);
        }

        private void InitializeMotorDefaultProperties()
        {
            DefaultPropertyLink<AsynchronousMotor> deltaUMaxPropertyLink = new DefaultPropertyLink<AsynchronousMotor>(sock => sock.DeltaUMax, ed => ed.MotorsMaxDeltaU);
            motorDefaultProperties.Add(deltaUMaxPropertyLink);

            // The second motor link pairs DeltaUMaxDem with the distribution's start voltage drop
            // limit, MotorsMaxDeltaUStart. It is kept separate from the running limit above.
            deltaUMaxPropertyLink = new DefaultPropertyLink<AsynchronousMotor>(sock => sock.DeltaUMaxDem, ed => ed.MotorsMaxDeltaUStart);
            motorDefaultProperties.Add(deltaUMaxPropertyLink);
        }

        private void InitializeCircuitBreakerDefaultProperties()
        {
            // Circuit breakers go through CascadingPropertyLink instead of DefaultPropertyLink.
            // The distribution-level cascading switch is linked to each breaker's IsFiliationAsked
            // property.
            AddProtectionDefaultProperty(c => c.IsFiliationAsked, ed => ed.SwitchgearIsCascadingAllowed);
        }

        private void InitializeFuseCombinationUnitDefaultProperties()
        {
            AddFuseCombinationUnitDefaultProperty(c => c.FuseTechnology, ed => ed.FuseTechnology);
            AddFuseCombinationUnitDefaultProperty(c => c.IsFuseSizedAlone, ed => ed.IsFuseSizedAlone);
        }

        private void InitializeSocketDefaultProperties()
        {
            DefaultPropertyLink<Socket> deltaUMaxPropertyLink = new DefaultPropertyLink<Socket>(sock => sock.DeltaUMax, ed => ed.SockectsMaxDeltaU);
            socketProperties.Add(deltaUMaxPropertyLink);
        }

        private void InitializeLightingDefaultProperties()
        {
            DefaultPropertyLink<Lighting> deltaUMaxPropertyLink = new DefaultPropertyLink<Lighting>(sock => sock.DeltaUMax, ed => ed.LightingsMaxDeltaU);
            ligthningtProperties.Add(deltaUMaxPropertyLink);
        }

        private void InitializePassiveLoadDefaultProperties()
        {
            DefaultPropertyLink<PassiveLoad> deltaUMaxPropertyLink = new DefaultPropertyLink<PassiveLoad>(sock => sock.DeltaUMax, ed => ed.PassiveLoadsMaxDeltaU);
            passiveLoadDefaultProperties.Add(deltaUMaxPropertyLink);
        }

        private void InitializeCableDefaultProperties()
        {
            AddCableDefaultProperty(cable => cable.AmbientTemperatureAir, ed => ed.CablesAirAmbientTemperature);
            // The component side of this link is reached through MethodOfInstallation, so it reads
            // the installation method that the cable has at the time the link is evaluated.
            AddCableDefaultProperty(cable => cable.MethodOfInstallation.AmbientTemperatureGround, ed => ed.CablesGroundAmbientTemperature);
            AddCableDefaultProperty(cable => cable.CsaMaxRequested, ed => ed.CablesMaxCsaRequested);
            AddCableDefaultProperty(cable => cable.NeutralPhaseCsaRequested, ed => ed.CablesNeutralPhaseCsaRequested);
            AddCableDefaultProperty(cable => cable.DeltaUMax, ed => ed.CablesMaxDeltaU);
            // Cables and Bts both read the same distribution setting, SizingCurrentChoiceProperty.
            // Changing that setting affects both types.
            AddCableDefaultProperty(cable => cable.SizingCurrentChoice, ed => ed.SizingCurrentChoiceProperty);
        }

        private void InitializeCapacitorDefaultProperties()
        {
            // Capacitors and busbars both take their default from the distribution's TargetCosPhi.
            DefaultPropertyLink<Capacitor> capaTargetCosPhi = new DefaultPropertyLink<Capacitor>(cap => cap.TargetCosPhi, ed => ed.TargetCosPhi);
            capacitorDefaultProperties.Add(capaTargetCosPhi);
        }

        private void InitializeBtsDefaultProperties()
        {
            AddBtsDefaultProperty(cable => cable.AmbientTemperatureAir, ed => ed.BtsAirAmbientTemperature);
            AddBtsDefaultProperty(cable => cable.DeltaUMax, ed => ed.BtsMaxDeltaU);
            AddBtsDefaultProperty(cable => cable.SizingCurrentChoice, ed => ed.SizingCurrentChoiceProperty);
        }

        private void InitializeSurgeDefualtProperties()
        {
            // The surge link is typed on AbstractPassiveLoad but registered only under
            // SurgeArrester. SurgeArresterPropertyLink handles the OverVoltageSensitivity mapping.
            AddSurgeDefualtProperty(surg => surg.OverVoltageSensitivity, ed => ed.SurgeProtectionIsEnabled);
        }

        private void AddCableDefaultProperty(Func<ElectricalEquipment.Cable, ElectricalProperty> getComponentProperty, Func<ElectricalEquipment.ElectricalDistribution, ElectricalProperty> getDefaultProperty)
        {
            DefaultPropertyLink<ElectricalEquipment.Cable> link = new DefaultPropertyLink<ElectricalEquipment.Cable>(getComponentProperty, getDefaultProperty);
            cableDefaultProperties.Add(link);
        }

        private  void AddBtsDefaultProperty(Func<ElectricalEquipment.Bts, ElectricalProperty> getComponentProperty, Func<ElectricalEquipment.ElectricalDistribution, ElectricalProperty> getDefaultProperty)
        {
            DefaultPropertyLink<ElectricalEquipment.Bts> link = new DefaultPropertyLink<ElectricalEquipment.Bts>(getComponentProperty, getDefaultProperty);
            btsDefaultProperties.Add(link);
        }

        private void AddProtectionDefaultProperty(Func<ElectricalEquipment.CircuitBreaker, ElectricalProperty> getComponentProperty, Func<ElectricalEquipment.ElectricalDistribution, ElectricalProperty> getDefaultProperty)
        {
            CascadingPropertyLink link = new CascadingPropertyLink(getComponentProperty, getDefaultProperty);
            circuitBreakerDefaultProperties.Add(link);
        }

        private void AddFuseCombinationUnitDefaultProperty(Func<ElectricalEquipment.FuseCombinationUnit, ElectricalProperty> getComponentProperty, Func<ElectricalEquipment.ElectricalDistribution, ElectricalProperty> getDefaultProperty)
        {
            DefaultPropertyLink<ElectricalEquipment.FuseCombinationUnit> link = new DefaultPropertyLink<ElectricalEquipment.FuseCombinationUnit>(getComponentProperty, getDefaultProperty);
            fuseCombinationUnitDefaultProperties.Add(link);
        }

        private void AddSurgeDefualtProperty(Func<AbstractPassiveLoad, ElectricalProperty> getComponentProperty, Func<ElectricalEquipment.ElectricalDistribution, ElectricalProperty> getDefaultProperty)
        {
            SurgeArresterPropertyLink link = new SurgeArresterPropertyLink(getComponentProperty, getDefaultProperty);
            surgeDefaultProperties.Add(link);
        }

        private void InitializePowerTransformerDefaultProperties()
        {
            // Transformers share the distribution Frequency with HV feeders.
            DefaultPropertyLink<PowerTransformer> frequencyLink = new DefaultPropertyLink<PowerTransformer>(trafo => trafo.Frequency, ed => ed.Frequency);
            powerTransformerDefaultProperties.Add(frequencyLink);
        }
    }
}
