namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    public class MVRelayVIPThirdCurveFragment : MVRelayVIPCurveFragment
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MVRelayVIPThirdCurveFragment"/> class.
        /// </summary>
        /// <param name="owner">Owner of curve </param>
        /// <param name="timeDelay">tsd value</param>
        public MVRelayVIPThirdCurveFragment(IHasCurves owner, double timeDelay)
            : base(owner)
        {
            // The delay is handed to the equation. CreateMVRelayVIPCurve passes 0.6 for this
            // fragment.
            FragmentEquation = new MVRelayVIPThirdFragmentEquation(timeDelay);
        }
    }
}
