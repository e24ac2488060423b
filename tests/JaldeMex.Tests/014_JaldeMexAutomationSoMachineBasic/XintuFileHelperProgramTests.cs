using System.Diagnostics;
using JaldeMex.Automation.SoMachineBasic.XintuFileHelperProgram;
using Xunit;

namespace JaldeMex.Tests.XintuFileHelperProgram
{
    public class XintuFileHelperProgramTests
    {
        [Fact]
        public void WithoutAuthorizationFileTheProgramEndsWithMinusTwo()
        {
            Assert.Null(CatalogueService.IsXintuAllowed());

            var info = new ProcessStartInfo("dotnet") { UseShellExecute = false };
            info.ArgumentList.Add(typeof(CatalogueService).Assembly.Location);
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                Assert.Equal(-2, (sbyte)(byte)process.ExitCode);
            }
        }
    }
}
