using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec
{
    /// <summary>
    /// EuropeCenelec conductor result. It adds nothing to the IEC result, but instances can only be
    /// created inside this assembly or by subclasses.
    /// </summary>
    public class ConductorResult : ElectricalSolution.Solutions.InternationalIec.ConductorResult
    {
        protected internal ConductorResult()
        {
        }
    }
}
