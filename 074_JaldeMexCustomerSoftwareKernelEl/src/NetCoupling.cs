#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

#endregion

// ReSharper disable once CheckNamespace
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Groups the busbars (couplables) joined by closed couplers and spreads current and power
    /// demand, harmonic distortion, source currents and polarity over each group. It also writes
    /// the terminals of the couplers and of the interconnections inside them.
    /// </summary>
    [Serializable]
    public class NetCoupling : ICoupling, IIdentifiable, ISwitchCoordinatorOwner
    {
        #region Constructor

        /// <summary>
        /// The coordinator must exist before AddCouplable runs, because AddCouplable calls
        /// UpdateCoordinatedSwitch on it.
        /// </summary>
        internal NetCoupling(ICouplable couplable)
        {
            netCouplingSwitchCoordinator = new NetCouplingSwitchCoordinator(this);
            couplables = new Dictionary<Guid, ICouplable>();
            couplers = new Dictionary<Guid, ICoupler>();
            id = Guid.NewGuid();

            AddCouplable(couplable);
        }

        #endregion

        #region ICoupling Members :

        /// <summary>
        /// A couplable belongs to only one coupling. It is first detached from its current parent,
        /// even when that parent is this coupling, so the Add below never meets a duplicate id.
        /// </summary>
        public void AddCouplable(ICouplable couplable)
        {
            if (couplable.ParentCoupling != null)
            {
                couplable.ParentCoupling.RemoveCouplable(couplable);
            }

            couplable.ParentCoupling = this;
            // Every membership change refreshes the coordinated switch, so the coordinator always
            // sees the current sets.
            couplables.Add(couplable.Id, couplable);
            netCouplingSwitchCoordinator.UpdateCoordinatedSwitch();
        }

        public void RemoveCouplable(ICouplable couplable)
        {
            couplables.Remove(couplable.Id);
            couplable.ParentCoupling = null;
            netCouplingSwitchCoordinator.UpdateCoordinatedSwitch();
        }

        /// <summary>
        /// Like AddCouplable, a coupler is detached from its previous coupling first. The
        /// ContainsKey guard also makes repeated adds of the same coupler harmless.
        /// </summary>
        public void AddCoupler(ICoupler coupler)
        {
            if (coupler.ParentCoupling != null)
            {
                coupler.ParentCoupling.RemoveCoupler(coupler);
            }

            coupler.ParentCoupling = this;

            if (!couplers.ContainsKey(coupler.Id))
            {
                couplers.Add(coupler.Id, coupler);
            }

            netCouplingSwitchCoordinator.UpdateCoordinatedSwitch();
        }

        public void RemoveCoupler(ICoupler coupler)
        {
            couplers.Remove(coupler.Id);
            coupler.ParentCoupling = null;
            netCouplingSwitchCoordinator.UpdateCoordinatedSwitch();
        }

        /// <summary>
        /// Returns the number of sources feeding the given couplable of this coupling in the mode.
        /// </summary>
        public int GetCurrentUsedFeederNumberOnCoupledForExploitationMode(Guid coupled, Guid exploitationMode)
        {
            return CouplingManager.GetFeederNumberOnCouplable(couplables[coupled], exploitationMode);
        }

        /// <summary>
        /// Couplers and couplables are snapshotted with ToList because each Add removes the item
        /// from the other coupling's dictionaries, and iterating them live would throw. The other
        /// coupling ends up empty, and this instance is returned.
        /// </summary>
        public ICoupling Merge(ICoupling coupling)
        {
            foreach (var c in coupling.Couplers.Values.ToList())
            {
                AddCoupler(c);
            }

            foreach (var s in coupling.Couplables.Values.ToList())
            {
                AddCouplable(s);
            }

            return this;
        }

        /// <summary>
        /// Both collections are snapshotted before removal, since RemoveCoupler and RemoveCouplable
        /// change the dictionaries being walked.
        /// </summary>
        public void Clear()
        {
            var theCouplersList = Couplers.Values.ToList();
            var theCouplablesList = Couplables.Values.ToList();
            foreach (var coupler in theCouplersList)
            {
                RemoveCoupler(coupler);
            }

            foreach (var couplable in theCouplablesList)
            {
                RemoveCouplable(couplable);
            }
        }

        #endregion

        #region Getter and setter :

        // ReSharper disable once ConvertToAutoProperty
        public Dictionary<Guid, ICouplable> Couplables
        {
            get
            {
                return couplables;
            }
        }

        // ReSharper disable once ConvertToAutoProperty
        public Dictionary<Guid, ICoupler> Couplers
        {
            get
            {
                return couplers;
            }
        }

        #endregion

        #region SwitchGear Method:

        /// <summary>
        /// Recomputes demand for one exploitation mode (guid). First the couplable groups joined by
        /// closed couplers are found. Within each group the total demand is shared equally per
        /// feeding source and written on the input terminals, and coupler and interconnection
        /// terminals get signed flows. Components are then refreshed and source current is
        /// propagated. Returns the couplable input terminals whose values changed.
        /// </summary>
        public List<Terminal> DoPropagatePowerDemand(Guid guid, Terminal theTerminal)
        {
            var electricalDemandsByCouplables = new Dictionary<ICouplable, ElectricalDemands>();
            var changedTerminals = new List<Terminal>();
            // Coupler internal terminals are cleared to None and zero first. The later steps treat
            // a None CouplerTypePhase1 as "not yet computed", so stale values from an earlier run
            // would be copied instead of recomputed.
            foreach (var coupler in couplers.Values)
            {
                resetCouplerPowerDemandTerminals(guid, coupler);
            }

            // Each inner list is one electrically joined group. The shared "paths" list keeps a
            // couplable from appearing in two groups, and a couplable already taken by an earlier
            // group yields an empty list, which the Count check drops.
            var linkedCouplables = new List<List<ICouplable>>();
            var paths = new List<ICouplable>();
            foreach (var couplable in couplables.Values)
            {
                var pathCouplable = new List<ICouplable>();
                addConnectedCouplable(pathCouplable, couplable, paths, guid);

                if (pathCouplable.Count > 0)
                {
                    linkedCouplables.Add(pathCouplable);
                }
            }

            foreach (var linkedCouplable in linkedCouplables)
            {
                var sumOfConnectedNetBusbarDemands2 = ThreePhasesCurrent.Zero;
                double singleLinkActivePowerPhase1 = 0;
                double singleLinkActivePowerPhase2 = 0;
                double singleLinkActivePowerPhase3 = 0;
                double singleLinkDemandPhase1 = 0;
                double singleLinkDemandPhase2 = 0;
                double singleLinkDemandPhase3 = 0;
                var sumOfConnectedNetBusbarDemands = ThreePhasesCurrent.Zero;
                var sumOfConnectedNetBusbarDemandsWithKu = ThreePhasesCurrent.Zero;
                var sumOfConnectedNetBusbarPowerDemands = ThreePhasesElectricalPower.Zero;
                var sumOfConnectedNetBusbarPowerDemandsMotor = ThreePhasesElectricalPower.Zero;
                var sumOfConnectedNetBusbarPowerDemandsDisturber = ThreePhasesElectricalPower.Zero;
                int countFeedingSourceSum = 0;
                foreach (var couplable in linkedCouplable)
                {
                    var demands = couplable.ComputeDemands(guid);
                    // Dictionary.Add throws on a repeated key. This holds only because the groups
                    // are disjoint.
                    electricalDemandsByCouplables.Add(couplable, demands);
                    sumOfConnectedNetBusbarDemands2 = sumOfConnectedNetBusbarDemands2 + demands.NewThreePhasesCurrentDemand;
                    sumOfConnectedNetBusbarDemandsWithKu = sumOfConnectedNetBusbarDemandsWithKu +
                                                           demands.NewThreePhasesCurrentDemandWithKu;
                    sumOfConnectedNetBusbarPowerDemands = sumOfConnectedNetBusbarPowerDemands +
                                                          demands.NewThreePhaseElectricalPowerDemand;
                    sumOfConnectedNetBusbarPowerDemandsDisturber =
                        sumOfConnectedNetBusbarPowerDemandsDisturber + demands.NewThreePhaseElectricalDistortingPowerDemand;
                    sumOfConnectedNetBusbarPowerDemandsMotor = sumOfConnectedNetBusbarPowerDemandsMotor +
                                                               demands.NewThreePhaseElectricalMotorPowerDemand;
                    countFeedingSourceSum = countFeedingSourceSum + (couplable.NumberOfFeedingSource(guid));
                }

                // Sums are divided by the number of feeding sources in the group, giving the share
                // one source carries. For example, demands of 100 A and 60 A with 2 sources in
                // total give 80 A per source. With no source, the per-source values stay zero.
                if (countFeedingSourceSum > 0)
                {
                    sumOfConnectedNetBusbarDemands = sumOfConnectedNetBusbarDemands2 / countFeedingSourceSum;
                    sumOfConnectedNetBusbarDemandsWithKu = sumOfConnectedNetBusbarDemandsWithKu / countFeedingSourceSum;
                    sumOfConnectedNetBusbarPowerDemands = sumOfConnectedNetBusbarPowerDemands / countFeedingSourceSum;
                    sumOfConnectedNetBusbarPowerDemandsDisturber =
                        sumOfConnectedNetBusbarPowerDemandsDisturber / countFeedingSourceSum;
                    sumOfConnectedNetBusbarPowerDemandsMotor = sumOfConnectedNetBusbarPowerDemandsMotor / countFeedingSourceSum;
                }

                foreach (var couplable in linkedCouplable)
                {
                    int countClosedFeedingSource = couplable.NumberOfFeedingSource(guid);
                    // Gathers the demand and THDI reported by the input terminals that feed this
                    // group's output terminals. These are used to weight the group THDI below.
                    foreach (var u in couplable.AllTerminals.Values)
                    {
                        if (u.Type == TerminalType.Output && u.ConnectedConnection != null)
                        {
                            var sourceTerminal = u.ConnectedConnection.FindOppositeTerminal(u);
                            if (sourceTerminal.Type == TerminalType.Input)
                            {
                                singleLinkActivePowerPhase1 = singleLinkActivePowerPhase1 +
                                                              (sourceTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand.CurrentPhase1*
                                                               sourceTerminal.ExploitationTerminalDictionary[guid].Thdi3);
                                singleLinkActivePowerPhase2 = singleLinkActivePowerPhase2 +
                                                              (sourceTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand.CurrentPhase2*
                                                               sourceTerminal.ExploitationTerminalDictionary[guid].Thdi3);
                                singleLinkActivePowerPhase3 = singleLinkActivePowerPhase3 +
                                                              (sourceTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand.CurrentPhase3*
                                                               sourceTerminal.ExploitationTerminalDictionary[guid].Thdi3);
                                singleLinkDemandPhase1 = singleLinkDemandPhase1 +
                                                         sourceTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand.CurrentPhase1;
                                singleLinkDemandPhase2 = singleLinkDemandPhase2 +
                                                         sourceTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand.CurrentPhase2;
                                singleLinkDemandPhase3 = singleLinkDemandPhase3 +
                                                         sourceTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand.CurrentPhase3;
                            }
                        }
                    }
                }

                // Group THDI is the demand-weighted mean THDI per phase, and the largest of the
                // three phases is kept. For example, 100 A at 0.1 and 50 A at 0.4 on phase 1 give
                // (10 + 20) / 150 = 0.2. A phase with no demand is skipped, so the value stays 0
                // when all phases are empty.
                double globalThdi = 0;
                if (singleLinkDemandPhase1 > 0)
                {
                    globalThdi = singleLinkActivePowerPhase1 / singleLinkDemandPhase1;
                }

                if (singleLinkDemandPhase2 > 0)
                {
                    globalThdi = Math.Max(globalThdi, singleLinkActivePowerPhase2 / singleLinkDemandPhase2);
                }

                if (singleLinkDemandPhase3 > 0)
                {
                    globalThdi = Math.Max(globalThdi, singleLinkActivePowerPhase3 / singleLinkDemandPhase3);
                }

                foreach (var couplable in linkedCouplable)
                {
                    // Each input terminal receives the per-source share times the couplable's own
                    // source count. For example, with 80 A per source, a busbar with 1 source gets
                    // 80 A and a busbar without sources gets zero.
                    int countFeedingSource = couplable.NumberOfFeedingSource(guid);

                    foreach (var t in couplable.AllTerminals.Values)
                    {
                        if (t.Type == TerminalType.Input && t.ExploitationTerminalDictionary.ContainsKey(guid))
                        {
                            var xeTerminal = t.ExploitationTerminalDictionary[guid];
                            bool hasChange = false;
                            if (xeTerminal.ThreePhasesCurrentDemand != sumOfConnectedNetBusbarDemands)
                            {
                                xeTerminal.ThreePhasesCurrentDemand = sumOfConnectedNetBusbarDemands * countFeedingSource;
                                hasChange = true;
                            }

                            if (xeTerminal.ThreePhasesCurrentDemandWithKu != sumOfConnectedNetBusbarDemandsWithKu)
                            {
                                xeTerminal.ThreePhasesCurrentDemandWithKu = sumOfConnectedNetBusbarDemandsWithKu * countFeedingSource;
                                hasChange = true;
                            }

                            if (xeTerminal.ThreePhaseElectricalPowerDemand != sumOfConnectedNetBusbarPowerDemands)
                            {
                                xeTerminal.ThreePhaseElectricalPowerDemand = sumOfConnectedNetBusbarPowerDemands * countFeedingSource;
                                hasChange = true;
                            }

                            if (xeTerminal.ThreePhaseElectricalMotorPowerDemand != sumOfConnectedNetBusbarPowerDemandsMotor)
                            {
                                xeTerminal.ThreePhaseElectricalMotorPowerDemand =
                                    sumOfConnectedNetBusbarPowerDemandsMotor * countFeedingSource;
                                hasChange = true;
                            }

                            if (xeTerminal.ThreePhaseElectricalDistortingPowerDemand != sumOfConnectedNetBusbarPowerDemandsDisturber)
                            {
                                xeTerminal.ThreePhaseElectricalDistortingPowerDemand =
                                    sumOfConnectedNetBusbarPowerDemandsDisturber * countFeedingSource;
                                hasChange = true;
                            }

                            if (xeTerminal.Thdi3 != globalThdi)
                            {
                                xeTerminal.Thdi3 = globalThdi;
                                hasChange = true;
                            }

                            // The terminal carries its busbar's count, as a busbar's own demand pass writes it.
                            int count = t.OwnerComponent.ExploitationElectricalComponentDictionary[guid].ComponentCount.Value;
                            if (xeTerminal.ComponentCount != count)
                            {
                                xeTerminal.ComponentCount = count;
                                hasChange = true;
                            }

                            // Only terminals whose values were written are returned, so callers
                            // can limit further propagation to them.
                            if (hasChange)
                            {
                                changedTerminals.Add(t);
                            }
                        }
                    }
                }


                // Coupler terminals of the group are written with the same per-source share that
                // the busbars received.
                var linkedCoupler = CouplingManager.GetAllCouplerBetweenCouplables(linkedCouplable);
                foreach (var coupler in linkedCoupler)
                {
                    if (coupler != null)
                    {
                        updateCurrentDemandOnCouplerTerminal(coupler.FirstCouplerTerminal, guid, electricalDemandsByCouplables,
                                                             new ThreePhasesCurrentPowerDemand(sumOfConnectedNetBusbarDemands, sumOfConnectedNetBusbarPowerDemands,
                                                                                               sumOfConnectedNetBusbarPowerDemandsDisturber,
                                                                                               sumOfConnectedNetBusbarDemandsWithKu));
                        updateCurrentDemandOnCouplerTerminal(coupler.SecondCouplerTerminal, guid, electricalDemandsByCouplables,
                                                             new ThreePhasesCurrentPowerDemand(sumOfConnectedNetBusbarDemands, sumOfConnectedNetBusbarPowerDemands,
                                                                                               sumOfConnectedNetBusbarPowerDemandsDisturber,
                                                                                               sumOfConnectedNetBusbarDemandsWithKu));
                    }
                }
            }

            // Interconnection components inside each coupler take their direction from a
            // neighbour. That neighbour is either the terminal across the external connection or
            // the other terminal of the same interconnection. The direction is flipped (input
            // becomes output) and the demands are negated, so that flow leaving one side enters
            // the other.
            foreach (var copu in couplers.Values)
            {
                foreach (Interconnection inter in copu.ElectricalComponents.Values)
                {
                    // Both flags start true only so the loop runs at least once. A pass repeats
                    // only if a side was still None (hasChange) and something was written in the
                    // same pass (hasContinue). This stops the loop when nothing more can be
                    // resolved.
                    bool hasChange = true;
                    bool hasContinue = true;
                    while (hasChange & hasContinue)
                    {
                        hasChange = false;
                        hasContinue = false;
                        // Terminals that are the coupler's own end terminals are skipped. Those
                        // were already set by updateCurrentDemandOnCouplerTerminal.
                        if (inter.FirstTerminal != copu.FirstCouplerTerminal && inter.FirstTerminal != copu.SecondCouplerTerminal)
                        {
                            var siemOfConnectedNetBusbarDemandsTerminal = inter.FirstTerminal.ConnectedConnection.FindOppositeTerminal(inter.FirstTerminal);
                            if (siemOfConnectedNetBusbarDemandsTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1 !=
                                CouplerTypeEnumeration.None)
                            {
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1 =
                                    siemOfConnectedNetBusbarDemandsTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1 ==
                                    CouplerTypeEnumeration.CouplerInput
                                        ? CouplerTypeEnumeration.CouplerOutput
                                        : CouplerTypeEnumeration.CouplerInput;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase2 =
                                    siemOfConnectedNetBusbarDemandsTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase2 ==
                                    CouplerTypeEnumeration.CouplerInput
                                        ? CouplerTypeEnumeration.CouplerOutput
                                        : CouplerTypeEnumeration.CouplerInput;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase3 =
                                    siemOfConnectedNetBusbarDemandsTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase3 ==
                                    CouplerTypeEnumeration.CouplerInput
                                        ? CouplerTypeEnumeration.CouplerOutput
                                        : CouplerTypeEnumeration.CouplerInput;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand =
                                    -1*siemOfConnectedNetBusbarDemandsTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand =
                                    -1*siemOfConnectedNetBusbarDemandsTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemandWithKu = -1 * siemOfConnectedNetBusbarDemandsTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemandWithKu;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalMotorPowerDemand =
                                    -1*siemOfConnectedNetBusbarDemandsTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalMotorPowerDemand;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalDistortingPowerDemand =
                                    -1*siemOfConnectedNetBusbarDemandsTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalDistortingPowerDemand;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].ComponentCount = 1;
                                hasContinue = true;
                            }

                            // A None on phase 1 of the other side means it is not computed yet.
                            // Phase 1 alone is used as the "already set" marker for all three
                            // phases.
                            if (inter.SecondTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1 ==
                                CouplerTypeEnumeration.None)
                            {
                                hasChange = true;
                            }
                            else
                            {

                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1 =
                                    inter.SecondTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1 ==
                                    CouplerTypeEnumeration.CouplerInput
                                        ? CouplerTypeEnumeration.CouplerOutput
                                        : CouplerTypeEnumeration.CouplerInput;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase2 =
                                    inter.SecondTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase2 ==
                                    CouplerTypeEnumeration.CouplerInput
                                        ? CouplerTypeEnumeration.CouplerOutput
                                        : CouplerTypeEnumeration.CouplerInput;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase3 =
                                    inter.SecondTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase3 ==
                                    CouplerTypeEnumeration.CouplerInput
                                        ? CouplerTypeEnumeration.CouplerOutput
                                        : CouplerTypeEnumeration.CouplerInput;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand =
                                    -1*inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand =
                                    -1*inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemandWithKu =
                                    -1*inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemandWithKu;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalMotorPowerDemand =
                                    -1*inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalMotorPowerDemand;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalDistortingPowerDemand =
                                    -1*inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalDistortingPowerDemand;
                                inter.FirstTerminal.ExploitationTerminalDictionary[guid].ComponentCount = 1;
                                hasContinue = true;
                            }
                        }

                        if (inter.SecondTerminal != copu.FirstCouplerTerminal && inter.SecondTerminal != copu.SecondCouplerTerminal)
                        {
                            var sixeTerminal = inter.SecondTerminal.ConnectedConnection.FindOppositeTerminal(inter.SecondTerminal);
                            if (sixeTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1 !=
                                CouplerTypeEnumeration.None)
                            {
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1 =
                                    sixeTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1 ==
                                    CouplerTypeEnumeration.CouplerInput
                                        ? CouplerTypeEnumeration.CouplerOutput
                                        : CouplerTypeEnumeration.CouplerInput;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase2 =
                                    sixeTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase2 ==
                                    CouplerTypeEnumeration.CouplerInput
                                        ? CouplerTypeEnumeration.CouplerOutput
                                        : CouplerTypeEnumeration.CouplerInput;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase3 =
                                    sixeTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase3 ==
                                    CouplerTypeEnumeration.CouplerInput
                                        ? CouplerTypeEnumeration.CouplerOutput
                                        : CouplerTypeEnumeration.CouplerInput;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand =
                                    -1*sixeTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand =
                                    -1*sixeTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemandWithKu =
                                    -1*sixeTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemandWithKu;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalMotorPowerDemand =
                                    -1*sixeTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalMotorPowerDemand;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalDistortingPowerDemand =
                                    -1*sixeTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalDistortingPowerDemand;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].ComponentCount = 1;
                                hasContinue = true;
                            }

                            if (inter.FirstTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1 ==
                                CouplerTypeEnumeration.None)
                            {
                                hasChange = true;
                            }
                            else
                            {
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1 =
                                    inter.FirstTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1 ==
                                    CouplerTypeEnumeration.CouplerInput
                                        ? CouplerTypeEnumeration.CouplerOutput
                                        : CouplerTypeEnumeration.CouplerInput;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase2 =
                                    inter.FirstTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase2 ==
                                    CouplerTypeEnumeration.CouplerInput
                                        ? CouplerTypeEnumeration.CouplerOutput
                                        : CouplerTypeEnumeration.CouplerInput;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase3 =
                                    inter.FirstTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase3 ==
                                    CouplerTypeEnumeration.CouplerInput
                                        ? CouplerTypeEnumeration.CouplerOutput
                                        : CouplerTypeEnumeration.CouplerInput;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand =
                                    -1*inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand =
                                    -1*inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemandWithKu =
                                    -1*inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemandWithKu;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalMotorPowerDemand =
                                    -1*inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalMotorPowerDemand;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalDistortingPowerDemand =
                                    -1*inter.FirstTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalDistortingPowerDemand;
                                inter.SecondTerminal.ExploitationTerminalDictionary[guid].ComponentCount = 1;
                                hasContinue = true;
                            }
                        }
                    }
                }
            }

            // Values on each coupler end terminal are copied onto the terminal across its external
            // connection, so the couplable side sees the same signed flow as the coupler.
            foreach (var coupler in couplers.Values)
            {

                var theDisplayedValue = coupler.FirstCouplerTerminal.OwnerComponent.Name.DisplayedValue;
                var name = coupler.FirstCouplerTerminal.ConnectedConnection.FindOppositeTerminal(coupler.FirstCouplerTerminal).OwnerComponent.Name.DisplayedValue;
                Log4NetLogger.Info(GetType(), "ConnectionPoint " + name + "/" + theDisplayedValue + " coupler.FirstCouplerTerminal.P1 " 
                    + coupler.FirstCouplerTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1.ToString() + " Phase1.ActivePower = "
                    + coupler.FirstCouplerTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand.ElectricalPowerPhase1.ActivePower);
                theDisplayedValue = coupler.SecondCouplerTerminal.OwnerComponent.Name.DisplayedValue;
                name = coupler.SecondCouplerTerminal.ConnectedConnection.FindOppositeTerminal(coupler.SecondCouplerTerminal).OwnerComponent.Name.DisplayedValue;
                Log4NetLogger.Info(GetType(), "ConnectionPoint " + name + "/" + theDisplayedValue + " coupler.SecondCouplerTerminal.P1 " 
                    + coupler.SecondCouplerTerminal.ExploitationTerminalDictionary[guid].CouplerTypePhase1.ToString() + " Phase1.ActivePower = "
                    + coupler.SecondCouplerTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand.ElectricalPowerPhase1.ActivePower);
                var theFirstTerminal = coupler.FirstCouplerTerminal.ConnectedConnection.FindOppositeTerminal(coupler.FirstCouplerTerminal);
                var theSecondTerminal = coupler.SecondCouplerTerminal.ConnectedConnection.FindOppositeTerminal(coupler.SecondCouplerTerminal);
                theFirstTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalDistortingPowerDemand = coupler.FirstCouplerTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalDistortingPowerDemand;
                theFirstTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalMotorPowerDemand = coupler.FirstCouplerTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalMotorPowerDemand;
                theFirstTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand = coupler.FirstCouplerTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand;
                theFirstTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand =
                    coupler.FirstCouplerTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand;
                theFirstTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemandWithKu = coupler.FirstCouplerTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemandWithKu;
                theSecondTerminal.ExploitationTerminalDictionary[guid].ComponentCount = 1;
                theSecondTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand = coupler.SecondCouplerTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemand;
                theSecondTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemandWithKu = coupler.SecondCouplerTerminal.ExploitationTerminalDictionary[guid].ThreePhasesCurrentDemandWithKu;
                theSecondTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand = coupler.SecondCouplerTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalPowerDemand;
                theSecondTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalMotorPowerDemand = coupler.SecondCouplerTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalMotorPowerDemand;
                theSecondTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalDistortingPowerDemand = coupler.SecondCouplerTerminal.ExploitationTerminalDictionary[guid].ThreePhaseElectricalDistortingPowerDemand;
                theSecondTerminal.ExploitationTerminalDictionary[guid].ComponentCount = 1;
            }

            // Components are refreshed only after every terminal value above has been written,
            // because they read those terminal values.
            foreach (var couplable in Couplers.Values)
            {
                foreach (var electCompo in couplable.ElectricalComponents.Values)
                {
                    electCompo.UpdatePowerDemand(guid);
                }
            }

            foreach (var couplable in Couplables.Values)
            {
                couplable.UpdatePowerDemand(guid);
            }

            // Source current depends on the demand values just written, so it must run last. Its
            // list of changed terminals is not added to the result.
            DoPropagateSourceCurrent(guid, theTerminal);

            return changedTerminals;
        }

        /// <summary>
        /// Clears direction and demand on all internal coupler terminals for one mode, so the None
        /// marker can be trusted afterwards.
        /// </summary>
        private static void resetCouplerPowerDemandTerminals(Guid exploitationModeId, ICoupler coupler)
        {
            foreach (var t in coupler.AllInternalTerminal)
            {
                t.ExploitationTerminalDictionary[exploitationModeId].CouplerTypePhase1 = CouplerTypeEnumeration.None;
                t.ExploitationTerminalDictionary[exploitationModeId].CouplerTypePhase2 = CouplerTypeEnumeration.None;
                t.ExploitationTerminalDictionary[exploitationModeId].CouplerTypePhase3 = CouplerTypeEnumeration.None;
                t.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemand = ThreePhasesCurrent.Zero;
                t.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemandWithKu = ThreePhasesCurrent.Zero;
                t.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalPowerDemand = ThreePhasesElectricalPower.Zero;
                t.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalDistortingPowerDemand = ThreePhasesElectricalPower.Zero;
            }
        }


        private static void resetCouplerPolarityTerminals(ICoupler coupler)
        {
            foreach (var t in coupler.AllInternalTerminal)
            {
                t.Polarity = PolarityEnumeration.Undefined;
            }
        }

        /// <summary>
        /// Clears both the coupler's internal terminals and the two terminals across its end
        /// connections, since DoPropagateSourceCurrent reads the latter when it sums source power.
        /// </summary>
        private static void resetCouplerSourceCurrentTerminals(Guid exploitationModeId, ICoupler coupler)
        {
            foreach (var t in coupler.AllInternalTerminal)
            {
                resetSourceCurrentTerminal(t, exploitationModeId);
            }

            resetSourceCurrentTerminal(coupler.FirstCouplerTerminal.ConnectedConnection.FindOppositeTerminal(coupler.FirstCouplerTerminal), exploitationModeId);
            resetSourceCurrentTerminal(coupler.SecondCouplerTerminal.ConnectedConnection.FindOppositeTerminal(coupler.SecondCouplerTerminal), exploitationModeId);
        }

        private static void resetSourceCurrentTerminal(Terminal t, Guid exploitationModeId)
        {
            t.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesSourceCurrent = ThreePhasesCurrent.Zero;
            t.ExploitationTerminalDictionary[exploitationModeId].PowerDemand = ThreePhasesElectricalPower.Zero;
            t.ExploitationTerminalDictionary[exploitationModeId].DistortingPowerDemand = ThreePhasesElectricalPower.Zero;
            t.ExploitationTerminalDictionary[exploitationModeId].SourcePower = ThreePhasesElectricalPower.Zero;
        }

        /// <summary>
        /// Sets signed demand on one coupler end terminal. An open coupler carries nothing and is
        /// marked input with zeros. If the other end is already set, this end takes its negated
        /// values. Otherwise the value is computed from the couplables reached on this side.
        /// </summary>
        private static ThreePhasesCurrentPowerDemand updateCurrentDemandOnCouplerTerminal(Terminal couplerTerminal, Guid exploitationModeId,
                                                                                          Dictionary<ICouplable, ElectricalDemands> electricalDemandsByCouplables,
                                                                                          ThreePhasesCurrentPowerDemand unitarySourceThreePhasesCurrentPowerDemand)
        {
            var theCoupler = couplerTerminal.OwnerFunctionalBlock as ICoupler;
            if (theCoupler != null)
            {
                if (!theCoupler.IsClose(exploitationModeId))
                {
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].CouplerTypePhase1 = CouplerTypeEnumeration.CouplerInput;
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].CouplerTypePhase2 = CouplerTypeEnumeration.CouplerInput;
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].CouplerTypePhase3 = CouplerTypeEnumeration.CouplerInput;
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemand = ThreePhasesCurrent.Zero;
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemandWithKu = ThreePhasesCurrent.Zero;
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalPowerDemand =
                        ThreePhasesElectricalPower.Zero;
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalDistortingPowerDemand = ThreePhasesElectricalPower.Zero;
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ComponentCount = 0;

                    return new ThreePhasesCurrentPowerDemand(couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemand,
                                                             couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalPowerDemand,
                                                             couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalDistortingPowerDemand,
                                                             couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemandWithKu);
                }

                Terminal theLinkedCouplerTerminal = theCoupler.FirstCouplerTerminal;
                if (theCoupler.FirstCouplerTerminal == couplerTerminal)
                {
                    theLinkedCouplerTerminal = theCoupler.SecondCouplerTerminal;
                }

                // When the other end is already known, both ends carry equal and opposite flow.
                // The direction is then taken from the sign: positive current means CouplerInput.
                if (theLinkedCouplerTerminal.ExploitationTerminalDictionary[exploitationModeId].CouplerTypePhase1 !=
                    CouplerTypeEnumeration.None)
                {
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemand =
                        -1*theLinkedCouplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemand;
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemandWithKu =
                        -1 * theLinkedCouplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemandWithKu;
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalPowerDemand =
                        -1*theLinkedCouplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalPowerDemand;
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalDistortingPowerDemand =
                        -1*theLinkedCouplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalDistortingPowerDemand;

                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].CouplerTypePhase1 =
                        couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemand.CurrentPhase1 > 0
                            ? CouplerTypeEnumeration.CouplerInput
                            : CouplerTypeEnumeration.CouplerOutput;
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].CouplerTypePhase2 =
                        couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemand.CurrentPhase2 > 0
                            ? CouplerTypeEnumeration.CouplerInput
                            : CouplerTypeEnumeration.CouplerOutput;
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].CouplerTypePhase3 =
                        couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemand.CurrentPhase3 > 0
                            ? CouplerTypeEnumeration.CouplerInput
                            : CouplerTypeEnumeration.CouplerOutput;
                    couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ComponentCount = 1;
                    return new ThreePhasesCurrentPowerDemand(
                        couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemand,
                        couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalPowerDemand,
                        couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalDistortingPowerDemand,couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemandWithKu);
                }
            }

            // Couplables attached on the far side of this terminal's connection, seen through this
            // coupler, make up the side whose net balance flows through the coupler.
            var leftCouplableToEvaluate =
                CouplingManager.GetDirectCouplableAttachedToGivenCouplable(couplerTerminal.ConnectedConnection.FindOppositeTerminal(couplerTerminal).OwnerComponent as ICouplable,
                                                                           couplerTerminal.OwnerFunctionalBlock as ICoupler,
                                                                           new Collection<ICouplable>(), exploitationModeId, true);
            var totalCouplerDemandPhase1 = ThreePhasesCurrent.Zero;
            var totalCouplerDemandPhase1WithKu = ThreePhasesCurrent.Zero;
            var totalCouplerPowerPhase1 = ThreePhasesElectricalPower.Zero;
            var totalCouplerPowerPhase1DisturberPower = ThreePhasesElectricalPower.Zero;
            foreach (var leftCouplable in leftCouplableToEvaluate)
            {
                // The net of each couplable is its own demand minus what its sources supply at the
                // per-source share. For example, with 2 sources, an 80 A share and 100 A demand,
                // the net is 100 − 160 = −60 A. The terminal then gets +60 A and becomes
                // CouplerInput.
                totalCouplerDemandPhase1 = totalCouplerDemandPhase1 + (-1*leftCouplable.NumberOfFeedingSource(exploitationModeId))*unitarySourceThreePhasesCurrentPowerDemand.ThreePhasesCurrentDemand;
                totalCouplerDemandPhase1 = totalCouplerDemandPhase1 + electricalDemandsByCouplables[leftCouplable].NewThreePhasesCurrentDemand;
                totalCouplerDemandPhase1WithKu = totalCouplerDemandPhase1WithKu + (-1 * leftCouplable.NumberOfFeedingSource(exploitationModeId)) * unitarySourceThreePhasesCurrentPowerDemand.ThreePhasesCurrentDemandWithKu;
                totalCouplerDemandPhase1WithKu = totalCouplerDemandPhase1WithKu + electricalDemandsByCouplables[leftCouplable].NewThreePhasesCurrentDemandWithKu;
                totalCouplerPowerPhase1 = totalCouplerPowerPhase1 + (-1 * leftCouplable.NumberOfFeedingSource(exploitationModeId)) *
                                          unitarySourceThreePhasesCurrentPowerDemand.ThreePhaseElectricalPowerDemand;
                totalCouplerPowerPhase1 = totalCouplerPowerPhase1 +
                                          electricalDemandsByCouplables[leftCouplable].NewThreePhaseElectricalPowerDemand;
                totalCouplerPowerPhase1DisturberPower = totalCouplerPowerPhase1DisturberPower + (-1 * leftCouplable.NumberOfFeedingSource(exploitationModeId)) *
                                                        unitarySourceThreePhasesCurrentPowerDemand.ThreePhaseElectricalDistortingPowerDemand;
                totalCouplerPowerPhase1DisturberPower = totalCouplerPowerPhase1DisturberPower +
                                          electricalDemandsByCouplables[leftCouplable].NewThreePhaseElectricalDistortingPowerDemand;
            }

            var couplerTerminalExploitation = couplerTerminal.ExploitationTerminalDictionary[exploitationModeId];
            // Zero net counts as output. The phase 1 block builds new three-phase values with
            // phases 2 and 3 at zero, so it must run before the phase 2 and phase 3 blocks, which
            // keep the earlier phases and replace only their own.
            if (totalCouplerDemandPhase1.CurrentPhase1 >= 0)
            {
                couplerTerminalExploitation.CouplerTypePhase1 = CouplerTypeEnumeration.CouplerOutput;
                couplerTerminalExploitation.ThreePhasesCurrentDemand = new ThreePhasesCurrent(-totalCouplerDemandPhase1.CurrentPhase1, 0, 0);
                couplerTerminalExploitation.ThreePhaseElectricalPowerDemand = new ThreePhasesElectricalPower(-1 * totalCouplerPowerPhase1.ElectricalPowerPhase1, ElectricalPower.Zero, ElectricalPower.Zero);
                couplerTerminalExploitation.ThreePhaseElectricalDistortingPowerDemand = new ThreePhasesElectricalPower(-1 * totalCouplerPowerPhase1DisturberPower.ElectricalPowerPhase1, ElectricalPower.Zero, ElectricalPower.Zero);
            }
            else
            {
                couplerTerminalExploitation.CouplerTypePhase1 = CouplerTypeEnumeration.CouplerInput;
                couplerTerminalExploitation.ThreePhasesCurrentDemand = new ThreePhasesCurrent(-totalCouplerDemandPhase1.CurrentPhase1, 0, 0);
                couplerTerminalExploitation.ThreePhaseElectricalPowerDemand = new ThreePhasesElectricalPower(-1 * totalCouplerPowerPhase1.ElectricalPowerPhase1, ElectricalPower.Zero, ElectricalPower.Zero);
                couplerTerminalExploitation.ThreePhaseElectricalDistortingPowerDemand = new ThreePhasesElectricalPower(-1 * totalCouplerPowerPhase1DisturberPower.ElectricalPowerPhase1, ElectricalPower.Zero, ElectricalPower.Zero);
            }

            if (totalCouplerDemandPhase1WithKu.CurrentPhase1 >= 0)
            {
                couplerTerminalExploitation.ThreePhasesCurrentDemandWithKu = new ThreePhasesCurrent(-totalCouplerDemandPhase1WithKu.CurrentPhase1, 0, 0);
            }
            else
            {
                couplerTerminalExploitation.ThreePhasesCurrentDemandWithKu = new ThreePhasesCurrent(-totalCouplerDemandPhase1WithKu.CurrentPhase1, 0, 0);
            }
            if (totalCouplerDemandPhase1.CurrentPhase2 >= 0)
            {
                couplerTerminalExploitation.CouplerTypePhase2 = CouplerTypeEnumeration.CouplerOutput;
                couplerTerminalExploitation.ThreePhasesCurrentDemand = new ThreePhasesCurrent(couplerTerminalExploitation.ThreePhasesCurrentDemand.CurrentPhase1, -totalCouplerDemandPhase1.CurrentPhase2, 0);
                couplerTerminalExploitation.ThreePhaseElectricalPowerDemand = new ThreePhasesElectricalPower(couplerTerminalExploitation.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase1, -1 * totalCouplerPowerPhase1.ElectricalPowerPhase2, ElectricalPower.Zero);
                couplerTerminalExploitation.ThreePhaseElectricalDistortingPowerDemand = new ThreePhasesElectricalPower(couplerTerminalExploitation.ThreePhaseElectricalDistortingPowerDemand.ElectricalPowerPhase1, -1 * totalCouplerPowerPhase1DisturberPower.ElectricalPowerPhase2, ElectricalPower.Zero);
            }
            else
            {
                couplerTerminalExploitation.CouplerTypePhase2 = CouplerTypeEnumeration.CouplerInput;
                couplerTerminalExploitation.ThreePhasesCurrentDemand = new ThreePhasesCurrent(couplerTerminalExploitation.ThreePhasesCurrentDemand.CurrentPhase1, -totalCouplerDemandPhase1.CurrentPhase2, 0);
                couplerTerminalExploitation.ThreePhaseElectricalPowerDemand = new ThreePhasesElectricalPower(couplerTerminalExploitation.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase1, -1 * totalCouplerPowerPhase1.ElectricalPowerPhase2, ElectricalPower.Zero);
                couplerTerminalExploitation.ThreePhaseElectricalDistortingPowerDemand = new ThreePhasesElectricalPower(couplerTerminalExploitation.ThreePhaseElectricalDistortingPowerDemand.ElectricalPowerPhase1, -1 * totalCouplerPowerPhase1DisturberPower.ElectricalPowerPhase2, ElectricalPower.Zero);
            }
            if (totalCouplerDemandPhase1WithKu.CurrentPhase2 >= 0)
            {
                couplerTerminalExploitation.ThreePhasesCurrentDemandWithKu = new ThreePhasesCurrent(couplerTerminalExploitation.ThreePhasesCurrentDemandWithKu.CurrentPhase1, -totalCouplerDemandPhase1WithKu.CurrentPhase2, 0);
            }
            else
            {
                couplerTerminalExploitation.ThreePhasesCurrentDemandWithKu = new ThreePhasesCurrent(couplerTerminalExploitation.ThreePhasesCurrentDemandWithKu.CurrentPhase1, -totalCouplerDemandPhase1WithKu.CurrentPhase2, 0);
            }
            if (totalCouplerDemandPhase1.CurrentPhase3 >= 0)
            {
                couplerTerminalExploitation.CouplerTypePhase3 = CouplerTypeEnumeration.CouplerOutput;
                couplerTerminalExploitation.ThreePhasesCurrentDemand = new ThreePhasesCurrent(couplerTerminalExploitation.ThreePhasesCurrentDemand.CurrentPhase1, couplerTerminalExploitation.ThreePhasesCurrentDemand.CurrentPhase2, -1 * totalCouplerDemandPhase1.CurrentPhase3);
                couplerTerminalExploitation.ThreePhaseElectricalPowerDemand = new ThreePhasesElectricalPower(couplerTerminalExploitation.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase1, couplerTerminalExploitation.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase2, -1 * totalCouplerPowerPhase1.ElectricalPowerPhase3);
                couplerTerminalExploitation.ThreePhaseElectricalDistortingPowerDemand = new ThreePhasesElectricalPower(couplerTerminalExploitation.ThreePhaseElectricalDistortingPowerDemand.ElectricalPowerPhase1, couplerTerminalExploitation.ThreePhaseElectricalDistortingPowerDemand.ElectricalPowerPhase2, -1 * totalCouplerPowerPhase1DisturberPower.ElectricalPowerPhase3);
            }
            else
            {
                couplerTerminalExploitation.CouplerTypePhase3 = CouplerTypeEnumeration.CouplerInput;
                couplerTerminalExploitation.ThreePhasesCurrentDemand = new ThreePhasesCurrent(couplerTerminalExploitation.ThreePhasesCurrentDemand.CurrentPhase1, couplerTerminalExploitation.ThreePhasesCurrentDemand.CurrentPhase2, -1 * totalCouplerDemandPhase1.CurrentPhase3);
                couplerTerminalExploitation.ThreePhaseElectricalPowerDemand = new ThreePhasesElectricalPower(couplerTerminalExploitation.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase1, couplerTerminalExploitation.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase2, -1 *totalCouplerPowerPhase1.ElectricalPowerPhase3);
                couplerTerminalExploitation.ThreePhaseElectricalDistortingPowerDemand = new ThreePhasesElectricalPower(couplerTerminalExploitation.ThreePhaseElectricalDistortingPowerDemand.ElectricalPowerPhase1, couplerTerminalExploitation.ThreePhaseElectricalDistortingPowerDemand.ElectricalPowerPhase2, -1 *totalCouplerPowerPhase1DisturberPower.ElectricalPowerPhase3);
            }
            if (totalCouplerDemandPhase1WithKu.CurrentPhase3 >= 0)
            {
                couplerTerminalExploitation.ThreePhasesCurrentDemandWithKu = new ThreePhasesCurrent(couplerTerminalExploitation.ThreePhasesCurrentDemandWithKu.CurrentPhase1, couplerTerminalExploitation.ThreePhasesCurrentDemandWithKu.CurrentPhase2, -1 * totalCouplerDemandPhase1WithKu.CurrentPhase3);
            }
            else
            {
                couplerTerminalExploitation.ThreePhasesCurrentDemandWithKu = new ThreePhasesCurrent(couplerTerminalExploitation.ThreePhasesCurrentDemandWithKu.CurrentPhase1, couplerTerminalExploitation.ThreePhasesCurrentDemandWithKu.CurrentPhase2, -1 * totalCouplerDemandPhase1WithKu.CurrentPhase3);
            }
            // ComponentCount 1 marks the terminal as carrying a computed flow. The open coupler
            // case sets it to 0.
            couplerTerminalExploitation.ComponentCount = 1;
            return new ThreePhasesCurrentPowerDemand(
                couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemand,
                couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalPowerDemand,
                couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhaseElectricalDistortingPowerDemand,couplerTerminal.ExploitationTerminalDictionary[exploitationModeId].ThreePhasesCurrentDemandWithKu);
        }

        /// <summary>
        /// Depth-first walk from a couplable through its output terminals into closed couplers,
        /// continuing to the couplable beyond the coupler's other end. alreadyAnalyzed is shared
        /// across calls and stops cycles. A couplable already seen adds nothing to the list.
        /// </summary>
        private void addConnectedCouplable(List<ICouplable> theLinkedCouplable, ICouplable couplableToAnalyze, List<ICouplable> alreadyAnalyzed, Guid exploitationModeId)
        {
            if (alreadyAnalyzed.Contains(couplableToAnalyze))
            {
                return;
            }

            alreadyAnalyzed.Add(couplableToAnalyze);

            theLinkedCouplable.Add(couplableToAnalyze);
            foreach (var t in couplableToAnalyze.AllTerminals.Values)
            {
                if (t.Type == TerminalType.Output && t.ConnectedConnection != null)
                {
                    var theoppositeTerminal = t.ConnectedConnection.FindOppositeTerminal(t);
                    var theNextCoupler = theoppositeTerminal.OwnerFunctionalBlock as ICoupler;
                    if (theNextCoupler != null)
                    {
                        // Open couplers split groups. Only closed couplers for this mode join
                        // busbars.
                        if (theNextCoupler.IsClose(exploitationModeId))
                        {
                            Terminal theOtherCouplerTerminal = theoppositeTerminal == theNextCoupler.FirstCouplerTerminal
                                                                   ? theNextCoupler.SecondCouplerTerminal
                                                                   : theNextCoupler.FirstCouplerTerminal;
                            if (theOtherCouplerTerminal.ConnectedConnection != null)
                            {
                                var theNextCouplable =
                                    theOtherCouplerTerminal.ConnectedConnection.FindOppositeTerminal(theOtherCouplerTerminal).OwnerComponent as ICouplable;
                                if (!theLinkedCouplable.Contains(theNextCouplable))
                                {
                                    addConnectedCouplable(theLinkedCouplable, theNextCouplable, alreadyAnalyzed, exploitationModeId);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shares source current for one mode over each group. The surplus of sources over demands
        /// is split per feeding source and assigned to each busbar. Capacitor terminals receive
        /// summed source power, and coupler components receive the largest source current of their
        /// group. Returns the capacitor terminals that changed.
        /// </summary>
        public List<Terminal> DoPropagateSourceCurrent(Guid guid, Terminal theTerminal)
        {
            var ret = new List<Terminal>();
            var electricalDemandsByCouplables = new Dictionary<ICouplable, ElectricalDemands>();
            var electricalSourcesByCouplables = new Dictionary<ICouplable, ElectricalSources>();
            // Coupler components are reset to zero first so that values from an open or removed
            // configuration do not remain.
            foreach (var coupler in couplers.Values)
            {
                resetCouplerSourceCurrentTerminals(guid, coupler);
                // by default, reset all component currents to zero
                foreach (var electricalNetworkComponent in coupler.ElectricalComponents.Values)
                {
                    var exploitationElectricalNetworkComponent = electricalNetworkComponent.ExploitationElectricalComponentDictionary[guid];
                    exploitationElectricalNetworkComponent.ThreePhasesSourceCurrent = ThreePhasesCurrent.Zero;
                    exploitationElectricalNetworkComponent.SourcePower = ThreePhasesElectricalPower.Zero;
                    exploitationElectricalNetworkComponent.PowerDemand = ThreePhasesElectricalPower.Zero;
                    exploitationElectricalNetworkComponent.DistortingPowerDemand = ThreePhasesElectricalPower.Zero;
                }
            }

            var linkedCouplables = new List<List<ICouplable>>();
            var paths = new List<ICouplable>();
            foreach (var couplable in couplables.Values)
            {
                var pathCouplable = new List<ICouplable>();
                addConnectedCouplable(pathCouplable, couplable, paths, guid);

                if (pathCouplable.Count > 0)
                {
                    linkedCouplables.Add(pathCouplable);
                }
            }

            foreach (var linkedCouplable in linkedCouplables)
            {
                var maximumSourceCurrentPhase = ThreePhasesCurrent.Zero;
                var sumOfConnectedNetBusbarDemands2 = ThreePhasesCurrent.Zero;
                var sumOfConnectedNetBusbarSourcesCurrent = ThreePhasesCurrent.Zero;
                int countFeedingSourceSum = 0;

                foreach (var couplable in linkedCouplable)
                {
                    ElectricalDemands demands = couplable.ComputeDemands(guid);
                    electricalDemandsByCouplables.Add(couplable, demands);
                    var sources = couplable.ComputeCurrentSourceDemands(guid);
                    electricalSourcesByCouplables.Add(couplable, sources);
                    sumOfConnectedNetBusbarDemands2 = sumOfConnectedNetBusbarDemands2 + demands.NewThreePhasesCurrentDemand;
                    sumOfConnectedNetBusbarSourcesCurrent = sumOfConnectedNetBusbarSourcesCurrent + sources.NewThreePhasesSourcesCurrent;
                    // The largest source current of this group's busbars.
                    maximumSourceCurrentPhase = ThreePhasesCurrent.GetMaximumThreePhaseCurrent(maximumSourceCurrentPhase,
                                                                                               sources.NewThreePhasesSourcesCurrent);
                    countFeedingSourceSum = countFeedingSourceSum + couplable.NumberOfFeedingSource(guid);
                }

                var sumOfConnectedNetBusbarDemandsTotal = ThreePhasesCurrent.Zero;
                var sumOfConnectedNetBusbarDemandsTotalSingleSource = ThreePhasesCurrent.Zero;
                if (countFeedingSourceSum > 0)
                {
                    // Surplus = sources − demands for the whole group, and the single-source share
                    // = surplus / source count. For example, 300 A of sources and 180 A of demand
                    // with 3 sources give a 120 A surplus and 40 A per source. With no source,
                    // both values stay zero.
                    sumOfConnectedNetBusbarDemandsTotal = sumOfConnectedNetBusbarSourcesCurrent - sumOfConnectedNetBusbarDemands2;
                    sumOfConnectedNetBusbarDemandsTotalSingleSource = sumOfConnectedNetBusbarDemandsTotal / countFeedingSourceSum;
                }

                // evaluate the capacitor bank terminal to update the capacitor supply bloc
                Terminal sourceTerminalOrCapa = null;

                // These sums and the capacitor terminal are declared per group but outside the
                // busbar loop. They accumulate over the group's busbars, so a capacitor found on a
                // later busbar receives the running total.
                var sumSourcePower = ThreePhasesElectricalPower.Zero;
                var sumSumOfConnectedNetBusbarPowerDemands = ThreePhasesElectricalPower.Zero;
                var sumSumOfConnectedNetBusbarPowerDemandsDisturber = ThreePhasesElectricalPower.Zero;
                foreach (var couplable in linkedCouplable)
                {
                    var busbar = couplable as NetBusbar;
                    if (busbar != null)
                    {
                        double newBusbarDemandThreePhasesCurrentPhase1 = 0;
                        double newBusbarDemandThreePhasesCurrentPhase2 = 0;
                        double newBusbarDemandThreePhasesCurrentPhase3 = 0;
                        // When a busbar's own source current exceeds its own demand plus one
                        // source share, it is given its sources plus the shares of all other
                        // sources in the group. Otherwise it gets its demand plus the whole group
                        // surplus. For example, with sources at 200 A, demand at 50 A, a 40 A
                        // share and 3 sources of which 1 is its own, the busbar gets 200 + 2 × 40
                        // = 280 A.
                        if (electricalSourcesByCouplables[couplable].NewThreePhasesSourcesCurrent.CurrentPhase1 >
                            electricalDemandsByCouplables[couplable].NewThreePhasesCurrentDemand.CurrentPhase1 + sumOfConnectedNetBusbarDemandsTotalSingleSource.CurrentPhase1)
                        {
                            newBusbarDemandThreePhasesCurrentPhase1 = electricalSourcesByCouplables[couplable].NewThreePhasesSourcesCurrent.CurrentPhase1 + (countFeedingSourceSum - couplable.NumberOfFeedingSource(guid)) * sumOfConnectedNetBusbarDemandsTotalSingleSource.CurrentPhase1;
                        }
                        else
                        {
                            newBusbarDemandThreePhasesCurrentPhase1 = electricalDemandsByCouplables[couplable].NewThreePhasesCurrentDemand.CurrentPhase1 + sumOfConnectedNetBusbarDemandsTotal.CurrentPhase1;
                        }

                        if (electricalSourcesByCouplables[couplable].NewThreePhasesSourcesCurrent.CurrentPhase2 >
                            electricalDemandsByCouplables[couplable].NewThreePhasesCurrentDemand.CurrentPhase2 + sumOfConnectedNetBusbarDemandsTotalSingleSource.CurrentPhase2)
                        {
                            newBusbarDemandThreePhasesCurrentPhase2 = electricalSourcesByCouplables[couplable].NewThreePhasesSourcesCurrent.CurrentPhase2 + (countFeedingSourceSum - couplable.NumberOfFeedingSource(guid)) * sumOfConnectedNetBusbarDemandsTotalSingleSource.CurrentPhase2;
                        }
                        else
                        {
                            newBusbarDemandThreePhasesCurrentPhase2 = electricalDemandsByCouplables[couplable].NewThreePhasesCurrentDemand.CurrentPhase2 + sumOfConnectedNetBusbarDemandsTotal.CurrentPhase2;
                        }

                        if (electricalSourcesByCouplables[couplable].NewThreePhasesSourcesCurrent.CurrentPhase3 >
                            electricalDemandsByCouplables[couplable].NewThreePhasesCurrentDemand.CurrentPhase3 + sumOfConnectedNetBusbarDemandsTotalSingleSource.CurrentPhase3)
                        {
                            newBusbarDemandThreePhasesCurrentPhase3 = electricalSourcesByCouplables[couplable].NewThreePhasesSourcesCurrent.CurrentPhase3 + (countFeedingSourceSum - couplable.NumberOfFeedingSource(guid)) * sumOfConnectedNetBusbarDemandsTotalSingleSource.CurrentPhase3;
                        }
                        else
                        {
                            newBusbarDemandThreePhasesCurrentPhase3 = electricalDemandsByCouplables[couplable].NewThreePhasesCurrentDemand.CurrentPhase3 + sumOfConnectedNetBusbarDemandsTotal.CurrentPhase3;
                        }

                        busbar.ExploitationElectricalComponentDictionary[guid].ThreePhasesSourceCurrent = new ThreePhasesCurrent(
                            newBusbarDemandThreePhasesCurrentPhase1,
                            newBusbarDemandThreePhasesCurrentPhase2,
                            newBusbarDemandThreePhasesCurrentPhase3);

                        foreach (var terminal in busbar.AllTerminals.Values)
                        {
                            if (terminal.Type == TerminalType.Input && terminal.ExploitationTerminalDictionary.ContainsKey(guid))
                            {
                                var sourceExploitationTerminal = terminal.ExploitationTerminalDictionary[guid];
                                // Only input terminals fed directly by a SourceBlock add to the
                                // source and demand power sums.
                                if (terminal.ConnectedConnection != null && (terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock is SourceBlock))
                                {
                                    sumSourcePower = sumSourcePower + sourceExploitationTerminal.SourcePower;
                                    sumSumOfConnectedNetBusbarPowerDemands = sumSumOfConnectedNetBusbarPowerDemands + sourceExploitationTerminal.PowerDemand;
                                    sumSumOfConnectedNetBusbarPowerDemandsDisturber = sumSumOfConnectedNetBusbarPowerDemandsDisturber + sourceExploitationTerminal.DistortingPowerDemand;
                                }
                            }

                            // When several capacitor terminals exist, the last one found is the
                            // one updated.
                            if (terminal.Type == TerminalType.Output && terminal.ExploitationTerminalDictionary.ContainsKey(guid) && terminal.ConnectedConnection != null && (terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock is CapacitorBlock))
                            {
                                sourceTerminalOrCapa = terminal;
                            }
                        }

                        if (sourceTerminalOrCapa != null)
                        {
                            var hasChange = false;
                            var exploitationTerminal = sourceTerminalOrCapa.ExploitationTerminalDictionary[guid];
                            if (exploitationTerminal.SourcePower != sumSourcePower)
                            {
                                exploitationTerminal.SourcePower = sumSourcePower;
                                hasChange = true;
                            }

                            if (exploitationTerminal.PowerDemand != sumSumOfConnectedNetBusbarPowerDemands)
                            {
                                exploitationTerminal.PowerDemand = sumSumOfConnectedNetBusbarPowerDemands;
                                hasChange = true;
                            }

                            if (exploitationTerminal.DistortingPowerDemand != sumSumOfConnectedNetBusbarPowerDemandsDisturber)
                            {
                                exploitationTerminal.DistortingPowerDemand = sumSumOfConnectedNetBusbarPowerDemandsDisturber;
                                hasChange = true;
                            }

                            if (hasChange)
                            {
                                ret.Add(sourceTerminalOrCapa);
                            }
                        }
                    }
                }

                var linkedCoupler = CouplingManager.GetAllCouplerBetweenCouplables(linkedCouplable).ToList();
                foreach (var coupler in linkedCoupler)
                {
                    getSourceFeedingTerminalCouplerNumber(guid, coupler, coupler.FirstCouplerTerminal);
                    getSourceFeedingTerminalCouplerNumber(guid, coupler, coupler.SecondCouplerTerminal);

                    foreach (var electricalNetworkComponent in coupler.ElectricalComponents.Values)
                    {
                        // Every component of a coupler in the group gets the group's maximum
                        // source current, whatever the direction of flow.
                        electricalNetworkComponent.ExploitationElectricalComponentDictionary[guid].ThreePhasesSourceCurrent = maximumSourceCurrentPhase;

                        // The sizing current of an interconnection switch follows the component's
                        // maximum phase current, unless the user has locked it.
                        if (electricalNetworkComponent is NetInterconnectionSwitch && !((Switchgear)electricalNetworkComponent.ElectricalComponent).ISizePhaseUser.IsLocked)
                        {
                            ((Switchgear)electricalNetworkComponent.ElectricalComponent).ISizePhaseUser.Value = electricalNetworkComponent.MaximumPhaseCurrent;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Sums the feeding sources of all couplables reached from terminal t1's far side through
        /// the given coupler.
        /// </summary>
        private static int getSourceFeedingTerminalCouplerNumber(Guid exploitationModeId, ICoupler coupler, Terminal t1)
        {
            var couplables = CouplingManager.GetAllCouplableMutualizerAttachedToGivenCouplable(
                t1.ConnectedConnection.FindOppositeTerminal(t1).OwnerComponent as ICouplable, coupler, exploitationModeId);

            var feedingSourceCount = 0;
            foreach (var couplable in couplables)
            {
                feedingSourceCount += couplable.NumberOfFeedingSource(exploitationModeId);
            }

            return feedingSourceCount;
        }

        #endregion

        #region Polarity Method:
        /// <summary>
        /// Polarity is shared by the whole coupling, not split per closed group. The uncoupled
        /// polarities of all couplables are folded into one value, and that value is written on the
        /// coupler components and on every couplable input terminal.
        /// </summary>
        public List<Terminal> DoPropagatePolarity(Terminal theTerminal)
        {
            var modifiedTerminals = new List<Terminal>();
            var polaritiesByCouplable = new Dictionary<ICouplable, PolarityEnumeration>();
            foreach (var coupler in couplers.Values)
            {
                // Internal coupler terminals are set to Undefined first, so the fold below does
                // not start from polarity left over from an earlier run.
                resetCouplerPolarityTerminals(coupler);
            }

            foreach (var couplable in couplables.Values)
            {
                polaritiesByCouplable.Add(couplable, couplable.UncoupledPolarity);
            }

            // Set the polarity 
            PolarityEnumeration newPolarity = PolarityEnumeration.Undefined;
            // The fold starts from the first defined polarity and combines the others pairwise through
            // Distribution.GetPolarityFromTwoOutput, which turns an Undefined side into OnePhase: a
            // couplable with no polarity yet (no load) is skipped. The dictionary's order sets the order of
            // combination.
            foreach (var polaritiesByCouplab in polaritiesByCouplable.Where(p => p.Value != PolarityEnumeration.Undefined))
            {
                newPolarity = newPolarity == PolarityEnumeration.Undefined ? polaritiesByCouplab.Value : Distribution.GetPolarityFromTwoOutput(polaritiesByCouplab.Value, newPolarity);
            }

            foreach (var coupler in couplers.Values)
            {
                foreach (var electricalNetworkComponent in coupler.ElectricalComponents.Values)
                {
                    foreach (var terminal in electricalNetworkComponent.AllTerminals.Values)
                    {
                        terminal.Polarity = newPolarity;
                    }

                    electricalNetworkComponent.ElectricalComponent.Polarity.Value = newPolarity.ToString();
                }
            }

            foreach (var couplable in couplables.Values)
            {
                // A busbar with no input yet (its source connected last) takes the polarity too, as it would through its input.
                if (!couplable.AllTerminals.Values.Any(t => t.Type == TerminalType.Input))
                {
                    ((ElectricalNetworkComponent)couplable).ElectricalComponent.Polarity.Value = newPolarity.ToString();
                }

                foreach (var terminal in couplable.AllTerminals.Values)
                {
                    if (terminal.Type == TerminalType.Input)
                    {
                        terminal.Polarity = newPolarity;
                        // Every input terminal is reported as modified, even when its polarity is
                        // unchanged.
                        modifiedTerminals.Add(terminal);

                        var electricalComponent = ((ElectricalNetworkComponent) couplable).ElectricalComponent;
                        if (electricalComponent.Polarity.Value != newPolarity.ToString())
                        {
                            // A polarity locked by the user is unlocked and overwritten, and a
                            // localized message tells the user about the change.
                            if (electricalComponent.Polarity.IsLocked)
                            {
                                electricalComponent.Polarity.WriteIsLockedValue(false);
                                var message =
                                    new LocalizedMessage("Message.Propagation.LockedPolarityChanged", ElectricalTopologyResources.Instance.Dictionary, couplable.Name);
                                MessagesNotifier.Instance.Notify(MessageBehavior.SubmitOnThreadPool, message);
                            }

                            electricalComponent.Polarity.Value = newPolarity.ToString();
                        }
                    }

                    if (terminal.Type == TerminalType.Output)
                    {
                        if (terminal.ConnectedConnection != null)
                        {
                            // Output terminals copy the polarity of the terminal they connect to,
                            // so downstream values stay consistent with the new input polarity.
                            terminal.Polarity = terminal.ConnectedConnection.FindOppositeTerminal(terminal).Polarity;
                        }

                        // SURGE ARRESTER : flow polarity inside surgeArrester
                        if (terminal.ConnectedConnection != null)
                        {
                            var functionalBlock = terminal.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock;
                            // The last of the sorted components is used as the starting component
                            // for propagation inside the surge arrester. An empty sorted list
                            // would throw here before the SurgeArrester check runs.
                            var sourceElectricalComponent = functionalBlock.SortedElectricalComponents()[functionalBlock.SortedElectricalComponents().Count - 1];
                            if (terminal.OwnerComponent != null && functionalBlock is SurgeArresterBlock)
                            {
                                foreach (var electricalComponent in functionalBlock.AllTerminals.Values)
                                {
                                    foreach (var ed1 in electricalComponent.ExploitationTerminalDictionary)
                                    {
                                        // Power demand propagation inside the surge arrester block
                                        // is run once for every exploitation mode found on each of
                                        // its terminals.
                                        Propagate.DoPropagateInsideComponent(functionalBlock.OwnerElectricalNetwork, ed1.Key, PropagationTypeEnumeration.PowerDemandPropagation, sourceElectricalComponent);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return modifiedTerminals;
        }
        #endregion

        #region Private Fields

        private readonly Dictionary<Guid, ICouplable> couplables;

        private readonly Dictionary<Guid, ICoupler> couplers;

        private readonly Guid id;
        private NetCouplingSwitchCoordinator netCouplingSwitchCoordinator;

        #endregion

        public Guid Id
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// The coordinator is fixed at construction. The setter ignores assigned values.
        /// </summary>
        public ISwitchCoordinator OwnedCoordinator
        {
            get
            {
                return netCouplingSwitchCoordinator;
            }
            set
            {
            }
        }
    }
}
