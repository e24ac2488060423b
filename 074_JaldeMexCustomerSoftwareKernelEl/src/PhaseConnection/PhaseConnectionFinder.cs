using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.PhaseConnection
{
    /// <summary>
    /// Finds the phase connection of a functional block: it is held by the connection on the
    /// block's first input terminal.
    /// </summary>
    public static class PhaseConnectionFinder
    {
        /// <summary>
        /// Returns the phase-connection property of the block's input connection, or null when
        /// the block has no connected input.
        /// </summary>
        public static ElectricalProperty GetConnectionProperty(FunctionalBlock block)
        {
            if (block == null || block.FirstInputTerminal == null || block.FirstInputTerminal.ConnectedConnection == null)
            {
                return null;
            }
            return block.FirstInputTerminal.ConnectedConnection.PhaseConnection;
        }

        /// <summary>
        /// Returns the phase connection of the block's input connection, Unknown when the block
        /// has no connected input.
        /// </summary>
        public static PhaseConnectionEnumeration GetPhaseConnectionValue(FunctionalBlock block)
        {
            if (block == null || block.FirstInputTerminal == null || block.FirstInputTerminal.ConnectedConnection == null)
            {
                return PhaseConnectionEnumeration.Unknown;
            }
            return block.FirstInputTerminal.ConnectedConnection.PhaseConnectionAsEnum;
        }
    }
}
