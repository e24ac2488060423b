using System;
using System.Xml.Linq;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using FranceNfc = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc;
using InternationalIec = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using PortugalIec = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.SRP.Modules.Tools;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Schema.Tools
{
    /// <summary>
    /// Serializable, but the cached XML document, the matched row and the lock object are
    /// NonSerialized, so a deserialized instance has none of them.
    /// </summary>
    [Serializable]
    public class MoiKeyParser
    {
        public const string MoiKeyParser_CableKey = "ReferenceDrawingCable";
        public const string MoiKeyParser_ConduitKey = "ReferenceDrawingConduit";
        public const string MoiKeyParser_SituationKey = "ReferenceDrawingBackground";

        [NonSerialized]
        private XDocument methodOfInstallationXMLDocument;
        [NonSerialized]
        private XElement _methodOfInstallationDrawing;

        public XElement RowValue
        {
            get
            {
                if (_methodOfInstallationDrawing != null)
                {
                    return _methodOfInstallationDrawing;
                }
                
                return null;
            }
        }

        public CableMethodOfInstallation MethodOfInstallation
        {
            get;
            set;
        }

        /// <summary>
        /// Use for the Moi drawing file name and folder.
        /// </summary>
        public const String MappingFileName = "MethodOfInstallation.Drawings.xml";

        /// <summary>
        /// Synclock instance object.
        /// </summary>
        [NonSerialized]
        private readonly object _syncLock = new object();

        /// <summary>
        /// Matching runs eagerly here, so construction throws MoiKeyParserException when no mapping
        /// row fits the method of installation.
        /// </summary>
        public MoiKeyParser(CableMethodOfInstallation methodOfInstallation)
        {
            this.MethodOfInstallation = methodOfInstallation;
            LoadAllowedMethodsOfInstallation();
        }

        /// <summary>
        /// To get the correct Moi background style key, concatenate multi or multispacing if necessary.
        /// </summary>
        /// <param name="key">The Moi key to concatenate.</param>
        /// <param name="liveConductorType">Live conductor property to determine if the suffixes are set.</param>
        /// <param name="arrangement">Touching circuit arrangement property to know if there is more than 2 conductor neighbour touching.</param>
        /// <returns>Concatenated string.</returns>
        public static string GetCorrectKeyForBackground(string key, CableLiveConductorType liveConductorType, CableArrangementTouchingCircuit arrangement)
        {
            string concatString = key;

            // Only keys on the background exception list get a suffix; any other key is returned
            // unchanged, whatever the conductor type or arrangement.
            if (DictionnaryLoadingTool.BackgroundExceptionList.Contains(key))
            {
                // Suffixes apply only to two or three live conductors. For example "Key" with
                // Three and NoMoreThanTouching gives "Key_Multi", and with SingleRow gives
                // "Key_Multi_Spacing".
                if (liveConductorType == CableLiveConductorType.Two || liveConductorType == CableLiveConductorType.Three)
                {
                    // An arrangement value outside the listed cases adds no suffix.
                    switch (arrangement)
                    {
                        case CableArrangementTouchingCircuit.NoMoreThanTouching:
                            concatString += "_Multi";
                            break;
                        case CableArrangementTouchingCircuit.NA:
                        case CableArrangementTouchingCircuit.OnlyTwoTouching:
                        case CableArrangementTouchingCircuit.SingleRow:
                        case CableArrangementTouchingCircuit.MultiRow:
                        case CableArrangementTouchingCircuit.SingleLayer:
                        case CableArrangementTouchingCircuit.MultiLayer:
                            concatString += "_Multi_Spacing";
                            break;
                    }
                }
            }

            return concatString;
            
        }

        /// <summary>
        /// It splits all strings independently between any of the ranges in the current set given the specified separator.
        /// </summary>
        /// <param name="value">String to analyze.</param>
        /// <returns>Return two string bounds.</returns>
        protected static StringBounds ParseBoundsAsString(string value)
        {
            // Expects "min..max", for example "0..3" gives "0" and "3". Empty entries are dropped,
            // so a value with fewer than two parts such as "3.." makes the index below throw.
            var numbers = value.Split(new[] { ".." }, StringSplitOptions.RemoveEmptyEntries);
            return new StringBounds(numbers[0], numbers[1]);
        }
        
       

        /// <summary>
        /// The key argument selects the dictionary and drawingStyleKey is the lookup key inside it.
        /// Any key other than the three constants returns null.
        /// </summary>
        public static object GetStyleFromDictionnaries(String drawingStyleKey, String key)
        {
            switch (key)
            {
                case MoiKeyParser_SituationKey:
                    return DictionnaryLoadingTool.BackgroundDico[drawingStyleKey] ?? null;
                case MoiKeyParser_ConduitKey:
                    return DictionnaryLoadingTool.ConduitDico[drawingStyleKey] ?? null;
                case MoiKeyParser_CableKey:
                    return DictionnaryLoadingTool.CableDico[drawingStyleKey] ?? null;
            }

            return null;
        }

        /// <summary>
        /// Load xml document and return associated image filename.
        /// </summary>
        /// <returns>The image filename.</returns>
        public string GetKey(String key)
        {
            //Cannot have,in architecture requirements of having more than one image associated with a method of installation.
            //The computation of the set is ordered by priority, the first found gives the result.
            var returnValue = String.Empty;

            #region Query
            // Each standard-specific type is checked first and falls back to the neutral rules
            // only when none match, because each standard compares its own set of properties.
            List<String> moiKeyList;

            // The mapping file is loaded once per instance for the current regulation area and
            // reused by later calls.
            if (methodOfInstallationXMLDocument == null)
            {
                methodOfInstallationXMLDocument = XDocument.Load(RegulationAreaManager.GetLocalizedFile(ElectricalResourcesResources.Instance.RegulationAreaSetting, MappingFileName));
            }
            var nfcMethodOfInstallation = MethodOfInstallation as FranceNfc.MethodOfInstallation.CableMethodOfInstallation;
            var PortugalIecMethodOfInstallation = MethodOfInstallation as PortugalIec.MethodOfInstallation.CableMethodOfInstallation;
            var iecMethodOfInstallation = MethodOfInstallation as InternationalIec.MethodOfInstallation.CableMethodOfInstallation;
            
            if(nfcMethodOfInstallation != null)
            {
                // Every matching row contributes its value, so a row lacking the requested element
                // throws on .Value.
                moiKeyList = methodOfInstallationXMLDocument.Descendants("Row").Where(row => DoesRowContainsAllNfcDescriptionProperties(row, nfcMethodOfInstallation)).Select(row => row.Element(key).Value).ToList();
            }
            else if(PortugalIecMethodOfInstallation != null)
            {
                moiKeyList = methodOfInstallationXMLDocument.Descendants("Row").Where(row => DoesRowContainsAllPortugalIecDescriptionProperties(row, PortugalIecMethodOfInstallation)).Select(row => row.Element(key).Value).ToList();
            }
            else if (iecMethodOfInstallation != null)
            {
                moiKeyList = methodOfInstallationXMLDocument.Descendants("Row").Where(row => DoesRowContainsAllIecDescriptionProperties(row, iecMethodOfInstallation)).Select(row => row.Element(key).Value).ToList();
            }
            else
            {
                moiKeyList = methodOfInstallationXMLDocument.Descendants("Row").Where(row => DoesRowContainsAllDescriptionProperties(row)).Select(row => row.Element(key).Value).ToList();
            }
            #endregion

            //The first result found, in priority order, is the good one.
            if (moiKeyList.Count > 0)
            {
                returnValue = moiKeyList[0];
            }
            return returnValue;
        }

        /// <summary>
        /// Load xml document, find associated drawing values coresponding to method of installation descriptions property.
        /// </summary>
        private void LoadAllowedMethodsOfInstallation()
        {
            List<XElement> results;
            // Double-checked locking: the second null check inside the lock stops two threads from
            // both querying and assigning.
            if (_methodOfInstallationDrawing == null)
            {
                lock (_syncLock)
                {
                    if (_methodOfInstallationDrawing == null)
                    {
                        #region Query
                        if (methodOfInstallationXMLDocument == null)
                        {
                            methodOfInstallationXMLDocument = XDocument.Load(RegulationAreaManager.GetLocalizedFile(ElectricalResourcesResources.Instance.RegulationAreaSetting, MappingFileName));
                        }
                        var nfcMethodOfInstallation = MethodOfInstallation as FranceNfc.MethodOfInstallation.CableMethodOfInstallation;
                        var PortugalIecMethodOfInstallation = MethodOfInstallation as PortugalIec.MethodOfInstallation.CableMethodOfInstallation;
                        var iecMethodOfInstallation = MethodOfInstallation as InternationalIec.MethodOfInstallation.CableMethodOfInstallation;
                        
                        if (nfcMethodOfInstallation != null)
                        {
                            results = methodOfInstallationXMLDocument.Descendants("Row").Where(row => DoesRowContainsAllNfcDescriptionProperties(row, nfcMethodOfInstallation)).ToList();
                        }
                        else if(PortugalIecMethodOfInstallation != null)
                        {
                            results = methodOfInstallationXMLDocument.Descendants("Row").Where(row => DoesRowContainsAllPortugalIecDescriptionProperties(row, PortugalIecMethodOfInstallation)).ToList();
                        }
                        else if (iecMethodOfInstallation != null) 
                        {
                            results = methodOfInstallationXMLDocument.Descendants("Row").Where(row => DoesRowContainsAllIecDescriptionProperties(row, iecMethodOfInstallation)).ToList();
                        }
                        else
                        {
                            results = methodOfInstallationXMLDocument.Descendants("Row").Where(row => DoesRowContainsAllDescriptionProperties(row)).ToList();
                        }
                        #endregion
                        // An empty result is reported with the full list of compared properties so
                        // the unmatched setup can be traced in the mapping file.
                        if (results.Count == 0)
                        {
                            throw MoiKeyParserException.NoDrawingMoiFoundException(MethodOfInstallation);
                        }
                        // When several rows match, the first in document order is kept, so row
                        // order in the mapping file sets priority.
                        _methodOfInstallationDrawing = results.First();
                    }
                }
            }
        }

        /// <summary>
        /// Neutral rule set: no trefoil/flat arrangement is compared.
        /// </summary>
        private bool DoesRowContainsAllDescriptionProperties(XContainer row)
        {
            return DoesContainsPropertyValue(row, this.MethodOfInstallation.OwnerCable.LiveConductorType)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.Situation)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.InstallationSystem)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.SubInstallationSystem)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.ArrangementTouchingCircuit)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf);
        }

        private bool DoesRowContainsAllIecDescriptionProperties(XContainer row, InternationalIec.MethodOfInstallation.CableMethodOfInstallation iecMethodOfInstallation)
        {
            return DoesContainsPropertyValue(row, this.MethodOfInstallation.OwnerCable.LiveConductorType)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.Situation)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.InstallationSystem)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.SubInstallationSystem)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.ArrangementTouchingCircuit)
                && DoesContainsPropertyValue(row, iecMethodOfInstallation.ConductorArrangementTrefoilOrFlat)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf);
        }

        /// <summary>
        /// The Portugal rules skip both the touching-circuit arrangement and the trefoil/flat
        /// arrangement, so rows that differ only in those match alike.
        /// </summary>
        private bool DoesRowContainsAllPortugalIecDescriptionProperties(XContainer row, InternationalIec.MethodOfInstallation.CableMethodOfInstallation iecMethodOfInstallation)
        {
            return DoesContainsPropertyValue(row, this.MethodOfInstallation.OwnerCable.LiveConductorType)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.Situation)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.InstallationSystem)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.SubInstallationSystem)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf);
        }

        private bool DoesRowContainsAllNfcDescriptionProperties(XContainer row, FranceNfc.MethodOfInstallation.CableMethodOfInstallation nfcMethodOfInstallation)
        {
            return DoesContainsPropertyValue(row, this.MethodOfInstallation.OwnerCable.LiveConductorType)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.Situation)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.InstallationSystem)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.SubInstallationSystem)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.ArrangementTouchingCircuit)
                && DoesContainsPropertyValue(row, nfcMethodOfInstallation.ConductorArrangementTrefoilOrFlat)
                && DoesContainsPropertyValue(row, this.MethodOfInstallation.AdditionalTouchingCircuitsNumberOf);
        }

        /// <summary>
        /// A row matches a property only if it has an element named after the last segment of the
        /// property key and that element's value fits the property.
        /// </summary>
        private static bool DoesContainsPropertyValue(XContainer row, ElectricalProperty property)
        {
            string elementName = GetPropertyName(property);
            
            var element = row.Element(elementName);

            // A row missing the element never matches, so every compared property must appear in
            // each row.
            if (element == null)
            {
                return false;
            }

            string elementValue = element.Value;

            // A non-applicable property matches only the exact, case-sensitive text "NA".
            if (property.IsApplicable)
            {
                //Bounds like "AdditionnalTouchingCircuits" cannot be translated into method of installation keys.
                if (elementValue.Contains(".."))
                {
                    
                    // A range value such as "1..4" matches a current value from 1 through 4
                    // inclusive. The property value must be an int when a range is present, or the
                    // cast throws.
                    var bounds = new JaldeMex.CustomerSoftware.Kernel.Mathematics.IntBounds(ParseBoundsAsString(elementValue));
                    var intValue = (int)property.ReadValue();

                    return intValue >= bounds.Min && intValue <= bounds.Max;
                }
                else
                {
                    // A single value is compared to the property's string form without regard to
                    // case.
                    return elementValue.Equals(property.ReadValue().ToString(), StringComparison.OrdinalIgnoreCase);
                }
            }
            else
            {
                return elementValue.Equals("NA");
            }
        }

        private static string GetPropertyName(ElectricalProperty property)
        {
            // For example a key "A.B.Situation" gives the element name "Situation".
            return property.Key.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries).Last();
        }

    }
}
