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
    }
}
