namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public enum ArrangementTouchingCircuit : int
    {
        /// <summary>
        /// Spacing values are distinct from CableArrangementTouchingCircuit, whose numbers differ
        /// for the same spacings.
        /// </summary>
        cables_touching = 0,
        cables_spaced_of_0_dot_25m = 1,
        cables_spaced_of_0_dot_5m = 2,
        cables_spaced_of_1m = 3,
        cables_spaced_of_1_diameter = 4,
    }
}
