using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// A breaker chosen from the catalogue together with its curve settings, as
    /// <c>CircuiBreakerDevice</c> implements it.
    /// </summary>
    public interface IProtectionChoiceSettings : IProtectionChoice, ICircuitBreakerSettings
    {
    }
}
