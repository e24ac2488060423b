using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events
{
    /// <summary>
    /// Internal, so only this assembly can implement or reference this interface.
    /// </summary>
    internal interface IPreviewValueChanging
    {
        event EventHandler<CancelValueChangeEventArgs> PreviewValueChanging;
    }
}
