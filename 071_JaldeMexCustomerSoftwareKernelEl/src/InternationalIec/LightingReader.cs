using System;
using System.Xml;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec
{
    /// <summary>
    /// This class is used to access to Xml parameter file wich consists of all known normative values
    /// of the Lighting tab
    /// </summary>
    public class LightingReader : Neutral.LightingReader
    {
        private string _parameterFileName;

        /// <summary>
        /// Every getter reads the "Lighting-Load" table, keyed by the lamp type string. A missing
        /// node yields the 0, false or empty default instead of an error.
        /// </summary>
        protected internal LightingReader()
        {
            _parameterFileName = "Lighting-Load";
        }

        /// <summary>
        /// Gets the power ballast is applicable.
        /// </summary>
        /// <param name="typeOfLamp">The type of lamp.</param>
        /// <returns></returns>
        public override bool GetPowerBallastIsApplicable(string typeOfLamp)
        {
            LoadTable(_parameterFileName);
            bool value;

            // typeOfLamp is inserted raw into the XPath, so a value holding an apostrophe would
            // break the query.
            string xpath = string.Format("TypeOfLamp[@value='{0}']/BallastInfo/Applicable", typeOfLamp);
            string answer = ReadXmlNodeInnerText(xpath);

            if (string.IsNullOrEmpty(answer))
            {
                value = false;
            }
            else if (!Boolean.TryParse(answer, out value))
            {
                throw new InvalidCastException();
            }

            return value;
        }

        /// <summary>
        /// Base on the specified lamps type minimum ballast power
        /// </summary>
        /// <param name="typeOfLamp">Type of the lamp.</param>
        /// <returns></returns>
        public override Double GetMinimumDefaultBallastPower(string typeOfLamp)
        {
            var value = 0.0;
            LoadTable(_parameterFileName);

            string xpath = string.Format("TypeOfLamp[@value='{0}']/BallastInfo/PBallastMinimum", typeOfLamp);
            string ballastPowerAsString = ReadXmlNodeInnerText(xpath);

            if (!String.IsNullOrEmpty(ballastPowerAsString))
            {
             value = Convert.ToDouble(
                ballastPowerAsString,
                System.Globalization.CultureInfo.InvariantCulture);   
            }

            return value;
        }

        /// <summary>
        /// Base on the specified lamps type ballast power
        /// </summary>
        /// <param name="typeOfLamp">Type of the lamp.</param>
        /// <returns></returns>
        public override Double GetDefaultBallastPower(string typeOfLamp)
        {
            var value = 0.0;
            LoadTable(_parameterFileName);

            string xpath = string.Format("TypeOfLamp[@value='{0}']/BallastInfo/PBallastDefault", typeOfLamp);
            string ballastPowerAsString = ReadXmlNodeInnerText(xpath);

            if (!String.IsNullOrEmpty(ballastPowerAsString))
            {
                value = Convert.ToDouble(
                ballastPowerAsString,
                System.Globalization.CultureInfo.InvariantCulture);       
            }
            
            return value;
        }

        /// <summary>
        /// Base on the specified lamps type maximum ballast power
        /// </summary>
        /// <param name="typeOfLamp">Type of the lamp.</param>
        /// <returns></returns>
        public override Double GetMaximumDefaultBallastPower(string typeOfLamp)
        {
            var value = 0.0;
            LoadTable(_parameterFileName);

            string xpath = string.Format("TypeOfLamp[@value='{0}']/BallastInfo/PBallastMaximum", typeOfLamp);
            string ballastPowerAsString = ReadXmlNodeInnerText(xpath);

            if (!String.IsNullOrEmpty(ballastPowerAsString))
            {
                value = Convert.ToDouble(
                ballastPowerAsString,
                System.Globalization.CultureInfo.InvariantCulture);            
            }

            return value;
        }

        /// <summary>
        /// Gets the cos phi light by lamp type.
        /// </summary>
        /// <param name="typeOfLamp">The type of lamp.</param>
        /// <returns></returns>
        public override Double GetCosPhiLight(string typeOfLamp)
        {
            var value = 0.0;
            LoadTable(_parameterFileName);

            string xpath = string.Format("TypeOfLamp[@value='{0}']/CosPhiLight", typeOfLamp);
            string cosPhiAsString = ReadXmlNodeInnerText(xpath);

            if (!String.IsNullOrEmpty(cosPhiAsString))
            {
                value = Convert.ToDouble(
                cosPhiAsString,
                System.Globalization.CultureInfo.InvariantCulture);              
            }
            
            return value;
        }

        /// <summary>
        /// Gets the default polarity value by lamp type.
        /// </summary>
        /// <param name="typeOfLamp">The type of lamp.</param>
        /// <returns></returns>
        public override String GetPolarityDefaultValue(string typeOfLamp)
        {
            var value = string.Empty;
            LoadTable(_parameterFileName);

            string xpath = string.Format("TypeOfLamp[@value='{0}']/Polarity", typeOfLamp);
            string defaultPolarityAsString = ReadXmlNodeInnerText(xpath);

            if (!String.IsNullOrEmpty(defaultPolarityAsString))
            {
                       value = Convert.ToString(
                defaultPolarityAsString,
                System.Globalization.CultureInfo.InvariantCulture);                
            }
            return value;
        }

        /// <summary>
        /// Gets the THDi3 default value by lamp type.
        /// </summary>
        /// <param name="typeOfLamp">The type of lamp.</param>
        /// <returns></returns>
        public override Double GetTHDi3DefaultValue(string typeOfLamp)
        {
            var value = 0.0;
            LoadTable(_parameterFileName);

            string xpath = string.Format("TypeOfLamp[@value='{0}']/THDi3", typeOfLamp);
            string defautlTHDi3AsString = ReadXmlNodeInnerText(xpath);

            if (!String.IsNullOrEmpty(defautlTHDi3AsString))
            {
                value = Convert.ToDouble(
                defautlTHDi3AsString,
                System.Globalization.CultureInfo.InvariantCulture);                
            }

            return value;
        }

        /// <summary>
        /// Gets the default minimum number of lamps.
        /// </summary>
        /// <param name="typeOfLamp">The type of lamp.</param>
        /// <param name="pnLamp">The lamp power rate.</param>
        /// <returns></returns>
        public override Int32 GetMinimumDefaultNLamps(string typeOfLamp, string pnLamp)
        {
            var value = 0;
            LoadTable(_parameterFileName);

            string xpath = string.Format("TypeOfLamp[@value='{0}']/NLampsMinimum", typeOfLamp);
            string nLampsMinimumAsString = ReadXmlNodeInnerText(xpath);

            if (!String.IsNullOrEmpty(nLampsMinimumAsString))
            {
                // The value is parsed as Int16, so a table value above 32767 throws
                // OverflowException even though the method returns Int32.
                value = Convert.ToInt16(
                nLampsMinimumAsString,
                System.Globalization.CultureInfo.InvariantCulture);               
          }

            return value;
        }

        /// <summary>
        /// Gets the default maximum number of lamps.
        /// </summary>
        /// <param name="typeOfLamp">The type of lamp.</param>
        /// <param name="pnLamp">The lamp power rate.</param>
        /// <param name="isLEDModule">the module type (true if LED module, false if lamp module)</param>      
        /// <returns></returns>
        public override Int32 GetMaximumDefaultNLamps(string typeOfLamp, string pnLamp, bool isLEDModule)
        {
            var value = 0;
            LoadTable(_parameterFileName);

            // Non-LED modules use a per-lamp-type maximum, and pnLamp is ignored for them.
            string xpath = string.Format("TypeOfLamp[@value='{0}']/NLampsMaximum", typeOfLamp);

            // case where light modules is LED
            if (isLEDModule)
            {
                // LED modules are looked up per lamp power rating, so pnLamp must match a PnLamp
                // value exactly.
                xpath = string.Format("TypeOfLamp[@value='{0}']/PnLamp[@value='{1}']/NLampsMaximum", typeOfLamp, pnLamp);
            }

            string nLampsMaximumAsString = ReadXmlNodeInnerText(xpath);

            if (!String.IsNullOrEmpty(nLampsMaximumAsString))
            {
                value = Convert.ToInt16(
                nLampsMaximumAsString,
                System.Globalization.CultureInfo.InvariantCulture);               
            }

            return value;
        }

        /// <summary>
        /// Gets the default minimum number of lights.
        /// </summary>
        /// <param name="typeOfLamp">The type of lamp.</param>
        /// <param name="pnLamp">The lamp power rate.</param>
        /// <returns></returns>
        public override Int32 GetMinimumDefaultNLights(string typeOfLamp, string pnLamp)
        {
            var value = 0;
            LoadTable(_parameterFileName);

            string xpath = string.Format("TypeOfLamp[@value='{0}']/NLightsMinimum", typeOfLamp);
            string nLightsMinimumAsString = ReadXmlNodeInnerText(xpath);

            if (!string.IsNullOrEmpty(nLightsMinimumAsString))
            {
                value = Convert.ToInt16(
                nLightsMinimumAsString,
                System.Globalization.CultureInfo.InvariantCulture);                
            }

            return value;
        }

        /// <summary>
        /// Gets the default maximum number of lights.
        /// </summary>
        /// <param name="typeOfLamp">The type of lamp.</param>
        /// <param name="pnLamp">The lamp power rate.</param>
        /// <param name="isLEDModule">the module type (true if LED module, false if lamp module)</param>
        /// <returns></returns>
        public override int GetMaximumDefaultNLights(string typeOfLamp, string pnLamp, bool isLEDModule)
        {
            var value = 0;
            LoadTable(_parameterFileName);

            // Unlike the lamp maximum, this lookup ignores both pnLamp and isLEDModule.
            string xpath = string.Format("TypeOfLamp[@value='{0}']/NLightsMaximum", typeOfLamp);
            string nLightsMaximumAsString = ReadXmlNodeInnerText(xpath);

            if (!String.IsNullOrEmpty(nLightsMaximumAsString))
            {
                value = Convert.ToInt16(
                nLightsMaximumAsString,
                System.Globalization.CultureInfo.InvariantCulture);              
            }

            return value;
        }
    }
}
