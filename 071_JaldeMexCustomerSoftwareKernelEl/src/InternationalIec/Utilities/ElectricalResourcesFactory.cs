using System;
using System.Globalization;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec.Utilities
{ 
    /// <summary>
    /// Provide the read accessor of all Electric equipment declarations
    /// </summary>
    public class ElectricalResourcesFactory : Neutral.Utilities.ElectricalResourcesFactory
    {
        /// <summary>
        /// This function allows to read and retrieve the Cmax value of a voltage factor in the coefficinets file
        /// </summary>
        /// <returns>rValue</returns>
        public override double RetrieveCmaxValue()
        {
            // The coefficients file is read before every lookup, so each accessor can be called in
            // any order without a prior load step.
            ReadCoefficientsFile();

            const string path1 = "VoltageFactor/Cmax";

            // The value is parsed with the invariant culture so a decimal point in the file is
            // read the same whatever the user's regional settings are.
            return  Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(path1).InnerXml, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// This function allows to read and retrieve the Cmin value of a voltage factor in the coefficinets file
        /// </summary>
        /// <returns>rValue</returns>
        public override double RetrieveCminValue()
        {
            ReadCoefficientsFile();

            const string path2 = "VoltageFactor/Cmin";

            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(path2).InnerXml, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// This function allows to read and retrieve the M molification coefficient value of an empty load in the coefficinets file
        /// </summary>
        /// <returns>rValue</returns>
        public override double RetrieveMValue()
        {
            ReadCoefficientsFile();

            const string path = "EmptyLoadFactor/M";

            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(path).InnerXml, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// This function allows to read and retrieve the value of the X/Z ratio of an Hv network feeder in the coefficinets file 
        /// </summary>
        /// <returns>rValue</returns>
        public override double RetreiveHVFeederXdividedByZRatio()
        {
            ReadCoefficientsFile();

            const string path = "HVNetworkFeeder/XdividedByZ";

            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(path).InnerXml, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// This function allows to read and retrieve the value of the R/X ratio of an Hv network feeder in the coefficinets file
        /// </summary>
        /// <returns>rValue</returns>
        public override double RetreiveHVFeederRdividedByXRatio()
        {
            ReadCoefficientsFile();

            const string path = "HVNetworkFeeder/RdividedByX";

            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(path).InnerXml, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// This function allows to read and retrieve cable resistivity, depending core conductor in the coefficinets file
        /// </summary>
        /// <returns>rValue</returns>
        public override double RetrieveCableResistivity(string core)
        {
            ReadCoefficientsFile();

            return ReadCableResistivity(core);
        }
        /// <summary>
        /// This function allows to read and retrieve cable reactivity, depending installation method and arrangment in the coefficinets file
        /// </summary>
        /// <returns>rValue</returns>
        public override double RetrieveCableReactivity(string conductorType, string arrangment)
        {
            ReadCoefficientsFile();

            return ReadCableReactance(conductorType, arrangment);
        }
        /// <summary>
        /// This function allows to read and retrieve the maximum number of group of touching cables in the coefficinets file
        /// </summary>
        /// <returns>rValue</returns>
        public override int RetrieveCableTouchingCircuitsMaxNumber()
        {
            ReadCoefficientsFile();

            const string path = "CableSizing/NumberCableMax";

            return Convert.ToInt32(CoefficientsList.CreateNavigator().SelectSingleNode(path).InnerXml, CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// This function allows to read and retrieve the maximum number of solutions for a group of cables computed in the coefficinets file
        /// </summary>
        /// <returns>rValue</returns>
        public override int RetrieveCableSolutionMaxNumber()
        {
            ReadCoefficientsFile();

            const string path = "CableSizing/NumberSolutionMax";

            return Convert.ToInt32(CoefficientsList.CreateNavigator().SelectSingleNode(path).InnerXml, CultureInfo.InvariantCulture);
        }

        #region Ada XML Files

        /// <summary>
        /// This function computes the neutral conductor coefficient from the third harmonic distortion rate
        /// </summary>
        /// <returns>rValue</returns>
        public override double RetrieveCableIdimNeutralCoeff(double thdi3)
        {
            // Neutral coefficient is three times the third-harmonic rate taken as a fraction; for
            // example a THDI3 of 20 percent gives 3 * 20 / 100 = 0.6.
            return 3 * thdi3 / 100;
        }
        /// <summary>
        /// Determines the K3 coefficient.
        /// </summary>
        /// <param name="currentIn">In current</param>
        /// <returns>a K3 coefficient</returns>
        public override double RetrieveCableK3Coeff(double currentIn, bool isGgDiazed)
        {
            // The K3 table depends on both the rated current and whether the fuse is a gG Diazed,
            // so both values go into the lookup.
            ReadCoefficientsFile();
            return ReadCableK3Table(currentIn, isGgDiazed);
        }
        /// <summary>
        /// This function allows to read and retrieve kf3 coefficient for neutral conductor depending on the THDI value
        /// </summary>
        /// <returns>rValue</returns>
        public override double RetrieveCableF3NeutralTHDI(bool isTrin, double THDI)
        {
            ReadCoefficientsFile();

            return ReadCableF3NeutralTHDITable(isTrin, THDI);

        }
        /// <summary>
        /// This function allows to read and retrieve Kfsymmetry coefficient depending on the isSymetric parameter
        /// this value is negligeable
        /// </summary>
        /// <returns>rValue</returns>
        public override double ReadCableFSymetryTable(bool isSymetric)
        {
            // Symmetry is treated as negligible in this regulation area, so the factor is always 1
            // whatever the argument.
            return 1;
        }
        /// <summary>
        /// This function allows to read and retrieve Kfexplosion coefficient depending on the isExplosive parameter
        /// </summary>
        /// <returns>rValue</returns>
        public override double ReadCableF3ExplosionCoeff(bool isExplosive)
        {

            // The explosion factor is always 1 here, whatever the argument.
            return 1;
        }

        /// <summary>
        /// This function allows to read and retrieve dscontinuity coefficient coefficient depending on the parameters isPEInclude and core conductor
        /// </summary>
        /// <returns>rValue</returns>
        public override double ReadCableCoeffk(bool isPEInclude, string conductorCore)
        {
            ReadCoefficientsFile();


            // The boolean becomes "True" or "False" through ToString, so the XML attribute values
            // must use that same spelling for the node to be found.
            string path = "CableDiscontinuityKFactor/PEInclude[@value='" +
                             isPEInclude.ToString() + "']/ConductorCore[@value='" + conductorCore + "']";
            return Convert.ToDouble(CoefficientsList.CreateNavigator().SelectSingleNode(path).InnerXml, CultureInfo.InvariantCulture);
        }

        #endregion
        #region Factory
        /// <summary>
        /// The factory methods below let each regulation area supply its own readers while sharing
        /// the neutral base logic.
        /// </summary>
        protected override Neutral.CableNormativeElement CreateCableNormativeElement()
        {
            return new CableNormativeElement();
        }

        protected override Neutral.CalculationNormativeElements CreateCalculationNormativeElement()
        {
            return new CalculationNormativeElements();
        }

        public override Neutral.InsulationMatchingReader CreateInsulationMatchingReader()
        {
            return new InsulationMatchingReader();
        }

        public override Neutral.PowerTransformerNormativeElement CreatePowerTransformerNormativeElement()
        {
            return new PowerTransformerNormativeElement();
        }

        public override Neutral.PolarityNormativeElement CreatePolarityNormativeElement()
        {
            return new PolarityNormativeElement();
        }

        public override Neutral.LightingReader CreateLightingReader()
        {
            return new LightingReader();
        }

        public override Neutral.FuseReader CreateFuseReader()
        {
            return new FuseReader();
        }

        public override Neutral.VoltageDropReader CreateVoltageDropReader()
        {
            return new VoltageDropReader();
        }

        public override Neutral.CanalisPriorityReader CreateCanalisReader()
        {
            return new CanalisPriorityReader();
        }

        protected override Neutral.RcdNormativeElements CreateRcdNormativeElements()
        {
            return new RcdNormativeElements();
        }

        public override Neutral.CurveLimitRatio CreateCurveLimitRatioReader()
        {
            return new CurveLimitRatio();
        }
        /// <summary>
        /// This factory method returns the surge arrester Imax reader
        /// </summary>
        /// <returns>the surge arrester Imax reader</returns>
        public override Neutral.SurgeArresterImaxReader CreateSurgeArresterImaxReader()
        {
            return new SurgeArresterImaxReader();
        }
        #endregion 
    }
}
