using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public class CalculationSurgeArrester : CalculationComponent, ICloneGhost
    {

        #region Ctor
       
        // CTOR
        public CalculationSurgeArrester(NetSurgeArrester myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, string> exploitationModeNames)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns null when the base wishes are not SurgeArresterSizingWishes, and the methods
        /// below that read it directly do not guard against this.
        /// </summary>
        public SurgeArresterSizingWishes SizingWishes {
            get { return base.SizingWishes as SurgeArresterSizingWishes; }
            set { base.SizingWishes = value; }
        }
        #endregion
        #region during-calculation methods from CalculationComponent

        protected override void FindSolutionList()
        {
            if (this.SolutionRequired)
            {
                // Fixed sizing keeps the chosen device and is checked by CheckFixedSolution
                // instead; without wishes there is nothing to size.
                if (!this.IsFixedSizing && SizingWishes != null)
                {
                    this.SizingController = ElectricalEquipmentSizingFactory.Instance.CreateSurgeArresterSizingController();
                    this.SizingController.FunctionalBlockName = DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value;
                    this.SizingController.ComponentName = DesignElectricalNetworkComponent.Name.Value;
                    // The return value of Size is stored as the IsCachedSolution flag of the
                    // displayed result.
                    this.DesignElectricalNetworkComponent.DisplayedResult.IsCachedSolution.Value =
                        SizingController.Size(this.SizingWishes, this.DesignElectricalNetworkComponent.Id,
                                              this.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Name.Value,
                                              this.DesignElectricalNetworkComponent.Name.Value,
                                              IsFixedSizing);
                }
            }
        }

        public override bool CheckBeforeSizing()
        {
            bool checked_ = base.CheckBeforeSizing();

            // Runs only when the base checks passed; a network with surge protection disabled gets
            // an error raised through the notifier and sizing is refused.
            if (checked_ && !this.DesignElectricalNetworkComponent.OwnerElectricalNetwork.ElectricalDistributionSolutionItem.SurgeProtectionIsEnabled.Value)
            {
                IMessageLocalizer locFac = ElectricalNetworkCalculationResources.Instance.Dictionary;

                SizingMessage sizingError = new SizingMessage(this.DesignElectricalNetworkComponent.Id, Guid.Empty,
                                                              "CRTL.CheckSPD.Error.SPDCalculationIsDisabled", locFac,
                                                              this.DesignElectricalNetworkComponent.Name);
                // The ThrowException behavior means the notifier may throw here, in which case the
                // assignment below is not reached.
                MessagesNotifier.Instance.Notify(MessageBehavior.ThrowException, sizingError);

                checked_ = false;
            }

            return checked_;
        }

        public override bool CheckFixedSolution()
        {
            // Every check runs even after a failure, so all mismatches are reported together
            // rather than only the first.
            bool result = true;

            SurgeArresterSolution spdSolution = this.ComponentSizingResult.CurrentSolution as SurgeArresterSolution;
            // When the current solution is not a SurgeArresterSolution, nothing is checked and the
            // result stays true.
            if (spdSolution != null)
            {
                // A NotDetermined disconnector wish accepts any disconnector type on the fixed
                // device.
                if (spdSolution.DisconnectorType != SizingWishes.DisconnectorType &&
                    SizingWishes.DisconnectorType != DisconnectorType.NotDetermined)
                {
                    SizingMessage sizingError = new SizingMessage(this.DesignElectricalNetworkComponent.Id, spdSolution.Id,
                                                                  "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionDisconnectorType", this.MessagesLocalizer,
                                                                  this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(SizingWishes.DisconnectorType));

                    ComponentSizingResult.SizingMessageCollection.Add(sizingError);
                    result = false;
                }

                // A type mismatch is accepted when one side is NotDetermined and the other is
                // TypeI or TypeII, as decided by IsTypeApplicable.
                if (spdSolution.TypeOrClass != SizingWishes.TypeOrClass &&
                    !IsTypeApplicable(spdSolution.TypeOrClass, SizingWishes.TypeOrClass))
                {
                    SizingMessage sizingError = new SizingMessage(this.DesignElectricalNetworkComponent.Id, spdSolution.Id,
                                                                  "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionClass", this.MessagesLocalizer,
                                                                  this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(SizingWishes.TypeOrClass));

                    ComponentSizingResult.SizingMessageCollection.Add(sizingError);
                    result = false;
                }

                if (spdSolution.Imax != SizingWishes.Imax)
                {
                    SizingMessage sizingError = new SizingMessage(this.DesignElectricalNetworkComponent.Id, spdSolution.Id,
                                                                  "CRTL.CheckSPDSolution.Error.InvalidSolutionImax", this.MessagesLocalizer,
                                                                  this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(SizingWishes.Imax * 1000.0, Power10Ratio.Kilo, MksaUnit.Ampere));

                    ComponentSizingResult.SizingMessageCollection.Add(sizingError);
                    result = false;
                }

                if (spdSolution.Polarity != SizingWishes.Polarity)
                {
                    SizingMessage sizingError = new SizingMessage(this.DesignElectricalNetworkComponent.Id, spdSolution.Id,
                                                                  "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionPolarity", this.MessagesLocalizer,
                                                                  this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(SizingWishes.Polarity));
                    ComponentSizingResult.SizingMessageCollection.Add(sizingError);
                    result = false;
                }

                if (spdSolution.IsIT440Device != SizingWishes.IsIT440Range)
                {
                    SizingMessage sizingError = new SizingMessage(this.DesignElectricalNetworkComponent.Id, spdSolution.Id,
                                                                  "CRTL.CheckCircuitBreakerSolution.Error.InvalidSolutionIsIT440Device", this.MessagesLocalizer,
                                                                  this.DesignElectricalNetworkComponent.Name);

                    ComponentSizingResult.SizingMessageCollection.Add(sizingError);
                    result = false;
                }

                // Isc and Voltage only need to reach the wish, while Imax, polarity and the IT440
                // flag must match exactly.
                if (spdSolution.Isc < SizingWishes.Isc)
                {
                    SizingMessage sizingError = new SizingMessage(this.DesignElectricalNetworkComponent.Id, spdSolution.Id,
                                                                  "CRTL.CheckSPDSolution.Error.InvalidSolutionIsc", this.MessagesLocalizer,
                                                                  this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(SizingWishes.Isc * 1000.0, Power10Ratio.Kilo, MksaUnit.Ampere));

                    ComponentSizingResult.SizingMessageCollection.Add(sizingError);
                    result = false;
                }

                if (spdSolution.Voltage < SizingWishes.Voltage)
                {
                    SizingMessage sizingError = new SizingMessage(this.DesignElectricalNetworkComponent.Id, spdSolution.Id,
                                                                  "CRTL.CheckSPDSolution.Error.InvalidSolutionVoltage", this.MessagesLocalizer,
                                                                  this.DesignElectricalNetworkComponent.Name, ElectricalPropertyBuilder.Build(SizingWishes.Voltage, Power10Ratio.Unity, MksaUnit.Volt));

                    ComponentSizingResult.SizingMessageCollection.Add(sizingError);
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true only when exactly one side is NotDetermined and the other is TypeI or
        /// TypeII; two equal types are handled by the caller before this is called.
        /// </summary>
        private bool IsTypeApplicable(SurgeArresterType Solution, SurgeArresterType Wishes)
        {
            if(Solution == SurgeArresterType.NotDetermined)
            {
                if(Wishes == SurgeArresterType.TypeI || Wishes == SurgeArresterType.TypeII)
                {
                    return true;
                }
            }
            if(Wishes == SurgeArresterType.NotDetermined)
            {
                if(Solution == SurgeArresterType.TypeI || Solution == SurgeArresterType.TypeII)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first value in the database list that is at least the requested isc, so the
        /// list order decides which value is picked.
        /// </summary>
        private double GetIscValue(SurgeArresterSizingWishes spdSolution, double isc)
        {
            var resultEnumerable = SurgeArresterRuntimeDatabase.GetMaxIscList(spdSolution.Imax, spdSolution.Polarity, spdSolution.Voltage, spdSolution.IsIT440Range);
            foreach (var result in resultEnumerable)
            {
                var val = Convert.ToDouble(result.ItemArray[0]);
                if (val >= isc)
                    return val;
            }
            // If no listed Isc value reaches the requested one, the largest entry (the last row)
            // is returned; an empty list makes Last() throw.
            return Convert.ToDouble(resultEnumerable.Last().ItemArray[0]);
        }

        #endregion

        #region Before Calculation

        /// <summary>
        /// Create sizing wishes and initialize it with network data
        /// </summary>
        /// <param name="upstreamProtection">Protection on upstream direction</param>
        internal bool CreateSizingWishes(CalculationProtection upstreamProtection)
        {
            SurgeArrester electricalComponent = this.DesignElectricalNetworkComponent.ElectricalComponent as SurgeArrester;
            // Wishes are created even when the component is not a SurgeArrester, then stored
            // unfilled; the method always returns true.
            SurgeArresterSizingWishes wishes = ((NetSurgeArrester)this.DesignElectricalNetworkComponent).InitWishes();

            if (electricalComponent != null)
            {
                wishes.DisconnectorType = electricalComponent.DisconnectorImplementationAsEnum;
                wishes.Polarity = electricalComponent.PolarityAsEnum;
                wishes.SystemEarthingArrangement = electricalComponent.SystemEarthingArrangementAsEnum;
                // Voltage is taken directly from Vr; the fixed-solution check later requires the
                // device voltage to be at least this value.
                wishes.Voltage = electricalComponent.Vr.Value;
                
                //Iscw
                if (UpstreamConnectionDictionary.Any())
                {
                    CalculationComponent upstreamConnectedComponent = UpstreamConnectionDictionary.FirstValue.UpstreamConnectedComponent;
                    if(upstreamConnectedComponent != null)
                    {

                        double maxShortCircuitValue = 0;
                        // Takes the highest maximum short-circuit current across all connections
                        // feeding the upstream component, so the wish covers the worst case; with
                        // no connections the Isc stays 0.
                        foreach (KeyValuePair<Guid, CalculationConnexion> upstreamKVP in upstreamConnectedComponent.UpstreamConnectionDictionary)
                        {
                            if (upstreamKVP.Value.MaxShortCircuits.MaxShortCircuitCurrent > maxShortCircuitValue)
                                maxShortCircuitValue = upstreamKVP.Value.MaxShortCircuits.MaxShortCircuitCurrent;
                        }
                        // Short-circuit currents are held in amperes and wishes in kiloamperes, so
                        // 25000 A upstream becomes an Isc wish of 25.0.
                        wishes.Isc = maxShortCircuitValue / 1000.0;
                    }
                }
                else
                {
                    // With no upstream connection the Isc comes from the upstream protection's
                    // Ikmax, also divided by 1000; upstreamProtection must then be non-null.
                    wishes.Isc = upstreamProtection.SizingWishes.Ikmax / 1000.0;
                }
            }
            this.SizingWishes = wishes;
            return true;
        }
        #endregion

        #region ICloneGhost Members

        public CalculationComponent CloneGhost()
        {
            Collection<Guid> newExpColl = new Collection<Guid>();
            foreach (var expComp in this.ExploitationComponentCalculationDictionary.Keys)
            {
                newExpColl.Add(expComp);
            }

            // The ghost gets its own copy of the exploitation mode keys, so later changes to that
            // collection do not affect this component's dictionary.
            CalculationComponent calcComponentGhost = this.CreateNewCalculationComponent(newExpColl);

            calcComponentGhost.IsGhost = true;
            calcComponentGhost.GhostOfComponent = this;

            calcComponentGhost.IsFixedPropagatedImpedance = this.IsFixedPropagatedImpedance;
            calcComponentGhost.IsFixedSizing = this.IsFixedSizing;
            calcComponentGhost.IsSimulatedSizing = this.IsSimulatedSizing;
            calcComponentGhost.IsFixedVoltageDropImpedance = this.IsFixedVoltageDropImpedance;
            calcComponentGhost.IsRootComponent = this.IsRootComponent;
            calcComponentGhost.IsFixedSizing = this.IsFixedSizing;
            calcComponentGhost.IsSourceBlockComponent = this.IsSourceBlockComponent;
            calcComponentGhost.IsTerminalCircuit = this.IsTerminalCircuit;

            calcComponentGhost.Name = "Ghost" + this.Name;
            calcComponentGhost.SolutionRequired = this.SolutionRequired;

            // The sizing result is shared by reference, not copied, so a simulation on the ghost
            // writes into this component's result.
            calcComponentGhost.ComponentSizingResult = this.ComponentSizingResult;

            return calcComponentGhost;
        }

        private CalculationComponent CreateNewCalculationComponent(Collection<Guid> theExploitationModeCollection)
        {
            return new CalculationSurgeArrester((NetSurgeArrester)this.DesignElectricalNetworkComponent, theExploitationModeCollection, this.ExploitationModeNames);
        }

        #endregion
    }
}
