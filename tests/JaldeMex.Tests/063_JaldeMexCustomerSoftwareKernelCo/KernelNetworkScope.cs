using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.Tests.ElectricalDataApi;
using Xunit;

namespace JaldeMex.Tests.KernelController063
{
    /// <summary>
    /// A new project of a KernelController on the shipped catalogue, whose blocks are added and
    /// connected through the use cases, as the application's palette and diagram do it.
    /// </summary>
    internal sealed class KernelNetworkScope : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public KernelNetworkScope()
        {
            Assert.True(((UseCaseNewProject)this.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject)).LaunchUseCase());
        }

        public KernelController Controller { get; } = new KernelController();

        public ElectricalNetwork Network => this.Controller.CurrentProject.CurrentElectricalNetwork;

        /// <summary>Adds a block of the palette type and returns it.</summary>
        public FunctionalBlock Add(FunctionalBlockTypeEnumeration type)
        {
            var before = this.Network.FunctionalBlocks.Keys.ToList();
            Assert.True(((UseCaseElectricalNetworkAddFunctionalBlock)this.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock)).LaunchUseCase(type), type.ToString());
            return this.Network.FunctionalBlocks.Values.Single(b => !before.Contains(b.Id));
        }

        /// <summary>Adds a block of each type the kernel builds (the others, of other versions, it refuses).</summary>
        public void AddEveryBlockTheKernelBuilds()
        {
            foreach (FunctionalBlockTypeEnumeration type in Enum.GetValues(typeof(FunctionalBlockTypeEnumeration)))
            {
                try
                {
                    this.Add(type);
                }
                catch (Exception)
                {
                    // A block type of another version, which the kernel does not build.
                }
            }
        }

        /// <summary>Duplicates the operating mode, as the operating-modes window does, and returns the other mode's id.</summary>
        public Guid DuplicateMode(Guid mode)
        {
            Assert.True(((UseCaseElectricalNetworkDuplicateExploitationMode)this.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDuplicateExploitationMode)).LaunchUseCase(mode));
            return this.Network.ExploitationModeDictionary.Keys.Single(k => k != mode);
        }

        /// <summary>Connects the upstream block's output to the downstream block's input.</summary>
        public bool Connect(FunctionalBlock upstream, FunctionalBlock downstream)
        {
            return ((UseCaseElectricalNetworkConnectComponents)this.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents))
                .LaunchUseCase(upstream, TerminalType.Output, downstream, TerminalType.Input);
        }

        /// <summary>
        /// Copies the blocks and returns the paste use case. The copy's preconditions reach WPF (the kernel's
        /// dispatcher): its treatment fills the kernel's clipboard.
        /// </summary>
        public UseCasePaste Copy(params FunctionalBlock[] blocks)
        {
            KernelUseCase copy = this.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCopy);
            copy.GetType().GetMethod("UseCaseTreatment", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object[]) }, null).Invoke(copy, new object[] { new object[] { new Collection<FunctionalBlock>(blocks) } });
            return (UseCasePaste)this.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCasePaste);
        }

        /// <summary>An MV source with its transformer feeding a busbar that feeds a cable feeder to a load (breakers by default).</summary>
        public FunctionalBlock[] SourceBusbarAndLoad(
            FunctionalBlockTypeEnumeration sourceType = FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType,
            FunctionalBlockTypeEnumeration loadType = FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType)
        {
            FunctionalBlock source = this.Add(sourceType);
            FunctionalBlock busbar = this.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            FunctionalBlock load = this.Add(loadType);
            Assert.True(this.Connect(source, busbar));
            Assert.True(this.Connect(busbar, load));
            return new[] { source, busbar, load };
        }

        /// <summary>
        /// Ik3max by hand at the 250 kVA transformer's terminals (its MV network of 500 MVA, X/Z 0.995, R/X 0.1, seen
        /// through (410/20000)^2, and its Z = 0.04 x 410^2 / 250000, R = 3250 x (410/250000)^2), plus a series R and X in ohms.
        /// </summary>
        public static double TransformerIk3Max(double r, double x)
        {
            double xHv = 20000.0 * 20000 / 500e6 * 0.995 * Math.Pow(410 / 20000.0, 2), zT = 0.04 * 410 * 410 / 250000, rT = 3250 * Math.Pow(410 / 250000.0, 2);
            return 1.05 * 400 / (Math.Sqrt(3) * Math.Sqrt(Math.Pow(0.1 * xHv + rT + r, 2) + Math.Pow(xHv + Math.Sqrt(zT * zT - rT * rT) + x, 2)));
        }

        public void Dispose()
        {
            this.scope.Dispose();
        }
    }
}
