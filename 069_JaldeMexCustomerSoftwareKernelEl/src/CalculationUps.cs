/*
 * Sizes a UPS in the electrical network calculation and derives its short-circuit impedances,
 * downstream propagated impedances and voltage drop for each exploitation mode. FindSolutionList
 * asks a UPS sizing controller for a solution. CheckBeforeSizing and CheckCalculation decide
 * whether sizing may start and whether the chosen solution is acceptable, and they queue sizing
 * messages when it fails. CalculateShortCircuitImpedance fills this component's own impedance set.
 * CalculateDownstreamPropagatedImpedance then combines that set with each mode's upstream set,
 * according to the R1/R2 connection, the R1 switch state and whether the solution has an internal
 * transformer. CalculateVoltageDrop resets or forwards the voltage drop per mode from the same R1
 * state.
 */
using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.Notifying;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Specializes the calculation component for NetUps elements. The inherited SizingController,
    /// DesignElectricalNetworkComponent and ExploitationComponentCalculationDictionary hold the
    /// state used by every method below.
    /// </summary>
    public class CalculationUps : CalculationComponent
    {

        /// <summary>
        /// Gets or sets the sizing wishes for the component.
        /// </summary>
        public new UpsSizingWishes SizingWishes
        {
            get
            {
                // The as cast yields null when the base holds wishes of another type, and
                // FindSolutionList then skips sizing.
                return base.SizingWishes as UpsSizingWishes;
            }

            set
            {
                base.SizingWishes = value;
            }
        }

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the CalculationUps class.
        /// </summary>
        /// <param name="myElectricalComponent">UPS component</param>
        /// <param name="exploitationModeCollection">List of exploitation components id</param>
        /// <param name="exploitationModeNames">List of exploitation parameters names</param>
        public CalculationUps(NetUps myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames) :
            base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
        }

        #endregion

        #region Check Sizing

        /// <summary>
        /// Runs only when a solution is required, sizing is not fixed and UPS wishes exist;
        /// otherwise the current solution is left as it is. A new controller is created on each
        /// call and given the functional block and component names before Size. The value Size
        /// returns is stored as the displayed result's cached-solution flag.
        /// </summary>
        protected override void FindSolutionList()
        {
            if (this.SolutionRequired)
            {
                if (!this.IsFixedSizing && SizingWishes != null)
                {
                    this.SizingController = ElectricalEquipmentSizingFactory.Instance.CreateUpsSizingController();
                    this.SizingController.FunctionalBlockName = DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value;
                    this.SizingController.ComponentName = DesignElectricalNetworkComponent.Name.Value;
                    // IsFixedSizing is always false here, because the enclosing branch requires it
                    // to be.
                    this.DesignElectricalNetworkComponent.DisplayedResult.IsCachedSolution.Value =
                        SizingController.Size(this.SizingWishes, this.DesignElectricalNetworkComponent.Id,
                                              this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value,
                                              this.DesignElectricalNetworkComponent.Name.Value,
                                              IsFixedSizing);
                }
            }
        }
        /// <summary>
        /// Test if the initial sizing conditions are fulfilled.
        /// </summary>
        /// <returns>True if conditions are fulfilled</returns>        
        public override bool CheckBeforeSizing()
        {
            // Returns false without queuing any message when the design component's electrical
            // component is not a Ups.
            Ups ups = this.DesignElectricalNetworkComponent.ElectricalComponent as Ups;

            if (ups != null)
            {
                // With R1 and R2 not linked (separated), sizing goes ahead only if the network component
                // reports current propagation in separated R1/R2. Otherwise a warning is queued
                // and sizing is refused.
                if (Object.Equals(ups.R1R2Connection.Value, UpsR1R2Connection.NoLink.ToString()) || Object.Equals(ups.R1R2Connection.Value, UpsR1R2Connection.Separated.ToString()))
                {
                    // This is a direct cast, so an InvalidCastException follows if the design
                    // component is not a NetUps.
                    NetUps netUps = (NetUps)this.DesignElectricalNetworkComponent;
                    if (netUps.IsCurrentPropagationInSeparatedR1R2())
                    {
                        return true;
                    }
                    else
                    {
                        SizingMessage sizingMessage = new SizingMessage(DesignElectricalNetworkComponent.Id, Guid.Empty, "CRTL.CheckExploitationModeUps.Warning.CreateExploitationModeForUps", MessagesLocalizer, new INotifyingParameter[] { this.DesignElectricalNetworkComponent.Name });
                        this.ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
                        return false;
                    }
                }
                else
                {
                    // Any other R1/R2 connection value needs no propagation check.
                    return true;
                }
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Test the calculation conditions are fulfilled.
        /// </summary>
        /// <returns>True if conditions are fulfilled</returns>        
        public override bool CheckCalculation()
        {
            // The check passes unless one of the two warnings below is queued, and each of them
            // leaves result false.
            bool result = true;
            UpsSolution upsSolution = DesignElectricalNetworkComponent.CurrentSolution as UpsSolution;

            // The installed rating is Sr times the number of UPS units, compared with the demanded
            // apparent power rounded to a whole value. Example: Sr 100 and NbUps 2 give 200; a
            // demand of 200.4 rounds to 200 and passes, while 200.6 rounds to 201 and fails.
            if (upsSolution != null && upsSolution.Sr * upsSolution.NbUps < Math.Round(this.DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower))
            {
                // Both values are built with the component's Sr power-of-ten ratio and unit, so
                // the message shows them on the same scale.
                SizingMessage sizingMessage = new SizingMessage(DesignElectricalNetworkComponent.Id, Guid.Empty, "CRTL.CheckUpsSolution.Warning.PowerToLow", MessagesLocalizer, new INotifyingParameter[]
                { 
                    ElectricalPropertyBuilder.Build(upsSolution.Sr, DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit),
                    ElectricalPropertyBuilder.Build(this.DesignElectricalNetworkComponent.RealPowerDemandCalculatedFromIr.ApparentPower, this.DesignElectricalNetworkComponent.ElectricalComponent.Sr.Power10Ratio, this.DesignElectricalNetworkComponent.ElectricalComponent.Sr.MksaUnit) 
                });

                this.ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
                result = false;
            }
            else if (upsSolution == null)
            {
                // A missing current solution, or one that is not a UpsSolution, yields a
                // no-solution warning naming the component.
                SizingMessage sizingMessage = new SizingMessage(this.DesignElectricalNetworkComponent.Id, Guid.Empty, "CRTL.PowerTransformer.Warning.NoSolutionFound", MessagesLocalizer,
                    new INotifyingParameter[] { this.DesignElectricalNetworkComponent.Name});

                this.ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
                result = false;
            }

            return result;
        }

        #endregion

        #region calcul impedance
        /// <summary>
        /// Calculate impedance. Set the ShortCircuitImpedanceSetValue.
        /// </summary>
        protected override void CalculateShortCircuitImpedance()
        {
            // Each query below returns this component's own impedance for one fault type and mode.
            // The Ik max entries use the Impedant mode, and the Ik min and If entries use the
            // Bolted mode.
            ImpedanceSelector impedanceSelector = ElectricalCalculationResources.Instance.ElectricalCalculationFactory.CreateImpedanceSelector();
            Complex impedance;
            ElectricalNetworkComponent component = this.DesignElectricalNetworkComponent;
            IBreakProtectionTypeOf breakProtectionTypeOf = IBreakProtectionTypeOf.UNSET;

            impedance = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.IkPhPh, ShortCircuitFaultMode.Impedant, true, false, breakProtectionTypeOf, this.IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk23Max = new ComplexImpedance(impedance.Re, impedance.Im);
            impedance = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Impedant, true, false, breakProtectionTypeOf, this.IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk1Max = new ComplexImpedance(impedance.Re, impedance.Im);

            // Each on-conductor entry copies the phase value just computed, so both entries of a
            // pair hold the same impedance.
            impedance = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.IphiPhi, ShortCircuitFaultMode.Bolted, true, false, breakProtectionTypeOf, this.IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk2Min = new ComplexImpedance(impedance.Re, impedance.Im);
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk2Min = ShortCircuitImpedanceSetValue.ZPhaseIk2Min;
            impedance = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Bolted, true, false, breakProtectionTypeOf, this.IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIk1Min = new ComplexImpedance(impedance.Re, impedance.Im);
            impedance = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.Iphi, ShortCircuitFaultMode.Bolted, false, false, breakProtectionTypeOf, this.IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIk1Min = ShortCircuitImpedanceSetValue.ZPhaseIk1Min;

            impedance = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Bolted, true, false, breakProtectionTypeOf, this.IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZPhaseIf = new ComplexImpedance(impedance.Re, impedance.Im);
            impedance = impedanceSelector.ComponentImpedance(component, ShortCircuitFaultType.IkPe, ShortCircuitFaultMode.Bolted, false, false, breakProtectionTypeOf, this.IsTerminalCircuit);
            ShortCircuitImpedanceSetValue.ZOnConductorPhaseIf = ShortCircuitImpedanceSetValue.ZPhaseIf;

            // The UPS sub-set is created only when it is absent, so a set from an earlier run is
            // reused and overwritten in place.
            UpsSolution upsSolution = this.DesignElectricalNetworkComponent.CurrentSolution as UpsSolution;
            if (ShortCircuitImpedanceSetValue.UpsImpedanceSet == null)
            {
                ShortCircuitImpedanceSetValue.UpsImpedanceSet = new UpsImpedanceAndShortCircuitObject();
            }

            // The neutral Ik1 max is given the phase Ik1 max impedance.
            ShortCircuitImpedanceSetValue.UpsImpedanceSet.ZNeutralIk1Max = ShortCircuitImpedanceSetValue.ZPhaseIk1Max;
            ShortCircuitImpedanceSetValue.UpsImpedanceSet.ZPhaseIk1Max = ShortCircuitImpedanceSetValue.ZPhaseIk1Max;
            ShortCircuitImpedanceSetValue.UpsImpedanceSet.ZPhaseIk23Max = ShortCircuitImpedanceSetValue.ZPhaseIk23Max;
            // Without a UPS solution, Ik1, Ik2 and Ik3 keep whatever values the sub-set already
            // held.
            if (upsSolution != null)
            {
                ShortCircuitImpedanceSetValue.UpsImpedanceSet.Ik1 = upsSolution.Ik1;
                ShortCircuitImpedanceSetValue.UpsImpedanceSet.Ik2 = upsSolution.Ik2;
                ShortCircuitImpedanceSetValue.UpsImpedanceSet.Ik3 = upsSolution.Ik3;
            }
        }

        /// <summary>
        /// Builds one exploitation mode's downstream propagated impedance set from its upstream set
        /// and this UPS's own impedances. The dictionary indexer throws KeyNotFoundException when
        /// the mode has no calculation entry.
        /// </summary>
        protected override void CalculateDownstreamPropagatedImpedance(Guid exploitationModeId)
        {
            ExploitationComponentCalculation exploitationComponentCalculation = this.ExploitationComponentCalculationDictionary[exploitationModeId];
            NetUps myComponent = this.DesignElectricalNetworkComponent as NetUps;
            // Returns before touching either set when the design component is not a NetUps.
            if (myComponent == null)
            {
                return;
            }

            Ups electricalComponent = myComponent.ElectricalComponent;
            PropagatedImpedanceSet upstreamMyComponentImpedanceSet = exploitationComponentCalculation.UpstreamPropagatedImpedanceSet;
            PropagatedImpedanceSet myComponentImpedanceSet = exploitationComponentCalculation.DownstreamPropagatedImpedanceSet;
            this.ShortCircuitImpedanceSetValue.SetImpedanceFromUpstreamUps(myComponentImpedanceSet);
            // Stays 1 unless the R1-closed, internal-transformer branch finds a non-zero UR1, so
            // in every other case impedances are not scaled.
            double modulatedTransformationRatio = 1;

            // Yields null when the mode's exploitation component is not an ExploitationNetUps, and
            // the method then returns after only the SetImpedanceFromUpstreamUps call.
            ExploitationNetUps exploitationComponent = this.DesignElectricalNetworkComponent.ExploitationElectricalComponentDictionary[exploitationModeId] as ExploitationNetUps;

            if (exploitationComponent == null)
            {
                return;
            }

            // The unit count comes from the displayed result, and the direct cast throws if that
            // result is not a UpsDisplayResult.
            myComponentImpedanceSet.UpsImpedanceSet.NbUps = ((UpsDisplayResult)this.DesignElectricalNetworkComponent.DisplayedResult).NbUps.Value;
            // PM (mutualized) connection: the upstream values are copied, then the UPS's own Ik2 min, Ik1 min,
            // neutral Ik1 min and If impedances are added in series. The max impedances keep their
            // upstream values.
            if (electricalComponent.R1R2Connection.Value == UpsR1R2Connection.PM.ToString() || electricalComponent.R1R2Connection.Value == UpsR1R2Connection.Mutualized.ToString())
            {
                // CopyTo must run first, so that each += below adds the UPS's own impedance to the
                // upstream value. Each on-conductor entry is then refreshed from its new sum.
                upstreamMyComponentImpedanceSet.CopyTo(myComponentImpedanceSet);
                myComponentImpedanceSet.ZPhaseIk2Min += this.ShortCircuitImpedanceSetValue.ZPhaseIk2Min;
                myComponentImpedanceSet.ZOnConductorPhaseIk2Min = myComponentImpedanceSet.ZPhaseIk2Min;
                myComponentImpedanceSet.ZPhaseIk1Min += this.ShortCircuitImpedanceSetValue.ZPhaseIk1Min;
                myComponentImpedanceSet.ZOnConductorPhaseIk1Min = myComponentImpedanceSet.ZPhaseIk1Min;
                myComponentImpedanceSet.ZNeutralIk1Min += this.ShortCircuitImpedanceSetValue.ZNeutralIk1Min;
                myComponentImpedanceSet.ZOnConductorNeutralIk1Min = myComponentImpedanceSet.ZNeutralIk1Min;
                myComponentImpedanceSet.ZPhaseIf += this.ShortCircuitImpedanceSetValue.ZPhaseIf;
                myComponentImpedanceSet.ZOnConductorPhaseIf = myComponentImpedanceSet.ZPhaseIf;
                // Marks the UPS sub-set as mutualized; the R1-closed pass-through branch clears
                // the same flag.
                myComponentImpedanceSet.UpsImpedanceSet.IsMutalized = true;
            }
            else if (exploitationComponent.IsR1Closed.Value)
            {
                // With R1 closed and an internal transformer, the summed impedances are scaled to
                // the output side of the transformer.
                if (this.DesignElectricalNetworkComponent.CurrentSolution != null && ((UpsSolution)this.DesignElectricalNetworkComponent.CurrentSolution).HasInternalTransfo)
                {
                    if (electricalComponent.UR1Propagated.Value != 0)
                    {
                        // The ratio is squared because an impedance referred through a transformer
                        // scales with the square of the voltage ratio. Example: UROut 230 and UR1
                        // 400 give 0.575, which squares to 0.330625.
                        modulatedTransformationRatio = electricalComponent.UROutPropagated.Value /
                                                       electricalComponent.UR1Propagated.Value;
                        modulatedTransformationRatio *= modulatedTransformationRatio;
                    }

                    myComponentImpedanceSet.ZPhaseIk23Max = (myComponentImpedanceSet.ZPhaseIk23Max + this.ShortCircuitImpedanceSetValue.ZPhaseIk23Max) * modulatedTransformationRatio;
                    myComponentImpedanceSet.ZPhaseIk1Max = (myComponentImpedanceSet.ZPhaseIk1Max + this.ShortCircuitImpedanceSetValue.ZPhaseIk1Max) * modulatedTransformationRatio;
                    // Neutral impedances are set to zero rather than scaled.
                    myComponentImpedanceSet.ZNeutralIk1Max = ComplexImpedance.Zero;
                    myComponentImpedanceSet.ZPhaseIk2Min = (myComponentImpedanceSet.ZPhaseIk2Min + this.ShortCircuitImpedanceSetValue.ZPhaseIk2Min) * modulatedTransformationRatio;
                    myComponentImpedanceSet.ZOnConductorPhaseIk2Min = myComponentImpedanceSet.ZPhaseIk2Min;
                    myComponentImpedanceSet.ZPhaseIk1Min = (myComponentImpedanceSet.ZPhaseIk1Min + this.ShortCircuitImpedanceSetValue.ZPhaseIk1Min) * modulatedTransformationRatio;
                    myComponentImpedanceSet.ZOnConductorPhaseIk1Min = myComponentImpedanceSet.ZPhaseIk1Min;
                    myComponentImpedanceSet.ZNeutralIk1Min = ComplexImpedance.Zero;
                    myComponentImpedanceSet.ZOnConductorNeutralIk1Min = myComponentImpedanceSet.ZNeutralIk1Min;
                    myComponentImpedanceSet.ZPhaseIf = (myComponentImpedanceSet.ZPhaseIf + this.ShortCircuitImpedanceSetValue.ZPhaseIf) * modulatedTransformationRatio;
                    myComponentImpedanceSet.ZOnConductorPhaseIf = myComponentImpedanceSet.ZPhaseIf;
                }
                else
                {
                    // With R1 closed and no internal transformer, the upstream set passes through
                    // unchanged and the mutualized flag is cleared.
                    upstreamMyComponentImpedanceSet.CopyTo(myComponentImpedanceSet);
                    myComponentImpedanceSet.UpsImpedanceSet.IsMutalized = false;
                }
            }
            else if (!exploitationComponent.IsR1Closed.Value)
            {
                // With R1 open, the upstream values pass through and the UPS sub-set is removed,
                // so the downstream set carries no UPS impedances for this mode.
                upstreamMyComponentImpedanceSet.CopyTo(myComponentImpedanceSet);
                myComponentImpedanceSet.UpsImpedanceSet = null;
            }

            // Runs after whichever branch above was taken, whenever the solution has an internal
            // transformer, and overrides the protective-earth fault impedances.
            if (this.DesignElectricalNetworkComponent.CurrentSolution != null && ((UpsSolution)this.DesignElectricalNetworkComponent.CurrentSolution).HasInternalTransfo)
            {
                // Enum.Parse throws when the earthing string names no enumeration member. In IT
                // earthing the earth-fault impedance is this component's ZRb, and in any other
                // arrangement it is zero.
                if ((SystemEarthingArrangementEnumeration)(Enum.Parse(typeof(SystemEarthingArrangementEnumeration), electricalComponent.SystemEarthingArrangement.Value)) == SystemEarthingArrangementEnumeration.IT)
                {
                    myComponentImpedanceSet.ZProtectiveEarthIf = this.ShortCircuitImpedanceSetValue.ZRb;
                    myComponentImpedanceSet.ZOnConductorProtectiveEarthIf = this.ShortCircuitImpedanceSetValue.ZRb;
                }
                else
                {
                    myComponentImpedanceSet.ZProtectiveEarthIf = ComplexImpedance.Zero;
                    myComponentImpedanceSet.ZOnConductorProtectiveEarthIf = ComplexImpedance.Zero;
                }
            }
        }
        #endregion

        /// <summary>
        /// Dispatch all the voltage drop into the exploitation modes.
        /// </summary>
        public override void CalculateVoltageDrop()
        {
            // When R1 is closed, a mode gets a new VoltageDropValues instead of the upstream drop.
            // When R1 is open, the upstream drop is assigned as the mode's total.
            foreach (Guid exploitationModeId in this.ExploitationComponentCalculationDictionary.Keys)
            {
                // The exploitation component is reached through the mode calculation's
                // ParentComponent. Modes whose component is not an IExploitationNetUps are skipped
                // and keep their previous TotalVoltageDrop.
                IExploitationNetUps exploitationComponent = this.ExploitationComponentCalculationDictionary[exploitationModeId].ParentComponent.DesignElectricalNetworkComponent.ExploitationElectricalComponentDictionary[exploitationModeId] as IExploitationNetUps;
                if (exploitationComponent == null)
                {
                    continue;
                }

                if (exploitationComponent.IsR1Closed.Value)
                {
                    this.ExploitationComponentCalculationDictionary[exploitationModeId].TotalVoltageDrop = new JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop.VoltageDropValues();
                }
                else
                {
                    this.ExploitationComponentCalculationDictionary[exploitationModeId].TotalVoltageDrop = this.ExploitationComponentCalculationDictionary[exploitationModeId].UpstreamVoltageDrop;
                }
            }
        }
    }
}
