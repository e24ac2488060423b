namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    /// <summary>
    /// Represents curve fragment for VIP curve type .
    /// </summary>
    public class MVRelayVIPFourthCurveFragment : MVRelayVIPCurveFragment
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MVRelayVIPFourthCurveFragment"/> class.
        /// </summary>
        /// <param name="owner">Owner of curve </param>
        /// <param name="timeDelay">timeDelay value</param>
        public MVRelayVIPFourthCurveFragment(IHasCurves owner, double timeDelay)
            : base(owner)
        {
            // The delay is handed to the equation. CreateMVRelayVIPCurve passes 0.02 for this
            // fourth fragment.
            FragmentEquation = new MVRelayVIPFourthFragmentEquation(timeDelay);
        }
    }
}
