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
        ManualAlernateSolutionChoice = 4,
        AlternateChoice = 5,
        Automatic = AutomaticDatabaseSolutionChoice, // 069's automatic choice is the one 072's sizing results keep
        AutomaticChoice = 7,
        AutomaticSizing = 8,
        Autosize = 9,
        Changed = 10,
        ChangedPoleNumber = 11,
        Choice = 12,
        CurrentSettingFixed = 13,
        DefinedByUser = 14,
        Error = 15,
        Fixed = 16,
        FixedToCurrentDemand = 17,
        HisSolutionAlreadyUsed = 18,
        ImposedSolution = 19,
        Locked = 20,
        MANUAL = 21,
        Manual = 22,
        ManualAlternate = 23,
        ManualChoice = 24,
        ManualReferenceMode = 25,
        ManualRequired = 26,
        ManualSelected = 27,
        ManualSizing = 28,
        ManualSolution = 29,
        ManufacturerDefinedChoice = 30,
        NewSolution = 31,
        None = 32,
        NotDefined = 33,
        NotSet = Unknown, // a new sizing result's choice, which 069 reads as not set
        PropertiesSelection = 35,
        Requested = 36,
        RequestedSolutionListFromWishes = 37,
        SingleSolutionFromWishes = 38,
        SolutionByDefault = 39,
        SolutionExpert = 40,
        SolutionFromUserChoice = 41,
        SolutionImposed = 42,
        SolutionToFind = 43,
        Substitution = 44,
        Unavailable = 45,
        Unlocked = 46,
        UserDefinedChoice = 47,
	}
}
