namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

    /// <summary>
    /// Representation of a Capacitor solution.
    /// </summary>
    [Serializable]
    public class CapacitorSolution : Solution
    {
        #region Properties

        /// <summary>
        /// Gets or sets The unique ID of the capacitor in the range
        /// </summary>
        public int CapacitorId { get; set; }

        /// <summary>
        /// Gets or sets the name of the range.
        /// </summary>
        /// <value>
        /// The name of the range.
        /// </value>
        public string RangeName { get; set; }

        /// <summary>
        /// Gets or sets the capacitor technical designation
        /// </summary>
        public string CapacitorDesignation { get; set; }

        /// <summary>
        /// The Reactive power of the answer in kVAR (for 400 V 50 Hz)
        /// </summary>
        public double ReactivePowerInstalled { get; set; }

        /// <summary>
        /// Gets or sets the capacitor Installation type (undergrouped or single phase)
        /// </summary>
        public CapacitorType Type { get; set; }

        /// <summary>
        /// Gets or sets the capacitor nature (free or fixed).
        /// </summary>
        /// <value>
        /// The nature.
        /// </value>
        public CapacitorNature Nature { get; set; }

        /// <summary>
        /// Gets or sets the capacitor installation type (indoor or out door).
        /// </summary>
        /// <value>
        /// The installation type.
        /// </value>
        public CapacitorInstallationType InstallationType { get; set; }

        /// <summary>
        /// Gets or sets the voltage range min
        /// </summary>
        public int VoltageMin { get; set; }

        /// <summary>
        /// Gets or sets the voltage range max
        /// </summary>
        public int VoltageMax { get; set; }

        /// <summary>
        /// Gets or sets the nominal associated Frequency
        /// </summary>
        public int CapacitorFrequency { get; set; }

        /// <summary>
        /// Gets or sets the capacitor: Accord
        /// </summary>
        public int Accord { get; set; }

        /// <summary>
        /// Gets or sets the number of step to achieves requested power
        /// </summary>
        public int Gradins { get; set; }

        /// <summary>
        /// Gets or sets the capacitor: Pollution
        /// </summary>
        public double Pollution { get; set; }

        /// <summary>
        /// Gets or sets the Capacitor power factor after compensation
        /// </summary>
        public double FinalCosPhi { get; set; }

        /// <summary>
        /// Gets or sets the number of steps to be instaled with an automatic reactive compensation equipment, for solution with several steps. 
        /// </summary>
        /// <value>
        /// The reactive power decomposed.
        /// </value>
        public string ReactivePowerDecomposed { get; set; }

        /// <summary>
        /// Gets or sets the step.
        /// </summary>
        /// <value>
        /// The step.
        /// </value>
        public int Step { get; set; }

        /// <summary>
        /// Gets or sets the marketing order.
        /// </summary>
        public int MarketingOrder { get; set; }
        #endregion

        /// <summary>
        /// Updates the component with the value of the solution.
        /// </summary>
        /// <param name="electricalComponent">The electrical component.</param>
        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
        }
    }
}
