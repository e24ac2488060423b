
/*
 * Carries one switch offer: range data, the switch's own ratings, three Icw values and feature
 * flags, nearly all with internal setters. Icw and IcwBreakingTime pick one of the three Icw
 * values and a matching number by the same order of precedence. The coordination flags, the error
 * and warning counts and the linked CircuitBreakerSwitchData have public setters and can be filled
 * by any caller.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public class SwitchOfferMainData : ISwitchManualChoiceData
    {
        public int SwitchRangeId
        {
            get;
            internal set;
        }

        public string Range
        {
            get;
            internal set;
        }

        public double RatingMin
        {
            get;
            internal set;
        }

        public double RatingMax
        {
            get;
            internal set;
        }

        public int MarketingOrder
        {
            get;
            internal set;
        }

        public bool Old
        {
            get;
            internal set;
        }

        public bool MLVS
        {
            get;
            internal set;
        }

        public bool DSIncomer
        {
            get;
            internal set;
        }

        public bool DSFeeder
        {
            get;
            internal set;
        }

        public bool Coupler
        {
            get;
            internal set;
        }

        public int SwitchId
        {
            get;
            internal set;
        }

        public string Designation
        {
            get;
            internal set;
        }

        public double Rating
        {
            get;
            internal set;
        }

        public double VoltageMin
        {
            get;
            internal set;
        }

        public double VoltageMax
        {
            get;
            internal set;
        }

        public int InterruptedPoles
        {
            get;
            internal set;
        }

        public double Icm
        {
            get;
            internal set;
        }

        public double Icw05
        {
            get;
            internal set;
        }

        public double Icw1
        {
            get;
            internal set;
        }

        public double Icw3
        {
            get;
            internal set;
        }

        public bool Withdrawable
        {
            get;
            internal set;
        }

        public bool BreakVisible
        {
            get;
            internal set;
        }

        public bool RemoteOpening
        {
            get;
            internal set;
        }

        public bool MotorMechanism
        {
            get;
            internal set;
        }

        public bool IntegratedRCD
        {
            get;
            internal set;
        }

        public bool SeparatedRCD
        {
            get;
            internal set;
        }

        public bool StandAloneRCD
        {
            get;
            internal set;
        }

        public bool AddOnRCD
        {
            get;
            internal set;
        }

        public bool AC21
        {
            get;
            internal set;
        }

        public bool AC22
        {
            get;
            internal set;
        }

        public bool AC23
        {
            get;
            internal set;
        }
        
        /// <summary>
        /// Unlike the catalogue values above, this flag and the four properties after it have
        /// public setters, so any caller can change them after the object is built.
        /// </summary>
        public bool CanBeUsedWithUpstreamProtectionCoordination
        {
            get;
            set;
        }
        
        public bool CanBeUsedWithoutUpstreamProtectionCoordination
        {
            get;
            set;
        }
        
        /// <summary>
        /// Plain counters with no bounds check; nothing in this class resets or increments them.
        /// </summary>
        public int ErrorCount
        {
            get;
            set;
        }
        
        public int WarningCount
        {
            get;
            set;
        }

        /// <summary>
        /// Stays null until something assigns it; nothing in this class creates one.
        /// </summary>
        public CircuitBreakerSwitchData CircuitBreakerSwitch
        {
            get;
            set;
        }
        
        /// <summary>
        /// Returns the first positive value of Icw1, then Icw05, and otherwise returns Icw3 even
        /// when Icw3 is zero or negative. Example: Icw1 = 0, Icw05 = 25, Icw3 = 15 gives 25.
        /// </summary>
        public double Icw
        {
            get
            {
                if(Icw1 > 0)
                {
                    return Icw1;
                }

                if(Icw05 > 0)
                {
                    return Icw05;
                }

                return Icw3;
            }
        }

        /// <summary>
        /// Follows exactly the same order as Icw, so the two getters always agree. The earlier
        /// example gives 0.5, and all three values at zero give 3 while Icw returns 0. Changing the
        /// order in one getter without the other would make them mismatch.
        /// </summary>
        public double IcwBreakingTime
        {
            get
            {
                if(Icw1 > 0)
                {
                    return 1;
                }

                if(Icw05 > 0)
                {
                    return 0.5;
                }

                return 3;
            }
        }
    }
}
