namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Method type to get most left busbar of coupling
    /// </summary>
    /// <param name="couplableTerminal">the terminal of coupled object which defines the branch</param>
    /// <returns>most left busbar</returns>
    public delegate NetBusbar GetMostLeftBusbarOfCoupling(Terminal couplableTerminal);
}
