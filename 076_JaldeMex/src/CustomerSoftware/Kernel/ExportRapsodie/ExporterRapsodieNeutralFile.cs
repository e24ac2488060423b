using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using JaldeMex.Kernel.ExportRapsodie.Exceptions;
using JaldeMex.Kernel.ExportRapsodie.Resources;

namespace JaldeMex.CustomerSoftware.Kernel.ExportRapsodie
{
    /// <summary>
    /// Collects export lines in memory per switchboard instead of writing them to a stream, so each
    /// StreamWriter passed in by the base class is null here and is never used.
    /// </summary>
    public class ExporterRapsodieNeutralFile : ExporterRapsodie
    {
        /// <summary>
        /// Keyed by switchboard name; each list holds that board's lines in the order AddLine
        /// received them.
        /// </summary>
        public Dictionary<string, List<string>> DataDict { get; private set; }
        string activeSwitchboardName = string.Empty;

        public ExporterRapsodieNeutralFile()
        {
            this.DataDict = new Dictionary<string, List<string>>();
        }

        protected override StreamWriter GetStreamWriter( ElectricalTopology.NetLVSwitchboard switchBoard, string path)
        {
            // Every later AddLine call goes to this board's list until the next switchboard
            // starts.
            activeSwitchboardName = switchBoard.Name.Value;
            // Dictionary.Add throws on a duplicate key, so two switchboards with the same name
            // stop the export at the second one.
            this.DataDict.Add(switchBoard.Name.Value, new List<string>());
            // Returning null is deliberate: lines go to DataDict, not to a file at the given path.
            return null;
        }

        protected override void AddLine( StreamWriter file, string key, string ident, string val1, string val2, Guid? componentId)
        {
            // Only the PRT_DIFF line that follows a set CheckForRCD flag gets its second value
            // replaced by Y or N from IsPRT_DIFFApplicable.
            if (CheckForRCD && val1 == ExportRapsodieDictionary.PRT_DIFF)
            {
                val2 = this.IsPRT_DIFFApplicable ? ExportRapsodieDictionary.Y_TAG : ExportRapsodieDictionary.N_TAG;
            }

            // The flag is cleared on every line, so it only ever affects the very next line added.
            CheckForRCD = false;
            // Lines without a component id carry "NA" so that every line keeps five tab-separated
            // fields.
            string id = !componentId.HasValue ? "NA" : componentId.Value.ToString();
            // Example: key "3", ident "C", val1 "TYPE", val2 "ECD_RELAIS" and no id give
            // "3\tC\tTYPE\tECD_RELAIS\tNA\r".
            string line = key + "\t" + ident + "\t" + val1 + "\t" + val2 + "\t" + id + "\r";
            this.DataDict[activeSwitchboardName].Add(line);
        }
        protected override bool HandleRCDAddon(ElectricalSolution.Solutions.Neutral.CircuitBreakerSolution solution, ElectricalTopology.NetCircuitBreaker cb, StreamWriter file, int id)
        {
            // Adds class and sensitivity lines for a built-in residual-current device only while
            // the flag from the preceding PRT_DIFF line is still set; that line's AddLine has
            // already cleared it, so the order of calls in the base class decides the result.
            if (CheckForRCD && IsPRT_DIFFApplicable)
            {
                AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.PRT_BDCLS, cb.RcdDisplayedResult.Class.Value, cb.Id);
                AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.PRT_BDSEN, cb.RcdDisplayedResult.Sensivity.DisplayedValue.ToString(), cb.Id);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Switch version of the circuit-breaker overload above; the same flag and ordering rules
        /// apply.
        /// </summary>
        protected override bool HandleRCDAddon(ElectricalSolution.Solutions.Neutral.SwitchSolution solution, ElectricalTopology.NetSwitch sw, StreamWriter file, int id)
        {
            if (CheckForRCD && IsPRT_DIFFApplicable)
            {
                AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.PRT_BDCLS, sw.RcdDisplayedResult.Class.Value, sw.Id);
                AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.PRT_BDSEN, sw.RcdDisplayedResult.Sensivity.DisplayedValue.ToString(), sw.Id);
                return true;
            }
            return false;
        }

        protected override bool ExportSeperateVigirex(ElectricalSolution.Solutions.Neutral.CircuitBreakerSolution solution, ElectricalTopology.NetCircuitBreaker cb, StreamWriter file, int id)
        {
            // Writes lines only when the device needs residual-current protection fitted as a
            // separate relay; a true result reports that the lines were written.
            if (solution != null && cb.RcdDisplayedResult != null && cb.RcdSizingResult != null && cb.RcdIsRequired && cb.RcdSizingResult.CurrentSolution != null
                && cb.RcdSizingResult.CurrentSolution.Implementation == ElectricalResources.Neutral.Enumerations.RcdImplementation.Separate)
            {
                // The TYPE line is written first so that the lines after it describe the relay
                // under the same key.
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.TYPE, ExportRapsodieDictionary.TYPE_ECD_RELAIS, cb.Id);
                // A device without an owning functional block gets an empty LOCAL value rather
                // than failing.
                string ownerFunctionalUnitName = cb.OwnerFunctionalBlock == null ? "" : cb.OwnerFunctionalBlock.Name.DisplayedValue;
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.LOCAL, ownerFunctionalUnitName, cb.Id);
                string additionalInfo = GetDatabaseRCDGstEntr(cb.RcdSizingResult.CurrentSolution.BddId);
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.GST_ENTR, additionalInfo, cb.Id);
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.PRT_BDCLS, cb.RcdDisplayedResult.Class.Value, cb.Id);
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.PRT_BDSEN, cb.RcdDisplayedResult.Sensivity.DisplayedValue.ToString(), cb.Id);
                // PRT_NAME and PRT_REF both carry the designation.
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.PRT_NAME, cb.RcdDisplayedResult.Designation.Value, cb.Id);
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.PRT_REF, cb.RcdDisplayedResult.Designation.Value, cb.Id);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Switch version of the circuit-breaker overload above, with the same conditions and line
        /// order.
        /// </summary>
        protected override bool ExportSeperateVigirex(ElectricalSolution.Solutions.Neutral.SwitchSolution solution, ElectricalTopology.NetSwitch sw, StreamWriter file, int id)
        {
            if (solution != null && sw.RcdDisplayedResult != null && sw.RcdSizingResult != null && sw.RcdIsRequired && sw.RcdSizingResult.CurrentSolution != null
                 && sw.RcdSizingResult.CurrentSolution.Implementation == ElectricalResources.Neutral.Enumerations.RcdImplementation.Separate)
            {
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.TYPE, ExportRapsodieDictionary.TYPE_ECD_RELAIS, sw.Id);
                string ownerFunctionalUnitName = sw.OwnerFunctionalBlock == null ? "" : sw.OwnerFunctionalBlock.Name.DisplayedValue;
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.LOCAL, ownerFunctionalUnitName, sw.Id);
                string additionalInfo = GetDatabaseRCDGstEntr(sw.RcdSizingResult.CurrentSolution.BddId);
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.GST_ENTR, additionalInfo, sw.Id);
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.PRT_BDCLS, sw.RcdDisplayedResult.Class.Value, sw.Id);
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.PRT_BDSEN, sw.RcdDisplayedResult.Sensivity.DisplayedValue.ToString(), sw.Id);
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.PRT_NAME, sw.RcdDisplayedResult.Designation.Value, sw.Id);
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.PRT_REF, sw.RcdDisplayedResult.Designation.Value, sw.Id);
                return true;
            }
            return false;
        } 
        /// <summary>
        /// Reads the gst_entr column of the RCD table for the database row of the chosen solution.
        /// </summary>
        private string GetDatabaseRCDGstEntr (int bddId)
        {
            return GetDatabaseData(bddId, ExportRapsodieDictionary.TABLE_RCD, ExportRapsodieDictionary.RCD_GST_ENTR, null);
        }


        /// <summary>
        /// Adds the rating and interrupted-pole count for a modular contactor, using the circuit
        /// breaker's id as the component id.
        /// </summary>
        protected override void ExportAdditionalProperties(ElectricalTopology.NetCircuitBreaker currentCircuitBreaker, ElectricalSolution.Solutions.ModularContactorSizingResult currentModularContactor, StreamWriter file, int id)
        {
            // The rating is treated as a plain ampere value with no power-of-ten scaling, so the
            // text carries the ampere unit label.
            ElectricalEquipment.ElectricalProperties.ElectricalProperty ratingProperty = ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.BuildElectricalProperty(
                currentModularContactor.CurrentSolution.ModularContactorRating, ElectricalResources.Power10Ratio.None, ElectricalResources.MksaUnit.Ampere);
            // Example: a displayed value of 25 with unit label A gives "25 A".
            string ratingWithUnit = string.Format("{0} {1}", ratingProperty.DisplayedValue, ratingProperty.UnitLabel);
            AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.CDE_CAL,
                ratingWithUnit,
                currentCircuitBreaker.Id);
            AddLine(file, id.ToString(CultureInfo.InvariantCulture), ExportRapsodieDictionary.C_IDENT, ExportRapsodieDictionary.CDE_NBP, currentModularContactor.CurrentSolution.ModularContactorInterruptedPoles, currentCircuitBreaker.Id);
        }       
    }
}
