using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.VoltageDrop
{
    /// <summary>
    /// Defines the type of BTS
    /// </summary>
    public enum BtsPowerSupplyLocation { 
        /// <summary>
        /// BTS is in central location
        /// </summary>
        Central,
        
        /// <summary>
        /// BTS is in Extremity location
        /// </summary>
        Extremity 
    };

    /// <summary>
    /// Abstract class that allows to calculate the voltage drop for BTS
    /// </summary>
    public abstract class BtsVoltageDropCalculator
    {
        /// <summary>
        /// Current cable length
        /// </summary>
        double length;

        /// <summary>
        /// Current cable impedances
        /// </summary>
        Neutral.VoltageDrop.BtsImpedance impedances;

        /// <summary>
        /// Gets the current cable length.
        /// </summary>
        /// <value>The length.</value>
        public double Length
        {
            get
            {
                return length;
            }
        }
        /// <summary>
        /// Gets the current cable Impedances.
        /// </summary>
        /// <value>The impedances.</value>
        public Neutral.VoltageDrop.BtsImpedance Impedances
        {
            get
            {
                return impedances;
            }
        }

        /// <summary>
        /// Initialize this instance
        /// </summary>
        /// <param name="length">The length.</param>
        /// <param name="impedances">The impedances.</param>
        public virtual void Initialize(double length, Neutral.VoltageDrop.BtsImpedance impedances)
        {
            this.length = length;
            this.impedances = impedances;
        }

        /// <summary>
        /// Calculate the phase-neutral voltage drop
        /// </summary>
        /// <param name="phase1CosPhi">The phase 1 cos phi.</param>
        /// <param name="current2">The current2.</param>
        /// <returns>Returns the calculated value.</returns>
        public abstract Double CalculatePhaseNeutralVoltageDrop(Double phase1CosPhi, Double current2);

        /// <summary>
        /// Calculate the phase-neutral voltage drop using the power factors and phase currents
        /// </summary>
        /// <param name="phaseCosPhi">The cos phi of the considered phase.</param>
        /// <param name="neutralCosPhi">The cos phi of the neutral.</param>
        /// <param name="phaseCurrent">The current in the phase.</param>
        /// <param name="neutralCurrent">The current in the neutral.</param>
        /// <returns>Returns the calculated value.</returns>
        public abstract double CalculatePhaseNeutralVoltageDrop(
            double phaseCosPhi,
            double neutralCosPhi,
            double phaseCurrent,
            double neutralCurrent);

        /// <summary>
        /// Calculate the phase-phase voltage drop
        /// </summary>
        /// <param name="phase1CosPhi">The phase 1 cos phi.</param>
        /// <param name="phase2CosPhi">The phase 2 cos phi.</param>
        /// <param name="current1">The current1.</param>
        /// <param name="current2">The current2.</param>
        /// <returns>Returns the phase-phase voltage drop.</returns>
        public abstract Double CalculatePhasePhaseVoltageDrop(Double phase1CosPhi, Double phase2CosPhi, Double current1,Double current2);
        
        /// <summary>
        /// Calculate the three phase voltage drop
        /// </summary>
        /// <param name="phase1CosPhi">The phase 1 cos phi.</param>
        /// <param name="phase2CosPhi">The phase 2 cos phi.</param>
        /// <param name="phase3CosPhi">The phase 3 cos phi.</param>
        /// <param name="current1">The current1.</param>
        /// <param name="current2">The current2.</param>
        /// <param name="current3">The current3.</param>
        /// <returns>Returns the three phase voltage drop.</returns>
        public abstract Double CalculateThreePhaseVoltageDrop(Double phase1CosPhi, Double phase2CosPhi, Double phase3CosPhi, Double current1, Double current2, Double current3);
    }
}
