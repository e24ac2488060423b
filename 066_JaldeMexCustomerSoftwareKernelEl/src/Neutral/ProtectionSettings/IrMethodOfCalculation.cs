namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.ProtectionSettings
{
    /// <summary>
    /// enum that defines the "rule" used to calculate or set the IR
    /// </summary>
    public enum IrMethodOfCalculation
    {
        /// <summary>
        /// the Ir is calculated as a relative value, and the I0 is absolute
        /// </summary>
        IrRel,
        /// <summary>
        /// the Ir is set as an absolute value
        /// </summary>
        IrAbs,
        /// <summary>
        /// the Ir is calculated as a relative value, and the I0 is calculated with a relative value
        /// </summary>
        IrRel_I0Rel,
        /// <summary>
        /// the Ir is calculated as a relative value, and the I0 is set as an absolute value
        /// </summary>
        IrRel_I0Abs,
        /// <summary>
        /// the rule is unknown
        /// </summary>
        Unknown,
        AbsIr,
        IrIN0OverIN0OverIN0MotorOverIN,
        IrOverIabsIMotor0,
        MultipleOfIn,
    }
}
