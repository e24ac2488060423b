namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    /// <summary>
    /// Switching device kinds that the breaker sizing compares with the wishes' application type
    /// as integers: each member has the value of the IProtectApplication member of its name, and a
    /// plain breaker adds no bit, so SurgeArrester | CircuitBreaker is the breaker of a surge arrester.
    /// </summary>
    public enum PowerSwitchEnum
    {
        CircuitBreaker = 0,
        SurgeArrester = ElectricalResources.IProtectApplication.SurgeArrester,
        MotorStarter = ElectricalResources.IProtectApplication.MotorStarter
    }
}
