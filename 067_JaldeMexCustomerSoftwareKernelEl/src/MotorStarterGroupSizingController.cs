using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// The motor starter group cleo
    /// </summary>
    public abstract class MotorStarterGroupSizingController
    {
        private MotorStarterSizingResultGroup _sizingResultGroup = null;

        /// <summary>
        /// The motor starter group sizingResult result group
        /// </summary>
        public MotorStarterSizingResultGroup SizingResultGroup
        {
            get { return _sizingResultGroup; }
            set { _sizingResultGroup = value; }
        }

        /// <summary>
        /// Creates motor sarter sizing result group.
        /// </summary>
        /// <param name="theMotorStarterDataList">The motor data starters list to set.</param>
        /// <param name="relayCurrentSetting">Thermal relay current setting.</param>
        /// <param name="motorIr">The motor current.</param>
        public static MotorStarterSizingResultGroup CreateMotorStarterSizingResultGroup(MotorStarterDataList theMotorStarterDataList, double relayCurrentSetting, double motorIr)
        {
            MotorStarterSizingResultGroup theMotorStarterSizingResultGroup = new MotorStarterSizingResultGroup();
            theMotorStarterSizingResultGroup.MotorIr = motorIr;
            theMotorStarterSizingResultGroup.RelayCurrentSetting = relayCurrentSetting;
            theMotorStarterSizingResultGroup.SizingMotorStarterDataList = theMotorStarterDataList;

            return theMotorStarterSizingResultGroup;
        }

        /// <summary>
        /// Sizes the motor starter components.
        /// </summary>
        /// <param name="theMotorStarterSizingResultGroup">The motor sarter sizingResult result group to set.</param>
        public static void SizeMotorStarterComponents(MotorStarterSizingResultGroup theMotorStarterSizingResultGroup)
        {
            // An empty data list leaves the group unchanged: nothing is added and the four sizing
            // results are not set.
            if (theMotorStarterSizingResultGroup.SizingMotorStarterDataList.Count > 0)
            {
                // Building of the motor starter solutions list
                foreach (MotorStarterData theMotorStarterData in theMotorStarterSizingResultGroup.SizingMotorStarterDataList)
                {
                    // Each starter data entry gives one solution group. Any of its four parts can
                    // be null when that entry has no id for the part.
                    MotorStarterSolutionGroup theSolutionGroup = new MotorStarterSolutionGroup();
                    theSolutionGroup.MotorStarterContactorSolution = ContactorSizingController.CreateSolution(theMotorStarterData.ContactorId);
                    theSolutionGroup.MotorStarterThermalRelaySolution = ThermalRelaySizingController.CreateSolution(theMotorStarterData, theMotorStarterSizingResultGroup.RelayCurrentSetting);
                    theSolutionGroup.MotorStarterVariableSpeedDriveSolution = VariableSpeedDriveSizingController.CreateSolution(theMotorStarterData, theMotorStarterSizingResultGroup.MotorIr);
                    theSolutionGroup.MotorStarterSoftStarterSolution = SoftStarterSizingController.CreateSolution(theMotorStarterData.SoftStarterId);

                    // Groups are appended to the existing list, so a second call on the same group
                    // adds duplicates.
                    theMotorStarterSizingResultGroup.SolutionGroupListProperty.Add(theSolutionGroup);
                }

                // Ordering of the solutions
                theMotorStarterSizingResultGroup.SolutionGroupListProperty =
                    theMotorStarterSizingResultGroup.OrderByRelayRatingThenContactorRatingThenVariableSpeedRating();

                // The list holds at least one group here because the data list was not empty.
                // After ordering, the first group is the one chosen.
                MotorStarterSolutionGroup theFirstSolutionGroup = theMotorStarterSizingResultGroup.SolutionGroupListProperty.First();

                // Initialize the sizing results
                theMotorStarterSizingResultGroup.MotorStarterContactorSizingResult =
                    ContactorSizingController.CreateSizingResult(theFirstSolutionGroup.MotorStarterContactorSolution);

                // Each result is null when the chosen group has no solution for that part. For
                // example, a starter with a soft starter and no drive gets a null drive result.
                theMotorStarterSizingResultGroup.MotorStarterThermalRelaySizingResult =
                    ThermalRelaySizingController.CreateSizingResult(theFirstSolutionGroup.MotorStarterThermalRelaySolution);

                theMotorStarterSizingResultGroup.MotorStarterVariableSpeedDriveSizingResult =
                    VariableSpeedDriveSizingController.CreateVariableSpeedDriveSizingResult(theFirstSolutionGroup.MotorStarterVariableSpeedDriveSolution);

                theMotorStarterSizingResultGroup.MotorStarterSoftStarterSizingResult =
                    SoftStarterSizingController.CreateSizingResult(theFirstSolutionGroup.MotorStarterSoftStarterSolution);
            }
        }
    }
}
