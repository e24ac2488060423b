using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml.XPath;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using System.Xml;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary />
    public class PolarityNormativeElement : NormativeElementReader
    {
        /// <summary>Protected constructor </summary>
        protected PolarityNormativeElement()
            : base()
        {
            // The rule tables for this reader are looked up under this folder by the base reader.
            Folder = "PolarityProtection\\";
        }

        /// <summary>
        /// Gets the polarities for sizing.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <param name="earthingArrangement">The earthing arrangement.</param>
        /// <param name="polarity">The polarity.</param>
        /// <param name="neutralCsaRatio">The neutral CSA ratio.</param>
        /// <returns>List of polarities</returns>
        public PolarityForSizingCollection GetPolaritiesForSizing(PolarityTableComponentName componentName, SystemEarthingArrangementEnumeration earthingArrangement, PolarityEnumeration polarity, NeutralPhaseRatioEnum neutralCsaRatio)
        {
            PolarityForSizingCollection polarities = new PolarityForSizingCollection();
            // Returns an empty collection, not null, when no table entry matches.
            XmlNodeList nodes = ReadPolesConfigurationFile(componentName, earthingArrangement, polarity, neutralCsaRatio);
            if ((nodes != null) && (nodes.Count != 0))
            {
                foreach (XmlNode node in nodes)
                {
                    // A node missing Interrupted or Triggers still yields an instance, but its
                    // Pole is null.
                    PolarityForSizing polarityForSizing = GetPolarityForSizing(node);
                    if (polarityForSizing != null)
                    {
                        polarities.Add(polarityForSizing);
                    }
                }
            }

            return polarities;
        }

        /// <summary>
        /// Gets the poles configuration.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <param name="earthingArrangement">The earthing arrangement.</param>
        /// <param name="polarity">The polarity.</param>
        /// <param name="neutralCsaRatio">The neutral CSA ratio.</param>
        /// <returns>XmlNodeList</returns>
        public XmlNodeList GetPolesConfiguration(PolarityTableComponentName componentName, SystemEarthingArrangementEnumeration earthingArrangement, PolarityEnumeration polarity, NeutralPhaseRatioEnum neutralCsaRatio)
        {
            return ReadPolesConfigurationFile(componentName, earthingArrangement, polarity, neutralCsaRatio);
        }

        /// <summary>
        /// Reads the poles configuration.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <param name="earthingArrangement">The earthing arrangement.</param>
        /// <param name="polarity">The polarity.</param>
        /// <param name="neutralCsaRatio">The neutral CSA ratio.</param>
        /// <returns>Polarity collection</returns>
        public Collection<Polarity> ReadPolesConfiguration(PolarityTableComponentName componentName, SystemEarthingArrangementEnumeration earthingArrangement, PolarityEnumeration polarity, NeutralPhaseRatioEnum neutralCsaRatio)
        {
            Collection<Polarity> listPolesConfigurations = new Collection<Polarity>();
            XmlNodeList nodes = ReadPolesConfigurationFile(componentName, earthingArrangement, polarity, neutralCsaRatio);
            if ((nodes != null) && (nodes.Count != 0))
            {
                foreach (XmlNode node in nodes)
                {
                    Polarity p = GetPolesConfiguration(node);
                    if (p != null)
                    {
                        listPolesConfigurations.Add(p);
                    }
                }
            }

            return listPolesConfigurations;
        }

        /// <summary>
        /// Reads the poles configuration file.
        /// </summary>
        /// <param name="componentName">Name of the component.</param>
        /// <param name="earthingArrangement">The earthing arrangement.</param>
        /// <param name="polarity">The polarity.</param>
        /// <param name="neutralCsaRatio">The neutral CSA ratio.</param>
        private XmlNodeList ReadPolesConfigurationFile(PolarityTableComponentName componentName, SystemEarthingArrangementEnumeration earthingArrangement, PolarityEnumeration polarity, NeutralPhaseRatioEnum neutralCsaRatio)
        {
            const string fileName = "PolarityCircuit";
            const string path = "ActiveConductors/Components";

            LoadTable(fileName, path);

            XmlNodeList nodes;

            // The enum values are written through their names into the XPath, so the table
            // attributes must use the exact enum member names.
            string filter = string.Format(CultureInfo.InvariantCulture, "Component[@name='{0}']/SystemEarthingArrangement[@name='{1}']/CircuitConductors[@type='{2}']", componentName, earthingArrangement, polarity);

            // Priority of tests : first we find poles without specific NeutralPhaseRatio 
            // If none, then with specific NeutralPhaseRatio

            // First case : poles without specific NeutralPhaseRatio 
            string xpath = string.Format(CultureInfo.InvariantCulture, "{0}/Poles[not(@SectionRatio)]", filter);
            // Entries without SectionRatio take precedence: if any exist, entries tied to a
            // specific ratio are never read, even one matching neutralCsaRatio.
            nodes = this.GetNodes(xpath);

            if (nodes == null || nodes.Count == 0)
            {
                // Second case : poles with specific NeutralPhaseRatio 
                xpath = string.Format(CultureInfo.InvariantCulture, "{0}/Poles[@SectionRatio='{1}']", filter, neutralCsaRatio);
                nodes = this.GetNodes(xpath);
            }

            return nodes;
        }

        /// <summary>
        /// Gets the polarity.
        /// </summary>
        /// <param name="navigable">The navigable.</param>
        /// <returns>Polarity</returns>
        protected virtual Polarity GetPolesConfiguration(IXPathNavigable navigable)
        { 
            // Returns null when there is no node or when either the Interrupted or the Triggers
            // attribute is missing.
            if (navigable == null)
            {
                return null;
            }
            // The cast throws if a navigable other than an XmlNode is passed.
            XmlNode nodes = (XmlNode)navigable;
            XmlAttribute interrupted = nodes.Attributes["Interrupted"];
            if (interrupted == null)
            {
                return null;
            }
            string poles = interrupted.InnerText;

            XmlAttribute triggers = nodes.Attributes["Triggers"];
            if (triggers == null)
            {
                return null;
            }

            string triggersPoles = triggers.InnerText;
            // The two attribute texts are joined with no separator and parsed as one pole string.
            return new Polarity(poles + triggersPoles);
        }

        /// <summary>
        /// Gets the poles.
        /// </summary>
        /// <param name="navigable">The navigable.</param>
        /// <returns>PolarityForSizing</returns>
        protected virtual PolarityForSizing GetPolarityForSizing(IXPathNavigable navigable)
        {
            PolarityForSizing polarityForSizing = new PolarityForSizing();
            polarityForSizing.Pole = GetPolesConfiguration(navigable);

            // A null navigable gets past the null-safe call above but throws here.
            XmlNode nodes = (XmlNode)navigable;
            XmlAttribute alternative = nodes.Attributes["Alternative"];
            bool alt = false;
            // A missing Alternative attribute, or one that is not a valid boolean, means a main
            // arrangement.
            if (alternative != null && !Boolean.TryParse(alternative.InnerText, out alt))
            {
                alt = false;
            }

            polarityForSizing.IsAlternative = alt;

            XmlAttribute order = nodes.Attributes["Order"];

            if (order != null)
            {
                // Unlike Alternative, a malformed Order value throws instead of falling back to a
                // default.
                polarityForSizing.Order = int.Parse(order.InnerText, CultureInfo.InvariantCulture);
            }

            XmlAttribute condition = nodes.Attributes["Condition"];
            string conditionValues = string.Empty;
            if (condition != null)
            {
                conditionValues = condition.InnerText;
                if (conditionValues.Length != 0)
                {
                    // Conditions are separated by '|'; an empty part, such as the one produced by
                    // a trailing separator, makes SetRules throw.
                    string[] conditionValuesArray = conditionValues.Split('|');
                    polarityForSizing.SetRules(conditionValuesArray);
                }
            }

            return polarityForSizing;
        }

        /// <summary>
        /// Gets the phase count for given polarity.
        /// </summary>
        /// <param name="thePolarityEnumeration">The polarity enumeration.</param>
        /// <returns>The number of phase when given polarity is used on power supply.</returns>
        public static int GetPhaseCount(PolarityEnumeration thePolarityEnumeration)
        {
            // Any polarity not listed below gives zero phases.
            int phasesCount = 0;

            switch (thePolarityEnumeration)
            {
                case PolarityEnumeration.ThreePhasesNeutral:
                case PolarityEnumeration.ThreePhases:
                    phasesCount = 3;
                    break;

                case PolarityEnumeration.TwoPhases:
                    phasesCount = 2;
                    break;

                case PolarityEnumeration.OnePhase:
                    phasesCount = 1;
                    break;

                default:
                    break;
            }

            return phasesCount;
        }
    }
}
