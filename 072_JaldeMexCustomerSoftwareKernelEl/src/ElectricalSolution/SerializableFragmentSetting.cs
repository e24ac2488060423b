using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    /// <summary>
    /// Plain auto-properties with [Serializable] let the binary formatter persist every field;
    /// renaming or retyping one breaks loading saved designs.
    /// </summary>
    [Serializable]
    public class SerializableFragmentSetting
    {
        public double ILongThreshold { get; set; }
        public double ILongThresholdInitialValue { get; set; }
        public double TLongDelay { get; set; }
        public double TLongDelayInitialValue { get; set; }
        public double NewRating { get; set; }
        public bool IsInhibited { get; set; }
        /// <summary>
        /// Index into the module list, so it stays valid only if that list keeps its order.
        /// </summary>
        public int SelectedModuleIndex { get; set; }
    }
}
