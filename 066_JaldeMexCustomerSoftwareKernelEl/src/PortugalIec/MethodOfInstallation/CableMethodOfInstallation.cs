using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.MethodOfInstallation
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation;

    /// <summary>
    /// Portugal IEC method of installation. Adds the number of layers, grouping factors and
    /// horizontal and vertical conduit counts to the international IEC model.
    /// </summary>
    [Serializable()]
    public class CableMethodOfInstallation : InternationalIec.MethodOfInstallation.CableMethodOfInstallation
    {
        #region LOCAL VARIABLES
        /// <summary>
        /// Declared as a string property but built as a string collection property in
        /// BuildProperties.
        /// </summary>
        private StringElectricalProperty groupingFactors;
        private IntegerElectricalProperty numberOfLayer;
        private IntegerElectricalProperty numberOfHorizontalConduit;
        private IntegerElectricalProperty numberOfVerticalConduit;

        #endregion

        #region CONSTRUCTORS

        public CableMethodOfInstallation(InternationalIec.Cable owner)
            : base(owner)
        {
        }
        #endregion

        #region MEMBERS

        /// <summary>
        /// Gets or sets the number of layer (used for the grouping factors).
        /// </summary>
        /// <value>The number of layer.</value>
        public IntegerElectricalProperty NumberOfLayer
        {
            get { return numberOfLayer; }
            set { numberOfLayer = value; }
        }

        /// <summary>
        /// Gets or sets the grouping factors.
        /// </summary>
        /// <value>The grouping factors.</value>
        public StringElectricalProperty GroupingFactors
        {
            get { return groupingFactors; }
            set { groupingFactors = value; }
        }
        /// <summary>
        /// Gets or sets the number of vertical conduit.
        /// </summary>
        /// <value>The number of vertical conduit.</value>
        public IntegerElectricalProperty NumberOfVerticalConduit
        {
            get { return numberOfVerticalConduit; }
            set { numberOfVerticalConduit = value; }
        }
        /// <summary>
        /// Gets or sets the number of horizontal conduit.
        /// </summary>
        /// <value>The number of horizontal conduit.</value>
        public IntegerElectricalProperty NumberOfHorizontalConduit
        {
            get { return numberOfHorizontalConduit; }
            set { numberOfHorizontalConduit = value; }
        }

        #endregion

        /// <summary>
        /// The base properties must exist first, because the trefoil or flat property and
        /// ArrangementTouchingCircuit are used here.
        /// </summary>
        protected override void BuildProperties()
        {
            base.BuildProperties();
            // Every new property takes its labels from the equipment resources under an
            // "EC.CBL.MOI.ATT." key.
            AbstractAssemblyResources AbstractAssemblyResources = ElectricalEquipment.Utilities.ElectricalEquipmentResources.Instance;
            numberOfLayer = new IntegerElectricalProperty(AbstractAssemblyResources, "EC.CBL.MOI.ATT.NumberOfLayer",
                                                           GetType(), this, "NumberOfLayer");
            groupingFactors = new StringCollectionElectricalProperty(AbstractAssemblyResources, "EC.CBL.MOI.ATT.GroupingFactors",
                                                           GetType(), this, "GroupingFactors");
            numberOfHorizontalConduit = new IntegerElectricalProperty(AbstractAssemblyResources, "EC.CBL.MOI.ATT.NumberOfHorizontalConduit",
                                                           GetType(), this, "NumberOfHorizontalConduit");

            ConductorArrangementTrefoilOrFlat = new ArrangementTrefoilOrFlatElectricalProperty(AbstractAssemblyResources, "EC.CBL.ATT.ConductorArrangementTrefoilOrFlat", this);
                               

            numberOfVerticalConduit = new IntegerElectricalProperty(AbstractAssemblyResources, "EC.CBL.MOI.ATT.NumberOfVerticalConduit",
                                                           GetType(), this, "NumberOfVerticalConduit");
            // Touching-circuit arrangement is turned off for this regulation area.
            ArrangementTouchingCircuit.IsApplicable = false;
        }
       
        /// <summary>
        /// Adds the four Portugal properties to the set that is copied when the installation is
        /// duplicated.
        /// </summary>
        public override void InitializeCopiedProperties()
        {
            base.InitializeCopiedProperties();
            CopiedProperties.Add(NumberOfVerticalConduit);
            CopiedProperties.Add(numberOfHorizontalConduit);
            CopiedProperties.Add(numberOfLayer);
            CopiedProperties.Add(GroupingFactors);
        }

        /// <summary>
        /// Does not call the base, so this tree fully replaces the parent one. Allowed values flow
        /// from the live conductor type down through situation, system, sub system and method
        /// number to the reference method and onward.
        /// </summary>
        protected override void CreatePropertyDependencyTree()
        {
            AllowedMethodParser.AddRootProperty(new StringCollectionDependentProperty(OwnerCable.LiveConductorType));
            AllowedMethodParser.AddDependentProperty(OwnerCable.LiveConductorType, Situation);
            AllowedMethodParser.AddDependentProperty(Situation, InstallationSystem);
            AllowedMethodParser.AddDependentProperty(InstallationSystem, SubInstallationSystem);
            AllowedMethodParser.AddDependentProperty(SubInstallationSystem, InstallationMethodNumber);
            AllowedMethodParser.AddDependentProperty(InstallationMethodNumber, ReferenceMethod);
            // GroupingFactors depends on both the method number and the trefoil or flat
            // arrangement. The method-number link is declared here and again below.
            AllowedMethodParser.AddDependentProperty(InstallationMethodNumber, GroupingFactors);

            AllowedMethodParser.AddDependentProperty(InstallationMethodNumber, ConductorArrangementTrefoilOrFlat);
            
            
            // This chain runs reference method, then touching circuits, layers, horizontal
            // conduits and vertical conduits. A change to any of them re-parses everything below
            // it.
            AllowedMethodParser.AddDependentProperty(ReferenceMethod, AdditionalTouchingCircuitsNumberOf);
            AllowedMethodParser.AddDependentProperty(AdditionalTouchingCircuitsNumberOf, NumberOfLayer);
            AllowedMethodParser.AddDependentProperty(NumberOfLayer, numberOfHorizontalConduit);
            AllowedMethodParser.AddDependentProperty(numberOfHorizontalConduit, numberOfVerticalConduit);
            AllowedMethodParser.AddDependentProperty(InstallationMethodNumber, GroupingFactors);
            AllowedMethodParser.AddDependentProperty(ConductorArrangementTrefoilOrFlat, GroupingFactors);
        }

        // Subscribe events for CoherenceMode "ON".
        public override void SubscribeEventOnCoherenceModeChange()
        {
            base.SubscribeEventOnCoherenceModeChange();
            // Only removes the tray handler and does not add it back, so tray changes do not reach
            // the parser while coherence mode is on.
            NumberOfTrays.ValueChanged -= NumberOfTrays_ValueChanged;
            // Each added handler is removed again in UnSubscribeEvent. A second call without an
            // unsubscribe in between would attach the handler twice.
            NumberOfLayer.ValueChanged += NumberOfLayer_ValueChanged;
            GroupingFactors.ValueChanged += GroupingFactors_ValueChanged;
            NumberOfVerticalConduit.ValueChanged += NumberOfVerticalConduit_ValueChanged;
            NumberOfHorizontalConduit.ValueChanged += NumberOfHorizontalConduit_ValueChanged;
        }

        /// <summary>
        /// This handler is not attached anywhere in the code shown.
        /// </summary>
        private void NumberOfTrays_ValueChanged(object sender, EventArgs e)
        {
            NumberOfTrays_ValueChanged();
        }

        private void NumberOfLayer_ValueChanged(object sender, EventArgs e)
        {
            AllowedMethodParser.HandlePropertyChange(NumberOfLayer);
        }

        private void GroupingFactors_ValueChanged(object sender, EventArgs e)
        {
            AllowedMethodParser.HandlePropertyChange(GroupingFactors);
        }

        private void NumberOfVerticalConduit_ValueChanged(object sender, EventArgs e)
        {
            AllowedMethodParser.HandlePropertyChange(NumberOfVerticalConduit);
        }

        private void NumberOfHorizontalConduit_ValueChanged(object sender, EventArgs e)
        {
            AllowedMethodParser.HandlePropertyChange(NumberOfHorizontalConduit);
        }
       
        /// <summary>
        /// Unsubscribe events related to the layer, grouping factors and conduit properties
        /// </summary>
        public override void UnSubscribeEvent()
        {
            // Keep this list in step with SubscribeEventOnCoherenceModeChange.
            base.UnSubscribeEvent();
            NumberOfLayer.ValueChanged -= NumberOfLayer_ValueChanged;
            GroupingFactors.ValueChanged -= GroupingFactors_ValueChanged;
            NumberOfVerticalConduit.ValueChanged -= NumberOfVerticalConduit_ValueChanged;
            NumberOfHorizontalConduit.ValueChanged -= NumberOfHorizontalConduit_ValueChanged;
        }
    }
}
