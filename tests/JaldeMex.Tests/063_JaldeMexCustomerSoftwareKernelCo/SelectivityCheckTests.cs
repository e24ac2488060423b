using System;
using System.IO;
using System.Linq;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.Tests.SRPModulesMyEcodial;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// 063's selectivity checks, run after each calculation, warn of no selectivity on the couples 070 rates; their
    /// couples build WPF geometry, so the checks are read in their source.
    /// </summary>
    [Collection("RegulationArea")]
    public class SelectivityCheckTests
    {
        [Fact]
        public void ATotallySelectiveCoupleGivesNoNoSelectivityWarning()
        {
            string folder = Path.Combine(ScreenBindingTests.Root(), "063_JaldeMexCustomerSoftwareKernelCo/src/");
            string protection = File.ReadAllText(folder + "UseCaseVerifySelectivity.cs");
            int total = protection.IndexOf("case SelectivityStates.Total:", StringComparison.Ordinal);
            Assert.True(total >= 0);
            Assert.DoesNotContain("SizingMessage", protection.Substring(total, protection.IndexOf("break;", total, StringComparison.Ordinal) - total));

            string rcd = File.ReadAllText(folder + "UseCaseVerifyRcdSelectivity.cs");
            int warning = rcd.IndexOf("Warning.NoRcdSelectivity", StringComparison.Ordinal);
            string condition = rcd.Substring(rcd.LastIndexOf("if (", warning, StringComparison.Ordinal), warning - rcd.LastIndexOf("if (", warning, StringComparison.Ordinal));
            Assert.Contains("protectionCouple.Selectivity != SelectivityStates.Total", condition);
        }

        [Fact]
        public void EachSelectivityWarningNamesTheOperatingModeItIsAbout()
        {
            using (var project = new KernelNetworkScope())
            {
                FunctionalBlock[] blocks = project.SourceBusbarAndLoad();
                NetworkItem down = blocks[2].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Single(), up = blocks[0].ElectricalComponents.Values.OfType<NetCircuitBreaker>().Last();
                var mode = project.Network.ExploitationModeDictionary.MainExploitationMode;
                var localizer = (IMessageLocalizer)typeof(KernelController).GetProperty("MessagesLocalizer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(project.Controller);
                Func<string, INotifyingParameter[], string> text = (id, names) => new SizingMessage(down.Id, Guid.Empty, "SRPController.UseCaseVerifySelectivity.Warning." + id, localizer, MessageType.Selectivity, names).Text;

                // 063's checks hand the couple's names and the mode's last (the texts, written since, dropped the mode, so
                // one couple warned in two modes gave one alarm, the notifier refusing the second's equal text).
                foreach (string id in new[] { "NoSelectivity", "NoRcdSelectivity", "SelectivityNonApplicableForLvLvTransformer" })
                {
                    Assert.Matches(up.Name + " ?\\) in operating mode " + mode.Name + " ?\\.$", text(id, new INotifyingParameter[] { down.Name, up.Name, mode.Name }));
                }
                foreach (string id in new[] { "SelectivityNonApplicableForCoupling", "SelectivityNonApplicableForMutualisation" })
                {
                    Assert.Matches("\\(" + down.Name + " ?\\) in operating mode " + mode.Name + " ?\\.$", text(id, new INotifyingParameter[] { down.Name, mode.Name }));
                }
            }
        }
    }
}
