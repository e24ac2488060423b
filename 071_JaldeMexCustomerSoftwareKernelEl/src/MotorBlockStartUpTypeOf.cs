namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Values are explicit from 0 to 3; keep them fixed because stored or mapped numbers depend on
    /// them.
    /// </summary>
    public enum MotorBlockStartUpTypeOf
    {
        /// <summary>
        /// Direct
        /// </summary>
        Direct = 0,
        /// <summary>
        /// Star delta
        /// </summary>
        StarDelta =1,
        /// <summary>
        /// Variable speed drive
        /// </summary>
        VariableSpeedDrive = 2,
        /// <summary>
        /// Soft starter
        /// </summary>
        SoftStarter = 3,
        FullVoltage = 4,
        LowVoltage = 5,
        Vfd = 6,
        VSD,
        Dol,
        Sda,
        Soft,
        Var,
        CoordinationMaterial = 12,
        DirectOnLine = 13,
        StarDeltaAuto,
        DOLDirect = 15,
        StandardDOl = 16,
        StandardDelta = 17,
        Reversing
    }
}
