using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// The contactor sizing cleo
    /// </summary>
    public abstract class ContactorSizingController : SizingController
    {
        /// <summary>
        /// To get or set sizingResult.
        /// </summary>
        public new ContactorSizingResult ComponentSizingResult
        {
            get
            {
                // The 'as' cast returns null when the stored result is not a
                // ContactorSizingResult; it does not throw.
                return base.ComponentSizingResult as ContactorSizingResult;
            }
            set
            {
                base.ComponentSizingResult = value;
            }
        }

        /// <summary>
        /// Creates the sizing result.
        /// </summary>
        /// <param name="solution">The solution to set.</param>
        /// <returns>ContactorSizingResult</returns>
        public static ContactorSizingResult CreateSizingResult(ContactorSolution solution)
        {
            // Stays null when no solution is given, so callers get null rather than an empty
            // result.
            ContactorSizingResult sizingResult = null;
            if (solution != null)
            {
                sizingResult = new ContactorSizingResult();

                sizingResult.CurrentSolution = solution;
            }
            return sizingResult;
        }

        /// <summary>
        /// Creates the solution.
        /// </summary>
        /// <param name="contactorDatabaseId">The id of entity of concern.</param>
        /// <returns>ContactorSolution</returns>
        public static ContactorSolution CreateSolution(int contactorDatabaseId)
        {
            // An id of zero or less means no contactor in the starter data, so the database is not
            // read and null is returned.
            if (contactorDatabaseId > 0)
            {
                return ContactorRuntimeDatabase.ReadContactorSolution(contactorDatabaseId);
            }
            return null;
        }
    }
}
