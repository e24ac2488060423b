namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Describes the package name a MV relay curve fragment belongs to.
    /// </summary>
    public class MVRelayCurveFragmentModuleLabel : IFragmentModuleLabel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MVRelayCurveFragmentModuleLabel"/> class.
        /// </summary>
        /// <param name="label">name of the equation</param>
        public MVRelayCurveFragmentModuleLabel(string label)
        {
            // Settings compare the label upper-cased against names such as DT, so letter case does
            // not matter there.
            Label = label;
        }

        /// <summary>
        /// Name of the equation
        /// </summary>
        public string Label
        {
            get;
            set;
        }
    }
}
