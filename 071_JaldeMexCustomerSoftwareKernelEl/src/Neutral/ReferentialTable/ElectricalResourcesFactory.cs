/*
 * Abstract factory for regulation-area-dependent cable coefficients and reader objects: subclasses
 * supply the Retrieve, Read and Create members, while this base class holds the shared XML loading
 * and table lookups they can build on. ReadCoefficientsFile resolves the coefficients file for the
 * current area, parses it once per path and points coefficientsListItem at its Coefficients node.
 * The protected Read helpers then query named child tables of that node, either picking a row by
 * attribute or matching a value against half-open ranges, and then scale the result or fall back
 * to a default. Three normative element objects are created lazily on first access and kept for
 * the life of the factory instance.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Globalization;

using JaldeMex.CustomerSoftware.Kernel.Mathematics;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities
{
    [Serializable]
    public abstract class ElectricalResourcesFactory
    {
        /// <summary>
        /// Parsed Coefficients nodes keyed by resolved file path, so returning to an area whose
        /// file was already read skips the reload; the cache belongs to this instance, not to the
        /// type. NonSerialized fields are not carried over when an instance is serialized.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, XmlNode> coefficientsListCachedItem = new Dictionary<string, XmlNode>();

        /// <summary>
        /// Node the Read helpers query; null until ReadCoefficientsFile has run, and reassigned on
        /// every run, so it reflects the area read last.
        /// </summary>
        [NonSerialized]
        private XmlNode coefficientsListItem = null;

        /// <summary>
        /// Backing fields for the lazily created properties near the end of the class; each stays
        /// null until its property is first read.
        /// </summary>
        [NonSerialized]
        private CableNormativeElement cableNormativeElement = null;
        [NonSerialized]
        private CalculationNormativeElements calculationNormativeElements = null;
        [NonSerialized]
        private RcdNormativeElements rcdNormativeElements = null;

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract double RetrieveCmaxValue();

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract double RetrieveCminValue();

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract double RetrieveMValue();

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract double RetrieveCableResistivity(string core);

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract double RetreiveHVFeederXdividedByZRatio();

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract double RetreiveHVFeederRdividedByXRatio();

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract double RetrieveCableReactivity(string conductorType, string arrangment);

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract int RetrieveCableTouchingCircuitsMaxNumber();

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract int RetrieveCableSolutionMaxNumber();

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract double RetrieveCableIdimNeutralCoeff(double thdi3);

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract double RetrieveCableK3Coeff(double currentIn, bool isGgDiazed);

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract double RetrieveCableF3NeutralTHDI(bool isTrin, double THDI);

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract double ReadCableFSymetryTable(bool isSymetric);

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract double ReadCableF3ExplosionCoeff(bool isExplosive);

        /// <summary>
        /// According to the A.L
        /// </summary>
        public abstract double ReadCableCoeffk(bool isPEInclude, string conductorCore);

        /// <summary>
        /// A.L dependent
        /// </summary>
        protected abstract CableNormativeElement CreateCableNormativeElement();

        /// <summary>
        /// A.L dependent
        /// </summary>
        protected abstract CalculationNormativeElements CreateCalculationNormativeElement();

        /// <summary>
        /// A.L dependent
        /// </summary>
        public abstract InsulationMatchingReader CreateInsulationMatchingReader();

        /// <summary>
        /// A.L dependent
        /// </summary>
        public abstract PowerTransformerNormativeElement CreatePowerTransformerNormativeElement();

        /// <summary>
        /// A.L dependent
        /// </summary>
        public abstract PolarityNormativeElement CreatePolarityNormativeElement();

        /// <summary>
        /// A.L dependent
        /// </summary>
        public abstract LightingReader CreateLightingReader();

        /// <summary>
        /// A.L dependent
        /// </summary>
        public abstract FuseReader CreateFuseReader();

        /// <summary>
        /// A.L dependent
        /// </summary>
        public abstract VoltageDropReader CreateVoltageDropReader();

        /// <summary>
        /// A.L dependent
        /// </summary>
        public abstract CanalisPriorityReader CreateCanalisReader();

        /// <summary>
        /// A.L dependent
        /// </summary>
        protected abstract RcdNormativeElements CreateRcdNormativeElements();

        /// <summary>
        /// A.L dependent
        /// </summary>
        public abstract CurveLimitRatio CreateCurveLimitRatioReader();

        /// <summary>
        /// A.L dependent
        /// </summary>
        public abstract SurgeArresterImaxReader CreateSurgeArresterImaxReader();

        /// <summary>
        /// Delegates to the factory held by ElectricalResourcesResources.Instance, so which
        /// subclass answers depends on that object, not on this type.
        /// </summary>
        public static ElectricalResourcesFactory Instance
        {
            get
            {
                return ElectricalResourcesResources.Instance.ElectricalRessourcesFactory;
            }
        }

        /// <summary>
        /// Read-only view of the same node the Read helpers use, for subclasses that run their own
        /// XPath queries; null before the first ReadCoefficientsFile call.
        /// </summary>
        protected IXPathNavigable CoefficientsList
        {
            get { return coefficientsListItem; }
        }

        /// <summary>
        /// The path is ParametersDirectory + area + separator + CoefficientsFileName, so
        /// ParametersDirectory must already end with a separator. This must run before any Read
        /// method, since they all dereference coefficientsListItem.
        /// </summary>
        protected void ReadCoefficientsFile()
        {
            string RegulationAreaInstallationNormeLocal = ElectricalResourcesResources.Instance.RegulationAreaSetting;
            
            // An area without its own coefficients reads its nearest parent area's.
            String coefsXmlFilePath = RegulationAreaManager.GetInheritedLocalizedFile(RegulationAreaInstallationNormeLocal, ElectricalResourcesResources.Instance.CoefficientsFileName);

            // On a cache miss the file is parsed and its /ElectricalCoefficients/Coefficients node
            // stored; SelectSingleNode gives null when that path is absent, and that null is
            // cached as well.
            if (!coefficientsListCachedItem.ContainsKey(coefsXmlFilePath))
            {
                XmlTextReader reader = null;

                try
                {
                    reader = new XmlTextReader(coefsXmlFilePath);
                    // With no resolver, external entities or DTDs referenced by the file are not
                    // fetched while loading.
                    reader.XmlResolver = null;
                    XmlDocument doc = new XmlDocument();
                    doc.Load(reader);
                    coefficientsListCachedItem[coefsXmlFilePath] = doc.SelectSingleNode("/ElectricalCoefficients/Coefficients");
                }
                finally
                {
                    // The reader is closed even when Load throws; in that case nothing is cached,
                    // so the next call tries the file again.
                    if (reader != null)
                        reader.Close();
                }
            }

            // Assigned on both the hit and the miss path, so each call points the Read helpers at
            // the file for the area current at that moment.
            coefficientsListItem = coefficientsListCachedItem[coefsXmlFilePath];
        }

        /// <summary>
        /// Input: "Cu" or "Al"
        /// </summary>
        protected double ReadCableResistivity(string core)
        {
            // Every child of CableResistivityTable is checked without breaking, so with duplicate
            // core values the last match wins; with no match the 1.0 default stays and the method
            // returns 1e-9.
            XmlNode cableResistivityTableNode = coefficientsListItem.SelectSingleNode("CableResistivityTable");

            double resistivity = 1.0;

            foreach (XmlNode node in cableResistivityTableNode.ChildNodes)
            {
                if (node.Attributes["core"].Value == core)
                {
                    resistivity = System.Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                }
            }

            // The table value is scaled by 1e-9 before returning: an entry of 17.24 gives
            // 1.724e-8.
            return resistivity * 1e-9;
        }

        /// <summary>
        /// Input: ConductorType and theex if Multi_core
        /// </summary>
        protected double ReadCableReactance(string conductorType, string arrangement)
        {
            // The first matching child ends the search. A Multi_core conductor matches on type
            // alone and ignores arrangement; any other type also needs an arrangement attribute
            // equal to the argument. No match leaves 1.0, returned as 1e-3.
            XmlNode cableReactanceTableNode = coefficientsListItem.SelectSingleNode("CableReactanceTable");

            double reactance = 1.0;

            foreach (XmlNode node in cableReactanceTableNode.ChildNodes)
            {
                if (conductorType == CableLiveConductorType.Multi_core.ToString() && node.Attributes["type"].Value == conductorType)
                {
                    reactance = System.Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                    break;
                }
                else if (node.Attributes["type"].Value == conductorType && node.Attributes["arrangement"] != null && node.Attributes["arrangement"].Value == arrangement)
                {
                    reactance = System.Convert.ToDouble(node.InnerText, CultureInfo.InvariantCulture);
                    break;
                }
            }

            // Scaled by 1e-3: an entry of 0.08 returns 8e-5.
            return reactance * 1e-3;
        }

        /// <summary>
        /// Input: Current In, GG Diazed protections
        /// </summary>
        protected double ReadCableK3Table(double currentIn, bool isGgDiazed)
        {
            XmlNode cableK3TableNode = coefficientsListItem.SelectSingleNode("CableK3CoeffTable");

            double valueReturned;

            double valueMax;
            double valueMin;

            // When isGgDiazed is false the table is not consulted and the factor is 1.0. Otherwise
            // the row whose valueMax is 'max' supplies the fallback for any current that no
            // bounded row covers.
            if (isGgDiazed)
            {
                valueReturned = System.Convert.ToDouble(cableK3TableNode.SelectSingleNode("ProtectiongGDiazed[@valueMax='max']").InnerXml, CultureInfo.InvariantCulture);

                foreach (XmlNode node in cableK3TableNode.ChildNodes)
                {
                    // Non-element children such as comments are skipped, as is the 'max' row. Rows
                    // are half-open ranges (valueMin, valueMax] and the first one containing
                    // currentIn wins: with a row from 16 to 25, currentIn 25 matches it and 16
                    // does not.
                    if (node.NodeType == XmlNodeType.Element && node.Attributes["valueMax"].Value != "max")
                    {
                        valueMin = System.Convert.ToDouble(node.Attributes["valueMin"].Value, CultureInfo.InvariantCulture);
                        valueMax = System.Convert.ToDouble(node.Attributes["valueMax"].Value, CultureInfo.InvariantCulture);

                        if (currentIn <= valueMax && currentIn > valueMin)
                        {
                            valueReturned = double.Parse(node.InnerText, CultureInfo.InvariantCulture);
                            return valueReturned;
                        }
                    }
                }
            }
            else
                return 1.0;

            return valueReturned;
        }

        /// <summary>
        /// Input: THDI, isTrin?
        /// </summary>
        protected double ReadCableF3NeutralTHDITable(bool isTrin, double THDI)
        {
            XmlNode cableF3neutralTHDI3TableNode = coefficientsListItem.SelectSingleNode("CableF3neutralTHDI3CoeffTable");

            //Forcing a round at two figures to match tables precision could appear during the computing because of Linear histogramm.
            THDI = Math.Round(THDI, 2, MidpointRounding.AwayFromZero);

            double valueReturned;

            double valueMax;
            double valueMin;

            // When isTrin is false the factor is 1.0 and the table is not read; otherwise the TRIN
            // row whose THDI3valueMax is 'max' is the fallback for values no bounded row covers.
            if (isTrin)
            {
                valueReturned = System.Convert.ToDouble(cableF3neutralTHDI3TableNode.SelectSingleNode("TRIN[@THDI3valueMax='max']").InnerXml, CultureInfo.InvariantCulture);

                foreach (XmlNode node in cableF3neutralTHDI3TableNode.ChildNodes)
                {
                    // Same half-open matching as ReadCableK3Table on the rounded THDI: 0.33333
                    // becomes 0.33 and falls in a row from 0.15 to 0.33, while 0.15 itself does
                    // not. There is no node-type check here, so every child is expected to carry a
                    // THDI3valueMax attribute.
                    if (node.Attributes["THDI3valueMax"].Value != "max")
                    {
                        valueMin = System.Convert.ToDouble(node.Attributes["THDI3valueMin"].Value, CultureInfo.InvariantCulture);
                        valueMax = System.Convert.ToDouble(node.Attributes["THDI3valueMax"].Value, CultureInfo.InvariantCulture);

                        if (THDI <= valueMax && THDI > valueMin)
                        {
                            valueReturned = double.Parse(node.InnerText, CultureInfo.InvariantCulture);
                            return valueReturned;
                        }
                    }
                }
            }
            else
                return 1.0;

            return valueReturned;
        }

        public CableNormativeElement CableNormativeElement
        {
            get
            {
                // Created on first read by the subclass's CreateCableNormativeElement and reused
                // afterwards; if that method returns null it is simply called again on the next
                // read.
                if (cableNormativeElement == null)
                    cableNormativeElement = CreateCableNormativeElement();

                return cableNormativeElement;
            }
        }

        public CalculationNormativeElements CalculationNormativeElements
        {
            get
            {
                // Same lazy, once-per-instance creation through CreateCalculationNormativeElement.
                if (calculationNormativeElements == null)
                    calculationNormativeElements = CreateCalculationNormativeElement();

                return calculationNormativeElements;
            }
        }

        public RcdNormativeElements RCDNormativeElements
        {
            get
            {
                // Same lazy, once-per-instance creation through CreateRcdNormativeElements.
                if (rcdNormativeElements == null)
                    rcdNormativeElements = CreateRcdNormativeElements();

                return rcdNormativeElements;
            }
        }

        //RegulationArea Interface
        public virtual string RegulationAreaInstallationNorme
        {
            get
            {
                 // Base value "NA"; a subclass override replaces it, and
                 // RegulationAreaComputingNorme below has the same default.
                 return "NA";
            }
        }

        //RegulationArea Interface
        public virtual string RegulationAreaComputingNorme
        {
            get
            {
                return "NA";
            }
        }


        /// <summary>
        /// Static and independent of the regulation area: each call returns a new CapacitorReader,
        /// unlike the cached normative elements above.
        /// </summary>
        public static CapacitorReader CreateCapacitorReader()
        {
            return new CapacitorReader();
        }
    }

}
