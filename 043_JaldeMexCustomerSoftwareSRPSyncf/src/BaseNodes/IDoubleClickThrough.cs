using System;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// For nodes that can receive a mouseDoubleClick event.
    /// </summary>
    internal interface IDoubleClickThrough
    {
        /// <summary>
        /// Called in order to know if the mouse Double Click has been manually raised.
        /// The default value must always be false. 
        /// </summary>
        /// <returns>Returns true if the mouse double click event has been manually raised by setting it to true.</returns>
        bool RaiseMouseDoubleClick();
    }
}
