using System;
using JaldeMex.CustomerSoftware.SRP.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes
{
    /// <summary>
    /// Modify Visual Motor Starter Type should implement this interface
    /// </summary>
    internal interface ISRPDynamicMotorStarterTypeOfVisual
    {
        /// <summary>
        /// Apply a new ISRPVisual to the node
        /// </summary>
        /// <param name="visualMotorStarterTypes">Motor starter type.</param>
        void ApplyVisualType(VisualMotorStarterTypes visualMotorStarterTypes);
    }

    /// <summary>
    /// Dynamic Visual FeedType interface for the NetwokFeeder types.
    /// Modify Visual FeedType should implement this interface
    /// </summary>
    internal interface ISRPDynamicFeedTypeOfVisual
    {
        /// <summary>
        /// Apply a new ISRPVisual to the node
        /// </summary>
        /// <param name="visualFeedTypeOfType">Feed Type.</param>
        void ApplyVisualType(VisualFeedTypeOfTypes visualFeedTypeOfType);

    }

    /// <summary>
    /// Modify Visual Contactor should implement this interface
    /// </summary>
    internal interface ISRPDynamicContactorVisual
    {
        /// <summary>
        /// Apply a new visual contactor
        /// </summary>
        /// <param name="visualContactorType">contactor type.</param>
        void ApplyVisualType(VisualContactorTypes visualContactorType);
    }

    /// <summary>
    /// Modify Visual DDR should implement this interface
    /// </summary>
    internal interface ISRPDynamicDDRVisual
    {
        /// <summary>
        /// Apply a new visual ddr
        /// </summary>
        /// <param name="visualDDRType">ddr type</param>
        void ApplyVisualType(VisualDDRTypes visualDDRType);
    }

    /// <summary>
    /// Modify Visual LVLVTransformer include LV by default should implement this interface
    /// Does not include BT for the the phaseshifting operation
    /// </summary>
    internal interface ISRPDynamicLVLVTransformerTypeVisual
    {
        /// <summary>
        /// Apply a new ISRPVisual to the node
        /// </summary>
        /// <param name="visualLVLVTransformerType">LVLV transformer type.</param>
        void ApplyVisualType(VisualLVLVTransformerTypes visualLVLVTransformerType);
    }
}
