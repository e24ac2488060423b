namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Interface to be implemented by objects that supports MotorStarterDisplayResult.
    /// </summary>
    public interface IHasMotorStarterDisplayResult
    {
        /// <summary>
        /// Updates the motor starter display result.
        /// </summary>
        void UpdateMotorStarterDisplayResult();
    }
}
