namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Exceptions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Provides functionalities to... sizing a switch
    /// </summary>
    public abstract class SwitchSizingController : SizingController
    {

        /// <summary>
        /// In replacement of the baseclass strongly typed result property
        /// </summary>
        public new SwitchSizingResult ComponentSizingResult
        {
            // Returns null when the stored base result is not a SwitchSizingResult.
            get { return base.ComponentSizingResult as SwitchSizingResult; }
            set { base.ComponentSizingResult = value; }
        }

        /// <summary>
        /// Verify the input data.
        /// Throw an exception refering the error.
        /// </summary>
        /// <param name="wishes"></param>
        protected static void VerifyInputData(ProtectionSizingWishes wishes)
        {
            // NaN is tested before the range check because NaN fails every comparison and would
            // pass "<= 0".
            if (double.IsNaN(wishes.ISizePhase))
            {
                throw new System.ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
                    "Sizing.Switch.Exception.UnavailableValue",
                    wishes.ISizePhase.ToString(System.Globalization.CultureInfo.CurrentCulture)));
            }
            if (wishes.ISizePhase <= 0)
            {
                throw new System.ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
                    "Sizing.Switch.Exception.LowerValue",
                    wishes.ISizePhase.ToString(System.Globalization.CultureInfo.CurrentCulture)));
            }
            // A NaN voltage and a non-positive voltage are rejected separately, each with its own
            // message key.
            if (double.IsNaN(wishes.Voltage))
            {
                throw new System.ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
                    "Sizing.Switch.Exception.NullValue"));
            }
            if (wishes.Voltage <= 0)
            {
                throw new System.ArgumentOutOfRangeException("wishes", ElectricalEquipmentSizingExceptionResources.GetString(
                    "Sizing.Switch.Exception.LowerValue",
                    wishes.Voltage.ToString(System.Globalization.CultureInfo.CurrentCulture)));
            }
        }

        /// <summary>
        /// Build the authorized poles count list: for example a value "4,3,2,1" means all 4 protections could be proposed by the algorithm, the upstream
        /// protection being always higher than the downstream protection. A value "3,2" means only 2 protections could be proposed by the algorithm: upstream switch 
        /// is 3P; dowstream switch is 2P. No 4P solution is found.
        /// </summary>
        /// <param name="theSystemEarthingArrangement">Earthing system for connexion</param>
        /// <param name="thePolarity">Polarity for connexion</param>
        /// <returns>List of poles count</returns>
        public static List<int> BuildAuthorizedPolesCountList(SystemEarthingArrangementEnumeration theSystemEarthingArrangement, PolarityEnumeration thePolarity)
        {
            // The list is returned empty for an earthing arrangement or polarity that no case
            // handles, and never null.
            List<int> authorizedPolesCount = new List<int>();

            switch (theSystemEarthingArrangement)
            {
                // TT and TN-S share the same rules: 4P also allows 3P, and 2P+N also allows 1
                // pole.
                case SystemEarthingArrangementEnumeration.TT:
                case SystemEarthingArrangementEnumeration.TNS:
                    switch (thePolarity)
                    {
                        case PolarityEnumeration.ThreePhasesNeutral:
                            authorizedPolesCount.Add(4);
                            authorizedPolesCount.Add(3);
                            break;
                        case PolarityEnumeration.ThreePhases:
                            authorizedPolesCount.Add(3);
                            break;
                        case PolarityEnumeration.TwoPhases:
                            authorizedPolesCount.Add(2);
                            break;
                        case PolarityEnumeration.OnePhaseNeutral:
                            authorizedPolesCount.Add(2);
                            authorizedPolesCount.Add(1);
                            break;
                    }
                    break;
                // In TN-C the 4P case gives 3 poles only, and 2P+N gives 1 pole only.
                case SystemEarthingArrangementEnumeration.TNC:
                    switch (thePolarity)
                    {
                        case PolarityEnumeration.ThreePhasesNeutral:
                            authorizedPolesCount.Add(3);
                            break;
                        case PolarityEnumeration.ThreePhases:
                            authorizedPolesCount.Add(3);
                            break;
                        case PolarityEnumeration.TwoPhases:
                            authorizedPolesCount.Add(2);
                            break;
                        case PolarityEnumeration.OnePhaseNeutral:
                            authorizedPolesCount.Add(1);
                            break;
                    }
                    break;
                // In distributed IT each polarity maps to exactly one pole count, with 2P+N mapped
                // to 1.
                case SystemEarthingArrangementEnumeration.IT:
                    switch (thePolarity)
                    {
                        case PolarityEnumeration.ThreePhasesNeutral:
                            authorizedPolesCount.Add(4);
                            break;
                        case PolarityEnumeration.ThreePhases:
                            authorizedPolesCount.Add(3);
                            break;
                        case PolarityEnumeration.TwoPhases:
                            authorizedPolesCount.Add(2);
                            break;
                        case PolarityEnumeration.OnePhaseNeutral:
                            authorizedPolesCount.Add(1);
                            break;
                    }
                    break;
            }
            return authorizedPolesCount;
        }

        /// <summary>
        /// Build the authorized poles count list: for example a value "4,3,2,1" means all 4 protections could be proposed by the algorithm, the upstream
        /// protection being always higher than the downstream protection. A value "3,2" means only 2 protections could be proposed by the algorithm: upstream switch 
        /// is 3P; dowstream switch is 2P. No 4P solution is found.
        /// </summary>
        /// <param name="polarityList">The list of polarity</param>
        /// <returns>List of poles count</returns>
        public static List<int> BuildAuthorizedPolesCountList(List<PolarityForSizing> polarityList)
        {
            List<int> authorizedPolesCount = new List<int>();

            // The order of the polarity list is kept, and duplicates are not removed; a null list
            // throws NullReferenceException.
            foreach (PolarityForSizing polarity in polarityList)
            {
                authorizedPolesCount.Add (polarity.Pole.InterruptedPoles);
            }
            return authorizedPolesCount;
        }

        /// <summary>
        /// Joins the counts with commas in list order, e.g. [4,3] gives "4,3". A null or empty list
        /// gives "".
        /// </summary>
        public static string GetPolesString(List<int> autorizedPolesCount)
        {
            string authorizedPolesCountString = "";
            string separator = "";
            if (autorizedPolesCount != null)
            {
                foreach (int polesCount in autorizedPolesCount)
                {
                    string polesCountString = polesCount.ToString(System.Globalization.CultureInfo.CurrentCulture);
                    authorizedPolesCountString += separator + polesCountString;
                    separator = ",";
                }
            }
            return authorizedPolesCountString;
        }
    }
}
