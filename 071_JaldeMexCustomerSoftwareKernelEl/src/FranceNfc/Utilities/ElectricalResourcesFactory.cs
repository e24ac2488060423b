namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.Utilities
{
    using System;
    using System.Globalization;
    using System.Xml.XPath;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

    /// <summary>
    /// French coefficient factory; each method reloads the coefficients file, then reads one value
    /// by XPath.
    /// </summary>
    public class ElectricalResourcesFactory : EuropeCenelec.Utilities.ElectricalResourcesFactory
    {
        public ElectricalResourcesFactory()
        {
        }



        public override double RetrieveCmaxValue()
        {
            this.ReadCoefficientsFile();
            string xpathExpression = "VoltageFactor/Cmax";
            // A missing node makes SelectSingleNode return null, so reading InnerXml throws; the
            // file must contain every path used here.
            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(xpathExpression).InnerXml, CultureInfo.InvariantCulture.NumberFormat);
        }


        public override double RetrieveCminValue()
        {
            this.ReadCoefficientsFile();
            string xpathExpression = "VoltageFactor/Cmin";
            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(xpathExpression).InnerXml, CultureInfo.InvariantCulture.NumberFormat);
        }


        public override double RetrieveMValue()
        {
            this.ReadCoefficientsFile();
            string xpathExpression = "EmptyLoadFactor/M";
            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(xpathExpression).InnerXml, CultureInfo.InvariantCulture.NumberFormat);
        }
        
        
        public override double RetrieveCableResistivity(string core)
        {
            this.ReadCoefficientsFile();
            return base.ReadCableResistivity(core);
        }

        public override double RetrieveCableReactivity(string conductorType, string arrangment)
        {
            this.ReadCoefficientsFile();
            return base.ReadCableReactance(conductorType, arrangment);
        }



        /// <summary>
        /// For installation methods 62 and 63 the limit is capped at 6, even if the file allows
        /// more.
        /// </summary>
        public virtual int RetrieveCableTouchingCircuitsMaxNumber( string installationMethod )
        {
            this.ReadCoefficientsFile();
            string xpathExpression = "CableSizing/NumberCableMax";
            int cableNumbers = Convert.ToInt32(CoefficientsList.CreateNavigator().SelectSingleNode(xpathExpression).InnerXml, CultureInfo.InvariantCulture.NumberFormat);

            if ( (installationMethod == "62") || (installationMethod == "63")  )
            {
                cableNumbers = Math.Min (6, cableNumbers);
            }

            return cableNumbers;
        }

        public virtual int RetrieveCableParallelMaxNumber()
        {
            this.ReadCoefficientsFile();
            string xpathExpression = "CableSizing/NumberParallelCable";
            int cableMaxNumber = Convert.ToInt32(CoefficientsList.CreateNavigator().SelectSingleNode(xpathExpression).InnerXml, CultureInfo.InvariantCulture.NumberFormat);

            return cableMaxNumber;
        }



        public override int RetrieveCableSolutionMaxNumber()
        {
            this.ReadCoefficientsFile();
            string xpathExpression = "CableSizing/NumberSolutionMax";
            return Convert.ToInt32(CoefficientsList.CreateNavigator().SelectSingleNode(xpathExpression).InnerXml, CultureInfo.InvariantCulture.NumberFormat);
        }



        /// <summary>
        /// thdi3 is not used: one fixed factor is returned whatever the harmonic level.
        /// </summary>
        public override double RetrieveCableIdimNeutralCoeff(double thdi3)
        {
            this.ReadCoefficientsFile();
            string xpathExpression = "CableIdimNeutralCoeffFactor";
            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(xpathExpression).InnerXml, CultureInfo.InvariantCulture.NumberFormat);
        }



        public override double RetrieveCableK3Coeff(double currentIn, bool isGgDiazed)
        {
            this.ReadCoefficientsFile();
            return base.ReadCableK3Table(currentIn, isGgDiazed);
        }



        public override double RetrieveCableF3NeutralTHDI(bool isTrin, double THDI)
        {
            this.ReadCoefficientsFile();
            return base.ReadCableF3NeutralTHDITable(isTrin, THDI);
        }

        public override double ReadCableFSymetryTable(bool isSymetric)
        {
            this.ReadCoefficientsFile();
            // Booleans format as "True" or "False", so the attribute values in the file must use
            // that capitalisation.
            string xPath = "CableFSymetryCoeffTable/Symetry[@value='" + isSymetric.ToString() + "']";
            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(xPath).InnerXml, CultureInfo.InvariantCulture.NumberFormat);
        }

        /// <summary>
        /// Read the coefficient in function of the explosion risk
        /// </summary>
        /// <param name="isExplosive">Is there an explosion risk</param>
        /// <returns>return the coefficient for "F3"</returns>
        public override double ReadCableF3ExplosionCoeff(bool isExplosive)
        {
            this.ReadCoefficientsFile();
            string xPath = "CableF3ExplosionCoeffTable/ExplosionRisk[@value='" + isExplosive.ToString() + "']";
            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(xPath).InnerXml, CultureInfo.InvariantCulture.NumberFormat);
        }

        /// <summary>
        /// Read the coefficient in function of the PE inclusion and the Cable conductor core
        /// </summary>
        /// <param name="isPEInclude">Is the Pe conductor include in the cable</param>
        /// <param name="conductorCore">The core of the cable</param>
        /// <returns>return the coefficient for "k"</returns>
        public override double ReadCableCoeffk(bool isPEInclude, string conductorCore)
        {
            this.ReadCoefficientsFile();
            // conductorCore is pasted into the XPath as is, so an apostrophe in it breaks the
            // query.
            string xPath = "CableDiscontinuityKFactor/PEInclude[@value='" + isPEInclude.ToString() + "']/ConductorCore[@value='" + conductorCore + "']";
            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(xPath).InnerXml, CultureInfo.InvariantCulture.NumberFormat);
        }



        protected override CableNormativeElement CreateCableNormativeElement()
        {
            return new FranceNfc.CableNormativeElement();
        }



        public override PowerTransformerNormativeElement CreatePowerTransformerNormativeElement()
        {
            return new FranceNfc.PowerTransformerNormativeElement();
        }



        protected override RcdNormativeElements CreateRcdNormativeElements()
        {
            return new FranceNfc.RcdNormativeElements();
        }
    }
}
