/*
 * Abstract relay curve fragment that builds its own VIP settings from the owner and adds its
 * minimum current as a particular point.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    // ReSharper disable InconsistentNaming
    public abstract class MVRelayVIPCurveFragment : MVRelayCurveFragment
    {
        protected MVRelayVIPCurveFragment(IHasCurves owner) : base(owner, new MVRelayVIPCurveFragmentSettings(owner))
        {
        }

        public override void AddParticularPointToCurrentList(System.Collections.Generic.SortedList<double, double> list)
        {
            // SortedList.Add throws on a duplicate key, so this check stops an already-listed
            // minimum current from failing.
            if (false == list.ContainsKey(MinCurrent))
            {
                list.Add(MinCurrent, MinCurrent);
            }
        }
    }
}
