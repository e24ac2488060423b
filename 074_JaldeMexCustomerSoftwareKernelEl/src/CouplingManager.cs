using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Keeps the couplings of a network: each coupling groups the couplables (busbars) joined by
    /// couplers, and is rebuilt as couplers and couplables are connected, disconnected or removed.
    /// </summary>
    [Serializable]
    public class CouplingManager
    {
        private Dictionary<Guid, ICoupling> couplingDictionary = new Dictionary<Guid, ICoupling>();

        /// <summary>
        /// Gets the couplings of the network, keyed by their id.
        /// </summary>
        public Dictionary<Guid, ICoupling> CouplingDictionaryProperty
        {
            get { return this.couplingDictionary; }
        }

        #region Network changes

        /// <summary>
        /// A coupler that joins the network already connected is linked to its couplables.
        /// </summary>
        public void ManageNetworkItemAdded(NetworkItem networkItem)
        {
            ICoupler coupler = networkItem as ICoupler;
            if (coupler != null)
            {
                foreach (ICouplable couplable in GetCouplablesOfCoupler(coupler, null))
                {
                    this.Link(coupler, couplable);
                }
            }
        }

        /// <summary>
        /// A coupler or couplable that leaves the network leaves its coupling, which is rebuilt.
        /// </summary>
        public void ManageNetworkItemRemoved(NetworkItem networkItem)
        {
            ICoupler coupler = networkItem as ICoupler;
            if (coupler != null && coupler.ParentCoupling != null)
            {
                this.Rebuild(coupler.ParentCoupling, coupler, null, null);
            }

            ICouplable couplable = networkItem as ICouplable;
            if (couplable != null && couplable.ParentCoupling != null)
            {
                this.Rebuild(couplable.ParentCoupling, null, couplable, null);
            }
        }

        /// <summary>
        /// A connection between a coupler terminal and a couplable joins them in one coupling.
        /// </summary>
        public void ManageConnectionAdded(Connection connection)
        {
            ICoupler coupler;
            ICouplable couplable;
            if (GetCouplerAndCouplable(connection, out coupler, out couplable))
            {
                this.LinkBothSides(coupler, null, null);
            }
        }

        /// <summary>
        /// A connection between a coupler terminal and a couplable that is removed splits their
        /// coupling as needed.
        /// </summary>
        public void ManageConnectionRemoved(Connection connection)
        {
            ICoupler coupler;
            ICouplable couplable;
            if (GetCouplerAndCouplable(connection, out coupler, out couplable) && coupler.ParentCoupling != null)
            {
                this.Rebuild(coupler.ParentCoupling, null, null, connection);
            }
        }

        private void Link(ICoupler coupler, ICouplable couplable)
        {
            if (!couplable.CanBeCoupled)
            {
                return;
            }

            ICoupling coupling = couplable.ParentCoupling;
            if (coupling == null)
            {
                coupling = coupler.ParentCoupling ?? new NetCoupling(couplable);
            }

            if (coupler.ParentCoupling != null && coupler.ParentCoupling != coupling)
            {
                ICoupling merged = coupler.ParentCoupling;
                this.couplingDictionary.Remove(merged.Id);
                coupling.Merge(merged);
            }

            if (couplable.ParentCoupling != coupling)
            {
                coupling.AddCouplable(couplable);
            }

            coupling.AddCoupler(coupler);
            couplable.IsCoupled = true;
            this.couplingDictionary[coupling.Id] = coupling;
        }

        /// <summary>
        /// Empties a coupling and links again its couplers to their couplables, leaving out the
        /// removed coupler, couplable or connection.
        /// </summary>
        private void Rebuild(ICoupling coupling, ICoupler removedCoupler, ICouplable removedCouplable, Connection removedConnection)
        {
            List<ICoupler> couplers = coupling.Couplers.Values.Where(c => c != removedCoupler).ToList();
            foreach (ICouplable couplable in coupling.Couplables.Values)
            {
                couplable.IsCoupled = false;
            }

            coupling.Clear();
            this.couplingDictionary.Remove(coupling.Id);

            foreach (ICoupler coupler in couplers)
            {
                this.LinkBothSides(coupler, removedCouplable, removedConnection);
            }
        }

        /// <summary>
        /// A coupler joins the couplables on its two terminals once both are connected: the
        /// coupling's demand propagation reads the connections of both coupler terminals.
        /// </summary>
        private void LinkBothSides(ICoupler coupler, ICouplable removedCouplable, Connection removedConnection)
        {
            List<ICouplable> couplables = GetCouplablesOfCoupler(coupler, removedConnection).Where(c => c != removedCouplable).ToList();
            if (couplables.Count == 2)
            {
                foreach (ICouplable couplable in couplables)
                {
                    this.Link(coupler, couplable);
                }
            }
        }

        #endregion

        #region Searches

        /// <summary>
        /// Returns the couplers whose couplables all belong to the given group of couplables.
        /// </summary>
        public static IEnumerable<ICoupler> GetAllCouplerBetweenCouplables(List<ICouplable> couplables)
        {
            List<ICoupler> couplers = new List<ICoupler>();
            foreach (ICoupling coupling in couplables.Where(c => c.ParentCoupling != null).Select(c => c.ParentCoupling).Distinct())
            {
                couplers.AddRange(coupling.Couplers.Values.Where(coupler => GetCouplablesOfCoupler(coupler, null).All(couplables.Contains) && !couplers.Contains(coupler)));
            }

            return couplers;
        }

        /// <summary>
        /// Returns the couplables reached from the given one through couplers, the given coupler
        /// aside; with onlyClosedCouplers, only through couplers closed in the mode. The start
        /// couplable is part of the result.
        /// </summary>
        public static Collection<ICouplable> GetDirectCouplableAttachedToGivenCouplable(ICouplable couplable, ICoupler excludedCoupler, Collection<ICouplable> foundCouplables, Guid exploitationModeId, bool onlyClosedCouplers)
        {
            if (couplable == null || foundCouplables.Contains(couplable))
            {
                return foundCouplables;
            }

            foundCouplables.Add(couplable);
            if (couplable.ParentCoupling != null)
            {
                foreach (ICoupler coupler in couplable.ParentCoupling.Couplers.Values)
                {
                    if (coupler != excludedCoupler && (!onlyClosedCouplers || coupler.IsClose(exploitationModeId)))
                    {
                        List<ICouplable> couplables = GetCouplablesOfCoupler(coupler, null);
                        if (couplables.Contains(couplable))
                        {
                            foreach (ICouplable other in couplables)
                            {
                                GetDirectCouplableAttachedToGivenCouplable(other, excludedCoupler, foundCouplables, exploitationModeId, onlyClosedCouplers);
                            }
                        }
                    }
                }
            }

            return foundCouplables;
        }

        /// <summary>
        /// Returns the couplables reached from the given one through couplers that hold no cable
        /// (couplers joining busbars directly), the given coupler aside, whatever their state. The
        /// start couplable is part of the result.
        /// </summary>
        public static Collection<ICouplable> GetDirectCouplableAttachedToGivenCouplableWithoutCable(ICouplable couplable, ICoupler excludedCoupler, Collection<ICouplable> foundCouplables, Guid exploitationModeId)
        {
            if (couplable == null || foundCouplables.Contains(couplable))
            {
                return foundCouplables;
            }

            foundCouplables.Add(couplable);
            if (couplable.ParentCoupling != null)
            {
                foreach (ICoupler coupler in couplable.ParentCoupling.Couplers.Values)
                {
                    FunctionalBlock couplerBlock = coupler as FunctionalBlock;
                    bool withCable = couplerBlock != null && couplerBlock.ElectricalComponents.Values.Any(component => component is NetCable);
                    if (coupler != excludedCoupler && !withCable)
                    {
                        List<ICouplable> couplables = GetCouplablesOfCoupler(coupler, null);
                        if (couplables.Contains(couplable))
                        {
                            foreach (ICouplable other in couplables)
                            {
                                GetDirectCouplableAttachedToGivenCouplableWithoutCable(other, excludedCoupler, foundCouplables, exploitationModeId);
                            }
                        }
                    }
                }
            }

            return foundCouplables;
        }

        /// <summary>
        /// Returns the couplables joined to the given one by couplers closed in the mode, the given
        /// coupler aside.
        /// </summary>
        public static Collection<ICouplable> GetAllCouplableMutualizerAttachedToGivenCouplable(ICouplable couplable, ICoupler excludedCoupler, Guid exploitationModeId)
        {
            return GetDirectCouplableAttachedToGivenCouplable(couplable, excludedCoupler, new Collection<ICouplable>(), exploitationModeId, true);
        }

        /// <summary>
        /// Returns the couplables joined to the given one by any coupler, open or closed in any
        /// mode, the given coupler aside.
        /// </summary>
        public static Collection<ICouplable> GetAllCouplableMutualizerAttachedToGivenCouplable(ICouplable couplable, ICoupler excludedCoupler = null)
        {
            return GetDirectCouplableAttachedToGivenCouplable(couplable, excludedCoupler, new Collection<ICouplable>(), Guid.Empty, false);
        }

        /// <summary>
        /// Returns the connected terminals of the given type of the couplables joined to the given
        /// one in the mode, the given coupler aside.
        /// </summary>
        public static Collection<Terminal> GetTerminalFromElectricalyConnectedCouplableInGivenExploitationMode(ICouplable couplable, ICoupler excludedCoupler, TerminalType terminalType, Guid exploitationModeId)
        {
            Collection<Terminal> terminals = new Collection<Terminal>();
            foreach (ICouplable connectedCouplable in GetAllCouplableMutualizerAttachedToGivenCouplable(couplable, excludedCoupler, exploitationModeId))
            {
                foreach (Terminal terminal in connectedCouplable.AllTerminals.Values.Where(t => t.Type == terminalType && t.ConnectedConnection != null))
                {
                    terminals.Add(terminal);
                }
            }

            return terminals;
        }

        /// <summary>
        /// Returns the number of sources feeding the couplables joined to the given one in the mode.
        /// </summary>
        public static int GetFeederNumberOnCouplable(ICouplable couplable, Guid exploitationModeId)
        {
            return GetAllCouplableMutualizerAttachedToGivenCouplable(couplable, null, exploitationModeId).Sum(c => c.NumberOfFeedingSource(exploitationModeId));
        }

        /// <summary>
        /// A connection overrides the coupling limits when it would join a coupler terminal to a
        /// couplable that cannot be coupled.
        /// </summary>
        public static bool DoesConnectionOverrideCouplingLimits(Terminal upstreamTerminal, Terminal downstreamTerminal)
        {
            return OverridesCouplingLimits(upstreamTerminal, downstreamTerminal) || OverridesCouplingLimits(downstreamTerminal, upstreamTerminal);
        }

        private static bool OverridesCouplingLimits(Terminal couplerTerminal, Terminal couplableTerminal)
        {
            ICouplable couplable = couplableTerminal.OwnerComponent as ICouplable;
            ICoupler coupler = couplerTerminal.OwnerComponent == null ? null : couplerTerminal.OwnerFunctionalBlock as ICoupler;
            return coupler != null && IsCouplerTerminal(coupler, couplerTerminal) && couplable != null && !couplable.CanBeCoupled;
        }

        private static bool IsCouplerTerminal(ICoupler coupler, Terminal terminal)
        {
            return terminal == coupler.FirstCouplerTerminal || terminal == coupler.SecondCouplerTerminal;
        }

        private static bool GetCouplerAndCouplable(Connection connection, out ICoupler coupler, out ICouplable couplable)
        {
            coupler = null;
            couplable = null;
            foreach (Terminal terminal in connection.TerminalList.Values)
            {
                Terminal opposite = connection.FindOppositeTerminal(terminal);
                ICoupler terminalCoupler = terminal.OwnerComponent == null ? null : terminal.OwnerFunctionalBlock as ICoupler;
                if (terminalCoupler != null && IsCouplerTerminal(terminalCoupler, terminal) && opposite != null && opposite.OwnerComponent is ICouplable)
                {
                    coupler = terminalCoupler;
                    couplable = (ICouplable)opposite.OwnerComponent;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the couplables connected to the coupler terminals, the given connection aside.
        /// </summary>
        private static List<ICouplable> GetCouplablesOfCoupler(ICoupler coupler, Connection excludedConnection)
        {
            List<ICouplable> couplables = new List<ICouplable>();
            foreach (Terminal terminal in new[] { coupler.FirstCouplerTerminal, coupler.SecondCouplerTerminal })
            {
                if (terminal != null && terminal.ConnectedConnection != null && terminal.ConnectedConnection != excludedConnection)
                {
                    ICouplable couplable = terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerComponent as ICouplable;
                    if (couplable != null)
                    {
                        couplables.Add(couplable);
                    }
                }
            }

            return couplables;
        }

        #endregion
    }
}
