namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    ///<summary><para>Enumeration of different alogorithme status for solution</para></summary>
	public enum SolutionChoiceTypeEnumeration
	{
        /// <summary>
        /// Unknown is zero, so a solution with no recorded choice reads as Unknown.
        /// </summary>
        Unknown = 0,       
        AutomaticDesignDatabaseSolutionChoice = 1,
        AutomaticDatabaseSolutionChoice = 2,
        ManualDatabaseSolutionChoice = 3,
        ManualAlernateSolutionChoice = 4
	}
}
