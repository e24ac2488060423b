namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using Lighting = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Lighting;

    /// <summary>
    /// this class corresponds to a node which is located at the load side for Electrical
    /// </summary>
    [Serializable]
    public class NetLighting : NetLoad
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NetLighting" /> class, which corresponds to the load ending of the branch.
        /// This constructor defines the created node based on an ElectricalComponentItem and a FunctionalBlock
        /// </summary>
        /// <param name="electricalComponentItem">The electricalComponentItem which is linked to the node</param>
        /// <param name="block">The functional block which is linked to the node</param>
        public NetLighting(AbstractLoad electricalComponentItem, FunctionalBlock block) :
            base(electricalComponentItem, block)
        {
        }
        #endregion

        #region ElectricalItemEvent

        /// <summary>
        /// This method allows to subscribe to the item modification events.
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode used.</param>
        public override void SubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            // Both casts throw InvalidCastException unless the component is a Lighting and its
            // PnBallastFlipFLop is an ElectricalProperty. Subscribing twice without unsubscribing
            // attaches the handler twice, so each change would raise two warnings.
            base.SubscribeToElectricalComponentEvent(theExploitationModeId);
            ((Lighting)ElectricalComponent).PnBallastFlipFLop.ValueChanged += new System.EventHandler(this.PnBallastFlipFLop_ValueChanged);
        }

        /// <summary>
        /// Method called when the pn of ballast is updated to warn the lock of value
        /// </summary>
        /// <param name="sender">The object that triggers the modification event (in this case, the Pn Bullast Flip Flop parameter)</param>
        /// <param name="e">The EventArgs of the event</param>
        private void PnBallastFlipFLop_ValueChanged(object sender, EventArgs e)
        {
            var customLocalizer = ElectricalTopologyResources.Instance.Dictionary;
            // The message is tied to this node's Id. Its text comes from the topology resource
            // dictionary under this key.
            var messageParameter = new LocalizedMessage(this.Id, "EC.CMP.ATT.lighting.PnBallast.Warning.UnlockPneBallastValue", customLocalizer);
            // A new warning is added on every value change, whatever the new value is.
            MessagesNotifier.Instance.Notify(MessageBehavior.Add, messageParameter);
        }

        /// <summary>
        /// This method allows to unsubscribe to the item modification events.
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode used.</param>
        public override void UnsubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            ((Lighting)ElectricalComponent).PnBallastFlipFLop.ValueChanged -= new System.EventHandler(this.PnBallastFlipFLop_ValueChanged);
            // Removing with a fresh delegate works because delegates for the same method and
            // target compare equal. If the handler was never added, the removal does nothing. The
            // handler is detached before the base unsubscribe, the reverse of the subscribe order.
            base.UnsubscribeToElectricalComponentEvent(theExploitationModeId);
        }
        #endregion
    }
}
