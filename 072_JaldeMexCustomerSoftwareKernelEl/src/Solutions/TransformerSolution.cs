using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{

    /// <summary>
    /// Chosen transformer solution: rating, voltages, impedances, losses and connection data.
    /// </summary>
    [System.Serializable]
    public class TransformerSolution : Solution
    {
        #region Others
        public string Range { get; set; }

        public string Insulation { get; set; }
        #endregion

        #region Reactance
        public double Z1 { get; set; }
        public double R1 { get; set; }
        public double X1 { get; set; }
        #endregion

        #region Output/Input
        public string ConnectionInputSolution { get; set; }
        public string ConnectionOutputSolution { get; set; }
        #endregion

        #region Additional

        /// <summary>
        /// These values are only stored here; they are read elsewhere.
        /// </summary>
        public double Qtr0 { get; set; }
        public double Uit0 { get; set; }

        public string LossesType { get; set; }
        #endregion

        #region External (Acces)
        public double Sr { get; set; }
        public double Vr { get; set; }
        public int VrInput { get; set; }
        public double UrOutputNoLoad { get; set; }
        public double UkrT { get; set; }
        public double PkrT { get; set; }
        #endregion

        #region Solution extension
        /// <summary>
        /// Intentionally empty: no transformer value is written back to the component, and display
        /// values come through TransformerSizingResult instead.
        /// </summary>
        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
        }
        #endregion

    }
}
