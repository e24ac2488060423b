using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Define behavior for components with RCD curves
    /// </summary>
    public interface IHasRcdCurves
    {
        /// <summary>
        /// Gets the RCD curve
        /// </summary>
        RcdCurve RcdCurve { get; }

        /// <summary>
        /// Update RCD curve regarding component parameters
        /// </summary>
        /// <returns>True: recalculation done, False: no recalculation</returns>
        bool UpdateParameter();
    }
}
