using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary>
    /// Three overloads of Build that add a power-of-ten ratio and an MKSA unit in turn.
    /// </summary>
    public interface IParameterBuilder
    {
        INotifyingParameter Build(object value);
        INotifyingParameter Build(object value, Power10Ratio power);
        INotifyingParameter Build(object value, Power10Ratio power, MksaUnit mksaUnit);
    }
}
