using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    public partial class TranslateTag : IDataReferenceResolver
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static Dictionary<string, Collection<PropertyInfo>> registerPropertyInfo = new Dictionary<string, Collection<PropertyInfo>>();

        /// <summary>
        /// retrieve the downstream upstream rcd status of a device 
        /// </summary>
        /// <param name="electricalNetworkComponent">electrical component</param>
        private void RetrieveDownstreamRcd(ElectricalNetworkComponent electricalNetworkComponent)
        {
            if (electricalNetworkComponent == null)
            {
                return;
            }

            // A circuit breaker inside a coupler block is handled by the coupler-specific walk,
            // which moves backward through input terminals. Every other component is walked
            // forward through its output terminals.
            if ((electricalNetworkComponent is NetCircuitBreaker) &&
                (electricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.CbCableCbCoupler ||
                 electricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.Coupler) &&
                electricalNetworkComponent.AllTerminals.Where(terminal => terminal.Value != null &&
                                                                          terminal.Value.Type ==
                                                                          TerminalType.Input).ToList().Any())
            {
                // The coupler walk only runs when the breaker has both an input and an output
                // terminal. A coupler breaker that has inputs but no outputs falls into neither
                // branch and records nothing.
                if (electricalNetworkComponent.AllTerminals.Where(terminal => terminal.Value != null &&
                                                                              terminal.Value.Type ==
                                                                              TerminalType.Input).ToList().Any() &&
                    (electricalNetworkComponent.AllTerminals.Where(terminal => terminal.Value != null &&
                                                                          terminal.Value.Type == TerminalType.Output).
                                     ToList().Any()))
                {
                    foreach (var terminal in
                        electricalNetworkComponent.AllTerminals.Where(
                            terminal =>
                            terminal.Value != null && terminal.Value.Type == TerminalType.Input))
                    {
                        RetrieveDownstreamRcdForCbCableCbCoupler(terminal);
                    }
                }
            }
            else
            {
                foreach (var terminal in
                electricalNetworkComponent.AllTerminals.Where(
                    terminal =>
                    terminal.Value != null && terminal.Value.Type == TerminalType.Output))
                {
                    RetrieveDownstreamRcd(terminal);
                }
            }
        }

        /// <summary>
        /// retrieve the downstream upstream rcd status of a device through terminal
        /// </summary>
        /// <param name="terminal">terminal</param>
        private void RetrieveDownstreamRcd(KeyValuePair<Guid, Terminal> terminal)
        {
            // Follows the connection to the component it feeds (NetworkComponentInput is the
            // receiving end). A terminal with no connection ends this branch silently.
            if (terminal.Value.ConnectedConnection != null)
            {
                ElectricalNetworkComponent electricalNetworkComponent =
                    terminal.Value.ConnectedConnection.NetworkComponentInput;

                if (electricalNetworkComponent != null)
                {
                    NetCircuitBreaker circuitBreaker = electricalNetworkComponent as NetCircuitBreaker;
                    NetFuseCombinationUnit combinationUnit = electricalNetworkComponent as NetFuseCombinationUnit;
                    NetSwitch netSwitch = electricalNetworkComponent as NetSwitch;

                    // A device counts as an RCD only if it is a breaker that provides protection,
                    // a fuse combination unit or a switch, and its HasRcd flag is true.
                    // HasRcd.Value requires the nullable to hold a value.
                    if ((circuitBreaker != null && circuitBreaker.IsNoProtection == false && circuitBreaker.ElectricalComponent.HasRcd.Value == true)
                        || (combinationUnit != null && combinationUnit.ElectricalComponent.HasRcd.Value == true)
                        || (netSwitch != null && netSwitch.ElectricalComponent.HasRcd.Value == true))
                    {
                        // One entry per operating mode. The component's Id is added only for modes
                        // where its exploitation breaker state is closed, so each list holds
                        // closed RCDs for that mode. Repeated visits can add the same Id twice.
                        foreach (var exploitationElectricalComponent in electricalNetworkComponent.ExploitationElectricalComponentDictionary)
                        {
                            if (!(_downstreamRcdExploitationDictionary.ContainsKey(exploitationElectricalComponent.Key)))
                            {
                                _downstreamRcdExploitationDictionary.Add(exploitationElectricalComponent.Key, new List<Guid>());
                            }

                            ExploitationNetCircuitBreaker exploitationCircuitBreaker = exploitationElectricalComponent.Value as ExploitationNetCircuitBreaker;
                            if (exploitationCircuitBreaker != null && exploitationCircuitBreaker.IsClosed.Value == true)
                            {
                                _downstreamRcdExploitationDictionary[exploitationElectricalComponent.Key].Add(electricalNetworkComponent.Id);
                            }
                        }
                        // The walk continues past an RCD, so RCDs further down are recorded as
                        // well, not only the nearest one.
                        RetrieveDownstreamRcd(electricalNetworkComponent);
                    }
                    else
                    {
                        // Busbars, busway distributions and UPS units stop the downstream walk, so
                        // it does not fan out into every feeder of a distribution node.
                        if (!(electricalNetworkComponent is NetBusbar || electricalNetworkComponent is NetBtsDistribution || electricalNetworkComponent is NetUps))
                        {
                            RetrieveDownstreamRcd(electricalNetworkComponent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// retrieve the  upstream rcd status of a device 
        /// </summary>
        /// <param name="electricalNetworkComponent">electrical component</param>
        private void RetrieveUpstreamRcd(ElectricalNetworkComponent electricalNetworkComponent)
        {
            if (electricalNetworkComponent == null)
            {
                return;
            }

            foreach (var terminal in electricalNetworkComponent.AllTerminals.Where(
                terminal =>
                terminal.Value != null && terminal.Value.Type == TerminalType.Input))
            {
                if (terminal.Value.ConnectedConnection != null)
                {
                    ElectricalNetworkComponent electricalNetworkComponentUpstream = terminal.Value.ConnectedConnection.NetworkComponentOutput;

                    if (electricalNetworkComponentUpstream != null)
                    {
                        NetCircuitBreaker circuitBreaker = electricalNetworkComponentUpstream as NetCircuitBreaker;
                        NetFuseCombinationUnit combinationUnit = electricalNetworkComponentUpstream as NetFuseCombinationUnit;
                        NetSwitch netSwitch = electricalNetworkComponentUpstream as NetSwitch;
                        if ((circuitBreaker != null && circuitBreaker.IsNoProtection == false && circuitBreaker.ElectricalComponent.HasRcd.Value == true)
                        || (combinationUnit != null && combinationUnit.ElectricalComponent.HasRcd.Value == true)
                        || (netSwitch != null && netSwitch.ElectricalComponent.HasRcd.Value == true))
                        {
                            foreach (var exploitationElectricalNetworkComponent in electricalNetworkComponentUpstream.ExploitationElectricalComponentDictionary)
                            {
                                if (!(_upstreamRcdExploitationDictionary.ContainsKey(exploitationElectricalNetworkComponent.Key)))
                                {
                                    _upstreamRcdExploitationDictionary.Add(exploitationElectricalNetworkComponent.Key, new List<Guid>());
                                }

                                // Exploitation entries that are not breaker states are skipped
                                // for that mode.
                                if (exploitationElectricalNetworkComponent.Value is ExploitationNetCircuitBreaker && (exploitationElectricalNetworkComponent.Value as ExploitationNetCircuitBreaker).IsClosed.Value == true)
                                {
                                    _upstreamRcdExploitationDictionary[exploitationElectricalNetworkComponent.Key].Add(electricalNetworkComponentUpstream.Id);
                                    // The walk climbs further only through components whose block
                                    // is a source block. Once an RCD is found, the climb continues
                                    // in the mode-restricted overload, so higher devices are
                                    // recorded only for the mode in which this one is closed.
                                    if (electricalNetworkComponentUpstream.OwnerFunctionalBlock.IsSourceBlock())
                                    {
                                        RetrieveUpstreamRcd(electricalNetworkComponentUpstream, exploitationElectricalNetworkComponent.Key);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Non-RCD components in a source block are passed through with all
                            // modes still open; other components end the upstream walk.
                            if (electricalNetworkComponentUpstream.OwnerFunctionalBlock.IsSourceBlock())
                            {
                                RetrieveUpstreamRcd(electricalNetworkComponentUpstream);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// retrieve the  upstream rcd status of a device 
        /// </summary>
        /// <param name="electricalNetworkComponent">electrical component</param>
        /// <param name="exploitationMode">exploitation mode</param>
        private void RetrieveUpstreamRcd(ElectricalNetworkComponent electricalNetworkComponent,
                                        Guid exploitationMode)
        {
            if (electricalNetworkComponent == null)
            {
                return;
            }

            foreach (var terminal in electricalNetworkComponent.AllTerminals.Where(
                terminal =>
                terminal.Value != null && terminal.Value.Type == TerminalType.Input))
            {
                if (terminal.Value.ConnectedConnection != null)
                {
                    ElectricalNetworkComponent electricalNetworkComponentUpstream = terminal.Value.ConnectedConnection.NetworkComponentOutput;
                    if (electricalNetworkComponentUpstream != null)
                    {
                        NetCircuitBreaker circuitBreaker = electricalNetworkComponentUpstream as NetCircuitBreaker;
                        NetFuseCombinationUnit combinationUnit = electricalNetworkComponentUpstream as NetFuseCombinationUnit;
                        NetSwitch netSwitch = electricalNetworkComponentUpstream as NetSwitch;
                        if ((circuitBreaker != null && circuitBreaker.IsNoProtection == false && circuitBreaker.ElectricalComponent.HasRcd.Value == true)
                            || (combinationUnit != null && combinationUnit.ElectricalComponent.HasRcd.Value == true)
                            || (netSwitch != null && netSwitch.ElectricalComponent.HasRcd.Value == true))
                        {
                            foreach (var exploitationElectricalNetworkComponent in electricalNetworkComponentUpstream.ExploitationElectricalComponentDictionary)
                            {
                                if (!(_upstreamRcdExploitationDictionary.ContainsKey(exploitationElectricalNetworkComponent.Key)))
                                {
                                    _upstreamRcdExploitationDictionary.Add(exploitationElectricalNetworkComponent.Key, new List<Guid>());
                                }

                                if (exploitationElectricalNetworkComponent.Value is ExploitationNetCircuitBreaker && (exploitationElectricalNetworkComponent.Value as ExploitationNetCircuitBreaker).IsClosed.Value == true)
                                {
                                    // Keeps the path consistent: an upstream RCD is kept only in
                                    // the same mode in which the RCD below it was found closed.
                                    if (exploitationElectricalNetworkComponent.Key.Equals(exploitationMode))
                                    {
                                        _upstreamRcdExploitationDictionary[exploitationElectricalNetworkComponent.Key].Add(electricalNetworkComponentUpstream.Id);
                                        if (electricalNetworkComponentUpstream.OwnerFunctionalBlock.IsSourceBlock())
                                        {
                                            RetrieveUpstreamRcd(electricalNetworkComponentUpstream, exploitationElectricalNetworkComponent.Key);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Pass-through components keep the same mode restriction while
                            // climbing.
                            if (electricalNetworkComponentUpstream.OwnerFunctionalBlock.IsSourceBlock())
                            {
                                RetrieveUpstreamRcd(electricalNetworkComponentUpstream, exploitationMode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks upstream from a coupler device: for each input terminal, records the feeding
        /// protective breaker or fuse combination unit per operating mode when its exploitation
        /// state is closed. Unlike the RCD walks, no residual-current check is made, so any
        /// protective device counts.
        /// </summary>
        private void RetrieveDownstreamCircuitBreakerFromCbCableCbCoupler(
            ElectricalNetworkComponent electricalNetworkComponent)
        {
            if (electricalNetworkComponent == null)
            {
                return;
            }

            if (electricalNetworkComponent.OwnerFunctionalBlock is CouplerBlock)
            {
                foreach (var terminal in
                    electricalNetworkComponent.AllTerminals.Where(
                        terminal =>
                        terminal.Value != null && terminal.Value.Type == TerminalType.Input))
                {
                    RetrieveDownstreamCircuitBreakerForCbCableCbCoupler(terminal);
                }
            }
        }

        private void RetrieveDownstreamCircuitBreakerForCbCableCbCoupler(KeyValuePair<Guid, Terminal> terminal)
        {
            if (terminal.Value.ConnectedConnection != null)
            {
                ElectricalNetworkComponent electricalNetworkComponent =
                    terminal.Value.ConnectedConnection.NetworkComponentOutput;

                if (electricalNetworkComponent != null)
                {
                    NetCircuitBreaker circuitBreaker = electricalNetworkComponent as NetCircuitBreaker;
                    NetFuseCombinationUnit combinationUnit = electricalNetworkComponent as NetFuseCombinationUnit;

                    if ((circuitBreaker != null && circuitBreaker.IsNoProtection == false)
                        || (combinationUnit != null))
                    {
                        foreach (
                            var exploitationElectricalComponent in
                                electricalNetworkComponent.ExploitationElectricalComponentDictionary)
                        {
                            // Every mode of a qualifying device gets a list, even when the device
                            // is open in that mode, so an empty list means "present but open".
                            if (!(_downstreamCircuitBreakerExploitationDictionary.ContainsKey(
                                exploitationElectricalComponent.Key)))
                            {
                                _downstreamCircuitBreakerExploitationDictionary.Add(exploitationElectricalComponent.Key,
                                                                                    new List<Guid>());
                            }

                            var exploitationCircuitBreaker = exploitationElectricalComponent.Value as ExploitationNetCircuitBreaker;
                            // Exploitation entries that are not breaker states leave that mode's
                            // list empty, as in the RCD walks.
                            if (exploitationCircuitBreaker != null && exploitationCircuitBreaker.IsClosed.Value == true)
                            {
                                _downstreamCircuitBreakerExploitationDictionary[exploitationElectricalComponent.Key].Add(electricalNetworkComponent.Id);
                            }
                        }
                        // Recursion is bounded by the block-type check in the callee: once the
                        // walk reaches a component outside a coupler block it stops.
                        RetrieveDownstreamCircuitBreakerFromCbCableCbCoupler(electricalNetworkComponent);
                    }
                    else
                    {
                        // Stops at busbars, busway distributions and UPS units for the same reason
                        // as the RCD walks.
                        if (!(electricalNetworkComponent is NetBusbar || electricalNetworkComponent is NetBtsDistribution || electricalNetworkComponent is NetUps))
                        {
                            RetrieveDownstreamCircuitBreakerFromCbCableCbCoupler(electricalNetworkComponent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entry point for walking a breaker–cable–breaker coupler or plain coupler from the
        /// coupler side. Components outside those two block types stop the walk here, so the
        /// recursion never leaves the coupler block.
        /// </summary>
        private void RetrieveDownstreamRcdForCbCableCbCoupler(
            ElectricalNetworkComponent electricalNetworkComponent)
        {
            if (electricalNetworkComponent == null)
            {
                return;
            }

            if (electricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.CbCableCbCoupler ||
                electricalNetworkComponent.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.Coupler)
            {
                foreach (var terminal in
                    electricalNetworkComponent.AllTerminals.Where(
                        terminal =>
                        terminal.Value != null && terminal.Value.Type == TerminalType.Input))
                {
                    RetrieveDownstreamRcdForCbCableCbCoupler(terminal);
                }
            }
        }

        /// <summary>
        /// Inside a coupler the "downstream" side is reached through input terminals and
        /// NetworkComponentOutput, that is, by stepping against the normal flow direction.
        /// Qualifying RCD devices are recorded per operating mode in the same dictionary as the
        /// ordinary downstream walk.
        /// </summary>
        private void RetrieveDownstreamRcdForCbCableCbCoupler(KeyValuePair<Guid, Terminal> terminal)
        {
            if (terminal.Value.ConnectedConnection != null)
            {
                ElectricalNetworkComponent electricalNetworkComponent =
                    terminal.Value.ConnectedConnection.NetworkComponentOutput;

                if (electricalNetworkComponent != null)
                {
                    NetCircuitBreaker circuitBreaker = electricalNetworkComponent as NetCircuitBreaker;
                    NetFuseCombinationUnit combinationUnit = electricalNetworkComponent as NetFuseCombinationUnit;
                    NetSwitch netSwitch = electricalNetworkComponent as NetSwitch;

                    if ((circuitBreaker != null && circuitBreaker.IsNoProtection == false && circuitBreaker.ElectricalComponent.HasRcd.Value == true)
                        || (combinationUnit != null && combinationUnit.ElectricalComponent.HasRcd.Value == true)
                        || (netSwitch != null && netSwitch.ElectricalComponent.HasRcd.Value == true))
                    {
                        foreach (var exploitationElectricalComponent in electricalNetworkComponent.ExploitationElectricalComponentDictionary)
                        {
                            if (!(_downstreamRcdExploitationDictionary.ContainsKey(exploitationElectricalComponent.Key)))
                            {
                                _downstreamRcdExploitationDictionary.Add(exploitationElectricalComponent.Key, new List<Guid>());
                            }

                            // The cast yields null for exploitation entries that are not breaker
                            // states; those modes keep an empty list rather than failing.
                            var exploitationCircuitBreaker = exploitationElectricalComponent.Value as ExploitationNetCircuitBreaker;
                            if (exploitationCircuitBreaker != null && exploitationCircuitBreaker.IsClosed.Value == true)
                            {
                                _downstreamRcdExploitationDictionary[exploitationElectricalComponent.Key].Add(electricalNetworkComponent.Id);
                            }
                        }
                        // Continues through the RCD device itself; the callee only proceeds when
                        // the device still belongs to a coupler block.
                        RetrieveDownstreamRcdForCbCableCbCoupler(electricalNetworkComponent);
                    }
                    else
                    {
                        // Busbars, busway distributions and UPS units end the walk, so the search
                        // does not spread into other branches fed from a shared node.
                        if (!(electricalNetworkComponent is NetBusbar || electricalNetworkComponent is NetBtsDistribution || electricalNetworkComponent is NetUps))
                        {
                            RetrieveDownstreamRcdForCbCableCbCoupler(electricalNetworkComponent);
                        }
                    }
                }
            }
        }
    }
}
