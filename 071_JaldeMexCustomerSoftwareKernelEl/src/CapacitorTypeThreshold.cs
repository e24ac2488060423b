namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Immutable pairing of a threshold value with the capacitor type it selects; the setters are
    /// private so both are fixed at construction.
    /// </summary>
    [System.Serializable]
    public class CapacitorTypeThreshold
    {
        public double threshold { get; private set; }
        public CapacitorType capacitorType { get; private set; }

        public CapacitorTypeThreshold(double threshold, CapacitorType capacitorType)
        {
            this.threshold = threshold;
            this.capacitorType = capacitorType;
        }
    }
}
