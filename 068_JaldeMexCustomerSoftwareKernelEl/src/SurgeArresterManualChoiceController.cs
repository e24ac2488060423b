using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using PolarityEnumeration = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PolarityEnumeration;
using SurgeArresterType = JaldeMex.CustomerSoftware.Kernel.ElectricalResources.SurgeArresterType;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    public class SurgeArresterManualChoiceController : ManualChoiceController
    {
        private ManualChoiceStringCollectionElectricalProperty _rangeName;
        private ManualChoiceStringCollectionElectricalProperty _designation;
        private ManualChoiceStringCollectionElectricalProperty _spdpolarity;
        private ManualChoiceDoubleCollectionElectricalProperty _maxDischargeCurrent;
        private ManualChoiceDoubleCollectionElectricalProperty _maxWithstandShortCircuitCurrent;
        private List<SurgeArresterValue> surgeArresterSolutions;

        protected override string ElectricalPropertyKeyPrefix => "SPD.MAN.ATT.";

        public ManualChoiceStringCollectionElectricalProperty RangeName
        {
            get => _rangeName;
            set => _rangeName = value;
        }

        public ManualChoiceStringCollectionElectricalProperty Designation
        {
            get => _designation;
            set => _designation = value;
        }

        public ManualChoiceStringCollectionElectricalProperty SpdPolarity
        {
            get => _spdpolarity;
            set => _spdpolarity = value;
        }

        public ManualChoiceDoubleCollectionElectricalProperty MaxDischargeCurrent
        {
            get => _maxDischargeCurrent;
            set => _maxDischargeCurrent = value;
        }

        public ManualChoiceDoubleCollectionElectricalProperty MaxWithstandShortCircuitCurrent
        {
            get => _maxWithstandShortCircuitCurrent;
            set => _maxWithstandShortCircuitCurrent = value;
        }

        public SurgeArresterManualChoiceController(SolutionCollection theSolutionCollection) :
          base(ManualChoiceControllerTypeEnumeration.SurgeArrester)
        {
            // The full catalogue is switched on before anything else, so the first option lists
            // are drawn from the catalogue.
            EnableFullCatalog(true);
            InitializeAlternateSolutionsCollection(theSolutionCollection);
            BuildProperties();

            // Without a solution collection the proposed-solution cache stays null.
            // ReadSelectedIdList then returns nothing.
            if (theSolutionCollection != null)
            {
                GetSurgeArresterSolutionsList(theSolutionCollection);
            }

            // Option lists are filled only after the properties and the cache exist, because they
            // read both.
            UpdateAllLowerProperties(null);
            UpdateIsApplicableProperties();
        }

        protected override void UpdateIsApplicableProperties()
        {
            MaxDischargeCurrent.IsApplicable = true;
            RangeName.IsApplicable = true;
            Designation.IsApplicable = true;
            SpdPolarity.IsApplicable = true;
            MaxWithstandShortCircuitCurrent.IsApplicable = true;

            ResultOrderList.Clear();
        }

        /// <summary>
        /// Flattens each proposed solution into a SurgeArresterValue. Polarity is kept as its text
        /// label so it can be compared directly with the SpdPolarity property.
        /// </summary>
        private void GetSurgeArresterSolutionsList(SolutionCollection theSolutionCollection)
        {
            surgeArresterSolutions = new List<SurgeArresterValue>();
            foreach (var solution in theSolutionCollection)
            {
                // Every entry is treated as a SurgeArresterSolution. Its fields are read with no
                // type check.
                var surgeArresterSolution = solution as SurgeArresterSolution;
                var surgeArresterSolutionWishes = new SurgeArresterValue
                {
                    RangeName = surgeArresterSolution.RangeName,
                    Designation = surgeArresterSolution.Designation,
                    SpdPolarity = ConvertToPolarityString(surgeArresterSolution.Polarity),
                    DischargeCurrentMax = surgeArresterSolution.Imax,
                    WithstandShortCircuitCurrentMax = surgeArresterSolution.Isc,
                    SpdId = surgeArresterSolution.SpdId
                };
                surgeArresterSolutions.Add(surgeArresterSolutionWishes);
            }
        }

        private void BuildProperties()
        {
            _rangeName = BuildStringCollectionProperty("RangeName");
            _designation = BuildStringCollectionProperty("Designation");
            _spdpolarity = BuildStringCollectionProperty("SpdPolarity");
            _maxDischargeCurrent = BuildDoubleCollectionProperty("MaxDischargeCurrent");
            _maxWithstandShortCircuitCurrent = BuildDoubleCollectionProperty("MaxWithstandShortCircuitCurrent");
            // The order of this list is the order in which choices narrow one another.
            // GetListOfValues relies on the same sequence.
            ChooseOrderList.Add(RangeName);
            ChooseOrderList.Add(Designation);
            ChooseOrderList.Add(SpdPolarity);
            ChooseOrderList.Add(MaxDischargeCurrent);
            ChooseOrderList.Add(MaxWithstandShortCircuitCurrent);
            // Subscription comes after all five properties exist, so change events can reach any
            // of them.
            SubscribeToManualChoiceElectricalPropertyValueChangedEvent();
        }

        protected override List<string> GetListOfValues(ElectricalProperty electricalProperty)
        {
            List<string> result = new List<string>();

            // Each property's options are filtered by every choice above it in the order range,
            // designation, polarity, discharge current, short-circuit current. Until the parent
            // choices are set, the list returned is empty.
            if (IsFullDatabaseCatalog)
            {
                // Choices come from the whole catalogue. The other branch uses only the proposed
                // solutions cached by the constructor.
                var surgeArresterDataSolutions = SurgeArresterRuntimeDatabase.GetFullSpdCatalog();
                if (electricalProperty == RangeName)
                {
                    // Ranges come back in catalogue order, while designations below are sorted
                    // alphabetically before duplicates are removed.
                    result = PropertiesSelectorController.ConvertIEnumerableToStringList(surgeArresterDataSolutions.Select(selection => selection.RangeName).Distinct());
                }
                else if (electricalProperty == Designation)
                {
                    if (RangeName.Value != null)
                    {
                        result = PropertiesSelectorController.ConvertIEnumerableToStringList(
                            surgeArresterDataSolutions.Where(selection => selection.RangeName == RangeName.Value)
                                .OrderBy(selection => selection.Designation)
                                .Select(selection => selection.Designation)
                                .Distinct());
                    }
                }
                else if (electricalProperty == SpdPolarity)
                {
                    if (RangeName.Value != null && Designation.Value != null)
                    {
                        result = PropertiesSelectorController.ConvertIEnumerableToStringList(
                            surgeArresterDataSolutions.Where(selection => selection.RangeName == RangeName.Value && selection.Designation == Designation.Value && ConvertToPolarityString(selection.Polarity).Length != 0)
                                .Select(selection => ConvertToPolarityString(selection.Polarity))
                                .Distinct());
                    }
                }
                else if (electricalProperty == MaxDischargeCurrent)
                {
                    if (RangeName.Value != null && Designation.Value != null && SpdPolarity.Value != null)
                    {
                        result = PropertiesSelectorController.ConvertIEnumerableToStringList(
                            surgeArresterDataSolutions.Where(selection => selection.RangeName == RangeName.Value && selection.Designation == Designation.Value && ConvertToPolarityString(selection.Polarity) == SpdPolarity.Value)
                                .Select(selection => selection.Imax)
                                .Distinct());
                    }
                }
                else if (electricalProperty == MaxWithstandShortCircuitCurrent)
                {
                    // The discharge current counts as chosen when it is zero or more. A negative
                    // value therefore means nothing has been picked yet, and the short-circuit
                    // list stays empty.
                    if (RangeName.Value != null && Designation.Value != null && SpdPolarity.Value != null && MaxDischargeCurrent.Value >= 0 )
                    {
                        result = PropertiesSelectorController.ConvertIEnumerableToStringList(
                            surgeArresterDataSolutions.Where(selection => selection.RangeName == RangeName.Value && selection.Imax == MaxDischargeCurrent.Value && selection.Designation == Designation.Value && ConvertToPolarityString(selection.Polarity) == SpdPolarity.Value)
                                .Select(selection => selection.MaxIsc)
                                .Distinct());
                    }
                }
            }
            else
            {
                result = new List<string>();
                try
                {
                    // This branch reads surgeArresterSolutions, which stays null when the
                    // controller was built without a solution collection.
                    if (electricalProperty == RangeName)
                    {
                        result = PropertiesSelectorController
                          .ConvertIEnumerableToStringList(surgeArresterSolutions
                            .Select(selection => selection.RangeName)
                            .Distinct());
                    }
                    else if (electricalProperty == Designation)
                    {
                        if (RangeName.Value != null)
                        {
                            result = PropertiesSelectorController
                              .ConvertIEnumerableToStringList(
                                surgeArresterSolutions.Where(selection =>
                                  selection.RangeName == RangeName.Value)
                                    .OrderBy(selection => selection.Designation)
                                    .Select(selection => selection.Designation)
                                    .Distinct());
                        }
                    }
                    else if (electricalProperty == SpdPolarity)
                    {
                        if (RangeName.Value != null && Designation.Value != null)
                        {
                            result = PropertiesSelectorController
                              .ConvertIEnumerableToStringList(surgeArresterSolutions.Where(selection =>
                                  selection.RangeName == RangeName.Value && selection.Designation == Designation.Value)
                                .Select(selection => selection.SpdPolarity)
                                .Distinct());
                        }
                    }
                    else if (electricalProperty == MaxDischargeCurrent)
                    {
                        if (RangeName.Value != null && Designation.Value != null && SpdPolarity.Value != null)
                        {
                            result = PropertiesSelectorController
                              .ConvertIEnumerableToStringList(surgeArresterSolutions.Where(selection =>
                                        selection.RangeName == RangeName.Value && selection.Designation == Designation.Value
                                                                             && selection.SpdPolarity == SpdPolarity.Value)
                                                                    .Select(selection => selection.DischargeCurrentMax)
                                                                    .Distinct());
                        }
                    }
                    else if (electricalProperty == MaxWithstandShortCircuitCurrent)
                    {
                        // Same rule as in the catalogue branch: a negative discharge current hides
                        // the short-circuit options.
                        if (RangeName.Value != null && Designation.Value != null && SpdPolarity.Value != null && MaxDischargeCurrent.Value >= 0 )
                        {
                            result = PropertiesSelectorController
                              .ConvertIEnumerableToStringList(surgeArresterSolutions.Where(selection =>
                                  selection.RangeName == RangeName.Value && selection.DischargeCurrentMax == MaxDischargeCurrent.Value && selection.Designation == Designation.Value
                                  && selection.SpdPolarity == SpdPolarity.Value)
                                .Select(selection => selection.WithstandShortCircuitCurrentMax)
                                .Distinct());
                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }

            return result;
        }

        /// <summary>
        /// Every check runs, because &amp;= does not stop at the first false. The result is true
        /// only when all five properties pass.
        /// </summary>
        public override bool CheckRequiredData()
        {
            var isCheckRequired = true;
            isCheckRequired &= PropertiesSelectorController.CheckRequiredData(RangeName);
            isCheckRequired &= PropertiesSelectorController.CheckRequiredData(Designation);
            isCheckRequired &= PropertiesSelectorController.CheckRequiredData(SpdPolarity);
            isCheckRequired &= PropertiesSelectorController.CheckRequiredData(MaxDischargeCurrent);
            isCheckRequired &= PropertiesSelectorController.CheckRequiredData(MaxWithstandShortCircuitCurrent);
            return isCheckRequired;
        }

        /// <summary>
        /// Only a SurgeArresterSolution is accepted. Other solution kinds leave the properties
        /// unchanged and return false.
        /// </summary>
        public override bool InitWithSolution(Solution theSolution, ElectricalComponent theElectricalComponent)
        {
            bool result = false;
            var actualSolution = theSolution as SurgeArresterSolution;
            if (actualSolution != null)
            {
                RangeName.Value = actualSolution.RangeName;
                Designation.Value = actualSolution.Designation;
                SpdPolarity.Value = ConvertToPolarityString(actualSolution.Polarity);
                MaxDischargeCurrent.Value = actualSolution.Imax;
                MaxWithstandShortCircuitCurrent.Value = actualSolution.Isc;
                result = true;
            }
            return result;
        }

        public override bool InitWithSolutionWishes(SolutionWishes theSolutionWishes, ElectricalComponent theElectricalComponent)
        {
            bool result = false;
            var actualSolutionWishes = theSolutionWishes as SurgeArresterSolutionWishes;
            if (actualSolutionWishes != null)
            {
                RangeName.Value = actualSolutionWishes.RangeName;
                Designation.Value = actualSolutionWishes.Designation;
                // The wish stores polarity as an enum name. Enum.Parse throws if it is null or not
                // a PolarityEnumeration member.
                SpdPolarity.Value = ConvertToPolarityString((PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), actualSolutionWishes.Polarity));
                MaxDischargeCurrent.Value = actualSolutionWishes.Imax;
                MaxWithstandShortCircuitCurrent.Value = actualSolutionWishes.Isc;
                result = true;
            }

            return result;
        }

        protected override Solution BuildDbSolutionFromUserSelection()
        {
            DataTable spdDatatable = SurgeArresterRuntimeDatabase.GetSpdDataTable(RangeName.Value, Convert.ToDouble(MaxDischargeCurrent.Value, CultureInfo.InvariantCulture), Designation.Value, Convert.ToDouble(MaxWithstandShortCircuitCurrent.Value, CultureInfo.InvariantCulture), SpdPolarity.Value);
            if (spdDatatable != null && spdDatatable.Rows.Count > 0)
            {
                // Only the first matching row is used. Any further rows with the same five values
                // are ignored.
                var dataRow = spdDatatable.Rows[0];
                var surgeArresterSolution = new SurgeArresterSolution
                {
                    RangeName = (String)dataRow["Range"],
                    Designation = (String)dataRow["Designation"],
                    Imax = (Double)dataRow["Imax"],
                    Isc = Convert.ToDouble(MaxWithstandShortCircuitCurrent.Value),
                    TypeOrClass = ConvertType((String)dataRow["Class"]),
                    SpdId = (Int32)dataRow["spd.SpdId"],
                    ReferenceNumber = (String)dataRow["ReferenceNumber"],
                    Polarity = GetPolarityEnumeration((string)dataRow["Polarity"])
                };
                // A true HasIntegratedDisconnector flag maps to Closed and anything else to Open.
                // Convert.ToBoolean throws if the column holds DBNull.
                surgeArresterSolution.DisconnectorType = Convert.ToBoolean(dataRow["HasIntegratedDisconnector"]) ? DisconnectorType.Closed : DisconnectorType.Open;
                // Exactly one associated protection is attached: the breaker link and rating from
                // the same catalogue row as the device.
                var associatedProtection = new AssociatedProtection();
                associatedProtection.CBLinkId = (int)dataRow["CBLinkId"];
                associatedProtection.Rating = Convert.ToDouble(dataRow["CBRating"]);
                surgeArresterSolution.AssociatedProtections = new List<AssociatedProtection>();
                surgeArresterSolution.AssociatedProtections.Add(associatedProtection);

                return surgeArresterSolution;
            }
            // Returns null when the catalogue has no row for the current combination of choices.
            return null;
        }

        private static SurgeArresterType ConvertType(string surgeArresterType)
        {
            switch (surgeArresterType)
            {
                case "TypeI":
                case "ClassI":
                case "Type1":
                case "Class1":
                    return SurgeArresterType.TypeI;
                case "TypeII":
                case "ClassII":
                case "Type2":
                case "Class2":
                    return SurgeArresterType.TypeII;
                case "TypeIII":
                case "ClassIII":
                case "Type3":
                case "Class3":
                    return SurgeArresterType.TypeIII;
                // Every spelling of the combined I+II class maps to TypeII_50kA, not to a combined
                // value. Callers comparing against TypeI or TypeII will not match these devices.
                case "TypeI+II":
                case "ClassI+II":
                case "Type1+2":
                case "Class1+2":
                    return SurgeArresterType.TypeII_50kA;
                // Any class text not listed here, including a different capitalisation, becomes
                // Unknown and does not throw.
                default: return SurgeArresterType.Unknown;
            }
        }

        /// <summary>
        /// Inverse of ConvertToPolarityString for the five known labels. Any other text, including
        /// null, stays Empty.
        /// </summary>
        private static PolarityEnumeration GetPolarityEnumeration(string p)
        {
            var polarityEnumeration = PolarityEnumeration.Empty;
            switch (p)
            {
                case "3P+N":
                    polarityEnumeration = PolarityEnumeration.TPlusN;
                    break;
                case "3P":
                    polarityEnumeration = PolarityEnumeration.ThreeP;
                    break;
                case "1P+N":
                    polarityEnumeration = PolarityEnumeration.OnePlusN;
                    break;
                case "2P":
                    polarityEnumeration = PolarityEnumeration.TwoP;
                    break;
                case "1P":
                    polarityEnumeration = PolarityEnumeration.OneP;
                    break;
            }
            return polarityEnumeration;
        }

        protected override IEnumerable<Guid> ReadSelectedIdList()
        {
            List<Guid> result = new List<Guid>();
            if (surgeArresterSolutions != null)
            {
                // All five chosen values must match exactly, including the two doubles compared
                // with ==.
                var selectedSolutionsByProperties =
                  surgeArresterSolutions.Where(surgeArresterSolution => surgeArresterSolution.RangeName == RangeName.Value &&
                                                                        surgeArresterSolution.DischargeCurrentMax == MaxDischargeCurrent.Value &&
                                                                        surgeArresterSolution.Designation == Designation.Value &&
                                                                        surgeArresterSolution.WithstandShortCircuitCurrentMax == MaxWithstandShortCircuitCurrent.Value &&
                                                                        surgeArresterSolution.SpdPolarity == SpdPolarity.Value);
                if (!selectedSolutionsByProperties.Any())
                {
                    // No proposed solution matches the current choices, so an empty list is
                    // returned.
                    return result;
                }
                foreach (Solution solution in AlternateSolutionsCollection)
                {
                    var surgeArresterSolution = solution as SurgeArresterSolution;
                    // Only the first matching value's SpdId is used. Every proposed solution
                    // sharing that SpdId is returned, so the list may hold several ids.
                    if (surgeArresterSolution.SpdId == selectedSolutionsByProperties.ElementAt(0).SpdId)
                    {
                        result.Add(surgeArresterSolution.Id);
                    }
                }
            }
            return result;
        }

        public override void EndPropertiesUpdate()
        {
            // The result order is filled only once. UpdateIsApplicableProperties clears it, which
            // forces a refill on the next update.
            if (ResultOrderList.Count == 0)
            {
                ResultOrderList.Add(RangeName);
                ResultOrderList.Add(Designation);
                ResultOrderList.Add(SpdPolarity);
                ResultOrderList.Add(MaxDischargeCurrent);
                ResultOrderList.Add(MaxWithstandShortCircuitCurrent);
            }

            // When the choices match a proposed solution, the lower properties are overwritten
            // with that solution's own values. This keeps them consistent with the device it
            // refers to.
            if (ReadSelectedIdList().Any())
            {
                // The selection is read a second time here, and its first id is taken.
                var currentSolutionId = ReadSelectedIdList().ElementAt(0);
                SurgeArresterSolution associatedSurgeAssessor = null;
                foreach (var solution in AlternateSolutionsCollection)
                {
                    if (currentSolutionId == solution.Id)
                        associatedSurgeAssessor = solution as SurgeArresterSolution;
                }
                // The id is not in the alternate collection, or that entry is not a surge
                // arrester, so the choices are left as they are.
                if (associatedSurgeAssessor == null)
                {
                    return;
                }
                SpdPolarity.Value = ConvertToPolarityString(associatedSurgeAssessor.Polarity);
                MaxDischargeCurrent.Value = associatedSurgeAssessor.Imax;
                Designation.Value = associatedSurgeAssessor.Designation;
                MaxWithstandShortCircuitCurrent.Value = associatedSurgeAssessor.Isc;
            }
        }

        /// <summary>
        /// An Empty or unlisted polarity turns into an empty string. The full-catalogue polarity
        /// list filters these out by checking for zero length.
        /// </summary>
        private static string ConvertToPolarityString(PolarityEnumeration polarityEnumeration)
        {
            switch (polarityEnumeration)
            {
                // The catalogue's arresters (072) and the arrester itself carry the names beside this version's.
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OneP: return "1P";
                case PolarityEnumeration.OnePhaseNeutral:
                case PolarityEnumeration.OnePlusN: return "1P+N";
                case PolarityEnumeration.ThreePhases:
                case PolarityEnumeration.ThreePhase:
                case PolarityEnumeration.ThreeP: return "3P";
                case PolarityEnumeration.ThreePhasesNeutral:
                case PolarityEnumeration.ThreePhaseNeutral:
                case PolarityEnumeration.TPlusN: return "3P+N";
                case PolarityEnumeration.TwoPhases:
                case PolarityEnumeration.TwoP: return "2P";
                default: return String.Empty;
            }
        }

        #region Nested type: SurgeArresterValue

        /// <summary>
        /// A flat copy of a proposed solution, holding just the fields the filters and the id
        /// lookup compare.
        /// </summary>
        private class SurgeArresterValue
        {
            public string RangeName { get; set; }
            public string Designation { get; set; }
            public string SpdPolarity { get; set; }
            public double DischargeCurrentMax { get; set; }
            public double WithstandShortCircuitCurrentMax { get; set; }
            public long SpdId { get; set; }
        }
        #endregion
    }
}
