#region Using Directives Management
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
#endregion // Using Directives Management

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc
{
   /// <summary>
   /// This class models a France Nfc table normative extraction.
   /// </summary>
   public class CableNormativeElement : JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.CableNormativeElement
   {
      #region Constructor

      /// <summary>
      /// Initializes a new instance of the <see cref="CableNormativeElement"/> class.
      /// </summary>
      protected internal CableNormativeElement()
      {
      }

      #endregion // Constructor

      #region Service

      #region CorrectionFactorTables
      /// <summary>
      /// Reads the normative elements from 52K or 52L tables.
      /// </summary>
      /// <param name="table">The table.</param>
      /// <param name="temperature">The temperature.</param>
      /// <param name="insulationType">Type of the insulation.</param>
      /// <returns>The correction factor element.</returns>
      public virtual double ReadF1From52Kor52L(NFCNormativeTableEnum table, double temperature, string insulationType)
      {
         if (table != NFCNormativeTableEnum.table52L && table != NFCNormativeTableEnum.table52K)
         {
            throw new ArgumentOutOfRangeException("table", "Must be either 52L or 52K");
         }

         if (double.IsNaN(temperature))
         {
            throw new ArgumentOutOfRangeException("temperature", "A valid value is mandatory");
         }

         if (string.IsNullOrEmpty(insulationType))
         {
            throw new ArgumentNullException("insulationType", "A value is mandatory");
         }

         // Parsing is case-sensitive and throws ArgumentException when the name is not a
         // CableInsulation member. This happens before any table is loaded.
         CableInsulation cableInsulation = (CableInsulation)Enum.Parse(typeof(CableInsulation), insulationType, false);

         // The enum name minus its first five characters gives the table id. Example: "table52K"
         // becomes "52K". Renaming these enum members changes the id that is loaded.
         this.LoadTable(table.ToString().Substring(5));

         double normativeElementResult = double.NaN;

         // Search for insulation tags.
         if (this.HasNodes(string.Format(CultureInfo.InvariantCulture, "CorrectionFactors/Insulation[@type='{0}']", cableInsulation)))
         {
            string insulationPath = string.Format(CultureInfo.InvariantCulture, "CorrectionFactors/Insulation[@type='{0}']", cableInsulation);
            string maxTemperaturePath = insulationPath + "/Temperature[position()=last()]/@value";
            double maxTemperature = this.ReadXmlNodeValueAsDouble(maxTemperaturePath, double.NaN);
            // The last Temperature node is taken as the highest, so the rows must be stored in
            // ascending order. A NaN maximum (missing attribute) never compares as smaller, so the
            // check is skipped and the lookup below decides.
            if (maxTemperature < temperature)
            {
               throw new ArgumentOutOfRangeException(string.Format(CultureInfo.InvariantCulture, "Temperature {0}℃  is too high for insulation {1}", temperature, cableInsulation));
            }

            // The temperature is rounded up to the next tabulated step, so the factor is read for
            // a hotter column than requested. Example: with steps 25, 30 and 35, an input of 27
            // reads the row for 30.
            double temperatureAsNormativeValue = this.DetermineNextNormativeValue(insulationPath + "[Temperature]", "value", temperature);
            string xPathRequest = string.Format(CultureInfo.InvariantCulture, "{0}/Temperature[@value='{1}']/text()", insulationPath, temperatureAsNormativeValue);
            normativeElementResult = this.ReadXmlNodeValueAsDouble(xPathRequest, double.NaN);
         }

         if (double.IsNaN(normativeElementResult))
         {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to find f1 value in table:{0}, insulationType: {1}, temperature: {2}", table, cableInsulation, temperature));
         }

         return normativeElementResult;
      }

      /// <summary>
      /// Reads group factor defined in 52N table.
      /// </summary>
      /// <param name="refLine">The reff line cell.</param>
      /// <param name="numberOfCables">The number of cable.</param>
      /// <returns>The value of the group factor.</returns>
      public double ReadF2GroupFrom52N(int refLine, int numberOfCables)
      {
         if (numberOfCables > 20)
         {
            throw new ArgumentOutOfRangeException("numberOfCables", string.Format(CultureInfo.InvariantCulture, "Number of cable ({0}) is greater than the maximum for 52N table (20) ", numberOfCables));
         }

         if (refLine < 1 || refLine > 5)
         {
            throw new ArgumentOutOfRangeException("refLine", string.Format(CultureInfo.InvariantCulture, "52N refLine ({0}) should be between 1 and 5", refLine));
         }

         this.LoadTable("52N");

         string lineXPathRequest = string.Format(CultureInfo.InvariantCulture, "Line[@ref='{0}']", refLine);
         // numberOfCables is not checked against a lower bound. A zero or negative count just
         // starts the upward search lower down.
         int numberOfConductors = numberOfCables;

         double default2Result = double.NaN;

         // Walks up from the requested count to the next count present in the line. Example: for 7
         // cables, when only 6 and 9 are tabulated, the factor for 9 is used. The search never
         // goes past 20, which is the bound checked above.
         while (double.IsNaN(default2Result) && numberOfConductors <= 20)
         {
            string xPathRequest = string.Format(CultureInfo.InvariantCulture, "{0}/CircuitOrMulticoreCablesNumber[@value='{1}']/text()", lineXPathRequest, numberOfConductors);

            default2Result = this.ReadXmlNodeValueAsDouble(xPathRequest, double.NaN);

            numberOfConductors++;
         }

         if (double.IsNaN(default2Result))
         {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to find f2 value in table 52N, ref. line: {0} and numberOfCables: {1}", refLine, numberOfCables));
         }

         return default2Result;
      }

      /// <summary>
      /// Reads the F2 group cable factor from 52R.
      /// </summary>
      /// <param name="numberOfCables">The number of cables.</param>
      /// <param name="cableToCableClearance">The cable to cable clearance.</param>
      /// <returns>The 52R factor.</returns>
      public double ReadF2GroupFrom52R(int numberOfCables, string cableToCableClearance)
      {
         if (numberOfCables > 6)
         {
            throw new ArgumentOutOfRangeException("numberOfCables", String.Format(CultureInfo.InvariantCulture, "Number of cable ({0}) is greater than the maximum for BK1 table (6) ", numberOfCables));
         }

         // A single cable needs no grouping reduction, so the table is not loaded and the
         // clearance string is not parsed. This means it may be null or invalid in that case.
         if (numberOfCables == 1)
         {
            return 1d;
         }

         // Enum.Parse throws for a null or unknown clearance name. The parsed member name, not the
         // raw string, is used in the query.
         ArrangementTouchingCircuit clearance = (ArrangementTouchingCircuit)Enum.Parse(typeof(ArrangementTouchingCircuit), cableToCableClearance, false);

         this.LoadTable("52R");

         string xPathRequest = String.Format(CultureInfo.InvariantCulture, "CircuitOrMultiCoreCablesNumber[@value='{0}']/Distance[@value='{1}']/text()", numberOfCables, clearance);

         double result = this.ReadXmlNodeValueAsDouble(xPathRequest, double.NaN);

         if (Double.IsNaN(result))
         {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to read F2Group factor in 52R table for numberOfCables: {0} and cableToCableClearance: {1}", numberOfCables, clearance));
         }

         return result;
      }

      /// <summary>
      /// Reads the F2 group duct factor from 52T.
      /// </summary>
      /// <param name="numberOfCables">The number of cable.</param>
      /// <returns>The value of the factor.</returns>
      public double ReadF2GroupFrom52T(int numberOfCables)
      {
         if (numberOfCables < 1 || numberOfCables > 20)
         {
            throw new ArgumentOutOfRangeException("numberOfCables", string.Format(CultureInfo.InvariantCulture, "For 52T table, the number of cables should be between 1 and 20 (got {0})", numberOfCables));
         }

         this.LoadTable("52T");

         int circuitNumber = numberOfCables;
         double result = double.NaN;

         // Rounds the cable count up to the next tabulated circuit number, within the 1 to 20
         // range checked above.
         while (Double.IsNaN(result) && circuitNumber <= 20)
         {
            string xPathRequest = string.Format(CultureInfo.InvariantCulture, "CircuitOrMultiCoreCablesNumber[@value='{0}']/text()", circuitNumber);

            result = this.ReadXmlNodeValueAsDouble(xPathRequest, double.NaN);

            circuitNumber++;
         }

         if (double.IsNaN(result))
         {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to find f2 value in table 52T with numberOfCables: {0}", numberOfCables));
         }

         return result;
      }

      /// <summary>
      /// Reads the F2 group duct factor from 52P or 52Q.
      /// </summary>
      /// <param name="table">The previous group factor table retrieved from DB.</param>
      /// <param name="verticalNumberOfDuct">Vertical number ofduct.</param>
      /// <param name="horizontalNumberOfDuct">Horizontal number of ducts.</param>
      /// <returns>The value of the factor.</returns>
      public double ReadF2DuctFrom52Por52Q(NFCNormativeTableEnum table, int verticalNumberOfDuct, int horizontalNumberOfDuct)
      {
         if (table != NFCNormativeTableEnum.table52P && table != NFCNormativeTableEnum.table52Q)
         {
            throw new ArgumentOutOfRangeException("table", "Must be either 52P or 52Q");
         }

         // Only the upper bounds are checked. Zero or negative counts go on to the lookup and end
         // in InvalidOperationException when no such row exists.
         if (verticalNumberOfDuct > 6)
         {
            throw new ArgumentOutOfRangeException("verticalNumberOfDuct", string.Format(CultureInfo.InvariantCulture, "Vertical number of duct({0}) is greater than the maximum (6) for {1} table", verticalNumberOfDuct, table));
         }

         if (horizontalNumberOfDuct > 6)
         {
            throw new ArgumentOutOfRangeException("horizontalNumberOfDuct", string.Format(CultureInfo.InvariantCulture, "Horizontal number of duct({0}) is greater than the maximum (6) for {1} table", horizontalNumberOfDuct, table));
         }

         // The table id is taken from the enum name, so table52P loads "52P".
         this.LoadTable(table.ToString().Substring(5));

         string xPathRequest = string.Format(CultureInfo.InvariantCulture, "NumberOfVerticalDuct[@value='{0}']/NumberOfHorizontalDucts[@value='{1}']/text()", verticalNumberOfDuct, horizontalNumberOfDuct);

         double result = this.ReadXmlNodeValueAsDouble(xPathRequest, double.NaN);

         if (Double.IsNaN(result))
         {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to read F2Duct factor in {0} table for verticalNumberOfDuct: {1} and horizontalNumberOfDuct: {2}", table, verticalNumberOfDuct, horizontalNumberOfDuct));
         }

         return result;
      }

      /// <summary>
      /// Reads the F2 duct factor from 52S.
      /// </summary>
      /// <param name="numberOfDucts">The number ofd ucts.</param>
      /// <param name="ductToDuctClearance">The clearance between the ducts.</param>
      /// <returns>The duct factor.</returns>
      public double ReadF2DuctFrom52S(int numberOfDucts, string ductToDuctClearance)
      {
         // One duct returns 1 before any range check, so the clearance string is ignored in that
         // case.
         if (numberOfDucts == 1)
         {
            return 1d;
         }

         if (numberOfDucts < 1)
         {
            throw new ArgumentOutOfRangeException("numberOfDucts", string.Format(CultureInfo.InvariantCulture, "Number of duct({0}) must be between 1 to 6 for 52S table", numberOfDucts));
         }

         // Above six ducts this returns NaN instead of throwing. Callers must test for NaN,
         // because the error message above suggests an exception.
         if (numberOfDucts > 6)
         {
            return double.NaN;
         }

         var clearance = (ArrangementTouchingConduit)Enum.Parse(typeof(ArrangementTouchingConduit), ductToDuctClearance, false);

         this.LoadTable("52S");

         string xPathRequest = string.Format(CultureInfo.InvariantCulture, "NumberOfDucts[@value='{0}']/Distance[@value='{1}']/text()", numberOfDucts, clearance);

         double result = this.ReadXmlNodeValueAsDouble(xPathRequest, double.NaN);

         if (Double.IsNaN(result))
         {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to read F2Duct factor in 52S table for numberOfDucts: {0} and ductToDuctClearance: {1}", numberOfDucts, ductToDuctClearance));
         }

         return result;
      }

      /// <summary>
      /// Reads the F2 layer factor from 52O.
      /// </summary>
      /// <param name="numberOfLayers">The number of layers.</param>
      /// <returns>The layer factor.</returns>
      [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Factor table are implicitly defined")]
      public double ReadF2LayerFrom52O(int numberOfLayers)
      {
         // If the number of layers is over 9 impose 9.
         numberOfLayers = Math.Min(9, numberOfLayers);

         this.LoadTable("52O");

         string xPathRequest = string.Format(CultureInfo.InvariantCulture, "NumberOfLayer[@value='{0}']/text()", numberOfLayers);

         double result = this.ReadXmlNodeValueAsDouble(xPathRequest, double.NaN);

         if (Double.IsNaN(result))
         {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to read F2Layer factor from BG2 table for numberOfLayers: {0}", numberOfLayers));
         }

         return result;
      }

      /// <summary>
      /// Determine the F3 soil factor from 52M table.
      /// </summary>
      /// <param name="thermalResistivity">Thermal resistivity of the soil.</param>
      /// <returns>The F3 soil factor.</returns>
      public double ReadF3RthSoilFrom52M(double thermalResistivity)
      {
         this.LoadTable("52M");

         // Read the table boundaries.
         double minThermalResistivity = this.ReadXmlNodeValueAsDouble("ThermalResistivity[position()=1]/@value", double.NaN);
         double maxThermalResistivity = this.ReadXmlNodeValueAsDouble("ThermalResistivity[position()=last()]/@value", double.NaN);

         // If either bound is missing it reads as NaN, and every comparison with it is false, so
         // the range check passes and the lookup below decides.
         if (thermalResistivity < minThermalResistivity || thermalResistivity > maxThermalResistivity)
         {
            throw new ArgumentOutOfRangeException("thermalResistivity", string.Format(CultureInfo.InvariantCulture, "Thermal resitivity ({0}) should be between {1} and {2}", thermalResistivity, minThermalResistivity, maxThermalResistivity));
         }

         // Search the normative thermal resistivity for the given thermal resistivity.
         string xPathNormativeTemperature = "/Table[@id='52M'][ThermalResistivity]";
         // Finds the next tabulated resistivity at or above the input, or the highest one when
         // none is above. The input is already inside the table bounds here, so the result is
         // normally the next step up.
         double normativeThermalResistivity = this.DetermineNextOrHighestNormativeValue(xPathNormativeTemperature, "value", thermalResistivity);

         if (double.IsNaN(normativeThermalResistivity))
         {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "There is no input for thermal resistivity '{0}' in BL table", thermalResistivity));
         }

         // Search in the table the factor for the normative thermal resistivity.
         xPathNormativeTemperature = string.Format(CultureInfo.InvariantCulture, "ThermalResistivity[@value='{0}']/text()", normativeThermalResistivity);

         double result = this.ReadXmlNodeValueAsDouble(xPathNormativeTemperature, double.NaN);

         if (double.IsNaN(result))
         {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to read F3RthSoil factor from 52M table for soil resistivity: {0}", thermalResistivity));
         }

         return result;
      }

      /// <summary>
      /// Reads the explosion factor.
      /// </summary>
      /// <param name="hasExplosionRisk">if set to <c>true</c> [has explosion risk].</param>
      /// <returns>The explosion factor.</returns>
      public static double ReadF3Explosion(bool hasExplosionRisk)
      {
         return ElectricalResourcesFactory.Instance.ReadCableF3ExplosionCoeff(hasExplosionRisk);
      }

      /// <summary>
      /// Reads the symmetry factor.
      /// </summary>
      /// <param name="symmetry">The symmetry kind.</param>
      /// <returns>The symmetry rate.</returns>
      public static double ReadF3Symmetry(CableIsSymmetric symmetry)
      {
         bool symmetryUsed = symmetry == CableIsSymmetric.Symmetrical;

         return ElectricalResourcesFactory.Instance.ReadCableFSymetryTable(symmetryUsed);
      }
      #endregion // CorrectionFactorTables

      #region CurrentTables
      /// <summary>
      /// Reads the reference method section.
      /// </summary>
      /// <param name="installationReferenceMethod">The reference method.<see cref="CableInstallationMethod"/></param>
      /// <returns>
      /// The normative table associated with the reference method.
      /// </returns>
      public static NFCNormativeTableEnum ReadNormativeSectionReference(string installationReferenceMethod)
      {
         NFCNormativeTableEnum normativeTable = NFCNormativeTableEnum.Undefined;

         if (installationReferenceMethod != null)
         {
            switch (installationReferenceMethod)
            {
               // D selects BE, while B, C, E and F all select BD. A null or any other method gives
               // Undefined, which the Iz readers reject with ArgumentOutOfRangeException.
               case "D":  // Buried in the ground according to IEC60364
                  normativeTable = NFCNormativeTableEnum.BE;
                  break;
               case "B":
               case "C":
                  normativeTable = NFCNormativeTableEnum.BD;
                  break;
               case "F":
               case "E":
                  normativeTable = NFCNormativeTableEnum.BD;
                  break;
               default:
                  break;
            }
         }

         return normativeTable;
      }

      /// <summary>
      /// Reads the normative admissible current for a given section.
      /// </summary>
      /// <param name="table">The normative table reference to use<see cref="NFCNormativeTableEnum.BD"/>,<see cref="NFCNormativeTableEnum.BE"/>.</param>
      /// <param name="referenceMethod">The reference installation.</param>
      /// <param name="insulation">the insulation type.<see cref="CableInsulation"/></param>
      /// <param name="numberOfLoadedConductors">The number of loaded conductor.</param>
      /// <param name="coreMetal">The core type.</param>
      /// <param name="iz">The Iz defined by the user.</param>
      /// <param name="izTolerance">Iz tolerance applied to Iz.</param>
      /// <returns>The Iz and normative section.</returns>
      public CableIzAndSectionNormative ReadNormativeIzAndSection(NFCNormativeTableEnum table, string referenceMethod, string insulation, int numberOfLoadedConductors, DistributedConstantConductorCore coreMetal, double iz, double izTolerance)
      {
         if (table != NFCNormativeTableEnum.BD && table != NFCNormativeTableEnum.BE)
         {
            throw new ArgumentOutOfRangeException("table", "Table should be BD or BE");
         }

         // Scales Iz down by the tolerance percentage before the lookup. Example: Iz 110 A with a
         // 10 % tolerance searches for 100 A, since 110 × 100 / 110 = 100. A tolerance of -100
         // divides by zero and gives infinity.
         double izWithTolerance = iz * 100d / (100d + izTolerance);

         LoadTable(table.ToString());

         CableInsulation cableInsulation = (CableInsulation)Enum.Parse(typeof(CableInsulation), insulation, false);

         CableIzAndSectionNormative result = ReadNormativeIzAndSection(referenceMethod, cableInsulation, numberOfLoadedConductors, coreMetal, izWithTolerance);

         // A NaN section means the insulation has no column in this table. The lookup is then
         // retried with the IEC equivalent insulation against the same loaded table.
         if (double.IsNaN(result.NormativeSection))
         {
            // Calculation with the IEC table bearing the same insulation number.
            CableInsulation checkEquivalence = InternationalIec.CableNormativeElement.GetInsulationEquivalence(cableInsulation);

            result = ReadNormativeIzAndSection(referenceMethod, checkEquivalence, numberOfLoadedConductors, coreMetal, izWithTolerance);
         }
         // Both fields are forced to NaN together, so callers can test either one. This method
         // never throws for a value that is not found.
         if (double.IsNaN(result.NormativeSection))
         {
            result.IzNormativeRms = double.NaN;
            result.NormativeSection = double.NaN;
         }
         return result;
      }

      /// <summary>
      /// Reads the normative admissible current for a given section.
      /// </summary>
      /// <param name="referenceMethod">The reference installation<see cref="CableInstallationMethod"/>.</param>
      /// <param name="insulation">the insulation type.<see cref="CableInsulation"/></param>
      /// <param name="numberOfLoadedConductors">The number of loaded conductor.</param>
      /// <param name="coreMetal">The core type.</param>
      /// <param name="csa">The section.<see cref="Section"/></param>
      /// <returns>The admissible current.</returns>
      public double ReadIzFromCsa(NFCNormativeTableEnum table, string referenceMethod, string insulation, int numberOfLoadedConductors, DistributedConstantConductorCore coreMetal, double csa)
      {
         if (table != NFCNormativeTableEnum.BD && table != NFCNormativeTableEnum.BE)
         {
            throw new ArgumentOutOfRangeException("table", "Table should be BD or BE");
         }

         this.LoadTable(table.ToString());

         CableInsulation cableInsulation = (CableInsulation)Enum.Parse(typeof(CableInsulation), insulation, false);

         // The section is matched by the exact text of the Iz node. A csa that formats differently
         // from the stored text, such as a non-tabulated value, returns NaN and triggers the
         // fallback.
         double result = this.ReadNormativeCurrenForSection(referenceMethod, cableInsulation, numberOfLoadedConductors, coreMetal, csa);

         if (double.IsNaN(result))
         {
            // Calculation with the IEC table bearing the same insulation number.
            CableInsulation checkEquivalence = InternationalIec.CableNormativeElement.GetInsulationEquivalence(cableInsulation);

            result = this.ReadNormativeCurrenForSection(referenceMethod, checkEquivalence, numberOfLoadedConductors, coreMetal, csa);
         }

         if (double.IsNaN(result))
         {
            // Unlike ReadNormativeIzAndSection, a missing current here throws
            // NormativeElementNotFoundException instead of returning NaN.
            throw new NormativeElementNotFoundException(ElectricalResourcesExceptionResources.GetString("CableNormativeElementNotFound.Error.NormativeCurrentNotFound", table.ToString(), referenceMethod, coreMetal.ToString(), insulation, numberOfLoadedConductors.ToString(CultureInfo.CurrentUICulture), csa.ToString(CultureInfo.CurrentUICulture)));
         }

         return result;
      }

      /// <summary>
      /// Reads the next normative Iz greater than the user section.
      /// </summary>
      /// <param name="table">The normative table used <see cref="NFCNormativeTableEnum.BD"/> 
      ///<see cref="NFCNormativeTableEnum.BE"/>.</param>
      /// <param name="referenceMethod">The reference installation for the current.</param>
      /// <param name="insulation">The insulation.<see cref="CableInsulation"/>.</param>
      /// <param name="coreMetal">The conductor core.</param>
      /// <param name="numberOfLoadedConductors">The number of loadedconductors.</param>
      /// <param name="currentIz">The Iz.</param>
      /// <returns>The next normative Iz and section.</returns>
      public CableIzAndSectionNormative ReadNextNormativeIzAndSection(NFCNormativeTableEnum table, string referenceMethod, string insulation, DistributedConstantConductorCore coreMetal, int numberOfLoadedConductors, double currentIz)
      {
         if (table != NFCNormativeTableEnum.BD && table != NFCNormativeTableEnum.BE)
         {
            throw new ArgumentOutOfRangeException("table", "Table should be BD or BE");
         }

         LoadTable(table.ToString());

         CableInsulation cableInsulation = (CableInsulation)Enum.Parse(typeof(CableInsulation), insulation, false);

         CableIzAndSectionNormative result = ReadNextNormativeIzAndSection(referenceMethod, cableInsulation, numberOfLoadedConductors, coreMetal, currentIz);
         // Empty means either there is no column or currentIz is the last row. In both cases the
         // lookup is repeated with the IEC equivalent insulation.
         if (result.IsEmpty)
         {
            // Calculation with the IEC table bearing the same insulation number.
            CableInsulation checkEquivalence = InternationalIec.CableNormativeElement.GetInsulationEquivalence(cableInsulation);

            result = ReadNextNormativeIzAndSection(referenceMethod, checkEquivalence, numberOfLoadedConductors, coreMetal, currentIz);
         }

         if (result.IsEmpty)
         {
            // "NA" takes the place of the section argument because this lookup is driven by a
            // current, not a section.
            throw new NormativeElementNotFoundException(ElectricalResourcesExceptionResources.GetString("CableNormativeElementNotFound.Error.NormativeCurrentNotFound", table.ToString(), referenceMethod, coreMetal.ToString(), insulation, numberOfLoadedConductors.ToString(CultureInfo.CurrentUICulture), "NA"));
         }
         return result;
      }

      /// <summary>
      /// Reads the normative maximum section for a column in the selected table.
      /// </summary>
      /// <param name="table">The normative table <see cref="NFCNormativeTableEnum.BD"/><see cref="NFCNormativeTableEnum.BE"/>.</param>
      /// <param name="referenceMethod">The reference installation<see cref="CableInstallationMethod"/>.</param>
      /// <param name="insulation">The insulation type.<see cref="CableInsulation"/></param>
      /// <param name="coreMetal">The core type.</param>
      /// <param name="numberOfLoadedConductors">The number of loaded conductors.</param>
      /// <returns>The max normative section.</returns>
      public double ReadNormativeMaxSection(NFCNormativeTableEnum table, string referenceMethod, string insulation, DistributedConstantConductorCore coreMetal, int numberOfLoadedConductors)
      {
         if (table != NFCNormativeTableEnum.BD && table != NFCNormativeTableEnum.BE)
         {
            throw new ArgumentOutOfRangeException("table", "Table should be BD or BE");
         }

         LoadTable(table.ToString());

         CableInsulation cableInsulation = (CableInsulation)Enum.Parse(typeof(CableInsulation), insulation, false);

         double result = ReadNormativeMaxSection(referenceMethod, cableInsulation, numberOfLoadedConductors, coreMetal);
         if (double.IsNaN(result))
         {
            // Calculation with the IEC table bearing the same insulation number.
            CableInsulation checkEquivalence = InternationalIec.CableNormativeElement.GetInsulationEquivalence(cableInsulation);

            result = ReadNormativeMaxSection(referenceMethod, checkEquivalence, numberOfLoadedConductors, coreMetal);
         }

         if (double.IsNaN(result))
         {
            throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to get a normative maximal section in table: {0} for reference method: {1}, core: {2}, insulation: {3}, number of charged conductors: {4}", table, referenceMethod, coreMetal, insulation, numberOfLoadedConductors));
         }

         return result;
      }

      /// <summary>
      /// Reads the table tree column to use for the iz given by the user.
      /// </summary>
      /// <param name="referenceMethod">The value representing the reference Method<see cref="CableInstallationMethod"/>.</param>
      /// <param name="cableInsulation">The insulation type<see cref="CableInsulation"/>.</param>
      /// <param name="numberOfLoadedConductors">Number of charged conductors</param>
      /// <returns>The table column.</returns>
      private string ReadAdmissibleCurrentTableColumn(string referenceMethod, CableInsulation cableInsulation, int numberOfLoadedConductors)
      {
         string xPathRequest = string.Format(CultureInfo.InvariantCulture, "ReferenceMethod[@name='{0}']/Insulation[@type='{1}']/NumberOfChargedConductors[@value='{2}']/text()", referenceMethod, cableInsulation, numberOfLoadedConductors);
         // Returns an empty string, not null, when no column matches. The queries that follow then
         // find nothing and yield NaN or Empty.
         return this.ReadXmlNodeValue(xPathRequest, string.Empty);
      }

      /// <summary>
      /// Reads the normative and section.
      /// </summary>
      /// <param name="referenceMethod">The reference installation<see cref="CableInstallationMethod"/>.</param>
      /// <param name="cableInsulation">The insulation type.<see cref="CableInsulation"/>.</param>
      /// <param name="numberOfLoadedConductors">The number of charged conductors.</param>
      /// <param name="coreMetal">The core type<see cref="DistributedConstantConductorCore"/>.</param>
      /// <param name="iz">The iz<see cref="Key.MaximumAdmissibleCircuitCurrentVarRms"/>.</param>
      /// <returns>The normative data.</returns>
      private CableIzAndSectionNormative ReadNormativeIzAndSection(string referenceMethod, CableInsulation cableInsulation, int numberOfLoadedConductors, DistributedConstantConductorCore coreMetal, double iz)
      {
         string column = this.ReadAdmissibleCurrentTableColumn(referenceMethod, cableInsulation, numberOfLoadedConductors);

         // Rounds the user current up to the next tabulated current in the column. The section is
         // then read from that exact value. Example: 100 A, with rows at 96 and 119, gives the
         // section of the 119 row.
         double izNormative = ReadNormativeCurrent(coreMetal, column, iz);

         double section = this.ReadCrossSectionArea(coreMetal, column, izNormative);
         return new CableIzAndSectionNormative()
         {
            IzNormativeRms = izNormative,
            NormativeSection = section
         };
      }

      /// <summary>
      /// Reads the first normative iz for the selected column immediately greater than the iz given by the user.
      /// </summary>
      /// <param name="coreMetal">The core metal type.</param>
      /// <param name="column">The table column.</param>
      /// <param name="current">The user's current.</param>
      /// <returns>The normative Iz found in the given column.</returns>
      private double ReadNormativeCurrent(DistributedConstantConductorCore coreMetal, string column, double current)
      {
         string xPathNormativeCurrent = string.Format(CultureInfo.InvariantCulture, "Conductor[@type='{0}']/Column[@number='{1}']", coreMetal, column);
         return this.DetermineNextNormativeValue(xPathNormativeCurrent, "value", current);
      }

      /// <summary>
      /// Reads the section area for the selected column having the selected Iz.
      /// </summary>
      /// <param name="coreMetal">The core metal of the cable.</param>
      /// <param name="column">The table column.</param>
      /// <param name="normativeCurrent">The normative Iz.</param>
      /// <returns>The section area.</returns>
      private double ReadCrossSectionArea(DistributedConstantConductorCore coreMetal, string column, double normativeCurrent)
      {
         string xPathRequest = string.Format(CultureInfo.InvariantCulture, "Conductor[@type='{0}']/Column[@number='{1}']/Iz[@value='{2}']/text()", coreMetal, column, normativeCurrent);
         return this.ReadXmlNodeValueAsDouble(xPathRequest, double.NaN);
      }

      /// <summary>
      /// Reads the normative Iz for a given section.
      /// </summary>
      /// <param name="referenceMethod">The reference installation.</param>
      /// <param name="cableInsulation">The insulation type.</param>
      /// <param name="numberOfLoadedConductors">The number of loaded conductors.</param>
      /// <param name="coreMetal">The core type.</param>
      /// <param name="section">the cable section.</param>
      /// <returns>The normative Iz.</returns>
      private double ReadNormativeCurrenForSection(string referenceMethod, CableInsulation cableInsulation, int numberOfLoadedConductors, DistributedConstantConductorCore coreMetal, double section)
      {
         string column = this.ReadAdmissibleCurrentTableColumn(referenceMethod, cableInsulation, numberOfLoadedConductors);
         // Inverse lookup: matches the section text of an Iz node and returns its current
         // attribute.
         string xpath = string.Format(CultureInfo.InvariantCulture, "Conductor[@type='{0}']/Column[@number='{1}']/Iz[text()='{2}']/@value", coreMetal, column, section);

         return ReadXmlNodeValueAsDouble(xpath, double.NaN);
      }

      /// <summary>
      /// Reads the normative max section for a table's column.
      /// </summary>
      /// <param name="referenceMethod">The reference installation<see cref="CableInstallationMethod"/>.</param>
      /// <param name="cableInsulation">The insulation type.<see cref="CableInsulation"/>.</param>
      /// <param name="numberOfLoadedConductors">The number of loaded conductors.</param>
      /// <param name="coreMetal">The core metal type.<see cref="DistributedConstantConductorCore"/>.</param>
      /// <returns>The normative max section.</returns>
      private double ReadNormativeMaxSection(string referenceMethod, CableInsulation cableInsulation, int numberOfLoadedConductors, DistributedConstantConductorCore coreMetal)
      {
         string column = this.ReadAdmissibleCurrentTableColumn(referenceMethod, cableInsulation, numberOfLoadedConductors);

         // The last Iz row is taken as the largest section, so rows must be stored in ascending
         // order.
         string xPathRequest = string.Format(CultureInfo.InvariantCulture, "Conductor[@type='{0}']/Column[@number='{1}']/Iz[position()=last()]/text()", coreMetal, column);
         return this.ReadXmlNodeValueAsDouble(xPathRequest, double.NaN);
      }

      /// <summary>
      /// Reads the next normative Iz greater than the user iz.
      /// </summary>
      /// <param name="referenceMethod">The reference installation.<see cref="CableInstallationMethod"/>.</param>
      /// <param name="cableInsulation">The insulation type.<see cref="CableInsulation"/>.</param>
      /// <param name="numberOfLoadedConductors">The number of loaded conductors.</param>
      /// <param name="coreMetal">The coretype.<see cref="DistributedConstantConductorCore"/>.</param>
      /// <param name="currentIz">The iz.<see cref="Key.MaximumAdmissibleCircuitCurrentVarRms"/></param>
      /// <returns>The next normative Iz and section.</returns>
      private CableIzAndSectionNormative ReadNextNormativeIzAndSection(string referenceMethod, CableInsulation cableInsulation, int numberOfLoadedConductors, DistributedConstantConductorCore coreMetal, double currentIz)
      {
         string column = this.ReadAdmissibleCurrentTableColumn(referenceMethod, cableInsulation, numberOfLoadedConductors);

         // This check never catches a missing column, because the column reader returns an empty
         // string rather than null. A missing column reaches Empty through a null node instead.
         if (column != null)
         {
            // currentIz must equal a stored value attribute exactly, as formatted with the
            // invariant culture. Any other current yields Empty rather than the next row up.
            string xPathRequest = string.Format(CultureInfo.InvariantCulture, "Conductor[@type='{0}']/Column[@number='{1}']/Iz[@value='{2}']", coreMetal, column, currentIz);

            XmlNode currentNode = this.CurrentTable.SelectSingleNode(xPathRequest);
            // NextSibling is the following XML node in document order. The table must therefore
            // hold consecutive Iz elements sorted by current, with no comments or text in between.
            if (currentNode != null && currentNode.NextSibling != null)
            {
               XmlNode nextNode = currentNode.NextSibling;

               CableIzAndSectionNormative result = new CableIzAndSectionNormative()
               {
                  IzNormativeRms = Double.Parse(nextNode.Attributes["value"].Value, CultureInfo.InvariantCulture),
                  NormativeSection = Double.Parse(nextNode.FirstChild.Value, CultureInfo.InvariantCulture),
               };

               return result;
            }
         }

         return CableIzAndSectionNormative.Empty;
      }

      #endregion // CurrentTables

      #region NormativePETable

      /// <summary>
      /// Reads the reference normative table. See <see cref="NFCNormativeTableEnum"/>.
      /// </summary>
      /// <param name="powerTransformerInsulation">The insulation.<see cref="MvLvPowerTransformerInsulation"/>.</param>
      /// <returns>The normative table to read.</returns>
      public static NFCNormativeTableEnum ReadNormativePESectionReferenceTable(MvLvPowerTransformerInsulation powerTransformerInsulation)
      {
         NFCNormativeTableEnum normativeTable = NFCNormativeTableEnum.NotApplicable;
         switch (powerTransformerInsulation)
         {
            // Vegetal oil selects 2B, while mineral oil and resin select 2A. Any other insulation
            // throws.
            case MvLvPowerTransformerInsulation.Vegetal:
               normativeTable = NFCNormativeTableEnum.T_2B;
               break;

            case MvLvPowerTransformerInsulation.Mineral:
            case MvLvPowerTransformerInsulation.Resin:
               normativeTable = NFCNormativeTableEnum.T_2A;
               break;

            default:
               throw new ArgumentOutOfRangeException("powerTransformerInsulation", "Should be Resin, Mineral oil or Vegetal oil");
         }

         return normativeTable;
      }

      /// <summary>
      /// Reads the normative PE section in a normative table.
      /// </summary>
      /// <param name="table">The normative table reference to use<see cref="NFCNormativeTableEnum"/>.</param>
      /// <param name="transformerPower">The transformer power.</param>
      /// <param name="protectionHTTypeOf">The HT protection type.</param>
      /// <param name="insulation">The insulation type.<see cref="CableInsulation"/>.</param>
      /// <param name="coreMetal">The core metal type.<see cref="DistributedConstantConductorCore"/>.</param>
      /// <param name="protectionHTTime">The protection tripping time.</param>
      /// <returns>The normative PE section.</returns>
      public double ReadNormativePESection(NFCNormativeTableEnum table, double transformerPower, string protectionHTTypeOf, CableInsulation insulation, DistributedConstantConductorCore coreMetal, double protectionHTTime)
      {
         if (table != NFCNormativeTableEnum.T_2A && table != NFCNormativeTableEnum.T_2B)
         {
            throw new ArgumentOutOfRangeException("table", "Table should be 2A or 2B");
         }

         // Strips the leading 'T' and '_' characters from the enum name. Example: "T_2A" becomes
         // "2A".
         string tableValue = table.ToString().TrimStart(new char[] { 'T', '_' });

         this.LoadTable(tableValue);

         double result = this.ReadNormativePESection(transformerPower, protectionHTTypeOf, insulation, coreMetal, protectionHTTime);
         if (double.IsNaN(result))
         {
            // Calculation with the IEC table bearing the same insulation number.
            CableInsulation checkEquivalence = InternationalIec.CableNormativeElement.GetInsulationEquivalence(insulation);

            result = this.ReadNormativePESection(transformerPower, protectionHTTypeOf, checkEquivalence, coreMetal, protectionHTTime);
         }

         if (double.IsNaN(result))
         {
            // A PE section that cannot be found, even through the IEC fallback, is returned as 0
            // instead of NaN or an exception. Callers must treat 0 as "not found".
            result = 0d;
         }

         return result;
      }

      /// <summary>
      /// Reads the normative PE section using seeked parameters.
      /// </summary>
      /// <param name="transformerPower">The transformer power.</param>
      /// <param name="protectionHTTypeOf">The HT protection type.</param>
      /// <param name="insulation">The insulation type.<see cref="CableInsulation"/>.</param>
      /// <param name="coreMetal">The core metal type.<see cref="DistributedConstantConductorCore"/>.</param>
      /// <param name="protectionHTTime">The protection tripping time.</param>
      /// <returns>The normative PE section.</returns>
      private double ReadNormativePESection(double transformerPower, string protectionHTTypeOf, CableInsulation insulation, DistributedConstantConductorCore coreMetal, double protectionHTTime)
      {
         var xPathRequest = string.Empty;
         switch (protectionHTTypeOf)
         {
            case "CircuitBreaker":
               // A circuit breaker selects its row by an exact tripping time. A fuse has no time
               // level, so protectionHTTime is ignored for fuses.
               xPathRequest = string.Format(CultureInfo.InvariantCulture, "Insulation[@type='{0}']/Protection[@type='{1}']/ConductorCore[@value='{2}']/ProtectionTime[@value='{3}']", insulation, protectionHTTypeOf, coreMetal, protectionHTTime);
               break;

            case "Fuse":
               xPathRequest = string.Format(CultureInfo.InvariantCulture, "Insulation[@type='{0}']/Protection[@type='{1}']/ConductorCore[@value='{2}']", insulation, protectionHTTypeOf, coreMetal);
               break;

            default:
               throw new ArgumentOutOfRangeException("protectionHTTypeOf", string.Format(CultureInfo.InvariantCulture, "Protection type should be either fuse or circuit breaker, got {0}", protectionHTTypeOf));
         }

         // The transformer power is rounded up to the next tabulated power under the chosen
         // protection node.
         var normativePower = this.DetermineNextNormativeValue(xPathRequest, "value", transformerPower);

         xPathRequest = string.Format(CultureInfo.InvariantCulture, "{0}/Power[@value='{1}']/Section/text()", xPathRequest, normativePower);

         return this.ReadXmlNodeValueAsDouble(xPathRequest, double.NaN);
      }
      #endregion // NormativePETable

      /// <summary>
      /// Reads the F1 temperature factor from the given reference table.
      /// </summary>
      /// <param name="referenceTable">The reference table (52K for air, 52L for ground).</param>
      /// <param name="ambientTemperatureAir">The ambient air temperature.</param>
      /// <param name="ambientTemperatureGround">The ambient ground temperature.</param>
      /// <param name="insulation">The insulation type.</param>
      /// <returns>The temperature factor, 1 when not applicable, -1 for an unsupported table.</returns>
      public double ReadF1Temperature(NFCNormativeTableEnum referenceTable, double ambientTemperatureAir, double ambientTemperatureGround, CableInsulation insulation)
      {
         double factor;
         switch (referenceTable)
         {
            case NFCNormativeTableEnum.NotApplicable:
               factor = 1d;
               break;

            case NFCNormativeTableEnum.table52K:
               // The enum member name is passed as a string and parsed back inside
               // ReadF1From52Kor52L. The air temperature goes with 52K and the ground temperature
               // with 52L.
               factor = this.ReadF1From52Kor52L(NFCNormativeTableEnum.table52K, ambientTemperatureAir, insulation.ToString());
               break;

            case NFCNormativeTableEnum.table52L:
               factor = this.ReadF1From52Kor52L(NFCNormativeTableEnum.table52L, ambientTemperatureGround, insulation.ToString());
               break;

            default:
               // -1 marks an unsupported table instead of throwing. It is not a valid factor, so
               // callers must check for it before multiplying.
               factor = -1d;
               break;
         }

         return factor;
      }

      #endregion // Service

   }
}
