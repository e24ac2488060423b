using System;
using System.Linq;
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

        /// <summary>Connects the upstream block's output to the downstream block's input.</summary>
        public bool Connect(FunctionalBlock upstream, FunctionalBlock downstream)
        {
            return ((UseCaseElectricalNetworkConnectComponents)this.Controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents))
                .LaunchUseCase(upstream, TerminalType.Output, downstream, TerminalType.Input);
        }

        /// <summary>An MV source with its transformer feeding a busbar that feeds a cable feeder to a load (or the blocks given).</summary>
        public FunctionalBlock[] SourceBusbarAndLoad(FunctionalBlockTypeEnumeration sourceType = FunctionalBlockTypeEnumeration.MTSourceCBMvlvTransformerCableCBSourceBlockType,
            FunctionalBlockTypeEnumeration loadType = FunctionalBlockTypeEnumeration.CBCablePassiveLoadBlockType)
        {
            FunctionalBlock source = this.Add(sourceType);
            FunctionalBlock busbar = this.Add(FunctionalBlockTypeEnumeration.BusbarDistributionBlockType);
            FunctionalBlock load = this.Add(loadType);
            Assert.True(this.Connect(source, busbar));
            Assert.True(this.Connect(busbar, load));
            return new[] { source, busbar, load };
        }

        public void Dispose()
        {
            this.scope.Dispose();
        }
    }
}
