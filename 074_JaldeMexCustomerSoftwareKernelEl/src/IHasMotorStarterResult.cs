namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// A component whose motor starter result is made of a contactor, a soft starter and a thermal
    /// relay result.
    /// </summary>
    public interface IHasMotorStarterResult : IHasContactorResult, IHasSoftStarterResult, IHasThermalRelayResult
    {
    }
}
