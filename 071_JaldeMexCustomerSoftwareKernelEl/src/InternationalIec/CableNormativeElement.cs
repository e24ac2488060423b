using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec
{
    using Neutral;

    /// <summary>
    /// Specifies that this contains the information required to determine the result of the cable sizing process multiple.
    /// </summary>
    /// <remarks>
    /// <para>

    /// This class determines the values required for the reference cable factors, from standard IEC 60a-52, 

    /// according to defined parameters.

    /// Notes-
    /// 52-56 = Operating conditions for which reference values are specified 

    /// for current-carrying capacities.

    /// SS 52- = Operating conditions for which specific reference values are specified 

    /// for current-carrying capacities.

    /// Iz = table 52H

    /// Iz = Table 52.1

    /// table52d = tableG52.8

    /// E.g.           :3 conductors or 2 conductors with earth a.c.

    /// 

    /// Consider a circuit comprising 3 single-core XLPE insulated 

    /// cables installed flat on non-perforated cable tray 

    /// with horizontal spacing between cables 2 DMax and 

    /// 40 cables in 2 layers:

    /// Table B.52.1  ->    Method C

    ///                         XLPE and EPR insulated cable 

    ///                         ->  no. 11         ->      multi- Core cables.......

    /// 

    /// Table -B.52.17->      Number of cables = 40, no. 2

    ///                             -> Layers               Reduction factors

    /// 

    /// </para>

    /// </remarks>
    public class CableNormativeElement : Neutral.CableNormativeElement
    {
        /// <summary>
        /// No influence
        /// </summary>
        protected const double NO_FACTOR = 1;

        /// <summary>
        /// Max authorized number of cable
        /// </summary>
        protected const int MAX_NUMBER_OF_CABLE = 20;

        #region Constructor

        /// <summary>
        /// Protected constructor. This allow to create this instance only from a factory.
        /// </summary>
        protected internal CableNormativeElement()
        {
            // NO_FACTOR is used until ReadF1 succeeds, and F1Reference is empty until
            // ReadF1Reference has run.
            F1 = NO_FACTOR;
            F1Reference = string.Empty;
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets and sets the F2Item.
        /// </summary>
        protected string F2Item { get; set; }

        /// <summary>
        /// Gets and sets the F3 Soil thermal resistivity.
        /// </summary>
        protected double F3SoilThermalResistivity { get; set; }

        /// <summary>
        /// Gets and sets the F1 Reference.
        /// </summary>
        protected string F1Reference { get; set; }

        /// <summary>
        /// Gets and sets the F1.
        /// </summary>
        protected double F1 { get; set; }

        #endregion

        #region Methods

        ///<summary>
        /// Read the F1 reference table - Standard IEC60364-52
        ///</summary>
        ///<param name="installationMethod">The installation method.</param>
        public override string ReadF1Reference(string installationMethod)
        {
            string tableName = "B-52-1";
            try
            {
                this.LoadTable(tableName);
                // The method name is concatenated into the XPath, so a value containing a quote
                // breaks the expression.
                string expression = "ReferenceMethodOfInstallation[@type='" + installationMethod + "']/AmbientTemperatureFactor";
                F1Reference = this.ReadXmlNodeInnerText(expression);
            }
            catch (Exception exception)
            {
                // Only the message survives the rewrap: the exception type and stack of the
                // original error are lost.
                throw new ArgumentException(exception.Message);
            }
            return F1Reference;
        }

        /// <summary>
        /// Reads the temperature bounds.
        /// </summary>
        /// <param name="cableInsulation">The cable insulation report.</param>
        /// <param name="cableIsBuried">if set to <c>true</c> [cable is buried].</param>
        /// <returns></returns>
        public override DoubleBounds ReadTemperatureBounds(string cableInsulation, bool cableIsBuried)
        {
            // Enum.Parse throws for names not in CableInsulation, and the parsed name is what goes
            // into the XPath.
            CableInsulation cableInsulationEnum = (CableInsulation)Enum.Parse(typeof(CableInsulation), cableInsulation);
            // Buried cables use the ground-temperature table B-52-15, and all others use the air
            // table B-52-14.
            string tableName = cableIsBuried ? "B-52-15" : "B-52-14";
            this.LoadTable(tableName);
            string baseExpression = "Insulation[@type='" + cableInsulationEnum + "']";

            // The bounds are the first and last Temperature entries, so the XML must list
            // temperatures in ascending order.
            string expression = baseExpression + "/Temperature[position()=1]";

            double lowerBound = Convert.ToDouble(this.ReadXmlAttribute(expression, "value"), CultureInfo.InvariantCulture);

            expression = baseExpression + "/Temperature[position()=last()]";

            double upperBound = Convert.ToDouble(this.ReadXmlAttribute(expression, "value"), CultureInfo.InvariantCulture);

            return new DoubleBounds(lowerBound, upperBound);
        }

        /// <summary>
        /// Read F1 Factor. 
        /// </summary>
        /// <param name="f1ReferenceTable">The f1 reference table.</param>
        /// <param name="ambientTemperatureAir">The ambient temperature air.</param>
        /// <param name="ambientTemperatureGround">The ambient temperature ground.</param>
        /// <param name="insulationType">Type of the insulation.</param>
        /// <returns>
        ///    Read F1 Factor from IEC 60364-52 (Iz= Table 52.2) 
        /// </returns>
        public override double ReadF1(string f1ReferenceTable, double ambientTemperatureAir, double ambientTemperatureGround, string insulationType)
        {
            try
            {
                // The insulation string is used verbatim in the XPath. ReadTemperatureBounds first
                // parses it as a CableInsulation, but this method does not.
                string localInsualationType = insulationType;
                this.LoadTable(f1ReferenceTable);
                string xpathExpressionBase = "Insulation[@type='" + localInsualationType + "']";
                // The choice between air and ground temperature depends only on the table name.
                // Any table other than B-52-15 uses the air temperature.
                double normativeAmbientTemperature = GetNormativeAmbientTemperature(f1ReferenceTable, ambientTemperatureAir, ambientTemperatureGround);
                string xpathExpression = xpathExpressionBase + "/Temperature[position()=1]";
                double minTemperature = Convert.ToDouble(this.ReadXmlAttribute(xpathExpression, "value"), CultureInfo.InvariantCulture);

                xpathExpression = xpathExpressionBase + "/Temperature[position()=last()]";

                var maxTemperature = Convert.ToDouble(this.ReadXmlAttribute(xpathExpression, "value"), CultureInfo.InvariantCulture);

                var msgLocalizer = ElectricalResourcesResources.Instance.Dictionary;

                // A temperature below the table only produces warnings. The lookup still continues
                // and reads the first tabulated temperature at or above the value.
                if (normativeAmbientTemperature < minTemperature)
                {
                    MessagesNotifier.Instance.Notify(MessageBehavior.Warning, new LocalizedMessage("MES_PBTEMP", msgLocalizer));
                    MessagesNotifier.Instance.Notify(MessageBehavior.Warning, new LocalizedMessage("MES_CALCTEMP", msgLocalizer));
                }

                // Above the table range a warning is raised and the factor for the highest
                // tabulated temperature is used.
                if (normativeAmbientTemperature > maxTemperature)
                {
                    MessagesNotifier.Instance.Notify(MessageBehavior.Warning, new LocalizedMessage("RES_TEMPAMBISOLANT", msgLocalizer));
                }

                // The ambient temperature is rounded to the next tabulated temperature, or to the
                // highest one when it is above the table. For example, 32 °C with steps 30 and 35
                // reads the 35 °C factor.
                double currentTemperature = this.DetermineNextOrHighestNormativeValue(xpathExpressionBase, "value", normativeAmbientTemperature);

                // The temperature is formatted invariantly so the attribute match works whatever
                // the current culture is. This needs the XML values to be written the same way,
                // for example "35" and not "35.0".
                xpathExpressionBase = xpathExpressionBase + "/Temperature[@value='" + currentTemperature.ToString(CultureInfo.InvariantCulture) + "']";
                F1 = Convert.ToDouble(this.ReadXmlNodeInnerText(xpathExpressionBase), CultureInfo.InvariantCulture);
            }
            catch (Exception exception)
            {
                throw new ArgumentException(exception.Message);
            }

            return F1;
        }

        private static double GetNormativeAmbientTemperature(string f1ReferenceTable, double ambientTemperatureAir, double ambientTemperatureGround)
        {
            double ambientTemperature = ambientTemperatureAir;
            switch (f1ReferenceTable)
            {
                case "B-52-14":
                    ambientTemperature = ambientTemperatureAir;
                    break;
                case "B-52-15":
                    ambientTemperature = ambientTemperatureGround;
                    break;
                default:
                    break;
            }

            return ambientTemperature;
        }

        /// <summary>
        /// Reads the F2 factor.
        /// </summary>
        /// <param name="liveConductorType">Table selection among 
        ///                     -->  no. 11         ->      multi- Core cables.......
        ///                     -->  no. 12         ->  single core cables.......</param>
        /// <param name="InstallationSystem">The installation system.</param>
        /// <param name="SubInstallationSystem">The sub installation system for selection of tables A52-20 or A52-21</param>
        /// <param name="installationMethodNumberString">Installation method number</param>
        /// <param name="ReferenceMethod">The reference method.</param>
        /// <param name="ArrangementTrefoilOrFlat">The arrangement trefoil OR flat.</param>
        /// <param name="ArrangementTouchingCircuit">The arrangement touching around circuit.</param>
        /// <param name="NumberOfTrays">The number of trays.</param>
        /// <param name="NumberOfTotalConductorInParallel">Number of cable having same length and section</param>
        /// <param name="f2Reference">Reference table selected. This is used only for unit testing.</param>
        /// <returns>
        ///                 Reads the F2 factor from IEC60364-52</returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "9#")]
        public override double ReadF2(CableLiveConductorType liveConductorType, string InstallationSystem, string SubInstallationSystem, string installationMethodNumberString
            , string ReferenceMethod, CableConductorArrangement? ArrangementTrefoilOrFlat, CableArrangementTouchingCircuit? ArrangementTouchingCircuit, int NumberOfTrays, int NumberOfTotalConductorInParallel, out string f2Reference)
        {
            // f2Reference stays "NA" whenever no table is read, for example when the factor is
            // NO_FACTOR.
            f2Reference = "NA";
            int installationMethodNumber = int.Parse(installationMethodNumberString, CultureInfo.InvariantCulture);

            // The value -1 is returned unchanged for combinations that no branch handles, such as
            // method C with numbers other than 20, 21, 23 and 30, or F with numbers other than 31
            // to 35.
            double f2 = -1;

            // Methods 57 and 58 get no grouping reduction whatever the reference method is, and
            // this check runs before the reference method is examined.
            if (installationMethodNumber == 57 || installationMethodNumber == 58)
            {
                f2 = NO_FACTOR;
            }
            else if (ReferenceMethod == "A1" || ReferenceMethod == "A2" || ReferenceMethod == "B1" || ReferenceMethod == "B2")
            {
                var aux = this.ReadF2GroupFromA_52_17(NumberOfTotalConductorInParallel, 1);
                f2 = aux;
                f2Reference = "B-52-17";
            }
            else if (ReferenceMethod == "C")
            {
                if (installationMethodNumber == 20 || installationMethodNumber == 30)
                {
                    f2 = ReadF2GroupFromA_52_17(NumberOfTotalConductorInParallel, 2);
                    f2Reference = "B-52-17";

                }
                else if (installationMethodNumber == 21 || installationMethodNumber == 23)
                {
                    f2 = ReadF2GroupFromA_52_17(NumberOfTotalConductorInParallel, 3);
                    f2Reference = "B-52-17";
                }
            }
            else if ((ReferenceMethod == "D1") || (ReferenceMethod == "D2"))
            {
                // Any system value other than "Without_fixings", including null, takes the
                // with-fixing path and reads B-52-19.
                if (InstallationSystem == "Without_fixings")
                {
                    if (ArrangementTouchingCircuit == CableArrangementTouchingCircuit.alone)
                    {
                        f2 = NO_FACTOR;
                    }
                    else
                    {
                        f2 = ReadF2GroupFromA_52_18(NumberOfTotalConductorInParallel, ArrangementTouchingCircuit);
                        f2Reference = "B-52-18";
                    }
                }
                else//with fixing
                {
                    if (ArrangementTouchingCircuit == CableArrangementTouchingCircuit.alone)
                    {
                        f2 = NO_FACTOR;
                    }
                    else
                    {
                        f2 = ReadF2GroupFromA_52_19(NumberOfTotalConductorInParallel, ArrangementTouchingCircuit, liveConductorType);
                        f2Reference = "B-52-19";
                    }
                }
            }
            else if (ReferenceMethod == "E")
            {
                if (installationMethodNumber == 31)
                {
                    // Method E31 leaves B-52-20 for row 4 of B-52-17 when there are more than 6
                    // spaced cables or more than 9 touching ones. Otherwise B-52-20 is read with
                    // the count capped at 9.
                    if ((NumberOfTotalConductorInParallel > 6) && !ArrangementTouchingCircuit.ToString().Equals("cables_touching"))
                    {
                        f2 = ReadF2GroupFromA_52_17(NumberOfTotalConductorInParallel, 4);
                        f2Reference = "B-52-17";
                    }
                    else if ((NumberOfTotalConductorInParallel > 9) && ArrangementTouchingCircuit.ToString().Equals("cables_touching"))
                    {
                        f2 = ReadF2GroupFromA_52_17(NumberOfTotalConductorInParallel, 4);
                        f2Reference = "B-52-17";
                    }
                    else
                    {
                        // Limit F2 calcul to 9 number of cable max.
                        f2 = ReadF2GroupFromA_52_20(SubInstallationSystem, installationMethodNumber, ArrangementTouchingCircuit, NumberOfTrays, Math.Min(9,NumberOfTotalConductorInParallel));
                        f2Reference = "B-52-20";
                    }
                }
                else if (installationMethodNumber == 32 || installationMethodNumber == 33 || installationMethodNumber == 34)
                {
                    // Same switch to B-52-17 as for E31, but using row 5 for methods 32 to 34.
                    if ((NumberOfTotalConductorInParallel > 6) && !ArrangementTouchingCircuit.ToString().Equals("cables_touching"))
                    {
                        f2 = ReadF2GroupFromA_52_17(NumberOfTotalConductorInParallel, 5);
                        f2Reference = "B-52-17";
                    } 
                    else if ((NumberOfTotalConductorInParallel > 9) && ArrangementTouchingCircuit.ToString().Equals("cables_touching"))
                    {
                        f2 = ReadF2GroupFromA_52_17(NumberOfTotalConductorInParallel, 5);
                        f2Reference = "B-52-17";
                    }
                    else
                    {
                        // Limit F2 calcul to 9 number of cable max.
                        f2 = ReadF2GroupFromA_52_20(SubInstallationSystem, installationMethodNumber, ArrangementTouchingCircuit, NumberOfTrays,  Math.Min(9, NumberOfTotalConductorInParallel));
                        f2Reference = "B-52-20";
                    }
                } 
                else if (installationMethodNumber == 35)
                {
                    var aux = this.ReadF2GroupFromA_52_17(NumberOfTotalConductorInParallel, 1);
                    f2 = aux;
                    f2Reference = "B-52-17";
                }
                else
                {
                    // The remaining E methods return immediately from row 5 of B-52-17 without
                    // reaching the common return.
                    f2Reference = "B-52-17";
                    return this.ReadF2GroupFromA_52_17(NumberOfTotalConductorInParallel, 5);
                }
            }
            else if (ReferenceMethod == "F")
            {
                if (installationMethodNumber == 31)
                {
                    // A vertical perforated tray with flat touching cables uses B-52-21 only below
                    // 3 cables, while other arrangements use it below 4. Everything else falls
                    // through to row 4 of B-52-17.
                    if ((NumberOfTotalConductorInParallel < 3) && (SubInstallationSystem == "on_vertical_perforated_tray") && (ArrangementTrefoilOrFlat == CableConductorArrangement.flat_touching))
                    {
                        f2 = ReadF2GroupFromA_52_21(SubInstallationSystem, installationMethodNumber, ArrangementTrefoilOrFlat, NumberOfTrays, Math.Min(3, NumberOfTotalConductorInParallel));
                        f2Reference = "B-52-21";
                    }
                    else if ((NumberOfTotalConductorInParallel < 4) && !((SubInstallationSystem == "on_vertical_perforated_tray") && (ArrangementTrefoilOrFlat == CableConductorArrangement.flat_touching)))
                    {
                        f2 = ReadF2GroupFromA_52_21(SubInstallationSystem, installationMethodNumber, ArrangementTrefoilOrFlat, NumberOfTrays, Math.Min(3, NumberOfTotalConductorInParallel));
                        f2Reference = "B-52-21";
                    }
                    else
                    {
                        f2 = ReadF2GroupFromA_52_17(NumberOfTotalConductorInParallel, 4);
                        f2Reference = "B-52-17";
                    }
                }
                else if ((installationMethodNumber == 32) || (installationMethodNumber == 34))
                {
                    if (NumberOfTotalConductorInParallel < 4)
                    {
                        f2 = ReadF2GroupFromA_52_21(SubInstallationSystem, installationMethodNumber, ArrangementTrefoilOrFlat, NumberOfTrays, Math.Min(3, NumberOfTotalConductorInParallel));
                        f2Reference = "B-52-21";
                    }
                    else
                    {
                        f2 = ReadF2GroupFromA_52_17(NumberOfTotalConductorInParallel, 5);
                        f2Reference = "B-52-17";
                    }
                }
                else if (installationMethodNumber == 33)
                {
                    // Method F33 reads B-52-17 row 5 with one tray and B-52-21 with more.
                    // Math.Min(3, n) caps the count, and the B-52-21 search rounds it up if
                    // needed.
                    if (NumberOfTrays == 1)
                    {
                        f2 = ReadF2GroupFromA_52_17(NumberOfTotalConductorInParallel, 5);
                        f2Reference = "B-52-17";
                    }
                    else
                    {
                        f2 = ReadF2GroupFromA_52_21(SubInstallationSystem, installationMethodNumber, ArrangementTrefoilOrFlat, NumberOfTrays, Math.Min(3, NumberOfTotalConductorInParallel));
                        f2Reference = "B-52-21";
                    }
                }
                else if (installationMethodNumber == 35)
                {
                    f2 = ReadF2GroupFromA_52_17(NumberOfTotalConductorInParallel, 1);
                    f2Reference = "B-52-17";
                }
            }
            else if (ReferenceMethod == "G")
            {
                f2 = NO_FACTOR;
            }
            else
            {
                // Reference methods outside A1 to G are rejected rather than given a default
                // factor.
                throw new NotSupportedException();
            }

            return f2;
        }

        /// <summary>
        /// Reads the F2 group for validation purpose of reference table.
        /// </summary>
        /// <param name="installationMethod">The installation method.</param>
        /// <param name="installationNumber">Installation method number.</param>
        /// <returns>
        /// Reference method
        /// </returns>
        public virtual string ReadF2GroupReferenceTableFromA_52_1(string installationMethod, string installationNumber)
        {
            if (installationMethod == null)
            {
                throw new ArgumentNullException("installationMethod", "This is mandatory parameter");
            }

            string f2ReferenceTable = null;
            this.LoadTable("B-52-1");

            // The "find a match on installation method number" is first tested as long as warranty of compatibility with existing software
            if (!string.IsNullOrEmpty(installationNumber))
            {
                string methodNumberXPath = string.Format(
                    CultureInfo.InvariantCulture,
                    @"ReferenceMethodOfInstallation[@type='{0}']/GroupReductionFactor[@InstallationMethodNumber='{1}']",
                    installationMethod, installationNumber);
                f2ReferenceTable = this.ReadXmlNodeInnerText(methodNumberXPath);
            }

            if (f2ReferenceTable == null)
            {
                string expression = "ReferenceMethodOfInstallation[@type='" + installationMethod + "']/GroupReductionFactor";
                f2ReferenceTable = this.ReadXmlNodeInnerText(expression);
            }

            return f2ReferenceTable;
        }

        /// <summary>
        ///  <para>
        ///      Read the F2 factor from "A_52_17" table
        ///  </para>
        /// </summary>
        /// <param name="cablesNumber">The cables number in circuit.</param>
        /// <param name="tableItemIndex">
        ///                  Reference method according to <see cref="InstallationMethods"></see>: value = 
        ///                         Item value="1">Methods A, B, C and E for horizontal cable arrangement - 
        ///                                        - Cables in single layer on a flat wall - floor or unperforated tray - 
        ///                         Item value="2">Method C - Cables bunched.....
        ///                         Item value="3">Method C - Cables bunched.....
        ///                         Item value="4">For touching F31.......
        ///                         Item value="5">For touching F32, F33 and F34  Reference.......
        /// </param>
        /// <returns>
        ///    Reads the F2 factor from IEC60364-52 (Iz= Table 52.2) depending on installation method and cables number.
        /// </returns>
        public virtual double ReadF2GroupFromA_52_17(int cablesNumber, int tableItemIndex)
        {
            this.LoadTable("B-52-17");
            string xpathExpressionBase = string.Format(CultureInfo.InvariantCulture, "Item[@value='{0}']", tableItemIndex);
            // Rounds the cable count to the next tabulated value, or to the highest one when the
            // count is above every entry. For example, 7 cables with counts 6 and 9 read 9.
            var cablesNumberAdjusted = this.DetermineNextOrHighestNormativeValue(xpathExpressionBase, "value", cablesNumber);
            var xpathExpression = string.Format(CultureInfo.InvariantCulture, "{0}/CablesNumber[@value='{1}']", xpathExpressionBase, cablesNumberAdjusted);
            return Convert.ToDouble(this.ReadXmlNodeInnerText(xpathExpression), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Read the F2 factor from "A_52_18" table
        /// </summary>
        /// <param name="cablesNumber">The number of cables .</param>
        /// <param name="arrangementTouchingCircuit">The cable arrange type</param>
        /// <returns>
        /// Reads the F2 factor from IEC60364-52 Table C52-18 depending on cable number  and 
        /// arrange type selected.
        /// </returns>
        public double ReadF2GroupFromA_52_18(int cablesNumber, CableArrangementTouchingCircuit? arrangementTouchingCircuit)
        {
            return this.ReadF2GroupFromA_52_18(cablesNumber, GetCableToCableClearance(arrangementTouchingCircuit));
        }

        /// <summary>
        /// Gets the cable to cable clearance.
        /// </summary>
        /// <param name="arrangementTouchingCircuit">The arrangement touching circuit.</param>
        /// <returns></returns>
        public static string GetCableToCableClearance(CableArrangementTouchingCircuit? arrangementTouchingCircuit)
        {
            // A null arrangement is rejected, as any unknown enum value is in the default case.
            // The returned strings must match the DistanceBetweenCable and DuctClearance attribute
            // values in the XML.
            if (arrangementTouchingCircuit == null)
            {
                throw new NotSupportedException();
            }
            
            switch (arrangementTouchingCircuit)
            {
                case CableArrangementTouchingCircuit.cables_touching:
                    return "Nil";
                case CableArrangementTouchingCircuit.cables_spaced_of_0_dot_125m:
                    return "D125";
                case CableArrangementTouchingCircuit.cables_spaced_of_0_dot_25m:
                    return "D250";
                case CableArrangementTouchingCircuit.cables_spaced_of_0_dot_5m:
                    return "D500";
                case CableArrangementTouchingCircuit.cables_spaced_of_1_diameter:
                    return "OneCableDiameter";
                case CableArrangementTouchingCircuit.cables_spaced_of_1m:
                    return "D1000";
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Read the F2 factor from "A_52_18" table
        /// </summary>
        /// <param name="cablesNumber">The number of cables .</param>
        /// <param name="cableToCableClearance">
        /// The distance between two cables, which can be "Nil", "D125", "D250", "D500", "OneCableDiameter", "D1000".
        /// </param>
        /// <returns>
        /// Reads the F2 factor from IEC60364-52 Table C52-18 depending on cable number  and 
        /// arrange type selected.
        /// </returns>
        public virtual double ReadF2GroupFromA_52_18(int cablesNumber, string cableToCableClearance)
        {
            // B-52-18 is read only by exact cable count, and counts above 20 are rejected before
            // the table is loaded. Counts up to 20 with no row end in the empty-result error
            // below.
            if (cablesNumber > MAX_NUMBER_OF_CABLE)
            {
                throw new ArgumentException("cablesNumber is " + cablesNumber.ToString(CultureInfo.InvariantCulture) + " superior to " + MAX_NUMBER_OF_CABLE + " maximum expected");
            }

            this.LoadTable("B-52-18");
            string xPath =
                string.Format(
                    CultureInfo.InvariantCulture,
                    "NumberOfCircuits[@value='{0}']/DistanceBetweenCable[@value='{1}']",
                    cablesNumber, cableToCableClearance);

            string d_xpath = this.ReadXmlNodeInnerText(xPath);
            double f2 = double.NaN;

            // An exact lookup with no rounding, so a cable count or clearance missing from the
            // table throws here.
            if (string.IsNullOrEmpty(d_xpath))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "Cannot find a value for parameters ({0}, {1}, {2})", cablesNumber, cableToCableClearance, "B-52-18"));
            }

            f2 = Convert.ToDouble(d_xpath, CultureInfo.InvariantCulture);
            return f2;
        }

        /// <summary>
        /// Read the F2 factor from "A_52_19" table
        /// </summary>
        /// <param name="cablesNumber">The number of cables .</param>
        /// <param name="cableArrangementTouchingCircuit">The cable arrangement type.</param>
        /// <param name="cableLiveConductorType">Type of conductor</param>
        /// <returns>Reads the F2 factor from Table A.52-19 depending on a number of devices or groups of cables,</returns>
        public double ReadF2GroupFromA_52_19(int cablesNumber, 
            CableArrangementTouchingCircuit? cableArrangementTouchingCircuit, CableLiveConductorType cableLiveConductorType)
        {
            return this.ReadF2GroupFromA_52_19(
                cablesNumber, GetCableToCableClearance(cableArrangementTouchingCircuit), cableLiveConductorType.ToString());
        }

        /// <summary>
        /// Read the F2 factor from "A_52_19" table
        /// </summary>
        /// <param name="cablesNumber">The number of cables .</param>
        /// <param name="ductToDuctClearance">
        /// The distance between two trenches, which can be "Nil", "D125", "D250", "D500", "OneCableDiameter", "D1000".
        /// </param>
        /// <param name="conductorType">Indicate the type of conductor we are using.
        /// Value can be  multicore or singlecore  
        /// </param>
        /// <returns>
        /// Reads the F2 factor from Table A.52-19 depending on a number of devices or groups of cables,
        /// </returns>
        /// <remarks>
        ///  Table reference number: C-52-19
        ///  Ducts On Wall Surface Or Embedded
        ///  reference methods B-4, B-5 and B-6
        ///  Group reduction factors for circuits of cables enclosed in identical non-metallic ducts buried in thermally 
        ///  conductive soil.
        /// </remarks>
        public virtual double ReadF2GroupFromA_52_19(int cablesNumber, string ductToDuctClearance, string conductorType)
        {
            this.LoadTable("B-52-19");
            string xPath =
                  string.Format(
                      CultureInfo.InvariantCulture,
                      "DuctClearance[@value='{0}']/NumberOfCables[@value='{1}']/ConductorType[@value='{2}']",
                      ductToDuctClearance, cablesNumber, conductorType);
            string d_xpath = this.ReadXmlNodeInnerText(xPath);
            double f2 = double.NaN;

            // Exact lookup on clearance, count and conductor type. Any missing combination throws.
            if (string.IsNullOrEmpty(d_xpath))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "Cannot find a value for parameters ({0}, {1}, {2}, {3})", cablesNumber, ductToDuctClearance, conductorType, "B-52-19"));
            }

            f2 = Convert.ToDouble(d_xpath, CultureInfo.InvariantCulture);
            return f2;
        }

        /// <summary>
        /// Read the F2 factor from "A_52_20" table
        /// </summary>
        /// <param name="subInstallationMethod">The installation method, can be <see cref="UndergroundDuctSystem"></see> or <see cref="OverheadCableSystem"></see> </param>
        /// <param name="methodNumber">The installation method number which can be 31, 32, 33, 34</param>
        /// <param name="arrangementTouchingCircuit">The arrangement of conductor</param>
        /// <param name="numberOfTray">Number of tray</param>
        /// <param name="numberOfCable">Number of cables</param>
        /// <returns>
        /// Reads the F2 factor from Table A.52-20 depending on a number of cables group in free in air method,
        /// </returns>
        /// <remarks>
        ///  Table reference number: B-52-20
        ///  Multi-Core Cables method 31, 32, 33, 34 On Perforated Cable Trays
        ///  reference method E
        ///  Group reduction factors for one multi-core cable or one group of single core cables (circuit group)
        ///  in free air - to be used with current - carrying capacities for reference methods E
        /// </remarks>
        public virtual double ReadF2GroupFromA_52_20(string subInstallationMethod, int methodNumber, CableArrangementTouchingCircuit? arrangementTouchingCircuit, int numberOfTray, int numberOfCable)
        {
            if (arrangementTouchingCircuit == null)
            {
                throw new NotSupportedException();
            }

            int cableNumbers = numberOfCable;
            string xpathArrangementTouchingCircuit = null;
            bool isReferenceFound = false;
            double f2 = double.NaN;

            if (arrangementTouchingCircuit == CableArrangementTouchingCircuit.cables_touching)
            {
                xpathArrangementTouchingCircuit = "Touching";
            }
            else
            {
                xpathArrangementTouchingCircuit = "Spaced";
            }

            this.LoadTable("B-52-20");

            // The cable count is raised one at a time until the table has an entry for it, so a
            // missing count rounds up to the next tabulated one. The loop stops after
            // MAX_NUMBER_OF_CABLE (20). For example, 5 cables with only 4 and 6 tabulated read the
            // factor for 6.
            for (; !isReferenceFound && cableNumbers <= MAX_NUMBER_OF_CABLE; cableNumbers++)
            {
                string subInstallation_xpath =
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "SubInstallationMethod[contains(@value,'{0}')]/InstallationMethod[contains(@value,'{1}')]/TouchingOrSpaced[@value='{2}']/NumberOfTrays[@value='{3}']/NumberOfCables[@value='{4}']/text()",
                        subInstallationMethod,
                        methodNumber,
                        xpathArrangementTouchingCircuit,
                        numberOfTray,
                        cableNumbers);

                string d_xpath = this.ReadXmlNodeValue(subInstallation_xpath, null);

                if (!string.IsNullOrEmpty(d_xpath))
                {
                    f2 = Convert.ToDouble(d_xpath, CultureInfo.InvariantCulture);
                    isReferenceFound = true;
                }
            }

            // if xpath expression is not found
            if (double.IsNaN(f2))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "Cannot find a value for parameters ({0}, {1}, {2}, {3}, {4})", subInstallationMethod, methodNumber, xpathArrangementTouchingCircuit, numberOfTray, cableNumbers));
            }

            return f2;
        }

        /// <summary>
        /// Reads the F2 factor from A_52_21.
        /// </summary>
        /// <param name="subInstallationMethod">Installation sub category , can be on_horizontal_perforated_tray or on_vertical_perforated_tray</param>
        /// <param name="methodNumber">Installation method number </param>
        /// <param name="arrangementTrefoilOrFlat">cable arrangement in tray</param>
        /// <param name="numberOfTray">Tray number</param>
        /// <param name="numberOfCable">Cable number</param>
        /// <returns>
        /// Factor F2 for table c52-21.
        /// </returns>
        /// <remarks>
        ///  Table reference number: B-52-21
        ///  TRAYS
        ///  reference method F
        ///  Group reduction factors for one, multi-core cable or circuit group of laid on - 
        ///  perforated or non - perforated - wire mesh trays or on ladder or cleats in free air - 
        ///  to be used with current - carrying capacities for reference method F, single - core cables Also apply to the values given in Table B.52.17 for the installation reference methods E and F.
        /// </remarks>
        public virtual double ReadF2GroupFromA_52_21(string subInstallationMethod, int methodNumber, CableConductorArrangement? arrangementTrefoilOrFlat, int numberOfTray, int numberOfCable)
        {
            if (arrangementTrefoilOrFlat == null)
            {
                throw new NotSupportedException();
            }

            int cableNumbers = numberOfCable;
            bool isReferenceFound = false;
            double f2 = double.NaN;
            this.LoadTable("B-52-21");

            // Same upward search as in B-52-20: the first tabulated cable count at or above
            // numberOfCable, up to 20.
            for (; !isReferenceFound && cableNumbers <= MAX_NUMBER_OF_CABLE; cableNumbers++)
            {
                string subInstallation_xpath =
                string.Format(
                    CultureInfo.InvariantCulture,
                    "SubInstallationMethod[contains(@value,'{0}')]/InstallationMethod[contains(@value,'{1}')]/ConductorArrangementTrefoilOrFlat[@value='{2}']/NumberOfTrays[@value='{3}']/NumberOfCables[@value='{4}']/text()",
                    subInstallationMethod,
                    methodNumber,
                    arrangementTrefoilOrFlat.Value,
                    numberOfTray,
                    cableNumbers);

                string d_xpath = this.ReadXmlNodeValue(subInstallation_xpath, null);

                if (!string.IsNullOrEmpty(d_xpath))
                {
                    f2 = Convert.ToDouble(d_xpath, CultureInfo.InvariantCulture);
                    isReferenceFound = true;
                }
            }

            // if xpath expression is not found
            if (double.IsNaN(f2))
            {
                throw new ArgumentException(
                    string.Format( CultureInfo.InvariantCulture, 
                    "Cannot find a value in NormativeTable.A_52_21 for parameters (subInstallationMethod={0}, methodNumber={1}, arrangementTrefoilOrFlat={2}, numberOfTray={3}, NumberOfCables={4} to {5})",
                    subInstallationMethod, methodNumber, arrangementTrefoilOrFlat, numberOfTray, numberOfCable, cableNumbers));
            }

            return f2;
        }

        /// <summary>
        /// Read the F3 factor from Normative Tables A-52-3 or A-52-4 according <paramref name="isTrin"/>
        /// </summary>
        /// <param name="isTrin">The condition if I is for neutral conductor.</param>
        /// <param name="thdi">The thdi harmonic number used for the electrical protection.</param>
        /// <returns></returns>
        public override double ReadF3NeutralThdi(bool isTrin, double thdi)
        {
            return ElectricalResourcesFactory.Instance.RetrieveCableF3NeutralTHDI(isTrin, thdi);
        }

        /// <summary>
        /// Read the F3 factor from IEC60364-52
        /// 
        /// </summary>
        /// <param name="installationMethod">The A52-1 installation method table</param>
        /// <param name="installationMethodNumber">The installation method number A-52-1 </param>
        /// <param name="cableDepth">The cable depth.</param>
        /// <param name="groundThermalResistivity">The ground thermal resistivity.</param>
        /// <returns>
        /// Returns the F3 factor.
        /// </returns>
        public override double ReadF3RthSoil(string installationMethod, string installationMethodNumber, double cableDepth, double groundThermalResistivity)
        {
            // the table A52-1 using installationMethodNumber are : 61,62,63,71,72,73,74,75.
            // This parameter is required later.
            return ReadF3RthSoil(installationMethod, cableDepth, groundThermalResistivity);
        }

        /// <summary>
        /// Read the F3 factor from IEC60364-52
        /// 
        /// </summary>
        /// <param name="installationMethod">The A52-1 installation method table</param>
        /// <param name="cableDepth">The cable depth.</param>
        /// <param name="groundThermalResistivity">The ground thermal resistivity.</param>
        /// <returns>
        /// For D1 or D2 : 
        /// Returns the F3 factor by reading the A.52-16.
        /// For the other methods nothing to read in tables but returns 1.0
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// installationMethod - Installation method is mandatory
        /// </exception>
        public virtual double ReadF3RthSoil(string installationMethod, double cableDepth, double groundThermalResistivity)
        {
            if (string.IsNullOrEmpty(installationMethod))
            {
                throw new ArgumentNullException("installationMethod", "Installation method is mandatory");
            }

            // Only the buried methods D1 and D2 depend on soil resistivity. Every other method
            // returns NO_FACTOR without loading a table.
            if (!installationMethod.Equals("D1") && !installationMethod.Equals("D2"))
            {
                return NO_FACTOR;
            }

            // The A52-16 is used for other methods.
            string tableFileName = "B-52-16";
            // The XPath here is absolute, starting from the Table root, unlike the relative
            // expressions used elsewhere.
            var xpath = @"/Table[@id='" + tableFileName + "']/InstallationMethod[@name='" + installationMethod + "']";
            return this.ReadF3RthSoilFromXmlTable(tableFileName, xpath, groundThermalResistivity);
        }

        /// <summary>
        /// Read the table factor from Normative Tables
        /// </summary>
        /// <param name="tableFileName">The table File Name.</param>
        /// <param name="tableXPath">The table XPath</param>
        /// <param name="groundThermalResistivity">The ground thermal resistivity.</param>
        /// <returns>
        /// Returns the F3 factor by reading the tables.
        /// </returns>
        protected virtual double ReadF3RthSoilFromXmlTable(string tableFileName, string tableXPath, double groundThermalResistivity)
        {
            this.LoadTable(tableFileName);

            // Resistivity rounds up to the next tabulated value, or to the highest one when it is
            // above the table.
            var nextOrHighestNormativeValue = this.DetermineNextOrHighestNormativeValue(tableXPath, "value", groundThermalResistivity);

            var xpathExpression = string.Format(CultureInfo.InvariantCulture, "{0}/ThermalResistivity[@value='{1}']", tableXPath, nextOrHighestNormativeValue);

            return Convert.ToDouble(this.ReadXmlNodeInnerText(xpathExpression), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Read the K3 factor from Normative Tables
        /// Special K3 Coefficient if we have over currentDropOut and fuse protection
        /// </summary>
        /// <param name="currentIn" />
        /// <param name="isFuseProtected"></param>
        /// <returns></returns>
        public override double ReadK3(double currentIn, bool isFuseProtected)
        {
            return ElectricalResourcesFactory.Instance.RetrieveCableK3Coeff(currentIn, isFuseProtected);
        }

        #region Iz Methods

        /// <summary>
        /// Read normative section reference given installation method number
        /// </summary>
        /// <param name="installationMethod">Installation method defining one table reference</param>
        /// <param name="insulationType">The insulation type.</param>
        /// <param name="numberOfCores">Number of cores</param>
        /// <param name="conductorCore">Is CONDUCTOR_IN_TREFOIL or CONDUCTOR_FLAT_TOUCHING</param>
        /// <returns>
        /// Result value
        /// </returns>
        public override string ReadNormativeSectionReference(string installationMethod, string insulationType, int numberOfCores, string conductorCore)
        {
            string normativeSectionReferenceTable = string.Empty;
            string tableName = "B-52-1";

            try
            {
                this.LoadTable(tableName);

                string xpathExpressionBase = string.Format(CultureInfo.InvariantCulture, "ReferenceMethodOfInstallation[@type='{0}']/CurrentCarryingCapacitiesForSingleCircuits/Insulation[@type='{1}']/NumberOfCores[@value='{2}']",
                                                      installationMethod, 
                                                      GetInsulationEquivalence(insulationType),
                                                      numberOfCores.ToString(CultureInfo.InvariantCulture));

                if (installationMethod != null)
                {
                    // Only methods E, F and G use a further level that selects the arrangement by
                    // conductorCore.
                    if (installationMethod == "E" || installationMethod == "F" || installationMethod == "G")
                    {
                        xpathExpressionBase = xpathExpressionBase + "/InsulationType[@value='" + conductorCore + "']";
                    }
                }

                normativeSectionReferenceTable = this.ReadXmlNodeInnerText(xpathExpressionBase);
            }
            catch (Exception exception)
            {
                // When numberOfCores is 1 or less an ArgumentOutOfRangeException is thrown and
                // immediately caught by the inner catch. So every failure ends as an
                // ArgumentException whose parameter name is the original message. For larger core
                // counts the same ArgumentException is thrown after the inner block.
                try
                {
                    if (numberOfCores <= 1)
                    {
                        throw new ArgumentOutOfRangeException("numberOfCores", exception.Message);
                    }
                }
                catch
                {
                    throw new ArgumentException("ReadNormativeSectionReferenceException", exception.Message);
                }

                throw new ArgumentException("ReadNormativeSectionReferenceException", exception.Message);
            }

            return normativeSectionReferenceTable;
        }

        /// <summary>
        /// Determine the column given the Method.
        /// </summary>
        /// <param name="numberOfCores">The number of cores.</param>
        /// <param name="ConductorArrangementTrefoilOrFlat"></param>
        /// <param name="arrangementHorizontalVertical"></param>
        /// <param name="installationReferenceMethod"></param>
        /// <returns>
        /// returned column
        /// </returns>
        protected static string DetermineColumnForNormativeIzAndSectionTable(int numberOfCores, string ConductorArrangementTrefoilOrFlat, string arrangementHorizontalVertical, string installationReferenceMethod)
        {
            // An empty column is returned when the core count or arrangement matches no case. For
            // example, E with 4 cores gives an empty column, and the XPath then selects
            // Section[@Column=''].
            string column = string.Empty;
            switch (installationReferenceMethod)
            {
                case "E":
                    if (numberOfCores == 2)
                        column = "2";
                    if (numberOfCores == 3)
                        column = "3";
                    break;

                case "F":
                    if (numberOfCores == 2)
                        column = "4";
                    if (numberOfCores == 3)
                    {
                        if ((ConductorArrangementTrefoilOrFlat == CableConductorArrangement.in_trefoil.ToString()))
                            column = "5";
                        if ((ConductorArrangementTrefoilOrFlat == CableConductorArrangement.flat_touching.ToString()))
                            column = "6";
                    }
                    break;
                case "G":
                    if (arrangementHorizontalVertical == CableArrangementHorizontalVertical.Horizontal.ToString())
                        column = "7";
                    if (arrangementHorizontalVertical == CableArrangementHorizontalVertical.Vertical.ToString())
                        column = "8";
                    break;
                default:
                    // Only methods E, F and G have columns in tables B-52-10 to B-52-13. Any other
                    // method is logged and then rejected.
                    string errorMessage = "Installation reference methode should be E, F, G and was" + installationReferenceMethod;
                    Logger.WriteExceptionLogEntry(ModuleEnum.ElectricalResources, errorMessage);
                    throw new ArgumentOutOfRangeException(errorMessage);
            }
            return column;
        }

        /// <summary>
        /// Read Normative Table 
        /// </summary>
        /// <param name="currentIz">The current Iz.</param>
        /// <param name="normativeSectionReferenceTable">The Normative Iz and Section Reference Table.</param>
        /// <param name="installationReferenceMethod">Installation Reference Method</param>
        /// <param name="conductorType">Conductor Type: CopperConductor or AluminiumtConductor.</param>
        /// <param name="numberOfCores">The Number Of Cores.</param>
        /// <param name="ConductorArrangementTrefoilOrFlat">Conductor Arrangement</param>
        /// <param name="arrangementHorizontalVertical">Horizontal or vertical arrangement</param>
        /// <returns>
        /// Returns the section and IT from the normative Iz and Section Reference Table.
        /// </returns>
        public virtual CableIzAndSectionNormative ReadNextNormativeIzAndSectionTable(
            double currentIz,
            string normativeSectionReferenceTable, string installationReferenceMethod, string conductorType, int numberOfCores, string ConductorArrangementTrefoilOrFlat, string arrangementHorizontalVertical)
        {
            string xpathExpression = "";
            string column = string.Empty;

            var localNormativeSectionReferenceTable = normativeSectionReferenceTable;
            // A reference such as "B-52-3§4" carries the column after '§'. Only the first
            // character after '§' is taken, so the column must be a single character. IndexOf > 0
            // means a leading '§' is not split.
            if (normativeSectionReferenceTable != null && normativeSectionReferenceTable.Length > 0 && normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal) > 0)
            {
                localNormativeSectionReferenceTable = normativeSectionReferenceTable.Substring(0, normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal));
                column = normativeSectionReferenceTable.Substring(normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal) + 1, 1);
            }

            try
            {

                if (localNormativeSectionReferenceTable != null)
                {
                    // Table names outside both case groups leave xpathExpression empty, and the
                    // lookups further down run against an empty expression.
                    switch (localNormativeSectionReferenceTable)
                    {
                        case "B-52-2":
                        case "B-52-3":
                        case "B-52-4":
                        case "B-52-5":
                            xpathExpression = string.Format(CultureInfo.InvariantCulture, "Conductor[@type='{0}']/InstallationMethod[@name='{1}']/Column[@value='{2}']", conductorType, installationReferenceMethod, column);
                            break;

                        case "B-52-10":
                        case "B-52-11":
                        case "B-52-12":
                        case "B-52-13":
                            var calculatedcolumn = DetermineColumnForNormativeIzAndSectionTable(numberOfCores, ConductorArrangementTrefoilOrFlat, arrangementHorizontalVertical, installationReferenceMethod);
                            xpathExpression = string.Format(CultureInfo.InvariantCulture, "Section[@Column='{0}']", calculatedcolumn);
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                throw new ArgumentException(exception.Message);
            }

            string tableReferenceForIzAndSection = localNormativeSectionReferenceTable;

            this.LoadTable(tableReferenceForIzAndSection);
            CableIzAndSectionNormative result = new CableIzAndSectionNormative();

            // Searches from currentIz + 1, so the value at currentIz itself is never returned and
            // the result is the next normative current strictly above the one already held. For
            // example a currentIz of 57 starts the search at 58.
            var nextNormalized = this.DetermineNextNormativeValue(xpathExpression, "value", currentIz + 1);

            // NaN means no normative value lies above the requested one, so a result with both
            // fields set to NaN is returned instead of throwing. Callers must test for NaN.
            if (double.IsNaN(nextNormalized))
            {
                result = new CableIzAndSectionNormative();
                result.IzNormativeRms = double.NaN;
                result.NormativeSection = double.NaN;
                return result;
            }

            xpathExpression = xpathExpression + "/CurrentCarryingCapacity[@value='" + nextNormalized.ToString(CultureInfo.InvariantCulture) + "']";

            XPathNavigator xPathNavigator = this.GetNode(xpathExpression).CreateNavigator();
            result.IzNormativeRms = Convert.ToDouble(xPathNavigator.GetAttribute("value", ""), CultureInfo.InvariantCulture);
            result.NormativeSection = Convert.ToDouble(xPathNavigator.Value, CultureInfo.InvariantCulture);

            return result;
        }

        /// <summary>
        /// Read Normative Table and return directly the Iz and section value
        /// </summary>
        /// <param name="normativeSectionReferenceTable">The cable Iz and Section Reference.</param>
        /// <param name="installationReferenceMethod">Installation Reference Method</param>
        /// <param name="conductorType">Conductor Type: CopperConductor or AluminiumtConductor.</param>
        /// <param name="iz">The current rms.</param>
        /// <param name="numberOfCores">Number of Cores</param>
        /// <param name="ConductorArrangementTrefoilOrFlat">Conductor Arrangement</param>
        /// <param name="izTolerance">The default tolerance for current normalized in percentage.</param>
        /// <param name="arrangementHorizontalVertical">Horizontal or vertical arrangement</param>
        /// <param name="readLastPosition">If true, do not search the next normalized value for <paramref name="iz"/> but read the last</param>
        /// <returns>
        /// Returns the section and IT from the normative Iz and Section Reference Table.
        /// </returns>
        public virtual CableIzAndSectionNormative ReadNormativeIzAndSectionTable(string normativeSectionReferenceTable, string installationReferenceMethod, string conductorType, double iz, int numberOfCores, string ConductorArrangementTrefoilOrFlat, double izTolerance, string arrangementHorizontalVertical, bool readLastPosition)
        {
            // Lowers the requested current by the tolerance percentage before searching, so a
            // slightly short normative value still matches. For example iz = 100 and izTolerance =
            // 5 give 95.
            double izToCheckWithTolerance = iz - (iz * izTolerance) / 100;
            string xpathExpression = "";
            string column = string.Empty;

            var localNormativeSectionReferenceTable = normativeSectionReferenceTable;
            // Same split as in ReadNextNormativeIzAndSectionTable: the table name comes before '§'
            // and a single column character comes after it.
            if (normativeSectionReferenceTable != null && normativeSectionReferenceTable.Length > 0 && normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal) > 0)
            {
                localNormativeSectionReferenceTable = normativeSectionReferenceTable.Substring(0, normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal));
                column = normativeSectionReferenceTable.Substring(normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal) + 1, 1);
            }

            try
            {

                if (localNormativeSectionReferenceTable != null)
                {
                    switch (localNormativeSectionReferenceTable)
                    {
                        case "B-52-2":
                        case "B-52-3":
                        case "B-52-4":
                        case "B-52-5":
                        // B-52-6 is accepted here but not in ReadNextNormativeIzAndSectionTable or
                        // ReadIzFromCsa, so those two leave the XPath empty for that table.
                        case "B-52-6" :
                            xpathExpression = string.Format(CultureInfo.InvariantCulture, "Conductor[@type='{0}']/InstallationMethod[@name='{1}']/Column[@value='{2}']", conductorType, installationReferenceMethod, column);
                            break;

                        case "B-52-10":
                        case "B-52-11":
                        case "B-52-12":
                        case "B-52-13":
                            var calculatedcolumn = DetermineColumnForNormativeIzAndSectionTable(numberOfCores, ConductorArrangementTrefoilOrFlat, arrangementHorizontalVertical, installationReferenceMethod);
                            xpathExpression = string.Format(CultureInfo.InvariantCulture, "Section[@Column='{0}']", calculatedcolumn);
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                throw new ArgumentException(exception.Message);
            }

            string tableReferenceForIzAndSection = localNormativeSectionReferenceTable;

            this.LoadTable(tableReferenceForIzAndSection);
            CableIzAndSectionNormative result = new CableIzAndSectionNormative();

            if (!readLastPosition)
            {
                // NaN here means no normative current in the column reaches the tolerance-adjusted
                // value. Both result fields are then NaN rather than an exception.
                var normativeValue = this.DetermineNextNormativeValue(xpathExpression, "value", izToCheckWithTolerance);
                if (double.IsNaN(normativeValue))
                {
                    result = new CableIzAndSectionNormative();
                    result.IzNormativeRms = double.NaN;
                    result.NormativeSection = double.NaN;
                    return result;
                }
                xpathExpression = xpathExpression + "/CurrentCarryingCapacity[@value='" + normativeValue.ToString(CultureInfo.InvariantCulture) + "']";
            }
            else
            {
                // With readLastPosition the requested current is ignored and the last
                // CurrentCarryingCapacity entry of the column is read. This is how
                // ReadNormativeMaxSection gets the largest section.
                xpathExpression += "/CurrentCarryingCapacity[position()=last()]";
            }

            XPathNavigator xPathNavigator = this.GetNode(xpathExpression).CreateNavigator();
            result.IzNormativeRms = Convert.ToDouble(xPathNavigator.GetAttribute("value", ""), CultureInfo.InvariantCulture);
            result.NormativeSection = Convert.ToDouble(xPathNavigator.Value, CultureInfo.InvariantCulture);

            return result;
        }

        /// <summary>
        /// Reads the normative maximum section from <see cref="ReadNormativeIzAndSectionTable(string,string,string,double,int,string,double,string,bool)"/>
        /// </summary>
        /// <param name="normativeSectionReferenceTable">The normative section reference table to read.</param>
        /// <param name="installationMethod">The installation method to calculate the maxium section .</param>
        /// <param name="conductorType">Type of the conductor to read</param>
        /// <param name="numberOfCores">The number of cores to find a section</param>
        /// <param name="ConductorArrangementTrefoilOrFlat">Conductor arrangement, commonly flat or in trefoil specified for normative section</param>
        /// <param name="arrangementHorizontalVertical">Horizontal or vertical arrangement</param>
        /// <returns>
        /// The maximum section value to be found.
        /// </returns>
        public double ReadNormativeMaxSection(string normativeSectionReferenceTable, string installationMethod, string conductorType, int numberOfCores, string ConductorArrangementTrefoilOrFlat, string arrangementHorizontalVertical)
        {
            // The current and the tolerance are passed as zero because readLastPosition = true
            // makes the lookup ignore them.
            return this.ReadNormativeIzAndSectionTable(normativeSectionReferenceTable, installationMethod, conductorType, 0, numberOfCores, ConductorArrangementTrefoilOrFlat, 0, arrangementHorizontalVertical, true).NormativeSection;
        }

        /// <summary>
        /// Read Normative Table and return directly the IT number from  Section
        /// </summary>
        /// <param name="normativeSectionReferenceTable">The normative Section Table to read.</param>
        /// <param name="installationMethod">The installation Method.</param>
        /// <param name="installationMethodNumber">Installation Method Number, used only to determined direct selected insulation table.</param>
        /// <param name="conductorType">Type of the conductor: It can be CopperConductor or AluminiumtConductor.</param>
        /// <param name="currentCsa">The current for the cable normalized X95% = Ik.</param>
        /// <param name="numberOfCores">Number of Cores[2-3]</param>
        /// <param name="ConductorArrangementTrefoilOrFlat">Conductor Arrangement: It can be CONDUCTOR_IN_TREFOIL or CONDUCTOR_FLAT_TOUCHING</param>
        /// <param name="LiveConductorType">Type of the conductor: It can be Multi_core or One_core</param>
        /// <param name="arrangementHorizontalVertical">Horizontal or Vertical arrangement [Single Phase or 3 Phases]</param>
        /// <returns>
        /// Section value
        /// </returns>
        public override double ReadIzFromCsa(
            string normativeSectionReferenceTable, string installationMethod, string installationMethodNumber, string conductorType, double currentCsa,
            int numberOfCores, string LiveConductorType, string ConductorArrangementTrefoilOrFlat, string arrangementHorizontalVertical)
        {
            string xpathExpression = "";
            try
            {

                string column = string.Empty;

                var localNormativeSectionReferenceTable = normativeSectionReferenceTable;
                // Same '§' split. Without a '§' the column stays empty and the B-52-2..5 XPath
                // then matches no column.
                if (normativeSectionReferenceTable != null && normativeSectionReferenceTable.Length > 0 && normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal) > 0)
                {
                    localNormativeSectionReferenceTable = normativeSectionReferenceTable.Substring(0, normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal));
                    column = normativeSectionReferenceTable.Substring(normativeSectionReferenceTable.IndexOf("§", StringComparison.Ordinal) + 1, 1);
                }

                if (localNormativeSectionReferenceTable != null)
                {
                    switch (localNormativeSectionReferenceTable)
                    {
                        case "B-52-2":
                        case "B-52-3":
                        case "B-52-4":
                        case "B-52-5":
                            var tableReferenceForIzAndSection = localNormativeSectionReferenceTable;
                            LoadTable(tableReferenceForIzAndSection);
                            xpathExpression = "Conductor[@type='" + conductorType + "']/InstallationMethod[@name='" + installationMethod + "']/Column[@value='" + column + "']";
                            break;

                        case "B-52-10":
                        case "B-52-11":
                        case "B-52-12":
                        case "B-52-13":
                            string calculatedcolumn = string.Empty;
                            // Only Multi_core compares equal here, so every other live conductor
                            // type takes the single-core columns 4 to 8.
                            if (LiveConductorType == CableLiveConductorType.Multi_core.ToString())
                            {
                                if (numberOfCores == 2)
                                    calculatedcolumn = "2";
                                if (numberOfCores == 3)
                                    calculatedcolumn = "3";
                            }
                            else
                            {
                                if (numberOfCores == 2)
                                    calculatedcolumn = "4";
                                if (numberOfCores == 3)
                                {
                                    if (ConductorArrangementTrefoilOrFlat == CableConductorArrangement.in_trefoil.ToString())
                                    {
                                        calculatedcolumn = "5";
                                        // A trefoil arrangement is moved to column 6 whenever the
                                        // installation method number has any horizontal/vertical
                                        // arrangement applicable.
                                        if (this.ArrangementHorizontalVerticalApplicable(installationMethodNumber).Count > 0)
                                            calculatedcolumn = "6";
                                    }
                                    if (ConductorArrangementTrefoilOrFlat == CableConductorArrangement.flat_touching.ToString())
                                    {
                                        calculatedcolumn = "6";
                                    }
                                    // Spaced flat arrangements choose column 7 for Horizontal and
                                    // column 8 for anything else, including an empty or null
                                    // arrangement string.
                                    if (ConductorArrangementTrefoilOrFlat == CableConductorArrangement.flat_spaced.ToString())
                                    {
                                        if (arrangementHorizontalVertical == CableArrangementHorizontalVertical.Horizontal.ToString())
                                            calculatedcolumn = "7";
                                        else
                                            calculatedcolumn = "8";
                                    }
                                }
                            }

                            var tableReferenceForIzAndSection2 = localNormativeSectionReferenceTable;
                            LoadTable(tableReferenceForIzAndSection2);
                            xpathExpression = "Section[@Column='" + calculatedcolumn + "']";
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                throw new ArgumentException(exception.Message);
            }

            // The XPath is chosen inside the try block, but the read happens outside it, so read
            // failures are not rewrapped as ArgumentException.
            var result = this.GetChildNodes(xpathExpression);

            double itNumber = 0.0;
            // The nodes are walked in document order, and the loop stops at the first entry whose
            // inner text exceeds currentCsa. The attribute "value" of the last entry that did not
            // exceed it is returned, and 0.0 is returned when even the first entry exceeds it. For
            // example, entries 1.5→19, 2.5→26 and 4→35 with currentCsa 3 return 26. This relies on
            // the entries being in ascending order of section.
            foreach (XmlNode node in result)
            {
                if (Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture) > currentCsa)
                {
                    break;
                }

                itNumber = Convert.ToDouble(node.Attributes["value"].Value, CultureInfo.InvariantCulture);
            }

            return itNumber;
        }

        #endregion

        #region KC Methods

        /// <summary>
        /// Read optimum result from the normative table
        /// </summary>
        /// <param name="insulationType"></param>
        /// <param name="conductorCore"></param>
        /// <param name="isCsa300"></param>
        /// <returns></returns>
        public override double ReadKForPhaseConductor(string insulationType, string conductorCore, bool isCsa300)
        {
            string insulationMatching = "";
            // Pvc is split by the 300 section limit into "Pvc+300" and "Pvc-300". Other listed
            // insulations keep their own names, and the rest are mapped through their equivalence
            // first.
            CableInsulation cableInsulation = (CableInsulation)Enum.Parse(typeof(CableInsulation), insulationType);
            switch (cableInsulation)
            {
                case CableInsulation.Pvc:
                    if (isCsa300)
                    {
                        insulationMatching = "Pvc+300";
                    }
                    else
                    {
                        insulationMatching = "Pvc-300";
                    }
                    break;

                case CableInsulation.PR:
                    insulationMatching = cableInsulation.ToString();
                    break;

                case CableInsulation.Rubber70:
                    insulationMatching = cableInsulation.ToString();
                    break;

                case CableInsulation.MineralWithPvc:
                    insulationMatching = cableInsulation.ToString();
                    break;

                case CableInsulation.NakedMineral:
                    insulationMatching = cableInsulation.ToString();
                    break;

                // default value if insulation is not available
                default:

                    // Equivalence with other insulation
                    var reader = new InsulationMatchingReader();
                    insulationMatching = reader.GetInsulationEquivalence(insulationType);
                    // An insulation equivalent to Pvc also needs the 300 split so that it matches
                    // the table 43A keys.
                    if (insulationMatching == CableInsulation.Pvc.ToString())
                    {
                        if (isCsa300)
                        {
                            insulationMatching = "Pvc+300";
                        }
                        else
                        {
                            insulationMatching = "Pvc-300";
                        }
                    }
                    break;
            }

            this.LoadTable("43A");
            string expression = string.Format(
                CultureInfo.InvariantCulture, 
                "ConductorCore[@value='{0}']/ConductorInsulation[@value='{1}']", 
                conductorCore, 
                insulationMatching);
            string valueString = this.ReadXmlNodeInnerText(expression);
            if (string.IsNullOrEmpty(valueString))
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "No value K1 for the parameters ({0},{1})", insulationType, conductorCore));
            }

            return Convert.ToDouble(valueString, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Read the Coefficient of Table 43A
        /// </summary>
        /// <param name="pEConductorType">Type of PE you want to read.</param>
        /// <param name="insulationType">Insulation type : PVC -3 , EPR - XLPE</param>
        /// <param name="conductorCore">Number of core - 2,3 or 4</param>
        /// <param name="isCsa300">true fro CSA 300, false else</param>
        public override double ReadKForPeConductor(string pEConductorType, string insulationType, string conductorCore, bool isCsa300)
        {
            double factor = 1;
            string tableName = string.Empty;

            try
            {

                CablePEConductorType cablePEConductorType =
                    (CablePEConductorType)Enum.Parse(typeof(CablePEConductorType), pEConductorType);
                // PE types with no case leave tableName empty, and LoadTable then receives an
                // empty name.
                switch (cablePEConductorType)
                {
                    case CablePEConductorType.IncludedPE:
                        tableName = "A.54.4";
                        break;

                    case CablePEConductorType.SeparatedPE:
                        tableName = "A.54.2";
                        break;

                    case CablePEConductorType.NakedPE:
                        tableName = "A.54.3";
                        break;

                    case CablePEConductorType.SeparateNakedPE:
                        tableName = "A.54.3";
                        break;

                    case CablePEConductorType.MetalSheath:
                        tableName = "A.54.5";
                        break;
                }

                this.LoadTable(tableName);

                // This XPath union matches either a k placed directly under Conductor or the one
                // under the section-range node, so tables with and without the CSA300/CSANormal
                // split both work.
                string xPath = "(Insulation[@type='" + GetInsulationEquivalence(insulationType) + "']/Conductor[@type='" + conductorCore + "']";
                if (isCsa300)
                {
                    xPath = xPath + "/k)|" + xPath + "/CSA300/k)";
                }
                else
                {
                    xPath = xPath + "/k)|" + xPath + "/CSANormal/k)";
                }

                factor = Convert.ToDouble(this.ReadXmlNodeInnerText(xPath), CultureInfo.InvariantCulture);
            }
            catch (Exception exception)
            {
                throw new ArgumentException(exception.Message);
            }

            return factor;
        }

        /// <summary>
        /// Gets the insulation equivalence.
        /// </summary>
        /// <param name="insulationMaterial">The insulation material.</param>
        /// <returns>
        /// Get the equivalence with the insulation wanted.
        /// </returns>
        protected static string GetInsulationEquivalence(string insulationMaterial)
        {
            if (string.IsNullOrEmpty(insulationMaterial))
            {
                throw new ArgumentNullException("insulationMaterial", "insulationMaterial is mandatory to find an equivalence");
            }

            return (ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateInsulationMatchingReader() as InsulationMatchingReader).GetInsulationEquivalence(insulationMaterial);
        }

        /// <summary>
        /// Returns Insulation Equivalence
        /// </summary>
        /// <param name="insulationMaterial"></param>
        /// <returns></returns>
        protected static CableInsulation GetInsulationEquivalence(CableInsulation insulationMaterial)
        {
            var equivalence = (ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateInsulationMatchingReader() as InsulationMatchingReader).GetInsulationEquivalence(insulationMaterial.ToString());

            // The equivalence string must name a CableInsulation member exactly, since the parse
            // is case-sensitive and throws otherwise.
            return (CableInsulation)Enum.Parse(typeof(CableInsulation), equivalence, false);
        }

        /// <summary>
        /// Gets the if switching of tables required.
        /// </summary>
        /// <param name="referenceMethod">The reference method.</param>
        /// <param name="installationNumber">The installation number.</param>
        /// <returns></returns>
        public virtual bool GetIfSwitchingOfTablesRequired(string referenceMethod, int installationNumber)
        {
            // Both lists hold the same numbers. The method returns true only for reference methods
            // E and F with installation numbers 31 to 34.
            var magicMathodNumber1 = new[] { 31, 32, 33, 34 }; //See C.52.17 - F31 ,F32, F33, F34 => 17
            var magicMathodNumber2 = new[] { 31, 32, 33, 34 }; //See C.52.20

            // Switch from B-52-20 - Cables multicore methodNumber 31, 32,33,34, on perforated tray to >> B-52-17 if more than 6 methods
            if ((referenceMethod == "F") && magicMathodNumber1.Contains(installationNumber))
            {
                return true;
            }

            // Switch from B-52-21 - multicore or single cables, methodNumber 31, 32,33,34,35 arrangement vertical, in struct not touched to >> B-52-17 if more than 6 methods, horizontal spaced
            if ((referenceMethod == "E") && magicMathodNumber2.Contains(installationNumber))
            {
                return true;
            }

            return false;
        }

        #endregion

        #endregion
    }
}
