using System;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// A contactor solution.
    /// See <see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Contactor" />.
    /// </summary>
    [Serializable]
    public class ContactorSolution : Solution
    {
        /// <summary>
        /// This return the complete label of the solution.
        /// </summary>
        public string SolutionLabel
        {
            // Builds "designation - rating", formatting the rating with the current UI culture.
            // For example, Designation "X" with Rating 2.5 gives "X - 2.5" under an
            // invariant-style culture but "X - 2,5" under a comma-decimal culture. A null
            // Designation yields just " - 2.5".
            get
            {
                return "" + Designation + " - " + Rating.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// The minimum bound of the tension range permitted by the contactor.
        /// </summary>
        public double VoltageMin
        {
            get;
            set;
        }

        /// <summary>
        /// The maximum bound of the tension range permitted by the contactor.
        /// </summary>
        public double VoltageMax
        {
            get;
            set;
        }

        /// <summary>
        /// The designation of the solution.
        /// </summary>
        public string Designation
        {
            get;
            set;
        }

        /// <summary>
        /// The nominal current rate in phase of the solution.
        /// </summary>
        public double InPhase
        {
            get;
            set;
        }

        /// <summary>
        /// The number of electrified poles.
        /// </summary>
        public int InterruptedPoles
        {
            get;
            set;
        }

        /// <summary>
        /// The database ContactorId associated with the solution.
        /// </summary>
        public int ContactorDatabaseId
        {
            get;
            set;
        }

        /// <summary>
        /// The rating of the active load controlled.
        /// </summary>
        public double Rating
        {
            get;
            set;
        }

        /// <summary>
        /// This return true if IsAC1 category.
        /// </summary>
        public bool IsAC1
        {
            // True only for AC1. Every other category returns false.
            get
            {
                if (Category == ContactorCategory.AC1)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// It returns a new instance of <see cref="ContactorSolution"/> class
        /// With a "duplicated" copy of the instance's content.
        /// </summary>
        public ContactorSolution Clone()
        {
            // Throws if no ContactorSolutionFactory has been registered in
            // ElectricalSolutionRessources.
            ContactorSolution clone = ElectricalSolutionRessources.Instance.ContactorSolutionFactory.CreateContactorSolution();
            clone.Category = Category;
            clone.ContactorDatabaseId = ContactorDatabaseId;
            clone.Designation = Designation;
            clone.Frequency = Frequency;
            clone.InPhase = InPhase;
            clone.InterruptedPoles = InterruptedPoles;
            clone.IsObsolete = IsObsolete;
            clone.Rating = Rating;
            clone.VoltageMax = VoltageMax;
            clone.VoltageMin = VoltageMin;

            return clone;
        }

        /// <summary>
        /// The contactor category.
        /// </summary>
        public ContactorCategory Category
        {
            get;
            set;
        }

        /// <param name="electricalComponent">
        /// The <see cref="ElectricalComponent"/> to be updated.
        /// </param>
        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
        }
    }

    /// <summary>
    /// Abstract creator for contactor solutions. The concrete factory is supplied through
    /// ElectricalSolutionRessources.
    /// </summary>
    public abstract class ContactorSolutionFactory
    {
        public abstract ContactorSolution CreateContactorSolution();

        /// <summary>
        /// Resolved on every access rather than cached, so it reflects whatever factory is
        /// currently registered.
        /// </summary>
        public static ContactorSolutionFactory Instance
        {
            get
            {
                return ElectricalSolutionRessources.Instance.ContactorSolutionFactory;
            }
        }
    }
}
