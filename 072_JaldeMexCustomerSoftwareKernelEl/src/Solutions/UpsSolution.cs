using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// A catalogue UPS solution; by default it has one unit and no redundancy.
    /// </summary>
    [Serializable]
    public class UpsSolution : Solution
    {
        #region Constructors

        public UpsSolution():base()
        {
            NbUps = 1;
            NbUpsForRedundancy = 0;
        }

        #endregion

        #region Public properties

        public int Sr { get; set; }
        public double UpsCosPhi { get; set; }
        public double Vr { get; set; }
        public double Ik1 { get; set; }
        public double Ik2 { get; set; }
        public double Ik3 { get; set; }
        public double PLosses { get; set; }
        public string Range { get; set; }
        public string Designation { get; set; }
        public bool HasInternalTransfo { get; set; }
        public string Type { get; set; }
        public double OverloadLimit { get; set; }
        public int OverloadLimitTime { get; set; }
        public int NbUps { get; set; }
        public int NbUpsForRedundancy { get; set; }
        public double NbR1 { get; set; }
        public bool isR2Common { get; set; }
        public double AmbientTemperature { get; set; }
        public string BatteryBackupTime { get; set; }
        public double OutputVoltage { get; set; }
        public double VoltageMin { get; set; }
        public double VoltageMax { get; set; }
        public string UpsFrequency { get; set; }
        public int DataBaseId { get; set; }


        public int MaxParallel { get; set; }

        public bool IsMutualizedDefault { get; set; }
        public int MarketingOrder { get; set; }

        /// <summary>
        /// With a common R2 there is a single R2 whatever NbR1 is; otherwise there is one per R1.
        /// </summary>
        public double NbR2
        {
            get
            {
                if (!isR2Common)
                    return NbR1;
                else
                    return 1;
            }
        }
        /// <summary>
        /// Total rating over all units including redundant ones: Sr 100 with 2 plus 1 units gives
        /// 300.
        /// </summary>
        public int SrTotal
        {
            get { return Sr * (NbUps + NbUpsForRedundancy); }
        }
        #endregion

        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
            // The solution writes nothing back to the component.
            return;
        }
    }
}
