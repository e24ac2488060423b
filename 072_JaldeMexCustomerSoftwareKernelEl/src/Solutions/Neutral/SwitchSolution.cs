using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Serializable, but iSizePhase is excluded from serialization, so ISizePhase reads 0 after a
    /// round trip.
    /// </summary>
    [Serializable]
    public class SwitchSolution : Solution
    {
        [NonSerialized]
        private double iSizePhase;


        #region Methods
        /// <summary>
        /// Constructor
        /// </summary>
        protected internal SwitchSolution()
        {

        }

        /// <summary>
        /// Updates the component with solution
        /// </summary>
        /// <param name="electricalComponent">The electrical component.</param>
        public override void UpdateComponentWithSolution(ElectricalEquipment.ElectricalComponent electricalComponent)
        {
        }
        #endregion

        #region Properties
        public NeutralPhaseRatioCapacityEnum NeutralPhaseRatioCapacity { get; set; }

        public string SolutionLabel
        {
            get
            {
                // Range and Designation are joined with no separator between them. Null strings
                // become empty. Rating is formatted with the current culture, so the decimal mark
                // depends on the machine.
                return "" + Range + Designation + " - " + (Rating.ToString(CultureInfo.CurrentCulture));
            }
        }

        /// <summary>
        /// Gets or sets the VoltageMin
        /// </summary>
        public double VoltageMin { get; set; }

        /// <summary>
        /// Gets or sets the VoltageMax
        /// </summary>
        public double VoltageMax { get; set; }

        /// <summary>
        /// Gets or sets the Range
        /// </summary>
        public string Range { get; set; }

        /// <summary>
        /// Gets or sets the Designation
        /// </summary>
        public string Designation { get; set; }

        /// <summary>
        /// Gets or sets the In
        /// </summary>
        public double InPhase { get; set; }

        /// <summary>
        /// Gets or sets the InterruptedPoles
        /// </summary>
        public int InterruptedPoles { get; set; }

        /// <summary>
        /// Gets or sets the IsWithdrawable
        /// </summary>
        public bool IsWithdrawable { get; set; }

        /// <summary>
        /// Gets or sets the IsBreakingVisible
        /// </summary>
        public bool IsBreakingVisible { get; set; }

        /// <summary>
        /// Gets or sets the HasRemoteOpening
        /// </summary>
        public bool HasRemoteOpening { get; set; }

        /// <summary>
        /// Gets or sets the HasMotorMechanism
        /// </summary>
        public bool HasMotorMechanism { get; set; }

        /// <summary>
        /// Gets or sets the BDD ATSId
        /// </summary>
        public int SwitchDatabaseId { get; set; }

        /// <summary>
        /// Gets or sets the Icm
        /// </summary>
        public double Icm { get; set; }

        /// <summary>
        /// Gets or sets the Icw for 0.5sc
        /// </summary>

        public double Icw05 { get; set; }

        /// <summary>
        /// Gets or sets the Icw for 1sc
        /// </summary>
        public double Icw1 { get; set; }

        /// <summary>
        /// Gets or sets the Icw for 3sc
        /// </summary>
        public double Icw3 { get; set; }

        /// <summary>
        /// Gets or sets the Icw
        /// </summary>
        public double Icw
        {
            // Preference order is the 1 s value, then 0.5 s, then 3 s. A value counts as present
            // only when it is greater than zero. If all three are zero, the result is 0.
            get
            {
                if (this.Icw1 > 0)
                {
                    return this.Icw1;
                }
                else if (this.Icw05 > 0)
                {
                    return this.Icw05;
                }
                else
                {
                    return this.Icw3;
                }
            }
        }


        /// <summary>
        /// Gets or sets the Icw
        /// </summary>
        public double IcwBreakingTime
        {
            // Must follow the same order as Icw so the returned time matches the chosen current.
            // It reports 3 even when Icw3 is also zero.
            get
            {
                if (this.Icw1 > 0)
                {
                    return 1;
                }
                else if (this.Icw05 > 0)
                {
                    return 0.5;
                }
                else
                {
                    return 3;
                }
            }
        }

        /// <summary>
        /// Gets or sets the CoordinatedIcm
        /// </summary>
        public double CoordinatedIcm { get; set; }

        /// <summary>
        /// Gets or sets the CalculatedIcm
        /// </summary>
        public double CalculatedIcm { get; set; }

        /// <summary>
        /// Gets or sets the RatingMin
        /// </summary>
        public double RatingMin { get; set; }

        /// <summary>
        /// Gets or sets the RatingMax
        /// </summary>
        public double RatingMax { get; set; }

        /// <summary>
        /// Gets or sets the Rating
        /// </summary>
        public double Rating { get; set; }

        /// <summary>
        /// size the sum of the sizes of the phase conductor = x * IMD or  x* Ir
        /// </summary>
        public double ISizePhase
        {
            get
            {
                return iSizePhase;
            }
            set
            {
                iSizePhase = value;
            }

        }

        public bool IsAC21 { get; set; }  
        public bool IsAC22 { get; set; }
        public bool IsAC23 { get; set; }

        /// <summary>
        /// Gets or sets the flag if this configuration was choosen in a coordination with upstream protection
        /// </summary>
        public bool ChoosenInCoordinationWithUpstreamProtection { get; set; }

        /// <summary>
        /// Gets or sets the flag if this configuration was choosen in the Upstream protection
        /// </summary>
        public bool ChoosenInUpstreamProtectionCalculatedIcm { get; set; }
        #endregion
    }
}
