namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Implicit values from None = 0; appending is the only change that keeps the others stable.
    /// </summary>
    public enum ProtectionFunctionType
    {
        None, 
        Ansi4851LR, 
        Ansi49,
        Ansi5051,
        Ansi50N51N,
        Ansi67,
        Ansi67N,
        Ansi27,
        Ansi59N,
        Ansi_50_51,
        Relay,
        Settable,
        MotorProtection = 12
    }
}
