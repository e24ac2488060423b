using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.Utilities
{
    /// <summary>
    /// Factory to create an ElectricalComponent
    /// </summary>
    [Serializable]
    public class ElectricalComponentFactory : EuropeCenelec.Utilities.ElectricalComponentFactory
    {
        /// <summary>
        /// Default parameterless constructor
        /// </summary>
        protected ElectricalComponentFactory() : base() { }

        /// <summary>
        /// Create a Cable
        /// </summary>
        /// <returns>The created Cable</returns>
        public override ElectricalEquipment.Cable CreateCable()
        {
            // This is the FranceNfc Cable, so later FranceNfc code can downcast the returned base
            // Cable.
            Cable newElectricalComponent = new Cable();

            //Assembly creation
            InitializeElectricalComponent(newElectricalComponent);

            //Property dependencies
            newElectricalComponent.Polarity.Value = newElectricalComponent.Polarity.Value;
            // Must follow InitializeElectricalComponent, which creates the properties being read
            // here.
            newElectricalComponent.R1.Value = newElectricalComponent.R1.Value;
            newElectricalComponent.LiveConductorType.Value = newElectricalComponent.LiveConductorType.Value;
            return newElectricalComponent;
        }

        /// <summary>
        /// Create a LVNetworkFeeder
        /// </summary>
        /// <returns>The created LVNetworkFeeder</returns>
        public override ElectricalEquipment.LVNetworkFeeder CreateLVNetworkFeeder()
        {
            LVNetworkFeeder newElectricalComponent = new LVNetworkFeeder();

            //Assembly creation
            InitializeElectricalComponent(newElectricalComponent);

            return newElectricalComponent;
        }

        /// <summary>
        /// Create a HVLVPowerTransformer
        /// </summary>
        /// <returns>The created HVLVPowerTransformer</returns>
        public override ElectricalEquipment.PowerTransformer CreateHVLVPowerTransformer()
        {
            // FranceNfc transformer; its coherence-mode handling above applies only to instances
            // made here.
            PowerTransformer newElectricalComponent = new PowerTransformer();

            //Assembly creation
            InitializeElectricalComponent(newElectricalComponent);

            return newElectricalComponent;
        }

        /// <summary>
        /// Create a CircuitBreaker
        /// </summary>
        /// <returns>The created CircuitBreaker</returns>
        public override ElectricalEquipment.CircuitBreaker CreateCircuitBreaker()
        {
            CircuitBreaker newElectricalComponent = new CircuitBreaker();

            //Assembly creation
            InitializeElectricalComponent(newElectricalComponent);

            return newElectricalComponent;
        }

        /// <summary>
        /// Create a FusecombinationUnit
        /// </summary>
        /// <returns>The created FusecombinationUnit</returns>
        public override ElectricalEquipment.FuseCombinationUnit CreateFuseCombinationUnit()
        {
            FuseCombinationUnit newElectricalComponent = new FuseCombinationUnit();

            //Assembly creation
            InitializeElectricalComponent(newElectricalComponent);

            return newElectricalComponent;
        }
        /// <summary>
        /// Creates a Method Of Installation dedicated to calculations.
        /// </summary>
        /// <param name="cable">Cable involved in the MoI</param>
        /// <returns>MoI created</returns>
        public override CableMethodOfInstallation CreateCableMethodOfInstallation(ElectricalEquipment.Cable cable)
        {
            JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation.CableMethodOfInstallation methodOfInstallation =
                new JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation.CableMethodOfInstallation((Cable)cable);
            // Initialize is called before the method of installation is returned, so callers
            // receive it ready for use.
            methodOfInstallation.Initialize();
            return methodOfInstallation;
        }
    }
}
