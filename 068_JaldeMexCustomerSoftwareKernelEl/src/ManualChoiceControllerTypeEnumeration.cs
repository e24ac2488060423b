namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    /// <summary>
    /// This enumeration contains all the manual choice controllers.
    /// </summary>
    public enum ManualChoiceControllerTypeEnumeration
    {
        /// <summary>
        /// Unknown is zero, so a default value of this type means no controller type.
        /// </summary>
        Unknown = 0,
        CircuitBreaker,
        Switch,
        Cable,
        MVCable,
        Rcd,
        Bts,
        FuseCombinationUnit,
        MotorStarter,
        Capacitor,
        Ups,
        MVProtection,
        SurgeArrester
    }
}
