using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Network component for a compensation capacitor. Every reactive-power figure it reads comes
    /// from the exploitation mode the owner network marks as the one to compensate, and any input
    /// change re-flags the sizing unless the user has fixed a solution by choice.
    /// </summary>
    [Serializable]
    public class NetCapacitor : ElectricalNetworkComponent
    {
        /// <summary>
        /// FUNCTIONAL INTERFACE
        /// </summary>
        private Guid inputId;

        /// <summary>
        /// Constructor of <see cref="NetCapacitor"/> class.
        /// </summary>
        /// <param name="electricalComponentItem"> The reference to the capacitor data.</param>
        /// <param name="block">The container block.</param>
        public NetCapacitor(Capacitor electricalComponentItem, FunctionalBlock block)
            : base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetCapacitor)
        {
            // FUNCTIONAL INTERFACES
            this.inputId = this.CreateTerminal(TerminalType.Input).Id;
        }

        /// <summary>
        /// Get or Set the <see cref="Capacitor"/>.
        /// </summary>
        public Capacitor CapacitorItem
        {
            get
            {
                return (Capacitor)this.ElectricalComponent;
            }

            set
            {
                this.ElectricalComponent = value;
            }
        }

        /// <summary>
        /// Get the Input <see cref="Terminal"/> of the module.
        /// </summary>
        public Terminal Input
        {
            get
            {
                return this.AllTerminals[this.inputId];
            }
        }

        /// <summary>
        /// Get the downstream reactive power in kvar.
        /// </summary>
        public double DownstreamReactivePower
        {
            get
            {
                Guid key = this.OwnerElectricalNetwork.ExploitationModeDictionary.ExploitationModeToCompensate.Id;

                return
                    ((ExploitationNetCapacitor)this.ExploitationElectricalComponentDictionary[key])
                        .DownstreamReactivePowerToCompensate.Value;
            }
        }

        /// <summary>
        /// Get the upstream reactive power in kvar.
        /// </summary>
        public double UpstreamReactivePower
        {
            get
            {
                Guid key = this.OwnerElectricalNetwork.ExploitationModeDictionary.ExploitationModeToCompensate.Id;
                return
                    ((ExploitationNetCapacitor)this.ExploitationElectricalComponentDictionary[key])
                        .UpstreamReactivePowerToCompensate.Value;
            }
        }

        /// <summary>
        /// Get the downstream active Power in kW.
        /// </summary>
        public double ActivePower
        {
            get
            {
                Guid key = this.OwnerElectricalNetwork.ExploitationModeDictionary.ExploitationModeToCompensate.Id;     

                return
                    ((ExploitationNetCapacitor)this.ExploitationElectricalComponentDictionary[key])
                        .DownstreamActivePowerToCompensate.Value;
            }
        }

        /// <summary>
        /// Subscribe to all the capacitor properties changed.
        /// </summary>
        public override void SubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            base.SubscribeToElectricalComponentEvent(theExploitationModeId);

            // The cast assumes that every exploitation component of this class is an
            // ExploitationNetCapacitor, as CreateExploitationElectricalNetworkComponent builds
            // them.
            var currentRefExploitationComponent = (ExploitationNetCapacitor)this.ExploitationElectricalComponents[theExploitationModeId];

            currentRefExploitationComponent.DownstreamReactivePowerToCompensate.PropertyChanged += this.ElectricalComponent_PropertyChanged;
            currentRefExploitationComponent.UpstreamReactivePowerToCompensate.PropertyChanged += this.ElectricalComponent_PropertyChanged;

            this.CapacitorItem.TargetCosPhi.PropertyChanged += this.ElectricalComponent_PropertyChanged;
            this.CapacitorItem.InstallationType.PropertyChanged += this.ElectricalComponent_PropertyChanged;
            this.CapacitorItem.Nature.PropertyChanged += this.ElectricalComponent_PropertyChanged;
            this.CapacitorItem.UpstreamReactivePowerToCompensate.PropertyChanged += this.ElectricalComponent_PropertyChanged;
            this.CapacitorItem.NetworkPollution.PropertyChanged += this.ElectricalComponent_PropertyChanged;
            this.CapacitorItem.Vr.PropertyChanged += this.ElectricalComponent_PropertyChanged;

            // These two handlers are added on top of the generic Value handler, so one property
            // can raise more than one recompute path.
            currentRefExploitationComponent.UpstreamReactivePowerToCompensate.PropertyChanged += this.UpstreamReactivePowerChanged;
            this.CapacitorItem.NetworkPollution.PropertyChanged += this.NetworkPollution_PropertyChanged;
            // Every += here must be matched by a -= in UnsubscribeToElectricalComponentEvent.
            // Otherwise the handlers would fire twice after a second subscribe.
            this.DisplayedResult.PropertyChanged += this.DisplayValue_PropertyChanged;
        }

        /// <summary>
        /// Unsubscribe from all the capacitor properties changed.
        /// </summary>
        public override void UnsubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            base.UnsubscribeToElectricalComponentEvent(theExploitationModeId);

            var currentRefExploitationComponent = (ExploitationNetCapacitor)this.ExploitationElectricalComponents[theExploitationModeId];

            currentRefExploitationComponent.DownstreamReactivePowerToCompensate.PropertyChanged -= this.ElectricalComponent_PropertyChanged;
            currentRefExploitationComponent.UpstreamReactivePowerToCompensate.PropertyChanged -= this.ElectricalComponent_PropertyChanged;

            this.CapacitorItem.TargetCosPhi.PropertyChanged -= this.ElectricalComponent_PropertyChanged;
            this.CapacitorItem.InstallationType.PropertyChanged -= this.ElectricalComponent_PropertyChanged;
            this.CapacitorItem.Nature.PropertyChanged -= this.ElectricalComponent_PropertyChanged;
            this.CapacitorItem.UpstreamReactivePowerToCompensate.PropertyChanged -= this.ElectricalComponent_PropertyChanged;
            this.CapacitorItem.NetworkPollution.PropertyChanged -= this.ElectricalComponent_PropertyChanged;
            this.CapacitorItem.Vr.PropertyChanged -= this.ElectricalComponent_PropertyChanged;

            currentRefExploitationComponent.UpstreamReactivePowerToCompensate.PropertyChanged -= this.UpstreamReactivePowerChanged;
            this.CapacitorItem.NetworkPollution.PropertyChanged -= this.NetworkPollution_PropertyChanged;
            this.DisplayedResult.PropertyChanged -= this.DisplayValue_PropertyChanged;
        }


        /// <summary>
        /// Reset SolutionNeedToBeComputed to true when the property UpstreamReactivePowerToCompensate is unlocked.
        /// </summary>
        ///
        /// <param name="sender"> The object who send the event.</param>
        /// <param name="e"> The event.</param>
        private void UpstreamReactivePowerChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only an unlock re-flags the sizing, because that hands the value back to automatic
            // computation.
            if (e.PropertyName == "IsLocked" && !((sender as DoubleElectricalProperty).IsLocked))
            {
                // A solution the user explicitly chose (063's manual choice) is never invalidated. In every
                // other case, including when there is no solution yet, the sizing is marked to be
                // recomputed.
                if (this.SizingResult.CurrentSolution == null || (this.SizingResult.CurrentSolution != null && !this.SizingResult.IsManualChoice))
                {
                    this.ElectricalComponent.SolutionNeedToBeComputed.Value = true;
                }
            }
        }

        protected override void ChooseCurrentSolutionIsset()
        { 
            if (ChooseCurrentSolution != null)
            {
                ElectricalComponent.SolutionNeedToBeComputed.Value = true;
            }
        }

        /// <summary>
        /// Reset SolutionNeedToBeComputed to true when the property Value is modified.
        /// </summary>
        ///
        /// <param name="sender"> The object who send the event.</param>
        /// <param name="e"> The event.</param>
        private void ElectricalComponent_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to the value count. Changes to other notifications, such as the lock
            // state, are ignored here.
            if (e.PropertyName == "Value")
            {
                if (this.SizingResult.CurrentSolution == null || (this.SizingResult.CurrentSolution != null && !this.SizingResult.IsManualChoice))
                {
                    this.ElectricalComponent.SolutionNeedToBeComputed.Value = true;
                }
            }
        }

        /// <summary>
        /// Reset SolutionNeedToBeComputed to true when the property NetworkPollution changed but not automatically calculated.
        /// </summary>
        ///
        /// <param name="sender"> The object who send the event.</param>
        /// <param name="e"> The event.</param>
        private void NetworkPollution_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Unlocking pollution means it will be recomputed from the network, so the sizing
            // becomes stale.
            if (e.PropertyName == "IsLocked")
            {
                if (!(sender as DoubleElectricalProperty).IsLocked)
                {
                    if (this.SizingResult.CurrentSolution == null || (this.SizingResult.CurrentSolution != null && !this.SizingResult.IsManualChoice))
                    {
                        this.ElectricalComponent.SolutionNeedToBeComputed.Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reset SolutionNeedToBeComputed to true when the Displayed Result is updated.
        /// </summary>
        ///
        /// <param name="sender"> The object who send the event.</param>
        /// <param name="e"> The event.</param>
        private void DisplayValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsManualChoice")
            {
                // Switching manual choice on re-flags the sizing only while the current choice
                // type is not already a manual choice. Switching it off does nothing here.
                if (this.DisplayedResult.ManualChoice.Value)
                {
                    if (!this.SizingResult.IsManualChoice)
                    {
                        this.ElectricalComponent.SolutionNeedToBeComputed.Value = true;
                    }
                }
            }
        }

        /// <summary>
        /// Create an <see cref="ExploitationNetCapacitor"/> class.
        /// </summary>
        ///
        /// <param name="exploitationModeId"> The Id of the <see cref="ExploitationModeDictionary"/> class. </param>
        ///
        /// <returns> An <see cref="ExploitationNetCapacitor"/> class. </returns>
        protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
        {
            return new ExploitationNetCapacitor(this, exploitationModeId);
        }

        /// <summary>
        /// Create a <see cref="CapacitorDisplayResult"/>.
        /// </summary>
        ///
        /// <returns> The newly created <see cref="CapacitorDisplayResult"/>. </returns>
        protected override DisplayResult CreateDisplayResult()
        {
            var displayValue = DisplayResultFactory.Instance.CreateCapacitorDisplayResult();
            // The capacitor display result allows manual choice, and DisplayValue_PropertyChanged
            // reacts to that.
            displayValue.IsManualChoiceEnabled = true;
            return displayValue;
        }

        public override ComponentSizingResult CreateNewSizingResult()
        {
            return new CapacitorSizingResult();
        }
        
        /// <summary>
        /// Propagate polarity.
        /// </summary>
        protected override List<Terminal> DoPropagatePolarity(Terminal theTerminal)
        {
            List<Terminal> terminalsWithArisedPolarity = new List<Terminal>();

            PolarityEnumeration newPolarity = PolarityEnumeration.Undefined;
            if (ElectricalComponent != null)
            {
                // Polarity is stored as text and parsed into the enum. Text that does not name a
                // member makes Enum.Parse throw.
                newPolarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), ElectricalComponent.Polarity.Value);

                // Check for polarity propagation
                foreach (Terminal terminal in AllTerminals.Values)
                {
                    // Only input terminals whose polarity actually changes are updated and
                    // returned, so an unchanged polarity ends the propagation.
                    if (terminal.Type == TerminalType.Input && terminal.Polarity != newPolarity)
                    {
                        terminal.Polarity = newPolarity;

                        terminalsWithArisedPolarity.Add(terminal);
                    }
                }
            }
            // The list is empty when there is no electrical component or nothing changed.
            return terminalsWithArisedPolarity;
        }


        /// <summary>
        /// Compute the <see cref="Capacitor"/>downstreamReactivePower in kvar from his upstreamReactivePower.
        /// </summary>
        public void ComputeTotalReactivePowerToCompensate()
        {
            Guid exploitationModeIdToCompensate = this.OwnerElectricalNetwork.ExploitationModeDictionary.ExploitationModeToCompensate.Id;
            // The mode's powers to compensate are read again from the busbar's present demand.
            this.ExploitationElectricalComponentDictionary[exploitationModeIdToCompensate].CalculatePowerDemand();

            double upstreamReactivePower = 0;
            double downstreamReactivePower = 0;

            // A locked upstream value is the user's own and is kept. Otherwise the computed value
            // is read and written back onto the capacitor, which raises its change events.
            if (this.CapacitorItem.UpstreamReactivePowerToCompensate.IsLocked)
            {
                upstreamReactivePower = this.CapacitorItem.UpstreamReactivePowerToCompensate.Value;
            }
            else
            {
                upstreamReactivePower = ((ExploitationNetCapacitor)this.ExploitationElectricalComponentDictionary[exploitationModeIdToCompensate]).UpstreamReactivePowerToCompensate.Value;
                this.CapacitorItem.UpstreamReactivePowerToCompensate.Value = upstreamReactivePower;
            }
            downstreamReactivePower = ((ExploitationNetCapacitor)this.ExploitationElectricalComponentDictionary[exploitationModeIdToCompensate]).DownstreamReactivePowerToCompensate.Value;
            // The cos phi before compensation is the active power's share of the power with both reactive powers.
            double activePower = ((ExploitationNetCapacitor)this.ExploitationElectricalComponentDictionary[exploitationModeIdToCompensate]).DownstreamActivePowerToCompensate.Value;
            double apparentPower = Math.Sqrt(Math.Pow(activePower, 2) + Math.Pow(upstreamReactivePower + downstreamReactivePower, 2));
            this.CapacitorItem.CosPhiBeforeCompensation.Value = apparentPower > 0 ? activePower / apparentPower : 0;
            this.CapacitorItem.DownstreamActivePowerToCompensate.Value = activePower;
            // Reactive power still allowed at the target cos phi: Q = P / cosφ × sin φ. For
            // example, P = 100 kW at a target of 0.8 gives 100 / 0.8 × 0.6 = 75 kvar. A target of
            // zero divides by zero.
            double targetReactivePower = ((ExploitationNetCapacitor)this.ExploitationElectricalComponentDictionary[exploitationModeIdToCompensate]).DownstreamActivePowerToCompensate.Value / this.CapacitorItem.TargetCosPhi.Value * Math.Sqrt(1 - Math.Pow(this.CapacitorItem.TargetCosPhi.Value, 2));

            // A target no better than the present cos phi needs no compensation, so the total is
            // forced to zero.
            if (this.CapacitorItem.TargetCosPhi.Value >= this.CapacitorItem.CosPhiBeforeCompensation.Value)
            {
                // The clamp keeps the total from going negative when the existing reactive power
                // is already below the target. For example, 40 + 20 − 75 gives 0 rather than −15.
                this.CapacitorItem.TotalReactivePowerToCompensate.Value = Math.Max(0, upstreamReactivePower + downstreamReactivePower - targetReactivePower);
            }
            else
            {
                this.CapacitorItem.TotalReactivePowerToCompensate.Value = 0;
            }

            // The downstream share is whatever remains of the total once the upstream part is
            // taken off. It can be negative when the total was clamped or zeroed.
            this.CapacitorItem.DownstreamReactivePowerToCompensate.Value = this.CapacitorItem.TotalReactivePowerToCompensate.Value - upstreamReactivePower;
        }

        public double ComputePollution()
        {
            //If it's already locked return the corresponding value from CapacitorItem
            if (this.CapacitorItem.NetworkPollution.IsLocked)
            {
                return this.CapacitorItem.NetworkPollution.Value;
            } 

            //Read the Downstream Apparent Power & Upstream Apparent Power from the corresponding exploitation mode
            Guid exploitationModeIdToCompensate = this.OwnerElectricalNetwork.ExploitationModeDictionary.ExploitationModeToCompensate.Id;

            // Pollution is the ratio of downstream distorting apparent power to upstream apparent
            // power, stored as a percentage. For example, 30 / 200 gives 0.15, which is stored as
            // 15.
            double pollution =
                ((ExploitationNetCapacitor)this.ExploitationElectricalComponentDictionary[exploitationModeIdToCompensate])
                    .DownstreamDistortingApparentPower
                / ((ExploitationNetCapacitor)this.ExploitationElectricalComponentDictionary[exploitationModeIdToCompensate])
                    .UpstreamApparentPower;
            //Catch NaN exception
            if(Double.IsNaN(pollution))
            {
                pollution = 0.0;
            }
            this.CapacitorItem.NetworkPollution.Value = pollution * 100;
            return pollution * 100;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Double.ToString",Justification = "Alone in method")]
        public CapacitorType CapacitorType
        {
            get
            {
                // double.MinValue marks a threshold that is absent from TypeThresholds. If a type
                // appears more than once, its last entry wins.
                double unfilteredThreshold = double.MinValue;
                double filteredThreshold = double.MinValue;
                double compensationThreshold = double.MinValue;

                foreach (var typeThreshold in this.CapacitorItem.TypeThresholds)
                {
                    switch (typeThreshold.capacitorType){
                        case CapacitorType.Unfiltered:
                            unfilteredThreshold = typeThreshold.threshold;
                            break;
                        case CapacitorType.Filtered:
                            filteredThreshold = typeThreshold.threshold;
                            break;
                        case CapacitorType.Compensation:
                            compensationThreshold = typeThreshold.threshold;
                            break;
                    }
                }

                // The checks run in order Unfiltered, Filtered, Compensation, so the first
                // threshold that matches decides the type. The first two use a strict "<" and the
                // last uses "<=", giving the Classic, Comfort or Harmony range the sizing reads. If
                // pollution is above every threshold present, NA (no type) is returned.
                if (unfilteredThreshold != double.MinValue && this.CapacitorItem.NetworkPollution.Value < unfilteredThreshold)
                {
                    return CapacitorType.Classic;
                }

                if (filteredThreshold != double.MinValue && this.CapacitorItem.NetworkPollution.Value < filteredThreshold)
                {
                    return CapacitorType.Comfort;
                }

                if (compensationThreshold != double.MinValue && this.CapacitorItem.NetworkPollution.Value <= compensationThreshold)
                {
                    return CapacitorType.Harmony;
                }

                return CapacitorType.NA;
            }
        }

        public CapacitorNature ComputeNature()
        {
            Guid exploitationModeIdToCompensate = this.OwnerElectricalNetwork.ExploitationModeDictionary.ExploitationModeToCompensate.Id;
            ExploitationNetCapacitor currentExploitationCapacitor = (ExploitationNetCapacitor)this.ExploitationElectricalComponentDictionary[exploitationModeIdToCompensate];
            // The ratio of total kvar to upstream apparent power picks the nature. At or below
            // NatureThreshold it is Fixed, otherwise Automatic. With zero upstream power the ratio
            // becomes infinity, or NaN when the total is also zero, and both give Automatic.
            return this.CapacitorItem.TotalReactivePowerToCompensate.Value / currentExploitationCapacitor.UpstreamApparentPower <= this.CapacitorItem.NatureThreshold ?
                CapacitorNature.Fixed
                : CapacitorNature.Automatic;
        }

        /// <summary>
        /// Called if the Current Sizing Solution selected is changed.
        /// </summary>
        protected override void UpdateComponentPropertiesContainingSizingResult()
        {
            Capacitor capacitor = this.ElectricalComponent as Capacitor;

            // This assumes the current solution is a CapacitorSolution. A null or different type
            // makes the member access below throw.
            CapacitorSolution currentSolution = this.SizingResult.CurrentSolution as CapacitorSolution;

            //Update the Ir & Qr, and the cos phi, reactive power left and nature of the bank
            capacitor.Ir.Value = BasicCalculations.CurrentFromPQV(capacitor.PolarityAsEnum, 0, currentSolution.ReactivePowerInstalled, capacitor.Vr.Value);
            capacitor.Qr.Value = currentSolution.ReactivePowerInstalled;
            capacitor.CosPhiAfterCompensation.Value = currentSolution.FinalCosPhi;
            capacitor.ReactivePowerAfterCompensation.Value = capacitor.UpstreamReactivePowerToCompensate.Value + this.DownstreamReactivePower - currentSolution.ReactivePowerInstalled;
            capacitor.Nature.Value = currentSolution.Nature.ToString();

            // update the power demand
            foreach (var componentCouple in this.ExploitationElectricalComponents)
            {
                componentCouple.Value.CalculatePowerDemand();
            }
        }


        /// <summary>
        /// Called to Clear the Displayed Result.
        /// </summary>
        protected override void ClearDisplayResult()
        {
            // Clearing zeroes Qr and Ir first, so the power demand computed next no longer
            // includes the capacitor; the chosen bank's cos phi and reactive power left go with it.
            this.ResetIrAndQr();
            this.CapacitorItem.CosPhiAfterCompensation.Value = 0;
            this.CapacitorItem.ReactivePowerAfterCompensation.Value = 0;

            // update the power demand
            foreach (var componentCouple in this.ExploitationElectricalComponents)
            {
                componentCouple.Value.CalculatePowerDemand();
            }
        }

        public void ResetIrAndQr()
        {
            this.CapacitorItem.Qr.Value = 0;
            this.CapacitorItem.Ir.Value = 0;
        }

        public override void UpdateSolutionWishes()
        {
            CapacitorSolution capacitorSolution = this.CurrentSolution as CapacitorSolution;
            
            if (capacitorSolution != null)
            {
                // The wishes are replaced, not merged, and only when a capacitor solution exists.
                // Otherwise the previous wishes are left as they were.
                SolutionWishes = new CapacitorSolutionWishes();

                (SolutionWishes as CapacitorSolutionWishes).RangeName = capacitorSolution.RangeName;
                (SolutionWishes as CapacitorSolutionWishes).CapacitorType = capacitorSolution.Type.ToString();
                (SolutionWishes as CapacitorSolutionWishes).InstalledReactivePower = capacitorSolution.ReactivePowerInstalled.ToString(CultureInfo.InvariantCulture);
                (SolutionWishes as CapacitorSolutionWishes).Nature = capacitorSolution.Nature.ToString();
                (SolutionWishes as CapacitorSolutionWishes).DecomposedInstalledReactivePower = capacitorSolution.ReactivePowerDecomposed;
                (SolutionWishes as CapacitorSolutionWishes).InstallationType = capacitorSolution.InstallationType.ToString();
                (SolutionWishes as CapacitorSolutionWishes).NetworkPollution = String.Format(CultureInfo.InvariantCulture, "{0:0.###}", capacitorSolution.Pollution);
                (SolutionWishes as CapacitorSolutionWishes).CosPhiAfterCompensation = String.Format(CultureInfo.InvariantCulture, "{0:0.###}", capacitorSolution.FinalCosPhi);
                (SolutionWishes as CapacitorSolutionWishes).Accord = capacitorSolution.Accord.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
