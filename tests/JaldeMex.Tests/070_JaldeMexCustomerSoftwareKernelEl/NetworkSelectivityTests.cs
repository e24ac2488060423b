namespace JaldeMex.Tests.ElectricalNetworkSelectivity
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.Tests.SRPModulesMyEcodial;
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

    /// <summary>An RCD couple's state is its downstream RCD's selectivity with the upstream one, as 072's RcdSolution
    /// judges it (063's curve-setting change converts it too). The couple holds WPF points, so its conversion is read
    /// in 070's source.</summary>
    public class RcdCoupleSelectivityTests
    {
        [Fact]
        public void EachSelectivityAnRcdSolutionGivesHasItsCoupleState()
        {
            var upstream = new RcdSolution { Sensivity = 0.3, BreakTime = 0.15 };
            var expected = new Dictionary<RcdSelectivity, string>
            {
                { new RcdSolution { Sensivity = 0.03, BreakTime = 0.04 }.GetSelectivityWithGivenUpstream(upstream), "Total" },
                { new RcdSolution { Sensivity = 0.3, BreakTime = 0.04 }.GetSelectivityWithGivenUpstream(upstream), "Limited" },
                { new RcdSolution { Sensivity = 0.03, BreakTime = 0.15 }.GetSelectivityWithGivenUpstream(upstream), "None" },
                { new RcdSolution().GetSelectivityWithGivenUpstream(null), "NonApplicable" },
            };
            string source = File.ReadAllText(Path.Combine(ScreenBindingTests.Root(), "070_JaldeMexCustomerSoftwareKernelEl/src/RcdCouple.cs"));
            string converter = source.Substring(source.IndexOf("ConvertSelectivityEnum(RcdSelectivity", StringComparison.Ordinal));
            foreach (KeyValuePair<RcdSelectivity, string> state in expected)
            {
                int label = converter.IndexOf("case RcdSelectivity." + state.Key + ":", StringComparison.Ordinal);
                Assert.True(label >= 0, state.Key.ToString());
                Assert.Equal(state.Value, Regex.Match(converter.Substring(label), @"return SelectivityStates\.(\w+);").Groups[1].Value);
            }
        }
    }
}
