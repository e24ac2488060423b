namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities
{
    using System;
    using System.Globalization;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

    /// <summary>
    /// European coefficient factory; it names IEC60364 for installation and TR50480 for
    /// computation.
    /// </summary>
    [Serializable]
    public class ElectricalResourcesFactory : InternationalIec.Utilities.ElectricalResourcesFactory
    {

        protected ElectricalResourcesFactory ()
        {
        }




        public override double RetrieveCmaxValue()
        {
            this.ReadCoefficientsFile();
            string xpathExpression = "VoltageFactor/Cmax";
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

        public override double RetrieveCableReactivity(string conductorType, string arrangment)
        {
            this.ReadCoefficientsFile();
            return base.ReadCableReactance(conductorType, arrangment);
        }

        /// <summary>
        /// This variant takes no installation method, so it does not apply the cap of 6 used for
        /// methods 62 and 63.
        /// </summary>
        public override int RetrieveCableTouchingCircuitsMaxNumber()
        {
            this.ReadCoefficientsFile();
            string xpathExpression = "CableSizing/NumberCableMax";
            return Convert.ToInt32(CoefficientsList.CreateNavigator().SelectSingleNode(xpathExpression).InnerXml, CultureInfo.InvariantCulture.NumberFormat);
        }

        public override int RetrieveCableSolutionMaxNumber()
        {
            this.ReadCoefficientsFile();
            string xpathExpression = "CableSizing/NumberSolutionMax";
            return Convert.ToInt32(CoefficientsList.CreateNavigator().SelectSingleNode(xpathExpression).InnerXml, CultureInfo.InvariantCulture.NumberFormat);
        }






        protected override Neutral.CableNormativeElement CreateCableNormativeElement()
        {
            return new EuropeCenelec.CableNormativeElement();
        }

        public override Neutral.PowerTransformerNormativeElement CreatePowerTransformerNormativeElement()
        {
            return new EuropeCenelec.PowerTransformerNormativeElement();
        }



        public override string RegulationAreaInstallationNorme
        {
            get
            {
                return "IEC60364";
            }
        }



        public override string RegulationAreaComputingNorme
        {
            get
            {
                return "TR50480";
            }
        }
    }

}
