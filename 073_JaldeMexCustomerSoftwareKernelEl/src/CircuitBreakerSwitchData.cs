/*
 * Holds the data of one switch entry keyed by SwitchId: designation, rating, pole count, a voltage
 * range and two current limits. Every setter is internal, so only code in this assembly fills it.
 * SwitchOfferMainData exposes an instance through CircuitBreakerSwitch.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public class CircuitBreakerSwitchData
    {
        public int SwitchId
        {
            get;
            internal set;
        }

        public string CBDesignation
        {
            get;
            internal set;
        }

        public double CBRating
        {
            get;
            internal set;
        }

        public int CBPolesCount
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
        
        public double CoordinatedIccMax
        {
            get;
            internal set;
        }

        public double IcmMax
        {
            get;
            internal set;
        }
    }
}
