namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    public class MVRelayVIPSecondCurveFragment : MVRelayVIPCurveFragment
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MVRelayVIPSecondCurveFragment"/> class.
        /// </summary>
        /// <param name="owner"> Owner of curve </param>
        public MVRelayVIPSecondCurveFragment(IHasCurves owner)
            : base(owner)
        {
            // The second fragment has no fixed delay parameter. Its threshold is set later from
            // the selected rating.
            FragmentEquation = new MVRelayVIPSecondFragmentEquation();
        }
    }
}
