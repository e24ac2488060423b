namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    using System;
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using Exceptions;
    using FunctionalBlocks;

    /// <summary>LV Source target component</summary>
    [Serializable]
    public class NetLvNetworkFeeder : NetSource, INetLowVoltageSource, ICauseVoltageDrop
    {
        /// <summary>
        /// Initializes a new instance of the "NetLVNetworkFeeder" class.
        /// </summary>
        /// <param name="lvNetworkFeeder"/>
        /// <param name="block"/>
        public NetLvNetworkFeeder(LVNetworkFeeder lvNetworkFeeder, FunctionalBlock block) : base(lvNetworkFeeder, block, ElectricalNetworkComponentTypeEnumeration.NetLVNetworkFeeder)
        {
        }

        /// <summary>
        /// Subscribe to properties changes for the electrical component for a specified exploitation mode.
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode identifier.</param>
        public override void SubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            base.SubscribeToElectricalComponentEvent(theExploitationModeId);
            this.ExploitationElectricalComponents[theExploitationModeId].PowerDemandModifiedFlipFlop.ValueChanged += this.PowerDemandModifiedFlipFlop;
            this.ElectricalComponent.Ir.ValueChanged -= this.IrValueChanged;
            this.ElectricalComponent.Ir.ValueChanged += this.IrValueChanged;
        }

        /// <summary>
        /// The feeder supplies its Ir, taken from the demand or typed: each mode's source current follows it.
        /// </summary>
        private void IrValueChanged(object sender, EventArgs e)
        {
            foreach (ExploitationElectricalNetworkComponent exploitationFeeder in this.ExploitationElectricalComponentDictionary.Values)
            {
                exploitationFeeder.CalculateSourceCurrent();
            }
        }

        /// <summary>
        /// Unsubscribe from properties changes for the electrical component for a specified exploitation mode.
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode identifier.</param>
        public override void UnsubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            base.UnsubscribeToElectricalComponentEvent(theExploitationModeId);
            this.ExploitationElectricalComponents[theExploitationModeId].PowerDemandModifiedFlipFlop.ValueChanged -= this.PowerDemandModifiedFlipFlop;
        }

        /// <summary>
        /// Create and the correct type exploitation non electrical component associated.
        /// </summary>
        /// <param name="exploitationModeId"><see cref="Guid"/> of the exploitation mode related to the new component.</param>
        /// <returns>
        /// Electrical component for an exploitation
        /// </returns>
        protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
        {
            return new ExploitationNetLvNetworkFeeder(this, exploitationModeId);
        }

        /// <summary>
        /// Propagate voltage drop.
        /// </summary>
        /// <param name="theTerminal">The terminal.</param>
        /// <returns>Terminals list where the propagation is going to be propaged.</returns>
        protected override List<Terminal> DoPropagateVoltage(Terminal theTerminal)
        {
            // A null terminal means propagation starts at this feeder, so only the
            // component-to-output sync below runs.
            List<Terminal> inducedPowerDemandTerminalList = new List<Terminal>();

            // if voltage coming from terminal
            if (theTerminal != null)
            {
                // check if it's OUTPUT terminal
                if (this.Output.Id == theTerminal.Id)
                {
                    // Without an electrical component the terminal voltage is dropped and nothing
                    // is queued below.
                    if (this.ElectricalComponent != null)
                    {
                        // Affect the voltage to the electrical component.
                        this.ElectricalComponent.Vr.Value = theTerminal.Vr;
                    }
                }
                else
                {
                    // The terminal is not the component one
                    throw new InvalidNetworkException("Network.Topology.Terminals.Error.NotComponentTerminal", ElectricalTopologyExceptionDictionaryAccessor.Instance);
                }
            }

            // Check the link with the electrical component
            if ((this.ElectricalComponent != null) && (this.Output.Vr != this.ElectricalComponent.Vr.Value))
            {
                // The output is queued only when its voltage differs from the component voltage,
                // which ends the propagation once both agree.
                this.Output.Vr = this.ElectricalComponent.Vr.Value;
                inducedPowerDemandTerminalList.Add(this.Output);
            }

            // Return the list of terminals where propagation is pending
            return inducedPowerDemandTerminalList;
        }

        /// <summary>
        /// Choose current solution is set  method.
        /// </summary>
        protected override void ChooseCurrentSolutionIsset()
        {
            // Reuses the demand-change handler so choosing a solution also flags the component for
            // recomputation.
            this.PowerDemandModifiedFlipFlop(null, null);
        }

        /// <summary>
        /// Propagate electrical power demand.
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode identifier.</param>
        /// <param name="theTerminal">The Terminal.(not used)</param>
        /// <returns>Outputs impedance modified.</returns>
        protected override List<Terminal> DoPropagatePowerDemand(Guid theExploitationModeId, Terminal theTerminal)
        {
            // Link Terminal and exploitationTerminal
            ExploitationElectricalNetworkComponent netLvNetworkFeeder = this.ExploitationElectricalComponentDictionary[theExploitationModeId];

            // Update the feeder global power demand & Total component count
            netLvNetworkFeeder.CalculatePowerDemand();

            // Create result list
            List<Terminal> result = new List<Terminal>();
            // Output and MultiNetSources terminals both receive the power demand; only Output
            // terminals receive the source current.
            foreach (Terminal currentOutputTerminal in this.AllTerminals.Values)
            {
                // For each Output terminal
                if ((currentOutputTerminal.Type == TerminalType.Output) || (currentOutputTerminal.Type == TerminalType.MultiNetSources))
                {
                    // Terminals with no entry for this exploitation mode are left untouched and
                    // are never queued.
                    if (currentOutputTerminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
                    {
                        bool refreshChanged = false;
                        ExploitationTerminal currentExploitationTerminal = currentOutputTerminal.ExploitationTerminalDictionary[theExploitationModeId];

                        // For each Exploitation terminal
                        if (currentOutputTerminal.ConnectedConnection != null)
                        {
                            // Common Power Demand
                            if (currentExploitationTerminal.ThreePhaseElectricalPowerDemand != netLvNetworkFeeder.ThreePhaseElectricalPowerDemand)
                            {
                                // A connected output mirrors the feeder demand for this mode; an
                                // unconnected one is forced to zero.
                                currentExploitationTerminal.ThreePhaseElectricalPowerDemand = netLvNetworkFeeder.ThreePhaseElectricalPowerDemand;
                                refreshChanged = true;
                            }

                            // Updating Component Count :
                            // In order to have Calculated power output not 0 when computing powerDemand from receipts
                            if (currentExploitationTerminal.ComponentCount != netLvNetworkFeeder.ComponentCount.Value)
                            {
                                // The terminal takes the feeder component count so downstream
                                // power computed from receipts is not zero.
                                currentExploitationTerminal.ComponentCount = netLvNetworkFeeder.ComponentCount.Value;
                                refreshChanged = true;
                            }
                        }
                        else
                        {
                            // Not connected
                            if (currentExploitationTerminal.ThreePhaseElectricalPowerDemand != ThreePhasesElectricalPower.Zero)
                            {
                                currentExploitationTerminal.ThreePhaseElectricalPowerDemand = ThreePhasesElectricalPower.Zero;
                                refreshChanged = true;
                            }

                            // An unconnected output reports one component, not zero, matching the
                            // count copied from the feeder when connected.
                            if (currentExploitationTerminal.ComponentCount != 1)
                            {
                                currentExploitationTerminal.ComponentCount = 1;
                                refreshChanged = true;
                            }
                        }

                        // Check if there is a 'change'
                        if (refreshChanged)
                        {
                            // Only terminals whose values actually changed are returned, so
                            // propagation stops once values settle.
                            result.Add(currentOutputTerminal);
                        }
                    }
                }
            }

            // Calculate the service current
            this.CalculateServiceCurrent(theExploitationModeId);

            // Return propagation array
            return result;
        }

        /// <summary>
        /// Propagate source current.
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode identifier.</param>
        /// <param name="theTerminal">The Terminal.(not used)</param>
        /// <returns>Outputs impedance modified.</returns>
        protected override List<Terminal> DoPropagateSourceCurrent(Guid theExploitationModeId, Terminal theTerminal)
        {
            // Link Terminal and exploitationTerminal
            ExploitationElectricalNetworkComponent netLvNetworkFeeder = this.ExploitationElectricalComponentDictionary[theExploitationModeId];
            netLvNetworkFeeder.CalculateSourceCurrent();

            // Create result list
            List<Terminal> result = new List<Terminal>();
            // Unlike power demand, source current goes only to Output terminals, not to
            // MultiNetSources ones.
            foreach (Terminal currentOutputTerminal in this.AllTerminals.Values)
            {
                // For each Output terminal
                if (currentOutputTerminal.Type == TerminalType.Output)
                {
                    if (currentOutputTerminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
                    {
                        bool refreshChanged = false;
                        ExploitationTerminal currentExploitationTerminal = currentOutputTerminal.ExploitationTerminalDictionary[theExploitationModeId];

                        // For each Exploitation terminal
                        if (currentOutputTerminal.ConnectedConnection != null)
                        {
                            // Each of the four values is compared before assignment so an
                            // unchanged terminal is not queued for further propagation.
                            if (currentExploitationTerminal.ThreePhasesSourceCurrent != netLvNetworkFeeder.ThreePhasesSourceCurrent)
                            {
                                currentExploitationTerminal.ThreePhasesSourceCurrent = netLvNetworkFeeder.ThreePhasesSourceCurrent;
                                refreshChanged = true;
                            }

                            if (currentExploitationTerminal.SourcePower != netLvNetworkFeeder.SourcePower)
                            {
                                currentExploitationTerminal.SourcePower = netLvNetworkFeeder.SourcePower;
                                refreshChanged = true;
                            }

                            if (currentExploitationTerminal.PowerDemand != netLvNetworkFeeder.PowerDemand)
                            {
                                currentExploitationTerminal.PowerDemand = netLvNetworkFeeder.PowerDemand;
                                refreshChanged = true;
                            }

                            if (currentExploitationTerminal.DistortingPowerDemand != netLvNetworkFeeder.DistortingPowerDemand)
                            {
                                currentExploitationTerminal.DistortingPowerDemand = netLvNetworkFeeder.DistortingPowerDemand;
                                refreshChanged = true;
                            }
                        }
                        else
                        {
                            // Not connected
                            if (currentExploitationTerminal.ThreePhasesSourceCurrent != ThreePhasesCurrent.Zero)
                            {
                                // An unconnected output has all source values reset to zero, so
                                // stale values do not linger after a disconnection.
                                currentExploitationTerminal.ThreePhasesSourceCurrent = ThreePhasesCurrent.Zero;
                                refreshChanged = true;
                            }

                            if (currentExploitationTerminal.SourcePower != ThreePhasesElectricalPower.Zero)
                            {
                                currentExploitationTerminal.SourcePower = ThreePhasesElectricalPower.Zero;
                                refreshChanged = true;
                            }

                            if (currentExploitationTerminal.PowerDemand != ThreePhasesElectricalPower.Zero)
                            {
                                currentExploitationTerminal.PowerDemand = ThreePhasesElectricalPower.Zero;
                                refreshChanged = true;
                            }

                            if (currentExploitationTerminal.DistortingPowerDemand != ThreePhasesElectricalPower.Zero)
                            {
                                currentExploitationTerminal.DistortingPowerDemand = ThreePhasesElectricalPower.Zero;
                                refreshChanged = true;
                            }
                        }

                        // Check if there is a 'change'
                        if (refreshChanged)
                        {
                            result.Add(currentOutputTerminal);
                        }
                    }
                }
            }

            // Calculate the service current
            this.CalculateServiceCurrent(theExploitationModeId);

            // Return propagation array
            return result;
        }

        /// <summary>
        /// Create a display result.
        /// </summary>
        /// <returns>DisplayResult of the component</returns>
        protected override DisplayResult CreateDisplayResult()
        {
            return DisplayResultFactory.Instance.CreateLVNetworkFeederDisplayResult();
        }

        /// <summary>
        /// Calculates the service current.
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode identifier.</param>
        protected void CalculateServiceCurrent(Guid theExploitationModeId)
        {
            // Update Power demand
            this.ExploitationElectricalComponentDictionary[theExploitationModeId].CalculatePowerDemand();
            // Power demand is recalculated first so that CurrentMaxDemandWithKu reflects the
            // latest demand before Ir is derived from it.
            LVNetworkFeeder feeder = this.ElectricalComponent as LVNetworkFeeder;

            // A locked Ir is never overwritten here, so a user-fixed value survives every
            // propagation.
            if ((feeder != null) && !feeder.Ir.IsLocked)
            {
                // Every synchronized block of the parent manager is taken as a SourceBlock; any
                // other block type makes the cast below fail.
                int closedManualMainCircuitBreakers = 0;

                // Count number of closed Manual Main circuit breakers connected to this feeder
                foreach (ISynchronizedFunctionalBlock block in ((SourceBlock)this.OwnerFunctionalBlock).ParentManager.SynchronizedFunctionalBlocks)
                {
                    // A block whose output owner has no exploitation components is skipped;
                    // otherwise the entry for this mode is read and cast, so it must exist and be
                    // an ExploitationNetCircuitBreaker with a BoolProperty IsClosed.
                    if ((block as SourceBlock).Output.OwnerComponent.ExploitationElectricalComponentDictionary.Count > 0 && ((block as SourceBlock).Output.OwnerComponent.ExploitationElectricalComponentDictionary[theExploitationModeId] as ExploitationNetCircuitBreaker).IsClosed.Value)
                    {
                        closedManualMainCircuitBreakers++;
                    }
                }

                /* Default value ElectricalComponent.Ir is used only in FranceNfc and when the max demand current is zero*/
                if ((this.CurrentMaxDemandWithKu == 0) && (ElectricalResourcesResources.Instance.RegulationAreaSetting == "FranceNfc"))
                {
                    feeder.Ir.Value = feeder.Ir.DefaultValue;
                    return;
                }

                // If there is at least one manual main circuit break connected to the universal main
                // circuit breaker, ElectricalComponent.Ir is the sum of Kr*Ir of all manual main circuit
                // breakers. Else, It's the Kr*Ir of the universal main circuit breaker.
                if (closedManualMainCircuitBreakers > 0)
                {
                    // With closed manual main breakers the max demand current is multiplied by
                    // their count, so 2 closed breakers and 100 A give Ir = 200 A.
                    feeder.Ir.Value = this.CurrentMaxDemandWithKu * closedManualMainCircuitBreakers;
                }
                else
                {
                    feeder.Ir.Value = this.CurrentMaxDemandWithKu;
                }
            }
        }

        /// <summary>
        /// Calculates the voltage drop.
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode identifier.</param>
        /// <param name="impedanceSet">The impedance set.</param>
        /// <param name="voltageDropParameter">The voltage drop parameter.</param>
        /// <returns>A <see cref="VoltageDropValues"/> object containing voltage drops of parent.</returns>
        public VoltageDropValues CalculateVoltageDrop(Guid exploitationModeId, ImpedanceSet impedanceSet, params object[] voltageDropParameter)
        {
            // New instance of VoltageDropValues that will be returned.
            VoltageDropValues parentVoltageDrop = new VoltageDropValues();
            LVNetworkFeeder currentFeeder = this.ElectricalComponent as LVNetworkFeeder;

            if (currentFeeder != null)
            {
                double vrPct = currentFeeder.VoltageDropPercentage.Value;
                // The neutral drop reuses the same percentage as the phase-to-phase drops, so
                // every returned drop carries one value.
                double vnPct = currentFeeder.VoltageDropPercentage.Value;
                parentVoltageDrop.Phase1Phase2VoltageDrop = vrPct;
                parentVoltageDrop.Phase1Phase3VoltageDrop = vrPct;
                parentVoltageDrop.Phase2Phase3VoltageDrop = vrPct;
                parentVoltageDrop.ThreePhasedVoltageDrop = vrPct;

                // Neutral drops are filled only for polarities that carry a neutral; for other
                // polarities they keep whatever the new VoltageDropValues starts with.
                if (currentFeeder.PolarityAsEnum == PolarityEnumeration.Phase1Phase2Phase3Neutral ||
                    currentFeeder.PolarityAsEnum == PolarityEnumeration.Phase1Neutral ||
                    currentFeeder.PolarityAsEnum == PolarityEnumeration.ThreePhasesNeutral ||
                    currentFeeder.PolarityAsEnum == PolarityEnumeration.OnePhaseNeutral)
                {
                    parentVoltageDrop.Phase1NeutralVoltageDrop = vnPct;
                    parentVoltageDrop.Phase2NeutralVoltageDrop = vnPct;
                    parentVoltageDrop.Phase3NeutralVoltageDrop = vnPct;
                }
            }

            return parentVoltageDrop;
        }

        /// <summary>
        /// Callback in internal binding on what's going on going on from electrical layer.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void PowerDemandModifiedFlipFlop(object sender, EventArgs e)
        {
            // The component is flagged for recomputation only once a current solution has been
            // chosen.
            if (this.ChooseCurrentSolution != null)
            {
                this.ElectricalComponent.SolutionNeedToBeComputed.Value = true;
            }
        }

        /// <summary>
        /// Modifies the feeder electrical component for kernel project dev version0 x 30 compatibity.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X30Compatibity()
        {
            (this.ElectricalComponent as LVNetworkFeeder).ModifyForKernelProjectDevVersion0X30Compatibity();
        }
    }
}
