using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// This class is the UPS HTS representation element
    /// </summary>
    [Serializable]
    public class NetUps : Interconnection, IEnclosedIntoBoxComponent, IIdentifiable
    {
        private IBoxComponent boxComponentProperty = null;
        
        private Guid secondInputTerminalId;

        public NetUps(ElectricalComponent electricalComponentItem, FunctionalBlock block, ElectricalNetworkComponentTypeEnumeration theElectricalNetworkComponentType)
            : base(electricalComponentItem, block, theElectricalNetworkComponentType)
        {
            secondInputTerminalId = CreateTerminal(TerminalType.DirectUpsInput).Id;
        }

        public Ups ElectricalComponent
        {
            get { return base.ElectricalComponent as Ups; }
            set { base.ElectricalComponent = value; }
        } 

        public IBoxComponent BoxComponent
        {
            get
            {
                return this.boxComponentProperty;
            }

            set
            {
                this.boxComponentProperty = value;
            }
        }

        protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
        {
            return new ExploitationNetUps(this, exploitationModeId);
        }

        protected override DisplayResult CreateDisplayResult()
        {
            UpsDisplayResult displayResult = DisplayResultFactory.Instance.CreateUpsDisplayResult();
            displayResult.IsManualOrAlternateChoiceManaged = true;
            displayResult.IsManualChoiceEnabled = true;
            return displayResult;
        }

        public override ComponentSizingResult CreateNewSizingResult()
        {
            return new UpsSizingResult();
        }

        public Terminal SecondInputTerminal
        {
            get
            {
                return this.AllTerminals[this.secondInputTerminalId];
            }
        }

        #region propagate
        protected override List<Terminal> DoPropagatePowerDemand(Guid theExploitationModeId, Terminal theTerminal)
        {
            ExploitationElectricalNetworkComponent currentExploitationNetworkComponent = this.ExploitationElectricalComponentDictionary[theExploitationModeId];
            currentExploitationNetworkComponent.UpdatePowerDemand(false);
            if (this.ChooseCurrentSolution != null && !this.DisplayedResult.IsManualOrAlternateChoice)
            {
                this.ChooseCurrentSolution(this.ElectricalComponent);
            }
            return this.PropagateComponentPowerToTerminals(theExploitationModeId, currentExploitationNetworkComponent);
        }

        protected override List<Terminal> DoPropagateSourceCurrent(Guid theExploitationModeId, Terminal theTerminal)
        {
            ExploitationElectricalNetworkComponent currentExploitationNetworkComponent = this.ExploitationElectricalComponentDictionary[theExploitationModeId];
            // A null entry is looked up again under the same key and cast. If the entry is still
            // null, the ThreePhasesSourceCurrent reads below fail.
            if (currentExploitationNetworkComponent == null)
            {
                currentExploitationNetworkComponent = (this.ExploitationElectricalComponentDictionary[theExploitationModeId] as ExploitationNetLVLVPowerTransformer);
            }

            List<Terminal> propagatedTerminals = new List<Terminal>();

            foreach (Terminal currentTerminal in this.AllTerminals.Values)
            {
                if (currentTerminal.Type == TerminalType.Output)
                {
                    bool haveBeenModified = false;

                    ExploitationTerminal currentExploitationTerminal = currentTerminal.ExploitationTerminalDictionary[theExploitationModeId];
                    if (currentTerminal.ConnectedConnection != null)
                    {
                        // Source current is pushed only to connected outputs. An unconnected
                        // output is forced back to zero so no stale current remains on it.
                        if (currentExploitationTerminal.ThreePhasesSourceCurrent != currentExploitationNetworkComponent.ThreePhasesSourceCurrent)
                        {
                            currentExploitationTerminal.ThreePhasesSourceCurrent = currentExploitationNetworkComponent.ThreePhasesSourceCurrent;
                            haveBeenModified = true;
                        }
                    }
                    else
                    {
                        if (currentExploitationTerminal.ThreePhasesSourceCurrent != ThreePhasesCurrent.Zero)
                        {
                            currentExploitationTerminal.ThreePhasesSourceCurrent = ThreePhasesCurrent.Zero;
                            haveBeenModified = true;
                        }
                    }

                    if (haveBeenModified)
                    {
                        propagatedTerminals.Add(currentTerminal);
                    }
                }
            }

            return propagatedTerminals;
        }

        protected List<Terminal> PropagateComponentPowerToTerminals(Guid theExploitationModeId, ExploitationElectricalNetworkComponent theExploitationElectricalNetworkComponent)
        {
            List<Terminal> propagatedTerminals = new List<Terminal>();

            foreach (Terminal currentTerminal in this.AllTerminals.Values)
            {
                if (currentTerminal.Type == TerminalType.Input || currentTerminal.Type == TerminalType.DirectUpsInput)
                {
                    ThreePhasesElectricalPower currentExploitationTerminalPow = ThreePhasesElectricalPower.Zero;
                    ThreePhasesElectricalPower currentExploitationTerminalPowM = ThreePhasesElectricalPower.Zero;
                    ThreePhasesElectricalPower currentExploitationTerminalPowD = ThreePhasesElectricalPower.Zero;
                    ThreePhasesCurrent currentExploitationTerminalPowCur = ThreePhasesCurrent.Zero;
                    ThreePhasesCurrent currentExploitationTerminalPowCurWithKu = ThreePhasesCurrent.Zero;
                    Double currentExploitationTerminalPowTHDR = 0;
                    Int32 currentExploitationTerminalCpt = 1;
                    bool hasBeenModified = false;

                    if (currentTerminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
                    {
                        ExploitationTerminal currentExploitationTerminal = currentTerminal.ExploitationTerminalDictionary[theExploitationModeId];

                        // On prend les valeurs de l'équipement si on est branché sur R1 ou si on est en séparé
                        if ((theExploitationElectricalNetworkComponent as IExploitationNetUps).IsR1Closed.Value && currentTerminal.Type == TerminalType.Input
                            || !(theExploitationElectricalNetworkComponent as IExploitationNetUps).IsR1Closed.Value && currentTerminal.Type == TerminalType.DirectUpsInput)
                        {
                            currentExploitationTerminalPow = theExploitationElectricalNetworkComponent.ThreePhaseElectricalPowerDemand;
                            if (currentExploitationTerminal.ThreePhaseElectricalPowerDemand != theExploitationElectricalNetworkComponent.ThreePhaseElectricalPowerDemand)
                            {
                                hasBeenModified = true;
                            }

                            if ((currentTerminal.Type == TerminalType.Input) && (theExploitationElectricalNetworkComponent as IExploitationNetUps).IsR1Closed.Value)
                            {
                                // With R1 closed the motor demand on the component itself is
                                // zeroed before it is read back, so the normal input never carries
                                // motor power. This writes to the shared component, not only to
                                // the terminal.
                                theExploitationElectricalNetworkComponent.ThreePhaseElectricalMotorPowerDemand = ThreePhasesElectricalPower.Zero;
                            }

                            currentExploitationTerminalPowM = theExploitationElectricalNetworkComponent.ThreePhaseElectricalMotorPowerDemand;
                            // The !hasBeenModified guard only skips later comparisons once a
                            // change is found. Every value is still read into the locals, because
                            // all of them are written together below.
                            if (!hasBeenModified && (currentExploitationTerminal.ThreePhaseElectricalMotorPowerDemand != theExploitationElectricalNetworkComponent.ThreePhaseElectricalMotorPowerDemand))
                            {
                                hasBeenModified = true;
                            }

                            currentExploitationTerminalPowD = theExploitationElectricalNetworkComponent.ThreePhaseElectricalDistortingPowerDemand;
                            if (!hasBeenModified && (currentExploitationTerminal.ThreePhaseElectricalDistortingPowerDemand != theExploitationElectricalNetworkComponent.ThreePhaseElectricalDistortingPowerDemand))
                            {
                                hasBeenModified = true;
                            }

                            currentExploitationTerminalPowTHDR = theExploitationElectricalNetworkComponent.Thdi3.Value;
                            if (!hasBeenModified && (currentExploitationTerminal.Thdi3 != theExploitationElectricalNetworkComponent.Thdi3.Value))
                            {
                                hasBeenModified = true;
                            }

                            if (currentTerminal.Type == TerminalType.Input)
                            {
                                UpsSolution upsSolution = this.CurrentSolution as UpsSolution;
                                int numberOfUps = 1;
                                if (upsSolution != null)
                                {
                                    numberOfUps = upsSolution.NbUps;
                                }

                                // Demand at the input is scaled by the number of units in the
                                // current solution, falling back to 1 when no UpsSolution is
                                // chosen. The plain power read earlier is overwritten here, so the
                                // terminal gets the scaled value.
                                currentExploitationTerminalPow = (theExploitationElectricalNetworkComponent as ExploitationNetUps).CalculateNewThreePhaseElectricalPowerDemand(numberOfUps);
                                currentExploitationTerminalPowCur = (theExploitationElectricalNetworkComponent as ExploitationNetUps).CalculateNewThreePhasesCurrentDemand(false, numberOfUps);
                                // Current is computed twice, without and with the Ku factor. Each
                                // result is compared to the terminal on its own, so a change in
                                // either one triggers the write.
                                if (currentExploitationTerminal.ThreePhasesCurrentDemand != currentExploitationTerminalPowCur)
                                {
                                    hasBeenModified = true;
                                }
                                currentExploitationTerminalPowCurWithKu = (theExploitationElectricalNetworkComponent as ExploitationNetUps).CalculateNewThreePhasesCurrentDemand(true, numberOfUps);
                                if (currentExploitationTerminal.ThreePhasesCurrentDemandWithKu != currentExploitationTerminalPowCurWithKu)
                                {
                                    hasBeenModified = true;
                                }
                            }

                            // This mirrors the Input branch so the bypass input gets the same
                            // per-unit scaling when it is the active input.
                            if (currentTerminal.Type == TerminalType.DirectUpsInput)
                            {
                                UpsSolution upsSolution = this.CurrentSolution as UpsSolution;
                                int numberOfUps = 1;
                                if (upsSolution != null)
                                {
                                    numberOfUps = upsSolution.NbUps;
                                }

                                currentExploitationTerminalPow = (theExploitationElectricalNetworkComponent as ExploitationNetUps).CalculateNewThreePhaseElectricalPowerDemand(numberOfUps);
                                currentExploitationTerminalPowCur = (theExploitationElectricalNetworkComponent as ExploitationNetUps).CalculateNewThreePhasesCurrentDemand(false, numberOfUps);
                                if (currentExploitationTerminal.ThreePhasesCurrentDemand != currentExploitationTerminalPowCur)
                                {
                                    hasBeenModified = true;
                                }
                                currentExploitationTerminalPowCurWithKu = (theExploitationElectricalNetworkComponent as ExploitationNetUps).CalculateNewThreePhasesCurrentDemand(true, numberOfUps);
                                if (currentExploitationTerminal.ThreePhasesCurrentDemandWithKu != currentExploitationTerminalPowCurWithKu)
                                {
                                    hasBeenModified = true;
                                }
                            }

                            if (hasBeenModified)
                            {
                                // With no current solution, a changed terminal is reset to zero
                                // demand with a ComponentCount of 1 instead of taking the computed
                                // values.
                                if (this.CurrentSolution != null)
                                {
                                    currentExploitationTerminal.ThreePhaseElectricalPowerDemand = currentExploitationTerminalPow;
                                    currentExploitationTerminal.ThreePhaseElectricalMotorPowerDemand = currentExploitationTerminalPowM;
                                    currentExploitationTerminal.ThreePhaseElectricalDistortingPowerDemand = currentExploitationTerminalPowD;
                                    currentExploitationTerminal.ThreePhasesCurrentDemand = currentExploitationTerminalPowCur;
                                    currentExploitationTerminal.ThreePhasesCurrentDemandWithKu = currentExploitationTerminalPowCurWithKu;
                                    currentExploitationTerminal.Thdi3 = currentExploitationTerminalPowTHDR;
                                    currentExploitationTerminal.ComponentCount = currentExploitationTerminalCpt;
                                }
                                else
                                {
                                    currentExploitationTerminal.ThreePhaseElectricalPowerDemand = ThreePhasesElectricalPower.Zero;
                                    currentExploitationTerminal.ThreePhaseElectricalMotorPowerDemand = ThreePhasesElectricalPower.Zero;
                                    currentExploitationTerminal.ThreePhaseElectricalDistortingPowerDemand = ThreePhasesElectricalPower.Zero;
                                    currentExploitationTerminal.ThreePhasesCurrentDemand = ThreePhasesCurrent.Zero;
                                    currentExploitationTerminal.ThreePhasesCurrentDemandWithKu = ThreePhasesCurrent.Zero;
                                    currentExploitationTerminal.Thdi3 = 0;
                                    currentExploitationTerminal.ComponentCount = 1;
                                }
                            }
                            // A terminal is added even when hasBeenModified is false, provided it
                            // is the active input, so the active input always propagates upstream.
                            propagatedTerminals.Add(currentTerminal);
                        }
                    }
                }
            }

            // The flip-flop is toggled on every call, whether or not anything changed. A listener
            // watching this value is woken every time power is pushed.
            theExploitationElectricalNetworkComponent.PowerDemandModifiedFlipFlop.Value = !theExploitationElectricalNetworkComponent.PowerDemandModifiedFlipFlop.Value;
            return propagatedTerminals;
        }

        protected override List<Terminal> DoPropagateSEA(Terminal theTerminal)
        {
            List<Terminal> propagatedTerminals = new List<Terminal>();
            bool isDifferentAndR2 = false;
            string SEA;

            if (this.ElectricalComponent != null)
            {
                if (theTerminal != null && (theTerminal.Type == TerminalType.Input || theTerminal.Type == TerminalType.DirectUpsInput))
                {
                    // isDifferentAndR2 records whether the incoming arrangement differs from the
                    // stored R2 value before both R1 and R2 are overwritten. Taking it after the
                    // assignment would always give false.
                    isDifferentAndR2 = ((SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.ElectricalComponent.R2SystemEarthingArrangement.Value) != theTerminal.SEA);
                    this.ElectricalComponent.R1SystemEarthingArrangement.Value = this.ElectricalComponent.R2SystemEarthingArrangement.Value = theTerminal.SEA.ToString();
                    // Either input sets both inputs' arrangement, so the normal and bypass
                    // terminals always agree after an input-side propagation.
                    this.FirstTerminal.SEA = this.SecondInputTerminal.SEA = theTerminal.SEA;
                }

                // An Undefined R2 arrangement falls back to the property default, so the equipment
                // never carries Undefined itself.
                SEA = ((SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.ElectricalComponent.R2SystemEarthingArrangement.Value) == SystemEarthingArrangementEnumeration.Undefined
                       ? this.ElectricalComponent.SystemEarthingArrangement.DefaultValue
                       : this.ElectricalComponent.R2SystemEarthingArrangement.Value);
                if (this.ElectricalComponent.SystemEarthingArrangement.Value != SEA)
                {
                    this.ElectricalComponent.SystemEarthingArrangement.Value = SEA;
                }

                // A locked output arrangement is kept as the user set it and is not replaced by
                // the input one.
                if (!this.ElectricalComponent.ROutSystemEarthingArrangement.IsLocked)
                {
                    this.ElectricalComponent.ROutSystemEarthingArrangement.Value = this.ElectricalComponent.SystemEarthingArrangement.Value;
                }

                foreach (Terminal currentTerminal in this.AllTerminals.Values)
                {
                    if (currentTerminal.Type == TerminalType.Output
                        && currentTerminal.SEA != (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.ElectricalComponent.ROutSystemEarthingArrangement.Value))
                    {
                        currentTerminal.SEA = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.ElectricalComponent.ROutSystemEarthingArrangement.Value);
                        propagatedTerminals.Add(currentTerminal);
                    }
                    else if (theTerminal != null && (theTerminal.Id != currentTerminal.Id && theTerminal.SEA != SystemEarthingArrangementEnumeration.Undefined) && isDifferentAndR2 && this.ElectricalComponent.IsSeparated)
                    {
                        propagatedTerminals.Add(currentTerminal);
                    }
                }
            }
            return propagatedTerminals;
        }

        protected override List<Terminal> DoPropagateVoltageDefined(Guid theExploitationModeId, Terminal theTerminal)
        {
            List<Terminal> propagatedTerminals = new List<Terminal>();
            IExploitationNetUps currentExploitationNetUps = this.ExploitationElectricalComponentDictionary[theExploitationModeId] as IExploitationNetUps;
            ExploitationElectricalNetworkComponent currentExploitationElectricalNetworkComponent = this.ExploitationElectricalComponents[theExploitationModeId];

            // A null terminal means the component itself changed state. Its IsVoltageDefined is
            // then pushed to every terminal instead of being read from an input.
            if (theTerminal == null)
            {
                foreach (Terminal currentTerminal in this.AllTerminals.Values)
                {
                    if (currentTerminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
                    {
                        if (theTerminal == null && currentTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined != currentExploitationElectricalNetworkComponent.IsVoltageDefined.Value)
                        {
                            currentTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined = currentExploitationElectricalNetworkComponent.IsVoltageDefined.Value;
                            propagatedTerminals.Add(currentTerminal);
                        }
                    }
                }
            }
            else if (currentExploitationNetUps.IsR1Closed.Value && (theTerminal.Type == TerminalType.Input))
            {
                foreach (Terminal currentTerminal in this.AllTerminals.Values)
                {
                    if (currentTerminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
                    {
                        if (currentTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined != theTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined)
                        {
                            currentTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined = theTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined;
                            propagatedTerminals.Add(currentTerminal);
                        }
                    }
                }
            }
            else if (!currentExploitationNetUps.IsR1Closed.Value && (theTerminal.Type == TerminalType.DirectUpsInput))
            {
                foreach (Terminal currentTerminal in this.AllTerminals.Values)
                {
                    if (currentTerminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
                    {
                        if (currentTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined != theTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined)
                        {
                            currentTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined = theTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined;
                            propagatedTerminals.Add(currentTerminal);
                        }
                    }
                }
            }

            // The component flag is recalculated from the terminals after every call. It is true
            // if any terminal has voltage defined, so one live input is enough.
            this.setVoltageDefinedState(theExploitationModeId);

            return propagatedTerminals;
        }

        private void setVoltageDefinedState(Guid theExploitationModeId)
        {
            bool definedStatus = false;
            foreach (Terminal currentTerminal in this.AllTerminals.Values)
            {
                // A terminal lacking this exploitation mode is skipped, as in the loops above.
                if (currentTerminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId)
                    && currentTerminal.ExploitationTerminalDictionary[theExploitationModeId].VoltageIsDefined)
                {
                    definedStatus = true;
                    break;
                }
            }

            if (this.ExploitationElectricalComponentDictionary[theExploitationModeId].IsVoltageDefined.Value != definedStatus)
            {
                this.ExploitationElectricalComponentDictionary[theExploitationModeId].IsVoltageDefined.Value = definedStatus;
            }
        }

        protected override List<Terminal> DoPropagatePolarity(Terminal theTerminal)
        {
            PolarityEnumeration polarity = PolarityEnumeration.Undefined;
            List<Terminal> propagatedTerminals = new List<Terminal>();
            if (this.ElectricalComponent != null)
            {
                if (theTerminal == null)
                {
                    polarity = this.ElectricalComponent.PolarityAsEnum;
                }
                else
                {
                    // The polarity is taken from the first connected output or coupler terminal.
                    // If none is connected, the polarity stays Undefined.
                    foreach (Terminal currentTerminal in this.AllTerminals.Values)
                    {
                        if (currentTerminal.ConnectedConnection != null)
                        {
                            if (currentTerminal.Type == TerminalType.Output || currentTerminal.Type == TerminalType.Coupler)
                            {
                                polarity = currentTerminal.Polarity;
                                break;
                            }
                        }
                    }

                    this.ElectricalComponent.Polarity.Value = polarity.ToString();
                    bool isN1 = (this.ElectricalComponent.PolarityAsEnum == PolarityEnumeration.N || this.ElectricalComponent.PolarityAsEnum == PolarityEnumeration.N1);
                    // A set polarity other than N or N1 forces Sr to unlock and alerts the
                    // user, so the rating can be resized.
                    if ((!this.ElectricalComponent.Polarity.Value.Equals(PolarityEnumeration.Undefined.ToString())) && this.ElectricalComponent.Sr.IsLocked && !isN1)
                    {
                        IMessageLocalizer messageLocalizer = ElectricalTopologyResources.Instance.Dictionary;
                        MessagesNotifier.Instance.Notify(MessageBehavior.Alert, new LocalizedMessage(this.Id, "Message.LVLVPowerTransformer.SrUnlock", messageLocalizer, this.Name));
                        this.ElectricalComponent.Sr.IsLocked = false;
                    }
                }

                PolarityEnumeration currentPolarity = this.ElectricalComponent.PolarityAsEnum;
                foreach (Terminal currentTerminal in this.AllTerminals.Values)
                {
                    if (currentTerminal.Type == TerminalType.Input || currentTerminal.Type == TerminalType.DirectUpsInput
                        || currentTerminal.Type == TerminalType.MultiNetSources)
                    {
                        currentTerminal.Polarity = currentPolarity;
                        // The last terminal in the dictionary is treated as the bypass input. Its
                        // polarity is overridden with NN1 or NPH when BypassPolarity asks for it.
                        // This depends on the dictionary order.
                        if (currentTerminal == this.AllTerminals.Values.Last())
                        {
                            if (this.ElectricalComponent.BypassPolarity.Value == PolarityEnumeration.NN1.ToString())
                            {
                                currentTerminal.Polarity = PolarityEnumeration.NN1;
                            }
                            else if (this.ElectricalComponent.BypassPolarity.Value == PolarityEnumeration.NPH.ToString())
                            {
                                currentTerminal.Polarity = PolarityEnumeration.NPH;
                            }
                        }
                        propagatedTerminals.Add(currentTerminal);
                    }
                }
            }
            return propagatedTerminals;
        }


        protected override List<Terminal> DoPropagateVoltage(Terminal theTerminal)
        {
            List<Terminal> propagatedTerminals = new List<Terminal>();

            bool isDifferentAndR2 = false;
            if (this.ElectricalComponent != null)
            {
                if (theTerminal != null)
                {
                    if (theTerminal.Type == TerminalType.Input || theTerminal.Type == TerminalType.DirectUpsInput)
                    {
                        // The same before-and-after rule as for the earthing arrangement: the
                        // comparison must come before UR2Propagated is overwritten.
                        isDifferentAndR2 = (this.ElectricalComponent.UR2Propagated.Value != theTerminal.Vr);
                        this.ElectricalComponent.UR1Propagated.Value = this.ElectricalComponent.UR2Propagated.Value = theTerminal.Vr;
                        this.FirstTerminal.Vr = this.SecondInputTerminal.Vr = theTerminal.Vr;
                    }
                }

                // A zero R2 voltage means undefined and falls back to the Vr default.
                Double voltage = (this.ElectricalComponent.UR2Propagated.Value == 0.0 ? this.ElectricalComponent.Vr.DefaultValue : this.ElectricalComponent.UR2Propagated.Value);
                if (this.ElectricalComponent.Vr.Value != voltage)
                {
                    this.ElectricalComponent.Vr.Value = voltage;
                }

                if (!this.ElectricalComponent.UROutPropagated.IsLocked)
                {
                    this.ElectricalComponent.UROutPropagated.Value = this.ElectricalComponent.Vr.Value;
                }

                foreach (Terminal currentTerminal in this.AllTerminals.Values)
                {
                    if (currentTerminal.Type == TerminalType.Output && currentTerminal.Vr != this.ElectricalComponent.UROutPropagated.Value)
                    {
                        currentTerminal.Vr = this.ElectricalComponent.UROutPropagated.Value;
                        propagatedTerminals.Add(currentTerminal);
                    }
                    else if (theTerminal != null && (theTerminal.Id != currentTerminal.Id && theTerminal.Vr != 0.0) && isDifferentAndR2 && this.ElectricalComponent.IsSeparated)
                    {
                        propagatedTerminals.Add(currentTerminal);
                    }
                }

                // A voltage change on an input reselects the automatic solution, because sizing
                // depends on the voltage. A manual or alternate choice is left alone.
                if (this.ChooseCurrentSolution != null && !this.DisplayedResult.IsManualOrAlternateChoice && isDifferentAndR2)
                {
                    this.ChooseCurrentSolution(this.ElectricalComponent);

                    // The inputs' demand follows the solution chosen: the demand already passed up is handed on again.
                    foreach (Guid exploitationModeId in new List<Guid>(this.ExploitationElectricalComponentDictionary.Keys))
                    {
                        Propagate.DoPropagateToOppositeConnectedTerminal(OwnerElectricalNetwork, exploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, this.PropagateComponentPowerToTerminals(exploitationModeId, this.ExploitationElectricalComponentDictionary[exploitationModeId]));
                    }
                }
            }
            return propagatedTerminals;
        }

        #endregion

        public void UpdateR2()
        {
            // When mutualized, every R2 and output value is copied from R1, so the bypass and the
            // output follow the normal input.
            if (object.Equals(this.ElectricalComponent.R1R2Connection.Value, UpsR1R2Connection.Mutualized.ToString()))
            {
                this.ElectricalComponent.UR2Propagated.Value = this.ElectricalComponent.UR1Propagated.Value;
                this.ElectricalComponent.R2SystemEarthingArrangement.Value = this.ElectricalComponent.R1SystemEarthingArrangement.Value;
                this.ElectricalComponent.UROutPropagated.Value = this.ElectricalComponent.UR1Propagated.Value;
                this.ElectricalComponent.ROutSystemEarthingArrangement.Value = this.ElectricalComponent.R1SystemEarthingArrangement.Value;
                this.ElectricalComponent.Vr.Value = this.ElectricalComponent.UROutPropagated.Value;
                this.ElectricalComponent.SystemEarthingArrangement.Value = this.ElectricalComponent.ROutSystemEarthingArrangement.Value;
            }
            else
            {
                // In separated mode with an internal transformer, the R2 voltage and arrangement
                // are cleared to 0 and Undefined, and the output follows these cleared values.
                // When CurrentSolution is not a UpsSolution, no internal transformer is assumed.
                UpsSolution upsSolution = this.CurrentSolution as UpsSolution;
                if (upsSolution != null && upsSolution.HasInternalTransfo)
                {
                    this.ElectricalComponent.UR2Propagated.Value = 0.0;
                    this.ElectricalComponent.R2SystemEarthingArrangement.Value = SystemEarthingArrangementEnumeration.Undefined.ToString();
                }
                
                this.ElectricalComponent.UROutPropagated.Value = this.ElectricalComponent.UR2Propagated.Value;
                this.ElectricalComponent.ROutSystemEarthingArrangement.Value = this.ElectricalComponent.R2SystemEarthingArrangement.Value;
                this.ElectricalComponent.Vr.Value = this.ElectricalComponent.UROutPropagated.Value;
                this.ElectricalComponent.SystemEarthingArrangement.Value = this.ElectricalComponent.ROutSystemEarthingArrangement.Value;
            }            
        }
        
        /// <summary>
        /// This returns true only when every normal and bypass input carries a positive current
        /// summed over all exploitation modes. If there are no such terminals, it stays true.
        /// </summary>
        public bool IsCurrentPropagationInSeparatedR1R2()
        {
            bool hasCurrent = true;
            foreach (Terminal currentTerminal in this.AllTerminals.Values)
            {
                if ((currentTerminal.Type == TerminalType.Input || currentTerminal.Type == TerminalType.DirectUpsInput))
                {
                    Double currentOnTerminal = 0.0;
                    foreach (KeyValuePair<Guid, ExploitationTerminal> kvp in currentTerminal.ExploitationTerminalDictionary)
                    {
                        currentOnTerminal += kvp.Value.ThreePhasesCurrentDemand.ReadMaximumCurrentPhases();
                    }

                    hasCurrent = hasCurrent && currentOnTerminal > 0.0;
                }
            }

            return hasCurrent;
        }


        /// <summary>
        /// This sets the same Ik, Sr and cos phi values as the sizing update, but without touching
        /// the R1/R2 mode or power demand. It needs a UpsSolution: a null solution throws.
        /// </summary>
        public void UpdatePropertyForManualSizing()
        {
            Ups currentUps = this.ElectricalComponent;
            UpsSolution upsSolution = this.CurrentSolution as UpsSolution;
            currentUps.UpsIk1.Value = upsSolution.Ik1;
            currentUps.UpsIk2.Value = upsSolution.Ik2;
            currentUps.UpsIk3.Value = upsSolution.Ik3;
            // The impedances are calculated after the Ik values are set, and Ir and Pr after Sr
            // and cos phi, because each calculation reads the values set just before it.
            currentUps.CalculateZUps1();
            currentUps.CalculateZUps2();
            currentUps.CalculateZUps3();
            currentUps.Sr.Value = (Double)upsSolution.Sr;
            currentUps.CosPhiRated.Value = upsSolution.UpsCosPhi;
            currentUps.CalculateIr();
            currentUps.CalculatePr();
        }
        

        protected override void UpdateComponentPropertiesContainingSizingResult()
        {
            Ups currentUps = this.ElectricalComponent;
            UpsSolution upsSolution = this.CurrentSolution as UpsSolution;

            // Without a UPS solution nothing is applied, and the component keeps its previous
            // values.
            if (upsSolution == null)
                return;

            // VDC mutualisée
            if (!currentUps.R1R2Connection.IsLocked)
            {
                if (upsSolution.IsMutualizedDefault)
                {
                    // Mutualization is applied by default only while the bypass input is
                    // unconnected, so a wired bypass is never silently merged.
                    if (currentUps.R1R2Connection.Value != UpsR1R2Connection.Mutualized.ToString() && this.SecondInputTerminal.ConnectedConnection == null)
                    {
                        currentUps.R1R2Connection.Value = UpsR1R2Connection.Mutualized.ToString();
                    }
                }
                else if (currentUps.R1R2Connection.Value != UpsR1R2Connection.Separated.ToString())
                {
                    // Forcing Separated turns on the bypass polarity and notifies the user,
                    // because the solution requires two separate inputs.
                    currentUps.R1R2Connection.Value = UpsR1R2Connection.Separated.ToString();
                    currentUps.BypassPolarity.IsApplicable = true;
                    IMessageLocalizer messageLocalizer = ElectricalTopologyResources.Instance.Dictionary;

                    MessagesNotifier.Instance.Notify(MessageBehavior.Action, new LocalizedMessage("Message.UPS.AutoMutualization", messageLocalizer, currentUps.R1R2Connection, this.Name));
                }
            }

            if (currentUps.R1R2Connection.Value == UpsR1R2Connection.Mutualized.ToString())
            {
                if (currentUps.BypassPolarity != null)
                {
                    currentUps.BypassPolarity.IsApplicable = false;
                }
            }

            foreach (ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent in this.ExploitationElectricalComponentDictionary.Values)
            {
                IExploitationNetUps exploitationNetUps = exploitationElectricalNetworkComponent as IExploitationNetUps;
                if (exploitationNetUps != null)
                {
                    // IsR1Closed only has meaning when the inputs are separated, so it is marked
                    // not applicable in every exploitation mode when mutualized.
                    if (this.ElectricalComponent.R1R2Connection.Value == UpsR1R2Connection.Mutualized.ToString())
                    {
                        exploitationNetUps.IsR1Closed.IsApplicable = false;
                    }
                    else
                    {
                        exploitationNetUps.IsR1Closed.IsApplicable = true;
                    }
                }
            }

            // UPS Ik1 (Characteristics part 2) !11!
            currentUps.UpsIk1.Value = upsSolution.Ik1;

            // UPS Ik2 (Characteristics part 2) !12!
            currentUps.UpsIk2.Value = upsSolution.Ik2;

            // UPS Ik3 (Characteristics part 2) !13!
            currentUps.UpsIk3.Value = upsSolution.Ik3;

            // UPS Zscc1 (Characteristics part 2) !14!
            currentUps.CalculateZUps1();

            // UPS Zscc2 (Characteristics part 2) !15!
            currentUps.CalculateZUps2();

            // UPS Zscc3 (Characteristics part 2) !16!
            currentUps.CalculateZUps3();

            //Rated current: Ir, Pr and CosPhi

            // Sr (Characteristics part 3) !17!
            currentUps.Sr.Value = (Double)upsSolution.Sr;

            // Cos Phi (Characteristics part 3) !18!
            currentUps.CosPhiRated.Value = upsSolution.UpsCosPhi;

            // Ir (Characteristics part 3) !19!
            currentUps.CalculateIr();

            // Pr (Characteristics part 3) !20!;
            currentUps.CalculatePr();

            // This must be placed at the end 
            // Power demand !14!
            foreach (ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent in this.ExploitationElectricalComponents.Values)
            {
                // Power demand depends on the Sr, Ir and Pr set above, so it must be recalculated
                // last.
                exploitationElectricalNetworkComponent.CalculatePowerDemand();
            }
        }

        public void UpdateProperties()
        {
            UpdateComponentPropertiesContainingSizingResult();
        }

        protected override void ChooseCurrentSolutionIsset()
        {
            if (this.ChooseCurrentSolution != null)
            {
                this.ElectricalComponent.SolutionNeedToBeComputed.Value = true;
            }
        }

        protected override void ClearDisplayResult()
        {
            // Clearing the result zeroes Ir and Qr before demand is recalculated, so the demand
            // uses the zeroed ratings.
            this.ResetIrAndQr();
            foreach (KeyValuePair<Guid, ExploitationElectricalNetworkComponent> kvp in ExploitationElectricalComponents)
            {
                kvp.Value.CalculatePowerDemand();
            }
        }

        public void ResetIrAndQr()
        {
            this.ElectricalComponent.Qr.Value = 0.0;
            this.ElectricalComponent.Ir.Value = 0.0;
        }

        public override void UpdateSolutionWishes()
        {
            UpsSolution upsSolution = this.CurrentSolution as UpsSolution;
            if (upsSolution != null)
            {
                this.SolutionWishes = new UpsSolutionWishes()
                {
                    RangeName = upsSolution.Range,
                    NbR2 = upsSolution.NbR2,
                    NbRedundancy = upsSolution.NbUpsForRedundancy,
                    NbUnit = upsSolution.NbUps,
                    Sr = upsSolution.Sr,
                    SrTotal = upsSolution.SrTotal,
                    Plosses = upsSolution.PLosses,
                    IsTransformerRequired = upsSolution.HasInternalTransfo
                };
            }
        }

        public override void SubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            base.SubscribeToElectricalComponentEvent(theExploitationModeId);
            // Unsubscribing creates new delegates over the same methods. Removal still works
            // because delegate equality compares the target and the method.
            this.DisplayedResult.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.DisplayValue_PropertyChanged);
            this.ElectricalComponent.R1R2Connection.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.R1R2Connection_PropertyChanged);
        }

        public override void UnsubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            base.UnsubscribeToElectricalComponentEvent(theExploitationModeId);
            this.DisplayedResult.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.DisplayValue_PropertyChanged);
            this.ElectricalComponent.R1R2Connection.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.R1R2Connection_PropertyChanged);
        }

        private void DisplayValue_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Switching to a manual choice asks for a new calculation, unless the result is
            // already 063's manual choice.
            if (e.PropertyName == "IsManualChoice" && this.DisplayedResult.ManualChoice.Value == true)
            {
                if (!this.SizingResult.IsManualChoice)
                {
                    this.ElectricalComponent.SolutionNeedToBeComputed.Value = true;
                }
            }
        }


        private void R1R2Connection_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Going mutualized pushes voltage and earthing arrangement from the upstream side of
            // the normal input, then propagates voltage inside the UPS, so R2 and the output pick
            // up the R1 values.
            if (this.ElectricalComponent.IsMutualized)
            {
                if (this.FirstTerminal.ConnectedConnection != null)
                {
                    Terminal oppositeTerminal = this.FirstTerminal.ConnectedConnection.FindOppositeTerminal(this.FirstTerminal);
                    if (oppositeTerminal != null)
                    {
                        Propagate.DoPropagateToOppositeConnectedTerminal(this.OwnerElectricalNetwork, null, PropagationTypeEnumeration.VoltagePropagation, new List<Terminal> { oppositeTerminal });
                        Propagate.DoPropagateToOppositeConnectedTerminal(this.OwnerElectricalNetwork, null, PropagationTypeEnumeration.SEAPropagation, new List<Terminal> { oppositeTerminal });
                    }
                }

                Propagate.DoPropagateInsideTerminalOwnerComponent(this.OwnerElectricalNetwork, null, PropagationTypeEnumeration.VoltagePropagation, this.FirstTerminal);
            }

            if (this.ElectricalComponent.IsSeparated)
            {   
                Propagate.DoPropagateInsideTerminalOwnerComponent(this.OwnerElectricalNetwork, null, PropagationTypeEnumeration.VoltagePropagation, this.SecondInputTerminal);
            }
        }


        /// <summary>
        /// Coordination applies to a breaker feeding a cable that feeds a UPS. It is skipped only
        /// when the UPS is separated, this cable feeds its bypass input, and the solution has fewer
        /// R2 units than R1. This assumes CurrentSolution is a UpsSolution.
        /// </summary>
        public static bool IsUpstreamProtectionCoordinationRequired(NetCircuitBreaker circuitBreaker)
        {
            ElectricalNetworkComponent inputElectricalNetworkCableComponent = ElectricalNetwork.GetOppositeComponent(circuitBreaker.AllTerminals.GetFirstConnectedTerminal(TerminalType.Output));
            if (inputElectricalNetworkCableComponent is NetCable)
            {
                ElectricalNetworkComponent inputElectricalNetworkUpsComponent = ElectricalNetwork.GetOppositeComponent(inputElectricalNetworkCableComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Output));
                if (inputElectricalNetworkUpsComponent is NetUps)
                {
                    if ((inputElectricalNetworkUpsComponent.ElectricalComponent as Ups).IsSeparated
                        && inputElectricalNetworkUpsComponent.AllTerminals.GetFirstTerminal(TerminalType.DirectUpsInput).ConnectedConnection != null
                        && inputElectricalNetworkUpsComponent.AllTerminals.GetFirstTerminal(TerminalType.DirectUpsInput).ConnectedConnection.NetworkComponentOutput == inputElectricalNetworkCableComponent
                        && (inputElectricalNetworkUpsComponent.CurrentSolution as UpsSolution).NbR2 < (inputElectricalNetworkUpsComponent.CurrentSolution as UpsSolution).NbR1)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This returns a value only for the bypass breaker of a separated UPS whose two inputs are
        /// each fed by a cable and then a breaker. The result is the larger user size of the two
        /// breakers, for example 63 and 100 give 100. In all other cases it returns null.
        /// </summary>
        public Double? ISizeUpstreamToUps(NetCircuitBreaker breakerToSize)
        {
            Double? result = null;
            Terminal inputTerminal = this.AllTerminals.GetFirstConnectedTerminal(TerminalType.Input);
            Terminal inputBypassTerminal = this.AllTerminals.GetFirstConnectedTerminal(TerminalType.DirectUpsInput);

            if (this.ElectricalComponent.IsSeparated)
            {
                ElectricalNetworkComponent inputElectricalNetworkComponent = ElectricalNetwork.GetOppositeComponent(inputTerminal);
                ElectricalNetworkComponent inputBypassElectricalNetworkComponent = ElectricalNetwork.GetOppositeComponent(inputBypassTerminal);
                if (inputElectricalNetworkComponent is NetCable && inputBypassElectricalNetworkComponent is NetCable)
                {
                    Terminal inputElectricalNetworkCableTerminal = inputElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Input);
                    Terminal inputBypassElectricalNetworkCableTerminal = inputBypassElectricalNetworkComponent.AllTerminals.GetFirstConnectedTerminal(TerminalType.Input);

                    ElectricalNetworkComponent inputElectricalNetworkBreakerComponent = ElectricalNetwork.GetOppositeComponent(inputElectricalNetworkCableTerminal);
                    ElectricalNetworkComponent inputBypassElectricalBreakerNetworkComponent = ElectricalNetwork.GetOppositeComponent(inputBypassElectricalNetworkCableTerminal);
                    if (inputElectricalNetworkBreakerComponent is NetCircuitBreaker && inputBypassElectricalBreakerNetworkComponent is NetCircuitBreaker)
                    {
                        CircuitBreaker inputBreaker = inputElectricalNetworkBreakerComponent.ElectricalComponent as CircuitBreaker;
                        CircuitBreaker inputBypassBreaker = inputBypassElectricalBreakerNetworkComponent.ElectricalComponent as CircuitBreaker;

                        if (inputBypassBreaker.Id == breakerToSize.ElectricalComponent.Id)
                        {
                            if (inputBypassBreaker.ISizePhaseUser.Value < inputBreaker.ISizePhaseUser.Value)
                            {
                                result = inputBreaker.ISizePhaseUser.Value;
                            }
                            else
                            {
                                result = inputBypassBreaker.ISizePhaseUser.Value;
                            }
                        }
                    }
                }
            }

            return result;
        }

    }
}
