using System; 
using System.Collections.ObjectModel;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public class CalculationLVPowerTransformer : CalculationComponent
    {
        private bool _rcdRulesChecked;

        public bool RcdRulesChecked
        {
            get { return _rcdRulesChecked; }
            set { this._rcdRulesChecked = value; }
        }

        public CalculationLVPowerTransformer(NetLVPowerTransformer myElectricalComponent,
                                    Collection<Guid>     exploitationModeCollection,
                                    Dictionary<Guid, string> exploitationModeNames)
                    : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        { }

        #region Methods redefinition

        /// <summary>
        /// Returns false and adds a sizing message when the chosen rating is too small or loaded
        /// above 70 percent. If there is no solution or the component is not an
        /// LVLVPowerTransformer, both checks are skipped and true is returned.
        /// </summary>
        public override bool CheckCalculation()
        {
            bool isSelected = true;

            LVLVTransformerSolution solution             = (DesignElectricalNetworkComponent.CurrentSolution as LVLVTransformerSolution);
            LVLVPowerTransformer    powerTransformer = (DesignElectricalNetworkComponent.ElectricalComponent as LVLVPowerTransformer);

            if (solution != null && powerTransformer != null)
            if (solution.Sr * powerTransformer.K1.Value < Math.Round(DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower))
            {
                SizingMessage sizingMessage = new SizingMessage(
                    DesignElectricalNetworkComponent.Id, Guid.Empty,
                    "CRTL.CheckPowerTransformerSolution.Warning.PowerToLow", MessagesLocalizer,
                    ElectricalPropertyBuilder.Build(solution.Sr, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit),
                    ElectricalPropertyBuilder.Build(DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit)
                    );

                ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
                isSelected = false;
                return isSelected;
            }

            if (solution != null && powerTransformer != null)
            if (solution.Sr * 0.7 < Math.Round(DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower))
            {

                SizingMessage sizingMessage = new SizingMessage(
                   DesignElectricalNetworkComponent.Id, Guid.Empty,
                   "CRTL.CheckPowerTransformerSolution.Warning.PowerToLow70Percent", MessagesLocalizer,
                   ElectricalPropertyBuilder.Build(solution.Sr, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit),
                   ElectricalPropertyBuilder.Build(DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit)
                );
                ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
                isSelected = false;
            }

            return isSelected;
        }

        public override bool CheckBeforeSizing()
        {
            return true;
        }

        protected override void FindSolutionList()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds this transformer's own impedances for each fault type, with max values for the
        /// three-phase and phase-neutral faults and min values for the two-phase, phase-neutral and
        /// earth faults. The transformer has no conductor, so each on-conductor value equals the
        /// plain value.
        /// </summary>
        protected override void CalculateShortCircuitImpedance()
        {
            ImpedanceSelector impedanceSelector = ElectricalCalculationResources.Instance.ElectricalCalculationFactory.CreateImpedanceSelector();
            Complex complex;

            #region Upstream Short Circuit
            ElectricalNetworkComponent component = DesignElectricalNetworkComponent;

            #region Phase 3 short circuit
            complex = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.IkPhPh, ShortCircuitFaultMode.Bolted, true, false, IBreakProtectionTypeOf.SelectiveProtective, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk23Max = new ComplexImpedance(complex.Re, complex.Im);
            #endregion

            #region Phase 1 to Neutral short circuit
            complex = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Bolted, true, false, IBreakProtectionTypeOf.SelectiveProtective, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk1Max = new ComplexImpedance(complex.Re, complex.Im);
            #endregion

            #region Phase 2 short circuit
            complex = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.IphiPhi, ShortCircuitFaultMode.Impedant, true, false, IBreakProtectionTypeOf.SelectiveProtective, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk2Min = new ComplexImpedance(complex.Re, complex.Im);
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk2Min = ShortCircuitImpedanceSetValue.ZPhaseIk2Min; //no conductor impedance
            #endregion

            #region Phase 1 to Neutral short circuit
            complex = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, true, false, IBreakProtectionTypeOf.SelectiveProtective, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk1Min = new ComplexImpedance(complex.Re, complex.Im);

            // This result in complex is not read; the on-conductor value is copied from
            // ZPhaseIk1Min just below.
            complex = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, false, false, IBreakProtectionTypeOf.SelectiveProtective, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk1Min = ShortCircuitImpedanceSetValue.ZPhaseIk1Min;//no conductor impedance
            #endregion

            #region Phase 1 to Earth fault
            complex = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, true, false, IBreakProtectionTypeOf.SelectiveProtective, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIf = new ComplexImpedance(complex.Re, complex.Im);
            complex = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Impedant, false, false, IBreakProtectionTypeOf.SelectiveProtective, IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIf = ShortCircuitImpedanceSetValue.ZPhaseIf;//no conductor impedance
            #endregion

            // The casts throw if the component is not an LVLVPowerTransformer.
            ShortCircuitImpedanceSetValue.ZRb = new ComplexImpedance(((LVLVPowerTransformer)component.ElectricalComponent).Rb.Value, 0.0);
            ShortCircuitImpedanceSetValue.ZRa = new ComplexImpedance(((LVLVPowerTransformer)component.ElectricalComponent).Ra.Value, 0.0);

            #region Mutual source
            if (component.OwnerFunctionalBlock is SourceBlock)
            {
                SourceBlock sourceBlock = component.OwnerFunctionalBlock as SourceBlock;

                if (sourceBlock.ParentManager != null)
                {
                    // A mutual source manager is recorded only when more than one functional block
                    // is synchronized under the same parent.
                    if (sourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                    {
                        ShortCircuitImpedanceSetValue.MutualSourceManager = sourceBlock.ParentManager;
                    }
                }
            }
            #endregion

            //for LV/LV transformer, the calculation is the same whetever the exploitation setup
            //so the same value of impedance is assigned to each uptring transformer 
            ShortCircuitImpedanceSetValue.MutualSourceTransformerImpedanceSet = ShortCircuitImpedanceSetValue.Clone();
            #endregion
        }

        /// <summary>
        /// Builds the impedances seen by the network below for one exploitation mode. The mode must
        /// already be in ExploitationComponentCalculationDictionary, otherwise the lookup throws.
        /// </summary>
        protected override void CalculateDownstreamPropagatedImpedance(Guid exploitationModeId)
        {
            ExploitationComponentCalculation exploitationComponentCalculation = this.ExploitationComponentCalculationDictionary[exploitationModeId];

            LVLVPowerTransformer electricalPowerTransformer = (LVLVPowerTransformer)DesignElectricalNetworkComponent.ElectricalComponent;

            double r = 0.0;
            // With a zero input voltage r stays 0, so every upstream impedance is dropped and the
            // downstream values below hold only this transformer's own impedance.
            if (electricalPowerTransformer.VrInput.Value != 0)
            {
                // r is the square of the no-load output to input voltage ratio, because impedance
                // referred across a transformer scales with the voltage ratio squared. Example:
                // 400 V in, 230 V out gives (230/400)^2 = 0.330625, so 1 ohm upstream counts as
                // about 0.33 ohm downstream.
                r = electricalPowerTransformer.VrOutputNoLoad.Value / (double)electricalPowerTransformer.VrInput.Value;
                r *= r;
            }

            PropagatedImpedanceSet upPropagatedImpedance = exploitationComponentCalculation.UpstreamPropagatedImpedanceSet;
            PropagatedImpedanceSet downPropagatedImpedance = exploitationComponentCalculation.DownstreamPropagatedImpedanceSet;

            #region upSource = upPropagatedImpedance - Transformer Impedance

            // Must run before the downstream values are built, since every line below reads from
            // upPropagatedImpedance after this merge.
            upPropagatedImpedance.MergeMutualSourcePartOnly(ShortCircuitImpedanceSetValue);

            downPropagatedImpedance.ZPhaseSourceIk23Max = upPropagatedImpedance.ZPhaseSourceIk23Max * r;
            #endregion

            #region 1)MAX value: calculated as if the up transformers are synchronized:
            #region a)phase ik2/ik3
            // Each downstream value is the upstream value referred through the ratio, plus the
            // transformer's own impedance, which is already on the output side and so is added
            // unscaled.
            downPropagatedImpedance.ZPhaseIk23Max = upPropagatedImpedance.ZPhaseIk23Max * r + ShortCircuitImpedanceSetValue.ZPhaseIk23Max;
            #endregion

            #region b)phase ik1
            downPropagatedImpedance.ZPhaseSourceIk1Max = upPropagatedImpedance.ZPhaseSourceIk1Max * r;

            downPropagatedImpedance.ZPhaseIk1Max = upPropagatedImpedance.ZPhaseIk1Max * r + ShortCircuitImpedanceSetValue.ZPhaseIk1Max;
            #endregion

            #region c)neutral ik1
            // For a DistributionEquipment transformer the neutral loop starts at this transformer,
            // so no upstream neutral impedance is carried across and the neutral values are set to
            // zero.
            if (electricalPowerTransformer.Type.Value == PowerTransformerType.DistributionEquipment.ToString())
            {
                downPropagatedImpedance.ZNeutralSourceIk1Max = ComplexImpedance.Zero;

                downPropagatedImpedance.ZNeutralIk1Max = ComplexImpedance.Zero;
            }
            else
            {
                downPropagatedImpedance.ZNeutralSourceIk1Max = upPropagatedImpedance.ZNeutralSourceIk1Max * r;

                downPropagatedImpedance.ZNeutralIk1Max = upPropagatedImpedance.ZNeutralIk1Max * r + ShortCircuitImpedanceSetValue.ZNeutralIk1Max;
            }
            #endregion
            #endregion

            #region 2)MIN value: calculated as if the up transformers are NOT synchronized:
            #region a)phase ik2/ik3
            downPropagatedImpedance.ZPhaseIk2Min = upPropagatedImpedance.ZPhaseIk2Min * r + ShortCircuitImpedanceSetValue.ZPhaseIk2Min;

            // The on-conductor value adds ZPhaseIk2Min rather than a separate on-conductor value;
            // the two are set equal in CalculateShortCircuitImpedance.
            downPropagatedImpedance.ZOnConductorPhaseIk2Min = upPropagatedImpedance.ZOnConductorPhaseIk2Min * r + ShortCircuitImpedanceSetValue.ZPhaseIk2Min;
            #endregion

            #region b) phase ik1
            downPropagatedImpedance.ZPhaseIk1Min = upPropagatedImpedance.ZPhaseIk1Min * r + ShortCircuitImpedanceSetValue.ZPhaseIk1Min;

            downPropagatedImpedance.ZOnConductorPhaseIk1Min = upPropagatedImpedance.ZOnConductorPhaseIk1Min * r + ShortCircuitImpedanceSetValue.ZPhaseIk1Min;
            #endregion


            #region c) neutral ik1
            if (electricalPowerTransformer.Type.Value == PowerTransformerType.DistributionEquipment.ToString())
            {
                downPropagatedImpedance.ZNeutralIk1Min = ComplexImpedance.Zero;

                downPropagatedImpedance.ZOnConductorNeutralIk1Min = ComplexImpedance.Zero;
            }
            else
            {
                downPropagatedImpedance.ZNeutralIk1Min = upPropagatedImpedance.ZNeutralIk1Min * r + ShortCircuitImpedanceSetValue.ZNeutralIk1Min;

                downPropagatedImpedance.ZOnConductorNeutralIk1Min = upPropagatedImpedance.ZOnConductorNeutralIk1Min * r + ShortCircuitImpedanceSetValue.ZNeutralIk1Min;
            }
            #endregion
            #endregion

            #region earth fault
            downPropagatedImpedance.ZPhaseIf = upPropagatedImpedance.ZPhaseIf * r + ShortCircuitImpedanceSetValue.ZPhaseIf;

            downPropagatedImpedance.ZOnConductorPhaseIf = upPropagatedImpedance.ZOnConductorPhaseIf * r + ShortCircuitImpedanceSetValue.ZPhaseIf;
            #endregion

            #region Earth Impedances
            // Earth electrode resistances are not scaled by r; the downstream side takes this
            // transformer's Rb and Ra as they are.
            downPropagatedImpedance.ZRb = ShortCircuitImpedanceSetValue.ZRb;
            downPropagatedImpedance.ZRa = ShortCircuitImpedanceSetValue.ZRa;
            #endregion

            #region Eathing System
            if (electricalPowerTransformer.Type.Value == PowerTransformerType.DistributionEquipment.ToString())
            {
                // Enum.Parse throws if the stored earthing arrangement string matches no
                // enumeration name.
                SystemEarthingArrangementEnumeration SystemEarthingArrangement = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), electricalPowerTransformer.SystemEarthingArrangement.Value);

                if (SystemEarthingArrangement == SystemEarthingArrangementEnumeration.TN_S_TT)
                //LV/LV transformer are considered isolated delta/y transformer for ground fault
                {
                    // In TN_S_TT the protective earth path of an earth fault closes through the
                    // earth electrode Rb, so Rb becomes the protective earth impedance. Other
                    // arrangements get zero.
                    downPropagatedImpedance.ZProtectiveEarthIf = ShortCircuitImpedanceSetValue.ZRb;
                    downPropagatedImpedance.ZOnConductorProtectiveEarthIf = ShortCircuitImpedanceSetValue.ZRb;
                }
                else
                {
                    downPropagatedImpedance.ZProtectiveEarthIf = ComplexImpedance.Zero;
                    downPropagatedImpedance.ZOnConductorProtectiveEarthIf = ComplexImpedance.Zero;
                }
            }
            else
            {
                downPropagatedImpedance.ZProtectiveEarthIf = upPropagatedImpedance.ZProtectiveEarthIf * r + ShortCircuitImpedanceSetValue.ZProtectiveEarthIf;

                downPropagatedImpedance.ZOnConductorProtectiveEarthIf = upPropagatedImpedance.ZOnConductorProtectiveEarthIf * r + ShortCircuitImpedanceSetValue.ZOnConductorProtectiveEarthIf;
            }
            #endregion
        }
        #endregion
    }
}
