namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
	/// <summary>
	/// Class for creating new instances of ModularContactorSolution
	/// </summary>
	public abstract class ModularContactorSolutionFactory
	{
		/// <summary>
		/// Creates a new instance of ModularContactorSolution
		/// </summary>
		/// <returns>a new instance of ModularContactorSolution</returns>
		public abstract ModularContactorSolution CreateModularContactorSolution();
	}
}
