namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Abstract creator for drive solutions. Instance returns the factory currently held by
    /// ElectricalSolutionRessources.
    /// </summary>
    public abstract class VariableSpeedDriveSolutionFactory
    {
        public abstract VariableSpeedDriveSolution CreateVariableSpeedDriveSolution();

        public static VariableSpeedDriveSolutionFactory Instance
        {
            get
            {
                return ElectricalSolutionRessources.Instance.VariableSpeedDriveSolutionFactory;
            }
        }
    }
}
