namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Interface to be implemented by objects that supports the motor starter sizing result group.
    /// </summary>
    public interface IHasMotorStarterSizingResultGroup
    {
        /// <summary>
        /// Specify the 'MotorStarterSizingResultGroup'
        /// </summary>
        /// <value>The motor starter sizing result group.</value>
        MotorStarterSizingResultGroup MotorStarterSizingResultGroup { get; set; }
    }
}
