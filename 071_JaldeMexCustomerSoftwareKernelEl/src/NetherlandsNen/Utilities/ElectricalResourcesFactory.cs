#region

using System;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.NCover;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.NetherlandsNen.Utilities
{
    /// <summary>
    /// Electrical resources factory.
    /// Encapsulate object creation and normative data read.
    /// </summary>
    [CoverageExclude]
    public class ElectricalResourcesFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities.ElectricalResourcesFactory
    {
        /// <summary>
        /// Get the regulation area instailation norme
        /// </summary>
        public override string RegulationAreaInstallationNorme
        {
            get
            {
                // Identifies the Dutch installation standard used for this regulation area.
                return "NEN1010";
            }
        }

        #region Creator

        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected ElectricalResourcesFactory()
        {
        }
        #endregion

        #region Coefficients extration read section
        /// <summary>
        /// Read Cmax coeff in the coefficicient xml table.
        /// </summary>
        /// <returns> Return the Cmax coefficient.</returns>
        public override double RetrieveCmaxValue()
        {
            // The coefficients file is read before every lookup, and each override below relies on
            // that order before touching CoefficientsList. A missing node makes SelectSingleNode
            // return null and the InnerXml access throw.
            ReadCoefficientsFile();
            string nodeSelectorCCA = "VoltageFactor/Cmax";
            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(nodeSelectorCCA).InnerXml, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Read Cmin coefficient in the coefficient xml table.
        /// </summary>
        /// <returns>Return the Cmin coefficient.</returns>
        public override double RetrieveCminValue()
        {
            ReadCoefficientsFile();
            string nodeSelectorCCA = "VoltageFactor/Cmin";
            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(nodeSelectorCCA).InnerXml, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Read M coeff in the coefficient xml table.
        /// </summary>
        /// <returns>Return the M coefficient.</returns>
        public override double RetrieveMValue()
        {
            ReadCoefficientsFile();
            string nodeSelectorCCA = "EmptyLoadFactor/M";
            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(nodeSelectorCCA).InnerXml, CultureInfo.InvariantCulture);
        }

        #endregion

        #region cable

        /// <summary>
        /// Get the cable resitvity.
        /// </summary>
        /// <returns>Return the cable resitvity.</returns>
        /// <param name="core">Core aluminium for Aluminium wire, copper for Copper wire. </param>
        public override double RetrieveCableResistivity(string core)
        {
            this.ReadCoefficientsFile();
            return this.ReadCableResistivity(core);
        }

        /// <summary>
        /// Get cable reactivity.
        /// </summary>
        /// <param name="conductorType">Single or multicore.</param>
        /// <param name="arrangment">Include neutral, exclude neutral.</param>
        /// <returns>Return the cable reactivity.</returns>
        public override double RetrieveCableReactivity(string conductorType, string arrangment)
        {
            this.ReadCoefficientsFile();
            return this.ReadCableReactance(conductorType, arrangment);
        }

        /// <summary>
        /// Retrieve the number max for the cable touching ciruits number factor.
        /// </summary>
        /// <returns>Return the max of the cable touching circuits number factor table.</returns>
        public override int RetrieveCableTouchingCircuitsMaxNumber()
        {
            this.ReadCoefficientsFile();
            string nodeSelectorCCA = "CableSizing/NumberCableMax";
            return Convert.ToInt32(CoefficientsList.CreateNavigator().SelectSingleNode(nodeSelectorCCA).InnerXml, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Retrieve the number max for the cable possible solution number factor.
        /// </summary>
        /// <returns> Return the max of the cable solution number factor table.</returns>
        public override int RetrieveCableSolutionMaxNumber()
        {
            this.ReadCoefficientsFile();
            string nodeSelectorCCA = "CableSizing/NumberSolutionMax";
            return Convert.ToInt32(CoefficientsList.CreateNavigator().SelectSingleNode(nodeSelectorCCA).InnerXml, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Read the value of the correction factor defined by the old K3 table.
        /// </summary>
        /// <param name="currentIn">The nominal current. </param>
        /// <param name="isGgDiazed">GL DIAZED fuse or not. </param>
        /// <returns>The K3 value. </returns>
        /// <exception cref="System.ArgumentException">Default value on K3 column when the current is out of range. </exception>
        public override double RetrieveCableK3Coeff(double currentIn, bool isGgDiazed)
        {
            this.ReadCoefficientsFile();
            return this.ReadCableK3Table(currentIn, isGgDiazed);
        }

        /// <summary>
        /// Read the value of the correction factor deduced from THDI.
        /// </summary>
        /// <param name="isTrin">Three phase or not. </param>
        /// <param name="THDI">The given THDI value. </param>
        /// <returns>The f3 value for Neutral. </returns>
        /// <exception cref="System.ArgumentException">Default value on F3 Neutral column. </exception>
        public override double RetrieveCableF3NeutralTHDI(bool isTrin, double THDI)
        {
            this.ReadCoefficientsFile();
            return this.ReadCableF3NeutralTHDITable(isTrin, THDI);
        }

        /// <summary>
        /// Return value on the specific column depending of the given type of harmonics in DEVIS NEN 4FT 05.2009.
        /// </summary>
        /// <param name="isSymetric">boolean value of symetry. </param>
        /// <returns>Return the coefficeient for F3 value depending on the symetry of the cable. </returns>
        public override double ReadCableFSymetryTable(bool isSymetric)
        {
            // Not applicable.
            return 1.0;
        }

        /// <summary>
        /// Read the explosive coeff table value from the xml file.
        /// </summary>
        /// <param name="isExplosive">If the location is explosive or not. </param>
        /// <returns>The explosive factor fo cable sizing. </returns>
        public override double ReadCableF3ExplosionCoeff(bool isExplosive)
        {
            // No explosive-location derating applies under these rules, so the result is always 1
            // regardless of the input.
            return 1.0;
        }

        /// <summary>
        /// Read coefficients in the coeff table from the xml file.
        /// </summary>
        /// <param name="isPEInclude">If the neutral is include or not. </param>
        /// <param name="conductorCore">The conductor core.</param>
        /// <returns>The coefficient k. </returns>
        public override double ReadCableCoeffk(bool isPEInclude, string conductorCore)
        {
            this.ReadCoefficientsFile();
            // Boolean.ToString gives "True" or "False", so the XML attribute must use that exact
            // capitalisation. The conductorCore value must also match the table text exactly.
            string nodeSelectorCCA = "CableDiscontinuityKFactor/PEInclude[@value='" + isPEInclude.ToString() + "']/ConductorCore[@value='" + conductorCore + "']";
            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(nodeSelectorCCA).InnerXml, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Creation method

        /// <summary>
        /// Create a new Netherlands Nen cable normative element.
        /// </summary>
        /// <returns>Netherlands Nen cable normative element</returns>
        protected override Neutral.CableNormativeElement CreateCableNormativeElement()
        {
            // Creates the Dutch element, which is resolved within this namespace.
            return new CableNormativeElement();
        }
        #endregion
    }
}
