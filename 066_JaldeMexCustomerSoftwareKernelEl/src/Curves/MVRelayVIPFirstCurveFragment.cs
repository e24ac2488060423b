namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    public class MVRelayVIPFirstCurveFragment : MVRelayVIPCurveFragment
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MVRelayVIPFirstCurveFragment"/> class.
        /// </summary>
        /// <param name="owner"> Owner of curve </param>
        public MVRelayVIPFirstCurveFragment(IHasCurves owner)
            : base(owner)
        {
            // The first fragment has no fixed delay parameter. Its threshold is set later from the
            // selected rating.
            FragmentEquation = new MVRelayVIPFirstFragmentEquation();
        }
    }
}
