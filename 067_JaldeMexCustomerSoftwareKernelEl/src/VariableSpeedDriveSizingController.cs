using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// The variable speed drive cleo
    /// </summary>
    public abstract class VariableSpeedDriveSizingController : SizingController
    {
        /// <summary>
        /// To get or set sizingResult.
        /// </summary>
        public new VariableSpeedDriveSizingResult ComponentSizingResult
        {
            get
            {
                // The 'as' cast returns null when the stored result is not a
                // VariableSpeedDriveSizingResult.
                return base.ComponentSizingResult as VariableSpeedDriveSizingResult;
            }
            set
            {
                base.ComponentSizingResult = value;
            }
        }

        /// <summary>
        /// Creates the variable speed drive sizingResult.
        /// </summary>
        /// <param name="solution">The solution to set.</param>
        /// <returns>VariableSpeedDriveSizingResult</returns>
        public static VariableSpeedDriveSizingResult CreateVariableSpeedDriveSizingResult(VariableSpeedDriveSolution solution)
        {
            // Stays null when no solution is given.
            VariableSpeedDriveSizingResult theSizingResult = null;
            if (solution != null)
            {
                theSizingResult = new VariableSpeedDriveSizingResult();

                theSizingResult.CurrentSolution = solution;
            }

            return theSizingResult;
        }

        /// <summary>
        /// Builds the variable speed drive solution
        /// </summary>
        /// <param name="theMotorStarterData">The motor starter element.</param>
        /// <param name="motorIr">The motor current setting.</param>
        /// <returns>VariableSpeedDriveSolution</returns>
        public static VariableSpeedDriveSolution CreateSolution(MotorStarterData theMotorStarterData, double motorIr)
        {
            // Unlike the other parts, a drive is not read from a runtime database. It is built by
            // the factory and filled field by field from the starter data.
            if (theMotorStarterData.VariableSpeedDriveId > 0)
            {
                // A new object comes from the factory on each call, so each solution group gets
                // its own drive solution.
                VariableSpeedDriveSolution theVariableSpeedDriveSolution = ElectricalSolutionRessources.Instance.VariableSpeedDriveSolutionFactory.CreateVariableSpeedDriveSolution();

                theVariableSpeedDriveSolution.VariableSpeedDriveDatabaseId = theMotorStarterData.VariableSpeedDriveId;
                theVariableSpeedDriveSolution.Designation = theMotorStarterData.VariableSpeedDriveDesignation;
                theVariableSpeedDriveSolution.MotorPower = theMotorStarterData.MotorPower;
                theVariableSpeedDriveSolution.Polarity = theMotorStarterData.VariableSpeedDrivePoles;
                theVariableSpeedDriveSolution.LineInductor = theMotorStarterData.VariableSpeedDriveHasLineInductor;
                theVariableSpeedDriveSolution.IscMax = theMotorStarterData.VariableSpeedDriveIscMax;
                theVariableSpeedDriveSolution.IscMaxWithInductor = theMotorStarterData.VariableSpeedDriveIscMaxWithInductor;
                theVariableSpeedDriveSolution.PermissibleTransient0vertorque = theMotorStarterData.PermissibleTransientOvertorque;
                theVariableSpeedDriveSolution.Transient0vertorque = theMotorStarterData.VariableSpeedDriveTransientOvertorque;
                theVariableSpeedDriveSolution.InMax = theMotorStarterData.VariableSpeedDriveInMax;
                theVariableSpeedDriveSolution.ITransientMax = theMotorStarterData.VariableSpeedDriveITransientMax;
                theVariableSpeedDriveSolution.Loses = theMotorStarterData.VariableSpeedDriveLoses;
                theVariableSpeedDriveSolution.CableCSAMaxDownstream = theMotorStarterData.VariableSpeedDriveCsaMaxDownstream;

                theVariableSpeedDriveSolution.IP = theMotorStarterData.IP;
                
                // The drive's Ir is the motor current passed in by the group, not a value from the
                // starter data.
                theVariableSpeedDriveSolution.Ir = motorIr;

                return theVariableSpeedDriveSolution;
            }
            // An id of zero or less means no drive, and null is returned.
            return null;
        }
    }
}
