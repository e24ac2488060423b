namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
	/// Enumeration of the Method of the PE Sizing impact in the solution
	/// </summary>
	public enum PESizingMethodEnumeration
	{
        /// <summary>
        /// Method1 is zero and is therefore the default.
        /// </summary>
        Method1 = 0,
        Method2 = 1,
        EN50618 = 2,
	}
}
