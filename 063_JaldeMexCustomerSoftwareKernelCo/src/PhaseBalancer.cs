namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;
    using System.Linq;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    /// <summary>
    /// Puts a one- or two-phase branch on the least loaded phases of a three-phase supply: the
    /// phase connection of the branch's input connection is chosen from the power the source
    /// delivered on each phase before the branch was added or changed.
    /// </summary>
    public abstract class PhaseBalancer
    {
        /// <summary>
        /// Balances the branch.
        /// </summary>
        public abstract void BalancePhase();

        /// <summary>
        /// Gets the number of phase conductors of a polarity: 3, 2 or 1, and 0 when unknown.
        /// </summary>
        protected static int PhaseCount(PolarityEnumeration polarity)
        {
            switch (polarity)
            {
                case PolarityEnumeration.ThreePhases:
                case PolarityEnumeration.ThreePhasesNeutral:
                    return 3;
                case PolarityEnumeration.TwoPhases:
                    return 2;
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Sets the phase connection of the connection to the least loaded phase (one phase) or to
        /// the two least loaded phases (two phases) of the given source power.
        /// </summary>
        protected static void ConnectOnLowestPhases(Connection connection, ThreePhasesElectricalPower sourcePower, int phaseCount)
        {
            if (connection == null || (phaseCount != 1 && phaseCount != 2))
            {
                return;
            }

            PhaseConnectionEnumeration phase;
            if (phaseCount == 1)
            {
                phase = sourcePower.Phase1HasLowestApparentPower ? PhaseConnectionEnumeration.Ph1
                    : sourcePower.Phase2HasLowestApparentPower ? PhaseConnectionEnumeration.Ph2 : PhaseConnectionEnumeration.Ph3;
            }
            else
            {
                // The two phases left when the most loaded one is set aside.
                double p1 = sourcePower.ElectricalPowerPhase1.ApparentPower;
                double p2 = sourcePower.ElectricalPowerPhase2.ApparentPower;
                double p3 = sourcePower.ElectricalPowerPhase3.ApparentPower;
                phase = (p3 >= p1 && p3 >= p2) ? PhaseConnectionEnumeration.Ph12
                    : (p1 >= p2) ? PhaseConnectionEnumeration.Ph23 : PhaseConnectionEnumeration.Ph31;
            }

            connection.PhaseConnection.Value = phase.ToString();
        }
    }

    /// <summary>
    /// Balances a branch that has just been connected (or whose load has just got a power).
    /// </summary>
    public class NewConnectionPhaseBalancer : PhaseBalancer
    {
        private readonly Connection connection;

        private readonly ThreePhasesElectricalPower sourcePower;

        /// <param name="connection">The input connection of the branch.</param>
        /// <param name="sourcePower">The power of the source per phase, read before the change.</param>
        public NewConnectionPhaseBalancer(Connection connection, ThreePhasesElectricalPower sourcePower)
        {
            this.connection = connection;
            this.sourcePower = sourcePower;
        }

        /// <summary>
        /// Tells whether a component of the given polarity fed by a terminal of the given polarity
        /// takes fewer phases than the terminal offers.
        /// </summary>
        public static bool NeedBalancing(PolarityEnumeration componentPolarity, PolarityEnumeration terminalPolarity)
        {
            int componentPhases = PhaseCount(componentPolarity);
            return componentPhases > 0 && componentPhases < PhaseCount(terminalPolarity);
        }

        public override void BalancePhase()
        {
            if (this.connection == null || this.connection.NetworkComponentInput == null || this.connection.OutputTerminal == null)
            {
                return;
            }

            // The supply's own polarity: once the connection is in the network, its output terminal has taken the branch's.
            PolarityEnumeration componentPolarity, supplyPolarity;
            if (Enum.TryParse(this.connection.NetworkComponentInput.ElectricalComponent.Polarity.Value, out componentPolarity)
                && Enum.TryParse(this.connection.NetworkComponentOutput.ElectricalComponent.Polarity.Value, out supplyPolarity)
                && NeedBalancing(componentPolarity, supplyPolarity))
            {
                ConnectOnLowestPhases(this.connection, this.sourcePower, PhaseCount(componentPolarity));
            }
        }
    }

    /// <summary>
    /// Balances the branch of a component whose polarity is changed to one or two phases.
    /// </summary>
    public class PolarityChangePhaseBalancer : PhaseBalancer
    {
        private Connection connection;

        private ThreePhasesElectricalPower sourcePower;

        private PolarityEnumeration newPolarity;

        private int upstreamPhases;

        /// <summary>
        /// Tells whether the new polarity takes one or two phases, and so may need balancing.
        /// </summary>
        public static bool IsPhaseBalancingRelevantOnPolarityChange(PolarityEnumeration newPolarity)
        {
            int phases = PhaseCount(newPolarity);
            return phases == 1 || phases == 2;
        }

        /// <summary>
        /// Finds the input connection of the owner's block and reads the source power and the phases
        /// the block is fed by before the polarity changes (the feeding terminal then takes the new one).
        /// </summary>
        public void Initialize(ElectricalNetwork network, IHasElectricalProperty owner, PolarityEnumeration polarity)
        {
            this.newPolarity = polarity;
            this.connection = null;
            ElectricalEquipment.ElectricalComponent component = owner as ElectricalEquipment.ElectricalComponent;
            ElectricalNetworkComponent networkComponent = component == null ? null : network.GetElectricalNetworkComponentWithElectricalComponent(component.Id);
            if (networkComponent == null || networkComponent.OwnerFunctionalBlock == null)
            {
                return;
            }

            Terminal input = networkComponent.OwnerFunctionalBlock.AllTerminals.Values.FirstOrDefault(t => t.Type == TerminalType.Input && t.ConnectedConnection != null);
            if (input != null)
            {
                this.connection = input.ConnectedConnection;
                Terminal upstream = this.connection.FindOppositeTerminal(input);

                // An interconnection takes the new polarity with the block it feeds, so the branch meets its supply above it.
                while (upstream.OwnerFunctionalBlock is ElectricalTopology.FunctionalBlocks.InterconnectionBlock)
                {
                    input = upstream.OwnerFunctionalBlock.AllTerminals.Values.FirstOrDefault(t => t.Type == TerminalType.Input && t.ConnectedConnection != null);
                    if (input == null)
                    {
                        break;
                    }

                    this.connection = input.ConnectedConnection;
                    upstream = this.connection.FindOppositeTerminal(input);
                }

                this.sourcePower = Propagate.ReadSourceThreePhasePower(network, upstream);
                this.upstreamPhases = PhaseCount(upstream.Polarity);
            }
        }

        public override void BalancePhase()
        {
            if (this.connection != null && this.connection.OutputTerminal != null && PhaseCount(this.newPolarity) < this.upstreamPhases)
            {
                ConnectOnLowestPhases(this.connection, this.sourcePower, PhaseCount(this.newPolarity));
            }
        }
    }

    /// <summary>
    /// Balances a busbar whose polarity is changed: the busbar block's input connection is set
    /// as for any other block.
    /// </summary>
    public class BusbarPolarityChangePhaseBalancer : PolarityChangePhaseBalancer
    {
    }
}
