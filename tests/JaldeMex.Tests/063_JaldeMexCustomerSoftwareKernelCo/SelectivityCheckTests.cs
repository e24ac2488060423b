using System;
using System.IO;
using JaldeMex.Tests.SRPModulesMyEcodial;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// 063's selectivity checks, run after each calculation, warn of no selectivity on the couples 070 rates; their
    /// couples build WPF geometry, so the checks are read in their source.
    /// </summary>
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
    }
}
