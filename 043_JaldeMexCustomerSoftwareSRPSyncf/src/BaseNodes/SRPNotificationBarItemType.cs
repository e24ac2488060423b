using System;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// Type of notification bar item
    /// </summary>
    public enum SRPNotificationBarItemType
    {
        /// <summary>
        /// selectivity state
        /// </summary>
        SelectivityState,

        /// <summary>
        /// solution state
        /// </summary>
        SolutionState,

        /// <summary>
        /// Manual Choice state
        /// </summary>
        ManualChoiceState,

        /// <summary>
        /// Manual DDR Choice state
        /// </summary>
        ManualDDRChoiceState,

        /// <summary>
        /// none
        /// </summary>
        None
    }
}
