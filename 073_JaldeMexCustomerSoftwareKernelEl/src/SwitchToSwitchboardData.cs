/*
 * Links a switchboard range to a switch range, each by id, with a switch case size and a MaxSwitch
 * count; all setters are internal, so only this assembly fills it.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    public class SwitchToSwitchboardData
    {
        public int SwitchboardRangeId
        {
            get;
            internal set;
        }

        public string SwitchboardRange
        {
            get;
            internal set;
        }

        public int SwitchRangeId
        {
            get;
            internal set;
        }

        public string SwitchCaseSize
        {
            get;
            internal set;
        }

        public int MaxSwitch
        {
            get;
            internal set;
        }
    }
}
