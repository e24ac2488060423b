namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases
{
    /// <summary>
    /// Declare all possible Sizing Stypes for RDA module
    /// </summary>
    public enum SizingTypeEnumeration
    {
        /// <summary>
        /// Unknown one
        /// </summary>
        Unknown,

        /// <summary>
        /// NormalSize
        /// </summary>
        NormalSizing,

        /// <summary>
        /// Recalculated from a report
        /// </summary>
        SimulatedReportSizing,

        /// <summary>
        /// Recalculated from a component list
        /// </summary>
        SimulatedComponentSizing,

        /// <summary>
        /// Recalculated from myEcodial datas
        /// </summary>
        MyEcodialSizing
    }
}
