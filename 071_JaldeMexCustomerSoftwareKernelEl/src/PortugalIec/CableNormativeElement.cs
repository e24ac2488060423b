using System;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PortugalIec.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PortugalIec
{
    /// <summary>
    /// Portugal-specific reader of the national wiring-rule tables. Each public read loads the
    /// named XML table first, so every XPath selector below is relative to that table's root.
    /// </summary>
    public class CableNormativeElement : InternationalIec.CableNormativeElement
    {
        #region Portugal Public methods

        /// <summary>
        /// Returns the section held by the last CurrentCarryingCapacity entry for the method and
        /// conductor. Iz and tolerance are passed as 0 because readLastPosition bypasses the search
        /// that would use them.
        /// </summary>
        public double ReadNormativeMaxSection(string normativeSectionReferenceTable, string installationMethod, string conductorType)
        {
            return ReadNormativeIzAndSectionTable(normativeSectionReferenceTable, installationMethod, conductorType, 0, 0, true).NormativeSection;
        }

        /// <summary>
        /// Returns 1 when no temperature correction applies, and -1 for any other table than 52D1
        /// or 52D2. Callers must check for -1 rather than expect an exception.
        /// </summary>
        public double ReadF1Temperature(PortugalIecNormativeTableEnum referenceTable, double ambientTemperatureAir, CableInsulation insulation)
        {
            double result;

            switch (referenceTable)
            {
                case PortugalIecNormativeTableEnum.NotApplicable:
                    result = 1;
                    break;

                case PortugalIecNormativeTableEnum.table52D1:
                    // Insulation is passed by its enum name, which must match the type attribute
                    // used in the 52D tables after the equivalence lookup.
                    result = ReadF1From52D(PortugalIecNormativeTableEnum.table52D1, ambientTemperatureAir, insulation.ToString());
                    break;

                case PortugalIecNormativeTableEnum.table52D2:
                    result = ReadF1From52D(PortugalIecNormativeTableEnum.table52D2, ambientTemperatureAir, insulation.ToString());
                    break;

                default:
                    result = -1;
                    break;
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Read cable air ambient temperature bounds ofr specified insulation and installation conditions.
        /// </summary>
        /// <param name="cableInsulation">cable insulation</param>
        /// <param name="cableIsBuried">cable is buried or in the air</param>
        /// <returns>bounds</returns>
        public override DoubleBounds ReadTemperatureBounds(string cableInsulation, bool cableIsBuried)
        {
            // Enum.Parse throws if the string is not a CableInsulation name. It is case-sensitive
            // here, so "pvc" fails where "PVC" succeeds.
            CableInsulation requestedInsulation = (CableInsulation)Enum.Parse(typeof(CableInsulation), cableInsulation);
            string tableName = string.Empty;
            // Buried cables use the soil temperature table 52D2. Cables in air use 52D1.
            if (cableIsBuried)
            {
                tableName = "52D2";
            }
            else
            {
                tableName = "52D1";
            }

            LoadTable(tableName);
            string nodeSelector = "CorrectionFactors/Insulation[@type='" + requestedInsulation.ToString() + "']";
            // The bounds are the first and last Temperature rows for the insulation. This assumes
            // the table lists them in ascending order.
            string nodeSelectorLow = nodeSelector + "/Temperature[position()=1]";
            // Parsed with the invariant culture so a decimal point in the XML reads the same on
            // any machine locale.
            double minimumBound = Convert.ToDouble(ReadXmlAttribute(nodeSelectorLow, "value"), CultureInfo.InvariantCulture);
            string nodeSelectorHigh = nodeSelector + "/Temperature[position()=last()]";
            double maximumBound = Convert.ToDouble(ReadXmlAttribute(nodeSelectorHigh, "value"), CultureInfo.InvariantCulture);
            return new DoubleBounds(minimumBound, maximumBound);
        }

        /// <summary>
        /// Read the f1 correction factror from the IEC normative table 52D.
        /// </summary>
        /// <param name="table">Noramtive reference table</param>
        /// <param name="temperature">Install temperature</param>
        /// <param name="insulationType">Insulation type (PVC or PR or...)</param>
        /// <returns>f1 value</returns>
        /// <exception cref="ArgumentOutOfRangeException">If temperature is NaN or not found in normative table</exception>
        /// <exception cref="ArgumentNullException">If insulation name is not valid</exception>
        /// <exception cref="InvalidOperationException">Can't read f1 value from current xml table</exception>
        public virtual double ReadF1From52D(PortugalIecNormativeTableEnum table, double temperature, string insulationType)
        {
            if (table != PortugalIecNormativeTableEnum.table52D1 && table != PortugalIecNormativeTableEnum.table52D2)
            {
                throw new ArgumentOutOfRangeException("table", "Must be either 52D1 or 52D2");
            }

            if (double.IsNaN(temperature))
            {
                throw new ArgumentOutOfRangeException("temperature", "A valid value is mandatory");
            }

            if (string.IsNullOrEmpty(insulationType))
            {
                throw new ArgumentNullException("insulationType", "A value is mandatory");
            }

            // Substring(5) strips the five-character enum prefix, so table52D1 becomes "52D1", the
            // table name. Renaming the enum members would break this.
            LoadTable(table.ToString().Substring(5));
            var normativeInsulationType = GetInsulationEquivalence(insulationType);
            var read = double.NaN;
            if (HasNodes(string.Format(CultureInfo.InvariantCulture, "CorrectionFactors/Insulation[@type='{0}']", normativeInsulationType)))
            {
                var selector = string.Format(CultureInfo.InvariantCulture, "CorrectionFactors/Insulation[@type='{0}']", normativeInsulationType);
                var lastNodeSelector = selector + "/Temperature[position()=last()]/@value";
                var highestValue = ReadXmlNodeValueAsDouble(lastNodeSelector, double.NaN);
                // Only the upper end is rejected. A temperature below the first row is resolved by
                // the next-value search instead of throwing.
                if (temperature > highestValue)
                {
                    throw new ArgumentOutOfRangeException(string.Format(CultureInfo.InvariantCulture, "Temperature {0}℃  is too high for insulation {1}", temperature, insulationType));
                }

                // Rounds the temperature up to the next tabulated value. For example, with rows at
                // 25 and 30, a temperature of 27 reads the factor of the 30 row.
                var readInsulationTemp = DetermineNextNormativeValue(selector + "[Temperature]", "value", temperature);
                var nodeSelector = string.Format(CultureInfo.InvariantCulture, "{0}/Temperature[@value='{1}']/text()", selector, readInsulationTemp);
                read = ReadXmlNodeValueAsDouble(nodeSelector, double.NaN);
            }

            // NaN here means either that the insulation type is absent from the table or that the
            // rounded temperature row had no text.
            if (double.IsNaN(read))
            {
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Failed to find f1 value in table:{0}, insulationType: {1}, temperature: {2}",
                        table,
                        insulationType,
                        temperature));
            }

            return read;
        }

        /// <summary>
        /// Read the f3 correction factor from th IEC normative table 52E,
        /// </summary>
        /// <param name="thermalResistivity">Normative soil resistivity</param>
        /// <returns>f3 value</returns>
        /// <exception cref="ArgumentOutOfRangeException">If thermalResitivity is out of normative bounds</exception>
        /// <exception cref="InvalidOperationException">Can't read f3 value</exception>
        public double ReadF3RthSoilFrom52E6(double thermalResistivity)
        {
            LoadTable("52E6");
            // The valid range is taken from the table's own first and last rows, so it changes
            // with the XML rather than being fixed in code.
            var lowestValue = ReadXmlNodeValueAsDouble("ThermalResistivity[position()=1]/@value", double.NaN);
            var highestValue = ReadXmlNodeValueAsDouble("ThermalResistivity[position()=last()]/@value", double.NaN);
            if (thermalResistivity < lowestValue || thermalResistivity > highestValue)
            {
                throw new ArgumentOutOfRangeException("thermalResistivity", string.Format(CultureInfo.InvariantCulture, "Thermal resitivity ({0}) should be between {1} and {2}", thermalResistivity, lowestValue, highestValue));
            }

            // This selector is absolute to the table element, unlike the relative selectors used
            // for the reads around it.
            var nodeSelector = "/Table[@id='52E6'][ThermalResistivity]";
            // Rounds the resistivity up to the next tabulated row, or to the highest row. The
            // range check above already guarantees the input does not exceed the highest row.
            var readThermalResistivity = DetermineNextOrHighestNormativeValue(nodeSelector, "value", thermalResistivity);

            if (double.IsNaN(readThermalResistivity))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "There is no input for thermal resistivity '{0}' in BL table", thermalResistivity));
            }

            nodeSelector = string.Format(CultureInfo.InvariantCulture, "ThermalResistivity[@value='{0}']/text()", readThermalResistivity);
            var read = ReadXmlNodeValueAsDouble(nodeSelector, double.NaN);
            if (double.IsNaN(read))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to read F3RthSoil factor from 52M table for soil resistivity: {0}", thermalResistivity));
            }

            return read;
        }

        /// <summary>
        /// Read the dimension of a cable from its conductor section, its material, its insulation material and its installation referenced method as per norme.
        /// </summary>
        /// <param name="normativeSectionReferenceTable">the Normative reference Section to use</param>
        /// <param name="conductorType">the material of the conductor</param>
        /// <param name="iz">the estimated Iz: metric (A)</param>
        /// <param name="izTolerance"> the margin used by the algorithm: metric (%)</param>
        /// <returns>CableIzAndSectionNormative: Structure providing IzNormativeRms and NormativeSection</returns>
        public CableIzAndSectionNormative ReadNormativeIzAndSectionTable(
            string normativeSectionReferenceTable,
            string installationReferenceMethod,
            string conductorType,
            double iz,
            double izTolerance,
            bool readLastPosition)
        {
            // Lower search bound after tolerance. For example, iz 100 A with 5 % gives min 95 A,
            // so the first capacity of at least 95 A is chosen.
            var min = iz - ((iz * izTolerance) / 100);
            var nodeSelector = string.Empty;
            var normativeSection = normativeSectionReferenceTable;
            var column = string.Empty;
            // References may carry a column after "§", such as "Q-52-C30§4". Only the single
            // character after "§" is kept, so a two-digit column would be truncated.
            if (normativeSectionReferenceTable != null && normativeSectionReferenceTable.Length > 0 && normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal) > 0)
            {
                normativeSection = normativeSectionReferenceTable.Substring(0, normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal));
                column = normativeSectionReferenceTable.Substring(normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal) + 1, 1);
            }

            try
            {
                // Table families differ in layout. C1 to C4 and C13/C14 are keyed by conductor and
                // method, C30 adds a column, and C9 to C12 are keyed by column only.
                switch (normativeSection)
                {
                    case "Q-52-C1":
                    case "Q-52-C2":
                    case "Q-52-C3":
                    case "Q-52-C4":
                    case "Q-52-C13-70":
                    case "Q-52-C13-90":
                    case "Q-52-C14-70":
                    case "Q-52-C14-90":
                        nodeSelector = string.Format(CultureInfo.InvariantCulture, "Conductor[@type='{0}']/InstallationMethod[@name='{1}']", conductorType, installationReferenceMethod);
                        break;
                    case "Q-52-C30":
                        nodeSelector = string.Format(CultureInfo.InvariantCulture, "Conductor[@type='{0}']/InstallationMethod[@name='{1}']/Column[@value='{2}']", conductorType, installationReferenceMethod, column);
                        break;
                    case "Q-52-C9":
                    case "Q-52-C10":
                    case "Q-52-C11":
                    case "Q-52-C12":
                        nodeSelector = string.Format(CultureInfo.InvariantCulture, "Column[@value='{0}']", column);
                        break;
                    // For an unknown section the selector stays empty and the table name is the
                    // raw reference, so any failure comes later from LoadTable or GetNode.
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message);
            }

            var tableName = normativeSection;
            LoadTable(tableName);
            CableIzAndSectionNormative cableNormative = new CableIzAndSectionNormative();
            // readLastPosition ignores iz and returns the largest tabulated entry, which is the
            // maximum section.
            if (!readLastPosition)
            {
                // Go to value just above min, so it will return Iz : CSA
                var searchValue = DetermineNextNormativeValue(nodeSelector, "value", min);
                // No capacity at or above min exists, so the current exceeds the table. This case
                // is signalled by NaN in both fields rather than by an exception.
                if (double.IsNaN(searchValue))
                {
                    cableNormative = new CableIzAndSectionNormative();
                    cableNormative.IzNormativeRms = double.NaN;
                    cableNormative.NormativeSection = double.NaN;

                    return cableNormative;
                }

                // Value is written with the invariant culture so it matches the attribute text
                // exactly. For example, 2.5 would otherwise become "2,5" on some locales and never
                // match.
                nodeSelector = nodeSelector + "/CurrentCarryingCapacity[@value='" + searchValue.ToString(CultureInfo.InvariantCulture) + "']";
            }
            else
            {
                nodeSelector = nodeSelector + "/CurrentCarryingCapacity[position()=last()]";
            }

            // Each CurrentCarryingCapacity node holds Iz in its value attribute and the conductor
            // section as its text.
            var foundNode = GetNode(nodeSelector).CreateNavigator();
            cableNormative.IzNormativeRms = Convert.ToDouble(foundNode.GetAttribute("value", string.Empty), CultureInfo.InvariantCulture);
            cableNormative.NormativeSection = Convert.ToDouble(foundNode.Value, CultureInfo.InvariantCulture);
            return cableNormative;
        }

        /// <summary>
        /// Read the dimension of a cable from its conductor section, its material, its insulation material and its installation referenced method as per norme.
        /// </summary>
        /// <param name="normativeSectionReferenceTable">the Normative reference Section to use</param>
        /// <param name="coreMetal">the core of the conductor</param>
        /// <param name="currentCsa">the csa</param>
        /// <returns>max iz</returns>
        public double ReadIzFromCsa(
            string normativeSectionReferenceTable,
            string installationReferenceMethod,
            DistributedConstantConductorCore coreMetal,
            double currentCsa)
        {
            var nodeSelector = string.Empty;
            string conductorType;
            // Core metals other than Copper or Aluminium give an empty conductor type. The
            // selector then matches nothing, and the result is 0.
            switch (coreMetal)
            {
                case DistributedConstantConductorCore.Copper:
                    conductorType = "Copper";
                    break;
                case DistributedConstantConductorCore.Aluminium:
                    conductorType = "Aluminium";
                    break;
                default:
                    conductorType = string.Empty;
                    break;
            }

            var column = string.Empty;
            var normativeSection = normativeSectionReferenceTable;
            if (normativeSectionReferenceTable != null && normativeSectionReferenceTable.Length > 0 && normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal) > 0)
            {
                normativeSection = normativeSectionReferenceTable.Substring(0, normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal));
                column = normativeSectionReferenceTable.Substring(normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal) + 1, 1);
            }

            try
            {
                switch (normativeSection)
                {
                    case "Q-52-C1":
                    case "Q-52-C2":
                    case "Q-52-C3":
                    case "Q-52-C4":
                    case "Q-52-C13-70":
                    case "Q-52-C13-90":
                    case "Q-52-C14-70":
                    case "Q-52-C14-90":
                        nodeSelector = string.Format(CultureInfo.InvariantCulture, "Conductor[@type='{0}']/InstallationMethod[@name='{1}']", conductorType, installationReferenceMethod);
                        break;
                    case "Q-52-C30":
                        nodeSelector = string.Format(CultureInfo.InvariantCulture, "Conductor[@type='{0}']/InstallationMethod[@name='{1}']/Column[@value='{2}']", conductorType, installationReferenceMethod, column);
                        break;
                    case "Q-52-C9":
                    case "Q-52-C10":
                    case "Q-52-C11":
                    case "Q-52-C12":
                        nodeSelector = string.Format(CultureInfo.InvariantCulture, "Column[@value='{0}']", column);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message);
            }

            var tableName = normativeSection;

            LoadTable(tableName);

            var childNodes = GetChildNodes(nodeSelector);
            double lastIz = 0;
            // Walks the rows in document order and keeps the Iz of the last row whose section does
            // not exceed currentCsa. This assumes the sections ascend.
            foreach (XmlNode cableCharacteristics in childNodes)
            {
                // For example, with sections 1.5, 2.5 and 4 and currentCsa 3, this stops at 4 and
                // returns the Iz of 2.5.
                if (Convert.ToDouble(cableCharacteristics.InnerText, CultureInfo.InvariantCulture) > currentCsa)
                {
                    break;
                }

                lastIz = Convert.ToDouble(cableCharacteristics.Attributes["value"].Value, CultureInfo.InvariantCulture);
            }

            // return CSA : Iz
            return lastIz;
        }

        /// <summary>
        /// Read the dimension of a cable from its conductor section, its material, its insulation material and its installation referenced method as per norme.
        /// </summary>
        /// <param name="normativeSectionReferenceTable">the Normative reference Section to use</param>
        /// <param name="conductorType">the material of the conductor</param>
        /// <param name="iz">the estimated Iz: metric (A)</param>
        /// <returns>CableIzAndSectionNormative: Structure providing IzNormativeRms and NormativeSection</returns>
        public CableIzAndSectionNormative ReadNextNormativeIzAndSectionTable(string normativeSectionReferenceTable, string installationReferenceMethod, string conductorType, double iz)
        {
            var nodeSelector = string.Empty;
            var column = string.Empty;
            var normativeSection = normativeSectionReferenceTable;
            if (normativeSectionReferenceTable != null && normativeSectionReferenceTable.Length > 0 && normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal) > 0)
            {
                normativeSection = normativeSectionReferenceTable.Substring(0, normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal));
                column = normativeSectionReferenceTable.Substring(normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal) + 1, 1);
            }

            try
            {
                switch (normativeSection)
                {
                    case "Q-52-C1":
                    case "Q-52-C2":
                    case "Q-52-C3":
                    case "Q-52-C4":
                    case "Q-52-C13-70":
                    case "Q-52-C13-90":
                    case "Q-52-C14-70":
                    case "Q-52-C14-90":
                        nodeSelector = string.Format(CultureInfo.InvariantCulture, "Conductor[@type='{0}']/InstallationMethod[@name='{1}']", conductorType, installationReferenceMethod);
                        break;
                    case "Q-52-C30":
                        nodeSelector = string.Format(CultureInfo.InvariantCulture, "Conductor[@type='{0}']/InstallationMethod[@name='{1}']/Column[@value='{2}']", conductorType, installationReferenceMethod, column);
                        break;
                    case "Q-52-C9":
                    case "Q-52-C10":
                    case "Q-52-C11":
                    case "Q-52-C12":
                        nodeSelector = string.Format(CultureInfo.InvariantCulture, "Column[@value='{0}']", column);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                throw new ArgumentException(e.Message);
            }

            var tableName = normativeSection;
            LoadTable(tableName);
            CableIzAndSectionNormative cableNormative = new CableIzAndSectionNormative();
            // Searching from iz + 1 skips the row equal to iz, so the result is the next larger
            // capacity step. This assumes capacities are whole amperes apart at least.
            var searchNextValue = DetermineNextNormativeValue(nodeSelector, "value", iz + 1);
            if (double.IsNaN(searchNextValue))
            {
                cableNormative = new CableIzAndSectionNormative();
                cableNormative.IzNormativeRms = double.NaN;
                cableNormative.NormativeSection = double.NaN;

                return cableNormative;
            }

            nodeSelector = nodeSelector + "/CurrentCarryingCapacity[@value='" + searchNextValue.ToString(CultureInfo.InvariantCulture) + "']";
            var foundNode = GetNode(nodeSelector).CreateNavigator();
            cableNormative.IzNormativeRms = Convert.ToDouble(foundNode.GetAttribute("value", string.Empty), CultureInfo.InvariantCulture);
            cableNormative.NormativeSection = Convert.ToDouble(foundNode.Value, CultureInfo.InvariantCulture);
            return cableNormative;
        }

        /// <summary>
        /// Read the f2 correction factor from the InternationalIec normative table 52N.
        /// </summary>
        /// <param name="groupingFactor">grouping factor table</param>
        /// <param name="numberOfCables">number of cables</param>
        /// <param name="refLine">ref line</param>
        /// <returns>f2 factor</returns>
        /// <exception cref="InvalidOperationException">Can't read the f2 value</exception>
        public double ReadF2GroupFrom52E(string groupingFactor, int numberOfCables, int refLine)
        {
            LoadTable(groupingFactor);

            var selector = string.Format(CultureInfo.InvariantCulture, "Line[@ref='{0}']", refLine);
            var numCable = numberOfCables;
            var read = double.NaN;
            // When the exact cable count has no column, the read steps up to the next listed
            // count, up to 20. Counts above 20 therefore always fail.
            while (double.IsNaN(read) && numCable <= 20)
            {
                var nodeSelector = string.Format(CultureInfo.InvariantCulture, "{0}/CircuitOrMulticoreCablesNumber[@value='{1}']/text()", selector, numCable);
                read = ReadXmlNodeValueAsDouble(nodeSelector, double.NaN);
                numCable++;
            }

            if (double.IsNaN(read))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to find f2 value in table 52N, ref. line: {0} and numberOfCables: {1}", refLine, numberOfCables));
            }

            return read;
        }

        /// <summary>
        /// Read the f2 correction factor from the InternationalIec normative table 52E3.
        /// </summary>
        /// <param name="groupingFactor">grouping factor</param>
        /// <param name="verticalNumberOfDuct">nof ducts vertically</param>
        /// <param name="horizontalNumberOfDuct">nof ducts horizontally</param>
        /// <returns>f2 factor</returns>
        /// <exception cref="InvalidOperationException">Can't read the f2 value</exception>
        public double ReadF2DuctFrom52E3(string groupingFactor, int verticalNumberOfDuct, int horizontalNumberOfDuct)
        {
            LoadTable(groupingFactor);

            var nodeSelector = string.Format(CultureInfo.InvariantCulture, "NumberOfVerticalDuct[@value='{0}']/NumberOfHorizontalDucts[@value='{1}']/text()", verticalNumberOfDuct, horizontalNumberOfDuct);
            var read = ReadXmlNodeValueAsDouble(nodeSelector, double.NaN);
            if (double.IsNaN(read))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to read F2Duct factor in {0} table for verticalNumberOfDuct: {1} and horizontalNumberOfDuct: {2}", groupingFactor, verticalNumberOfDuct, horizontalNumberOfDuct));
            }

            return read;
        }

        /// <summary>
        /// Read the f2 correction factor from the InternationalIec normative table 52E2.
        /// </summary>
        /// <param name="numberOfCables">number of cables</param>
        /// <returns>f2 factor</returns>
        /// <exception cref="InvalidOperationException">Can't read the f2 value</exception>
        public double ReadF2LayerFrom52E2(int numberOfCables)
        {
            // Counts above 9 are clamped to 9, the last row of the layer table.
            numberOfCables = Math.Min(9, numberOfCables);

            LoadTable("52-E2");

            var nodeSelector = string.Format(CultureInfo.InvariantCulture, "CircuitOrMultiCoreCablesNumber[@value='{0}']/text()", numberOfCables);
            var read = ReadXmlNodeValueAsDouble(nodeSelector, double.NaN);
            if (double.IsNaN(read))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to read F2Layer factor from 52-E2 table for numberOfCables: {0}", numberOfCables));
            }

            return read;
        }

        /// <summary>
        /// Read the f2 correction factor from the InternationalIec normative table 52E1nota.
        /// </summary>
        /// <param name="numberOfLayers">number of layers</param>
        /// <returns>f2 factor</returns>
        /// <exception cref="InvalidOperationException">Can't read the f2 value</exception>
        public double ReadF2LayerFrom52E1nota(int numberOfLayers)
        {
            // Layer counts above 9 use the row for 9.
            numberOfLayers = Math.Min(9, numberOfLayers);

            LoadTable("52-E1nota");

            var nodeSelector = string.Format(CultureInfo.InvariantCulture, "NumberOfLayer[@value='{0}']/text()", numberOfLayers);
            var read = ReadXmlNodeValueAsDouble(nodeSelector, double.NaN);
            if (double.IsNaN(read))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to read F2Layer factor from couche table for numberOfLayers: {0}", numberOfLayers));
            }

            return read;
        }

        /// <summary>
        /// Retrieve normative section reference using installation method field and insulation type field.
        /// </summary>
        /// <param name="installationMethod">Installation method</param>
        /// <param name="insulationType">Insulation type</param>
        /// <returns>Referenced table</returns>
        public override string ReadNormativeSectionReference(string installationMethod, string insulationType, int numberOfCores, string conductorCore)
        {
            // Insulation names are mapped to the normative PVC or PR family before choosing a
            // table. Any other family leaves the reference empty for methods A to C, A2 and B2.
            var normativeInsulationType = GetInsulationEquivalence(insulationType).ToUpperInvariant();
            var normativeSectionReference = string.Empty;
            var numberConductorCore = 2;
            switch (installationMethod)
            {
                case "A":
                case "B":
                case "C":
                    if (normativeInsulationType == "PVC")
                    {
                        // Only 2 or 3 loaded cores have a table here. Other core counts return an
                        // empty reference.
                        if (numberOfCores == 2)
                        {
                            normativeSectionReference = "Q-52-C1";
                        }
                        else if (numberOfCores == 3)
                        {
                            normativeSectionReference = "Q-52-C3";
                        }
                    }
                    else if (normativeInsulationType == "PR")
                    {
                        if (numberOfCores == 2)
                        {
                            normativeSectionReference = "Q-52-C2";
                        }
                        else
                        {
                            if (numberOfCores == 3)
                            {
                                normativeSectionReference = "Q-52-C4";
                            }
                        }
                    }

                    break;
                case "A2":
                case "B2":
                    if (normativeInsulationType == "PVC")
                    {
                        if (numberOfCores == 2)
                        {
                            normativeSectionReference = "Q-52-C13-70";
                        }
                        else
                        {
                            if (numberOfCores == 3)
                            {
                                normativeSectionReference = "Q-52-C14-70";
                            }
                        }
                    }
                    else if (normativeInsulationType == "PR")
                    {
                        if (numberOfCores == 2)
                        {
                            normativeSectionReference = "Q-52-C13-90";
                        }
                        else
                        {
                            if (numberOfCores == 3)
                            {
                                normativeSectionReference = "Q-52-C14-90";
                            }
                        }
                    }

                    break;
                case "D":
                    normativeSectionReference = "Q-52-C30";
                    numberConductorCore = numberOfCores;
                    if (normativeInsulationType == "PR")
                    {
                        // For method D, PR insulation is offset by two columns in Q-52-C30. For
                        // example, 3 cores PR gives "Q-52-C30§5".
                        numberConductorCore = numberConductorCore + 2;
                    }

                    normativeSectionReference = normativeSectionReference + "§" + numberConductorCore.ToString(CultureInfo.InvariantCulture);
                    break;
                case "E":
                    if (normativeInsulationType == "PVC")
                    {
                        if (conductorCore == "Copper")
                        {
                            normativeSectionReference = "Q-52-C9";
                        }
                        else if (conductorCore == "Aluminium")
                        {
                            normativeSectionReference = "Q-52-C10";
                        }
                    }
                    else if (normativeInsulationType == "PR")
                    {
                        if (conductorCore == "Copper")
                        {
                            normativeSectionReference = "Q-52-C11";
                        }
                        else if (conductorCore == "Aluminium")
                        {
                            normativeSectionReference = "Q-52-C12";
                        }
                    }

                    // If no E-table matched, the result is just "§" plus the count.
                    numberConductorCore = numberOfCores;
                    normativeSectionReference = normativeSectionReference + "§" + numberConductorCore.ToString(CultureInfo.InvariantCulture);
                    break;
                case "F":
                    if (normativeInsulationType == "PVC")
                    {
                        if (conductorCore == "Copper")
                        {
                            normativeSectionReference = "Q-52-C9";
                        }
                        else if (conductorCore == "Aluminium")
                        {
                            normativeSectionReference = "Q-52-C10";
                        }
                    }
                    else if (normativeInsulationType == "PR")
                    {
                        if (conductorCore == "Copper")
                        {
                            normativeSectionReference = "Q-52-C11";
                        }
                        else if (conductorCore == "Aluminium")
                        {
                            normativeSectionReference = "Q-52-C12";
                        }
                    }

                    // Method F uses the E tables shifted by two columns. For example, 3 cores
                    // gives column 5.
                    numberConductorCore = numberOfCores + 2;
                    normativeSectionReference = normativeSectionReference + "§" + numberConductorCore.ToString(CultureInfo.InvariantCulture);
                    break;
                case "G":
                    if (normativeInsulationType == "PVC")
                    {
                        if (conductorCore == "Copper")
                        {
                            normativeSectionReference = "Q-52-C9";
                        }
                        else if (conductorCore == "Aluminium")
                        {
                            normativeSectionReference = "Q-52-C10";
                        }
                    }
                    else if (normativeInsulationType == "PR")
                    {
                        if (conductorCore == "Copper")
                        {
                            normativeSectionReference = "Q-52-C11";
                        }
                        else if (conductorCore == "Aluminium")
                        {
                            normativeSectionReference = "Q-52-C12";
                        }
                    }

                    // Method G always uses column 7, whatever the core count.
                    numberConductorCore = 7;
                    normativeSectionReference = normativeSectionReference + "§" + numberConductorCore.ToString(CultureInfo.InvariantCulture);
                    break;
            }

            // An unlisted installation method returns an empty string.
            return normativeSectionReference;
        }
    }
}
