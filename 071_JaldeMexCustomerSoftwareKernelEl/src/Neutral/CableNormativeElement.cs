#region Using directives



using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Xml;
using System.Xml.XPath;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral {
    /// <summary>
    /// Abstract class that provides access to the cable sizing part of the application's normative elements
    /// </summary>
    /// <remarks>
    /// Documentation review status: Draft
    /// </remarks>
    public abstract class CableNormativeElement : NormativeElementReader {
        #region Constructor
        /// <summary>
        /// Initializes an instance of the CableNormativeElement class
        /// </summary>
        protected CableNormativeElement()
            : base() {
            // Folder must end with a separator, because LoadTable hands it to
            // NormativeElementCache with the file name and its log message joins the two directly.
            Folder = "CableSizing" + System.IO.Path.DirectorySeparatorChar;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Read F1
        /// </summary>
        /// <param name="f1ReferenceTable">The f1 reference</param>
        /// <param name="ambientTemperatureAir">The ambient temperature in the air</param>
        /// <param name="ambientTemperatureGround">The ambient temeprature in the ground</param>
        /// <param name="insulationType">The insulation type</param>
        /// <returns>The value of F1</returns>
        public abstract double ReadF1(string f1ReferenceTable, double ambientTemperatureAir, double ambientTemperatureGround, string insulationType);

        /// <summary>
        /// Reads the F1 reference for the installation method
        /// </summary>
        public abstract string ReadF1Reference(string installationMethod);

        /// <summary>
        /// Read F2
        /// </summary>
        /// <param name="liveConductorType">the live conductor type</param>
        /// <param name="InstallationSystem">the installation system</param>
        /// <param name="SubInstallationSystem">The sub installation system</param>
        /// <param name="installationMethodNumberString">the installation method</param>
        /// <param name="ReferenceMethod">the reference method</param>
        /// <param name="ArrangementTrefoilOrFlat">the arrangement trefoil flat</param>
        /// <param name="ArrangementTouchingCircuit">the arrangement touching circuit</param>
        /// <param name="NumberOfTrays">the number of trays used</param>
        /// <param name="NumberOfTotalConductorInParallel">the number of total conductor in parallel</param>
        /// <returns>the F2 value</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "9#")]
        public abstract double ReadF2(
            CableLiveConductorType liveConductorType,
            string InstallationSystem,
            string SubInstallationSystem,
            string installationMethodNumberString,
            string ReferenceMethod,
            CableConductorArrangement? ArrangementTrefoilOrFlat,
            CableArrangementTouchingCircuit? ArrangementTouchingCircuit,
            int NumberOfTrays,
            int NumberOfTotalConductorInParallel,
            out string f2Reference);

        /// <summary>
        /// Read the F3 for the neutral conductor
        /// </summary>
        /// <param name="isTrin">Is the system TRIN</param>
        /// <param name="thdi">the thdi</param>
        /// <returns>the f3 factor</returns>
        public abstract double ReadF3NeutralThdi(bool isTrin, double thdi);

        /// <summary>
        /// Read F3, considering groundThermalResistivity
        /// </summary>
        public abstract double ReadF3RthSoil(string installationMethod, string installationMethodNumber, double cableDepth, double groundThermalResistivity);

        /// <summary>
        /// Reads the K3 value
        /// </summary>
        /// <param name="currentIn">The IN for which we want the value</param>
        /// <param name="isFuseProtected">Is the cable protected by a fuse</param>
        /// <returns>The K3 value</returns>
        public abstract double ReadK3(double currentIn, bool isFuseProtected);

        /// <summary>
        /// Read the normative section reference
        /// </summary>
        /// <param name="installationMethod">the installation method</param>
        /// <param name="insulationType">the insulation type</param>
        /// <param name="numberOfCores">the number of cores</param>
        /// <param name="conductorCore">the conductor core</param>
        /// <returns>the normative section or null</returns>
        public abstract string ReadNormativeSectionReference(string installationMethod, string insulationType, int numberOfCores, string conductorCore);

        /// <summary>
        /// Read the K for the protective conductor
        /// </summary>
        /// <param name="pEConductorType">the PE conductor type</param>
        /// <param name="insulationType">the insulation type</param>
        /// <param name="conductorCore">the conductor cores</param>
        /// <param name="isCsa300">true if the conductor is greater than 300mm²</param>
        /// <returns>the K value</returns>
        public abstract double ReadKForPeConductor(string pEConductorType, string insulationType, string conductorCore, bool isCsa300);

        /// <summary>
        /// Read the K for the phase conductor
        /// </summary>
        /// <param name="insulationType">the insulation type</param>
        /// <param name="conductorCore">the conductor cores</param>
        /// <param name="isCsa300">true if the conductor is greater than 300mm²</param>
        /// <returns>the K value</returns>
        public abstract double ReadKForPhaseConductor(string insulationType, string conductorCore, bool isCsa300);

        /// <summary>
        /// Read Iz for the CSA certain
        /// </summary>
        /// <returns>the Iz value</returns>
        public abstract double ReadIzFromCsa(
            string normativeSectionReferenceTable,
            string installationMethod,
            string installationMethodNumber,
            string conductorType,
            double currentCsa,
            int numberOfCores,
            string LiveConductorType,
            string ConductorArrangementTrefoilOrFlat,
            string arrangementHorizontalVertical);

        /// <summary>
        /// Read the maximum and minimum temperatures for the specified insulation
        /// and the kind of installation.
        /// </summary>
        /// <param name="cableInsulation">the insulation type</param>
        /// <param name="cableIsBuried">is the cable buried</param>
        /// <returns>the maximum and minimum temperatures</returns>
        public abstract DoubleBounds ReadTemperatureBounds(string cableInsulation, bool cableIsBuried);

        /// <summary>
        /// Reads the arrangement horizontal vertical applicable
        /// </summary>
        /// <param name="installationMethod"></param>
        /// <returns>list of combobox</returns>
        public ArrayList ArrangementHorizontalVerticalApplicable(string installationMethod) {
            // Loading ApplicableInstallation replaces this reader's current table. Later queries
            // on the instance run against it until the next LoadTable.
            ArrayList listInstallation = new ArrayList();
            string file = "ApplicableInstallation";
            LoadTable(file);
            // installationMethod is placed in the XPath literal unescaped. A value containing a
            // single quote ends the literal early and makes the query invalid.
            string query = "ArrangementHorizontalVertical[@value='" + installationMethod + "']";
            XmlNodeList node = GetNodes(query);
            // No match gives an empty list, not null.
            if (node != null && node.Count > 0) {
                for (int i = 0; i < node.Count; i++) {
                    if (node.Item(i).InnerText != null) {
                        try {
                            // Each entry pairs the raw node text, as the key, with its text from
                            // the resources dictionary, as the value. Entries keep document order.
                            DictionaryEntry listItem = new DictionaryEntry(node.Item(i).InnerText,
                                    ElectricalResourcesResources.Instance.Dictionary.GetString(node.Item(i).InnerText));
                            listInstallation.Add(listItem);
                        }
                        catch (System.Exception) {
                            throw;
                        }
                    }
                }
            }
            return listInstallation;
        }
        #endregion Methods
    }

}
