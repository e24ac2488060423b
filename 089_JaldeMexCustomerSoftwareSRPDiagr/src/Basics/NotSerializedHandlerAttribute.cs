using System;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{

    /// <summary>
    /// Marker attribute with no data, applicable to classes, delegates, enums and interfaces.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Interface)]
    public sealed class NotSerializedHandlerAttribute : Attribute
    {

        #region Constructor

        public NotSerializedHandlerAttribute() { }

        #endregion

    }

}
