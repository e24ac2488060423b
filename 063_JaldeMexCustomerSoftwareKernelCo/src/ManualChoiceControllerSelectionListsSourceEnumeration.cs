namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// An enumeration of Manual Choice Controller selection list source.
    /// </summary>
    public enum ManualChoiceControllerSelectionListsSourceEnumeration
    {
        /// <summary>
        /// Undefined selection lixts source.
        /// </summary>
        Unknown,

        /// <summary>
        /// Equipment slection from database.
        /// </summary>
        SelectionFromDatabase,

        /// <summary>
        /// Equipment slection from available solutions.
        /// </summary>
        SelectionFromSolutionList,

        /// <summary>
        /// Equipment selection from the current solution of the current sizing result only.
        /// </summary>
        ByElectricalComponentTakenFromCurrentSizingResultCurrentSolution,

        /// <summary>Named by the working screens (039).</summary>
        AlternativeResult,

        /// <summary>Named by the working screens (039).</summary>
        ManualChoiceControllerSelectionListsSource_NotDefined,

        /// <summary>Named by the working screens (039).</summary>
        ManualChoiceCurrentSolution,

        /// <summary>Named by the working screens (039).</summary>
        ManualChoiceCurrentSolutionPreferedList,

        /// <summary>Named by the working screens (039).</summary>
        PartNumberFilteredSelection,

        /// <summary>Named by the working screens (039).</summary>
        UseAlternateSelectionlists,

        /// <summary>Named by the working screens (039).</summary>
        UseDefaultSelectionlists
    }
}
