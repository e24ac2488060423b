namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using System;

    /// <summary>
    /// Holds the per-phase and neutral power factors that derived calculators feed into voltage
    /// drop formulas; ExploitationComponent must be set before CalculateCosPhies runs.
    /// </summary>
    public class NetVoltageDropCalculator
    {
        #region Member

        private double phase1CosPhi;
        private double phase2CosPhi;
        private double phase3CosPhi;
        private double neutralCosPhi;
        private ExploitationElectricalNetworkComponent exploitationComponent;

        protected double Phase1CosPhi
        {
            get
            {
                return this.phase1CosPhi;
            }

            set
            {
                this.phase1CosPhi = value;
            }
        }

        protected double Phase2CosPhi
        {
            get
            {
                return this.phase2CosPhi;
            }

            set
            {
                this.phase2CosPhi = value;
            }
        }

        protected double Phase3CosPhi
        {
            get
            {
                return this.phase3CosPhi;
            }

            set
            {
                this.phase3CosPhi = value;
            }
        }

        protected double NeutralCosPhi
        {
            get
            {
                return this.neutralCosPhi;
            }

            set
            {
                this.neutralCosPhi = value;
            }
        }

        protected ExploitationElectricalNetworkComponent ExploitationComponent
        {
            get
            {
                return this.exploitationComponent;
            }

            set
            {
                this.exploitationComponent = value;
            }
        }

        #endregion Member

        #region Calculation

        /// <summary>
        /// This method calculate the Cos phi knowing P and Q.
        /// 
        /// For more info read:
        /// 
        /// @see url : http://en.wikipedia.org/wiki/Power_factor
        /// </summary>
        /// <param name="activePower">The active power (P)</param>
        /// <param name="reactivePower">The reactive power (Q)</param>
        /// <returns>Returns the Cos phi.</returns>
        protected static double CalculeCosPhi(double activePower, double reactivePower)
        {
            // With both powers zero the denominator would be zero, so 0 is returned instead of
            // NaN. Example: P = 3, Q = 4 gives 3 / 5 = 0.6.
            if ((activePower == 0) && (reactivePower == 0))
            {
                return 0;
            }

            return activePower / Math.Sqrt((activePower * activePower) + (reactivePower * reactivePower));
        }
        
        /// <summary>
        /// The calcul of Cosphi for all the phase used in the voltage drop calculation.
        /// </summary>
        protected void CalculateCosPhies()
        {
            // An unloaded phase gets -1, a value a real power factor never takes, which marks it
            // as having no demand.
            if (this.ExploitationComponent.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase1.ApparentPower == 0)
            {
                this.Phase1CosPhi = -1;
            }
            else
            {
                this.Phase1CosPhi = this.ExploitationComponent.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase1.CosPhi;
            }

            if (this.ExploitationComponent.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase2.ApparentPower == 0)
            {
                this.Phase2CosPhi = -1;
            }
            else
            {
                this.Phase2CosPhi = this.ExploitationComponent.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase2.CosPhi;
            }

            if (this.ExploitationComponent.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase3.ApparentPower == 0)
            {
                this.Phase3CosPhi = -1;
            }
            else
            {
                this.Phase3CosPhi = this.ExploitationComponent.ThreePhaseElectricalPowerDemand.ElectricalPowerPhase3.CosPhi;
            }

            // Calculation of cos phi 0
            double apparentPower0 = BasicCalculations.ApparentPowerFromPQ(this.ExploitationComponent.ActivePowerDemandNeutral.Value, this.ExploitationComponent.ReactivePowerDemandNeutral.Value);

            // The neutral follows the same rule: no apparent power gives -1.
            if (apparentPower0 == 0)
            {
                this.NeutralCosPhi = -1;
            }
            else
            {
                this.NeutralCosPhi = this.ExploitationComponent.ActivePowerDemandNeutral.Value / apparentPower0;
                // Rounding in P / S can push the ratio slightly above 1, so it is capped to stay a
                // valid power factor.
                if (this.NeutralCosPhi > 1)
                {
                    this.NeutralCosPhi = 1;
                }
            }
        }

        #endregion Calculation
    }
}
