namespace JaldeMex.Tests.ElectricalTopology
{
    using System;
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
    using Xunit;

    /// <summary>
    /// Terminals are the one part of the topology that builds without the catalogue (every
    /// network item and connection loads its electrical properties from it).
    /// </summary>
    public class ElectricalTopologyTerminalTests
    {
        [Fact]
        public void EachOperatingModeGetsItsOwnTerminalStateAndFinishingRemovesThemAll()
        {
            Terminal terminal = new Terminal(TerminalType.Output, null);
            List<ExploitationTerminal> added = new List<ExploitationTerminal>();
            List<ExploitationTerminal> removed = new List<ExploitationTerminal>();
            terminal.ExploitationTerminalDictionary.ExploitationModePropertyAdded += (s, e) => added.Add(e.ExploitationModeItem);
            terminal.ExploitationTerminalDictionary.ExploitationModePropertyRemoved += (s, e) => removed.Add(e.ExploitationModeItem);
            Guid mainMode = Guid.NewGuid();
            Guid secondMode = Guid.NewGuid();

            terminal.AddExploitationModeProperties(mainMode);
            terminal.AddExploitationModeProperties(secondMode);
            terminal.ExploitationTerminalDictionary[mainMode].VoltageIsDefined = true;

            Assert.Equal(2, added.Count);
            Assert.True(terminal.ExploitationTerminalDictionary[mainMode].VoltageIsDefined);
            Assert.False(terminal.ExploitationTerminalDictionary[secondMode].VoltageIsDefined);
            Assert.Throws<ArgumentException>(() => terminal.AddExploitationModeProperties(mainMode));

            terminal.FinishComponentExploitationMode();

            Assert.Equal(0, terminal.ExploitationTerminalDictionary.Count);
            Assert.Equal(added, removed);
        }

        [Fact]
        public void AnUnknownTerminalTakesTheTypeThatMatesWithTheOtherEnd()
        {
            Assert.Equal(TerminalType.Output, Inverse(TerminalType.Input));
            Assert.Equal(TerminalType.Output, Inverse(TerminalType.DirectUpsInput));
            Assert.Equal(TerminalType.Input, Inverse(TerminalType.Output));
            Assert.Equal(TerminalType.Coupler, Inverse(TerminalType.Coupler));
            Assert.Equal(TerminalType.Unknown, Inverse(TerminalType.MultiNetSources));
        }

        private static TerminalType Inverse(TerminalType knownType)
        {
            Terminal unknown = new Terminal(TerminalType.Unknown, null);
            unknown.InverseTerminalType(new Terminal(knownType, null));
            return unknown.Type;
        }
    }
}
