namespace JaldeMex.Tests.ElectricalNetworkSelectivity
{
    using System;
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
    using Xunit;

    /// <summary>The couple maps that CheckSelectivity fills and the lookups read. The couples
    /// themselves build WPF curve geometry, so the entries here are empty slots. The controller
    /// itself holds the RCD couple maps, whose couples hold WPF points: it does not load here.</summary>
    public class NetworkSelectivityCoupleDictionaryTests
    {
        [Fact]
        public void AddGroupsCouplesOfOneDownstreamComponentAndRemoveReportsThem()
        {
            ProtectionCoupleDictionary dictionary = new ProtectionCoupleDictionary();
            List<ProtectionCoupleEventArgs> added = new List<ProtectionCoupleEventArgs>();
            List<ProtectionCoupleEventArgs> removed = new List<ProtectionCoupleEventArgs>();
            dictionary.ProtectionCoupleAdded += (sender, args) => added.Add(args);
            dictionary.ProtectionCoupleRemoved += (sender, args) => removed.Add(args);
            Guid component = Guid.NewGuid();

            dictionary.Add(component, (ProtectionCouple)null);
            dictionary.Add(component, (ProtectionCouple)null);

            Assert.Single(dictionary);
            Assert.Equal(2, dictionary[component].Count);
            Assert.NotEmpty(added);
            Assert.Single(added[added.Count - 1].ProtectionCouple);

            List<ProtectionCouple> couples = dictionary[component];
            Assert.True(dictionary.Remove(component));
            Assert.Same(couples, Assert.Single(removed).ProtectionCouple);
            Assert.False(dictionary.Remove(component));
            Assert.Single(removed);
        }
    }
}
