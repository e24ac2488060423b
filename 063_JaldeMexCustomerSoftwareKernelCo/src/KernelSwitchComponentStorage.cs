using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// The blocks kept while a block or one of its components is switched for another kind, so
    /// that their values and connections can be given to the new block.
    /// </summary>
    public class KernelSwitchComponentStorage : KernelFunctionalBlockStorage
    {
        internal override void Clear()
        {
            this.FromToConnectedBlocks.Clear();
            this.CopiedFunctionalBlockCopies.Clear();
        }

        /// <summary>
        /// Keeps the blocks to switch with the blocks connected to them and their links (upstream
        /// block to downstream block), which the switch use cases rebuild to the new block.
        /// </summary>
        internal override void KeepBlocks(Collection<FunctionalBlock> functionalBlockToCopy)
        {
            Collection<FunctionalBlock> keptBlocks = new Collection<FunctionalBlock>();
            foreach (FunctionalBlock block in functionalBlockToCopy)
            {
                keptBlocks.Add(block);
            }
            foreach (FunctionalBlock block in functionalBlockToCopy)
            {
                foreach (Terminal terminal in block.AllTerminals.Values)
                {
                    if (terminal.ConnectedConnection == null)
                    {
                        continue;
                    }
                    FunctionalBlock connectedBlock = terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock;
                    this.FromToConnectedBlocks.Add(terminal.Type == TerminalType.Output
                        ? new FromToConnection(block.Id, connectedBlock.Id)
                        : new FromToConnection(connectedBlock.Id, block.Id));
                    if (!keptBlocks.Contains(connectedBlock))
                    {
                        keptBlocks.Add(connectedBlock);
                    }
                }
            }
            base.KeepBlocks(keptBlocks);
        }
    }
}
