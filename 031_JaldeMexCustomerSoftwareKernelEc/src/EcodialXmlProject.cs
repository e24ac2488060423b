/*
 * Turns an XML network description into an in-memory set of equipment, connections and circuits,
 * and records problems as localized import messages. The factory selects the Network node and
 * passes it to the private constructor. The constructor reads the network-wide attributes, loads
 * the components, reads the connections and then groups equipment into circuits along one of two
 * paths. When the static SourceApplication is IDSPECPLUS, circuits are built by extraction passes,
 * one equipment type at a time, over a shrinking copy of the equipment dictionary. Otherwise
 * circuits are built from the two ends of each connection. Both paths then go through
 * adaptSpecialCircuits and adaptPossibleNonSupportedCircuit, which insert placeholder Fake
 * equipment, replace open circuits and merge consecutive cables; the source application and the
 * name counters are static and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;

using JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility.Network;
using JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility.Properties;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Instances can only be created through CreateEcodialXmlProjectFromXml because the constructor
    /// is private. ImportMessages, Name and MergeImportMessagesWith are inherited from
    /// EcodialXmlBase, and every method here reports problems through that message list. Only the
    /// transformer-building path throws ArgumentException.
    /// </summary>
    public class EcodialXmlProject : EcodialXmlBase
    {
        /// <summary>
        /// Parsed from the Frequency attribute with int.Parse, so a value such as "50.0" fails with
        /// FormatException and leaves the remaining attributes unread.
        /// </summary>
        private int frequency;
        /// <summary>
        /// Stays null when the Network node has no Standard attribute, or when an earlier parse in
        /// the constructor fails before this attribute is read.
        /// </summary>
        private string standard;
        /// <summary>
        /// Parsed from GE_SMAX with the invariant culture, so a decimal point is expected, e.g.
        /// "240" gives 240.0.
        /// </summary>
        private double cableCsaMax;
        /// <summary>
        /// Stays false when GE_NEUPLEINDEM is absent or when an earlier parse fails before it is
        /// reached.
        /// </summary>
        private bool reducedNeutral;
        /// <summary>
        /// Stays 0.0 when CD_COSPHIDEF is absent, so callers cannot tell a missing value from an
        /// explicit zero.
        /// </summary>
        private double cosPhiDef;

        /// <summary>
        /// Every component is keyed by its Id. Build methods and the transformer code change
        /// CircuitId through this dictionary, and the working copies made in
        /// extractIDSpecPlusCircuits hold the same objects, so those changes are visible
        /// everywhere.
        /// </summary>
        private readonly Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipments =
            new Dictionary<string, EcodialXmlEquipment>();

        /// <summary>
        /// Keyed by connection Id and holds the reverse of each coupling connection as well.
        /// adaptSpecialCircuits, BuildUpsBlock and BuildInterconnectionBusbarBlock add or remove
        /// entries after loading, so it does not stay a mirror of the file.
        /// </summary>
        private readonly Dictionary<string, EcodialXmlEquipementConnection> ecodialXmlEquipementConnections =
            new Dictionary<string, EcodialXmlEquipementConnection>();

        /// <summary>
        /// Keyed by circuit Id. It is filled by extractCircuits or extractIDSpecPlusCircuits and
        /// then rewritten by adaptSpecialCircuits; Add on an existing Id throws ArgumentException,
        /// so every replacement removes the old key first.
        /// </summary>
        private readonly Dictionary<string, EcodialXmlCircuit> ecodialXmlCircuits = new Dictionary<string, EcodialXmlCircuit>();

        #region CONSTRUCTOR and FACTORIES

        /// <summary>
        /// EcodialXml to EMC constructor
        /// </summary>
        /// <param name="xmlData"></param>
        private EcodialXmlProject(XmlNode xmlData) : base(xmlData)
        {
            // Unlike the instance fields, this static value is written by every construction, so
            // it must be set before extractEquipments and the branch below read SourceApplication.
            sourceApplicationEnum = SourceApplicationEnum.UNDEFINED;
            // The try covers only attribute parsing, and the first failing parse skips all later
            // attributes. For example, a malformed GE_SMAX leaves Standard, ReducedNeutral,
            // CosPhiDef and SourceApplication at their defaults, and construction goes on.
            // Frequency and GE_SMAX must be present: a missing attribute makes the indexer return
            // null, and the NullReferenceException from .Value is not caught here.
            try
            {
                // The invariant culture makes the result independent of the machine's regional
                // settings.
                frequency = int.Parse(xmlData.Attributes["Frequency"].Value, CultureInfo.InvariantCulture);
                // GE_SMAX is read with the same invariant culture as Frequency.
                cableCsaMax = double.Parse(xmlData.Attributes["GE_SMAX"].Value, CultureInfo.InvariantCulture);

                // Optional attributes are tested for null before their Value is read, so their
                // absence is not an error.
                if (xmlData.Attributes["Standard"] != null)
                {
                    standard = xmlData.Attributes["Standard"].Value;
                }

                if (xmlData.Attributes["GE_NEUPLEINDEM"] != null)
                {
                    // bool.Parse accepts only "True" or "False" (any case, with surrounding
                    // whitespace). A value such as "1" throws FormatException and ends the parsing
                    // at this point.
                    reducedNeutral = bool.Parse(xmlData.Attributes["GE_NEUPLEINDEM"].Value);
                }

                if (xmlData.Attributes["CD_COSPHIDEF"] != null)
                {
                    // Parsed with the invariant culture, like the other numeric attributes.
                    cosPhiDef = double.Parse(xmlData.Attributes["CD_COSPHIDEF"].Value, CultureInfo.InvariantCulture);
                }

                if (xmlData.Attributes["SourceApplication"] != null)
                {
                    // SourceApplication is static and changes how the circuits of this project are
                    // built; it is set back to UNDEFINED above, so a file with no SourceApplication
                    // attribute does not take the previous import's. An unknown name makes Enum.Parse
                    // throw ArgumentException, which the FormatException handler below does not catch.
                    sourceApplicationEnum = (SourceApplicationEnum)Enum.Parse(typeof(SourceApplicationEnum), xmlData.Attributes["SourceApplication"].Value);
                }
            }
            catch (FormatException)
            {
                // After this warning, construction carries on with whatever fields were set before
                // the failing parse; the import is not aborted.
                ImportMessages.Add(
                            new LocalizedMessage(
                                "EcodialXmlImport.Warning.ComponentSeaAreResetedToSeaSource",
                                MessageType.Warning, Guid.Empty, Ecodial34CompatibilityDictionaryAccessor.Instance));
            }

            // Connections and circuits are built only when extractEquipments reports success. When
            // it does not, the connection and circuit dictionaries stay empty, yet the two
            // warnings at the end are still added.
            if (extractEquipments(xmlData))
            {
                // Read connections between equipments
                extractConnections(xmlData);

                // Check and create circuits
                if (SourceApplication == SourceApplicationEnum.IDSPECPLUS)
                {
                    // For IDSPECPLUS sources the transformer and generator voltages are checked
                    // before any circuit is built. On failure the constructor returns at once:
                    // circuits stay empty, and neither adaptation step nor the two trailing
                    // warnings run.
                    if (!verifySourcesCurrent())
                    {
                        return;
                    }

                    extractIDSpecPlusCircuits();
                }
                else
                {
                    // Circuits are built before the direct-connection check, so on failure the
                    // circuits already created stay in EcodialXmlCircuits but are not adapted.
                    extractCircuits();

                    // The direct-connection check runs only on the non-IDSPECPLUS path.
                    if (!verrifyDirectCircuitConnection())
                    {
                        // An early return here skips both adaptation passes and the two warnings
                        // at the end of the constructor.
                        return;
                    }
                }

                // Move special circuits (transformer protection) and add loads or circuit break in empty circuits
                adaptSpecialCircuits();
                // The cable merge runs after adaptSpecialCircuits, so it also sees the placeholder
                // cables that step inserts.
                adaptPossibleNonSupportedCircuit();
            }

            // These two warnings are added whenever the constructor reaches its end, whatever the
            // file contains. Only the two early returns above skip them.
            ImportMessages.Add(
                        new LocalizedMessage(
                            "EcodialXmlImport.Warning.DerivationChangedToBusbar",
                            MessageType.Warning, Guid.Empty, Ecodial34CompatibilityDictionaryAccessor.Instance));
            ImportMessages.Add(
                        new LocalizedMessage(
                            "EcodialXmlImport.Warning.ComponentSeaAreResetedToSeaSource",
                            MessageType.Warning, Guid.Empty, Ecodial34CompatibilityDictionaryAccessor.Instance));

        }

        /// <summary>
        /// Create a project from the Network node of an Ecodial Xml document
        /// </summary>
        /// <param name="xPathNavigable"></param>
        /// <returns></returns>
        public static EcodialXmlProject CreateEcodialXmlProjectFromXml(IXPathNavigable xPathNavigable)
        {
            // Only an XmlDocument is accepted. Any other IXPathNavigable, such as an
            // XPathDocument, makes the factory return null, and so does a null argument.
            XmlDocument document = xPathNavigable as XmlDocument;
            if (document != null)
            {
                // "Network" is a relative path from the document node, so only a root element with
                // that name matches. If there is none, null is passed to the constructor, which
                // reads its Attributes.
                XmlNode networkNode = document.SelectSingleNode("Network");
                return new EcodialXmlProject(networkNode);
            }

            return null;
        }

        /// <summary>
        /// Verify if the vr in the ecodial xml sources exists in the EMC vr list.
        /// The transformer and generator sources are tested.
        /// </summary>
        private bool verifySourcesCurrent()
        {
            // Checks each GENERA and TRANSFO voltage against the list from
            // LVNetworkFeeder.GetVrList, after an optional VoltageMapping substitution. It returns
            // false and reports the offending value and equipment Id on the first mismatch; later
            // sources are not checked.
            List<double> availableVr = LVNetworkFeeder.GetVrList;
            foreach (var eqpt in ecodialXmlEquipments.Values)
            {
                // Only generators and transformers carry the TR_UN voltage checked here; other
                // types are skipped.
                if (eqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.GENERA || eqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.TRANSFO)
                {
                    // TR_UN must exist on every generator and transformer, because the returned
                    // property is dereferenced without a null check.
                    string strVr = eqpt.GetPropertyFromCode("TR_UN").Value.ToString();
                    double doubleVr = double.Parse(strVr, CultureInfo.InvariantCulture);
                    // The mapping key is the parsed number written back in invariant form. For
                    // example, TR_UN "400.0" parses to 400 and is looked up as "400", so mapping
                    // keys must use that shortest form.
                    if (EcodialXmlMappingUtility.MappingDictionary.ContainsKey("VoltageMapping") &&
                        EcodialXmlMappingUtility.MappingDictionary["VoltageMapping"].ContainsKey(doubleVr.ToString(CultureInfo.InvariantCulture)))
                    {
                        doubleVr = double.Parse(EcodialXmlMappingUtility.MappingDictionary["VoltageMapping"][doubleVr.ToString(CultureInfo.InvariantCulture)], CultureInfo.InvariantCulture);
                    }

                    // List.Contains compares doubles exactly, so the mapped value must parse to
                    // exactly a listed value; 399.99 does not match 400.
                    if (!availableVr.Contains(doubleVr))
                    {
                        ImportMessages.Add(
                            new LocalizedMessage(
                                "EcodialXmlImport.Error.LVLVTransformer.NotAvailableVrOutputNoLoad",
                                Ecodial34CompatibilityDictionaryAccessor.Instance,
                                new StringParameter(doubleVr.ToString(CultureInfo.InvariantCulture)),
                                new StringParameter(eqpt.Id)));
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Verify that no two circuits are directly connected
        /// </summary>
        private bool verrifyDirectCircuitConnection()
        {
            // A connection fails the check when it joins two circuits and neither end is CEPJDB,
            // BUSBAR or DERIVATION. For example, a CABLE in one circuit joined to a CB in another
            // fails, while a BUSBAR joined to a CB passes. Only the first failing connection, in
            // dictionary enumeration order, is reported.
            foreach (var conn in ecodialXmlEquipementConnections.Values)
            {
                if (conn.InterCircuitConnection
                    && conn.InputEcodialXmlEquipment.EcodialXmlEquipmentType != EcodialXmlEquipmentTypes.CEPJDB
                    && conn.InputEcodialXmlEquipment.EcodialXmlEquipmentType != EcodialXmlEquipmentTypes.BUSBAR
                    && conn.InputEcodialXmlEquipment.EcodialXmlEquipmentType != EcodialXmlEquipmentTypes.DERIVATION
                    && conn.OutputEcodialXmlEquipment.EcodialXmlEquipmentType != EcodialXmlEquipmentTypes.CEPJDB
                    && conn.OutputEcodialXmlEquipment.EcodialXmlEquipmentType != EcodialXmlEquipmentTypes.BUSBAR
                    && conn.OutputEcodialXmlEquipment.EcodialXmlEquipmentType != EcodialXmlEquipmentTypes.DERIVATION)
                {
                    ImportMessages.Add(
                            new LocalizedMessage(
                                "EcodialXmlImport.Error.TwoCircuitDirectlyConnected",
                                Ecodial34CompatibilityDictionaryAccessor.Instance,
                                new StringParameter(conn.OutputEcodialXmlEquipment.Id),
                                new StringParameter(conn.InputEcodialXmlEquipment.Id)));
                    // Returning false makes the constructor stop before adaptSpecialCircuits.
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// After unpack switch circuit to correct Ecodial Xml. This model is not supported in Ecodial Xml ( 2 Successive cables in a circuit ). 
        /// </summary>
        private void adaptPossibleNonSupportedCircuit()
        {
            // Within each circuit, a CABLE that directly follows another CABLE has its CB_LONG
            // added to the preceding cable's CB_LONG. For example, lengths "12.5" and "7.5" leave
            // "20" on the first cable.
            EcodialXmlEquipment precedingEquipment, toRemove, linkedEquipment;
            EcodialXmlElectricalProperty eqpProp1, eqpProp2;
            // This iterates the live circuit dictionary, so circuits replaced by
            // adaptSpecialCircuits are the ones merged here.
            foreach (KeyValuePair<string, EcodialXmlCircuit> pair in EcodialXmlCircuits)
            {
                // The trackers are reset for each circuit so a match in one circuit is never
                // applied to another.
                precedingEquipment = null;
                toRemove = null;
                linkedEquipment = null;
                foreach (var eqpt in pair.Value.SortedEcodialXmlEquipments)
                {
                    // Both equipment in the pair must be CABLE. A cable followed by a placeholder
                    // cable also matches, because placeholder cables carry the CABLE type.
                    if (precedingEquipment != null &&
                        precedingEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CABLE &&
                        eqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CABLE)
                    {
                        eqpProp1 = precedingEquipment.GetPropertyFromCode("CB_LONG");
                        eqpProp2 = eqpt.GetPropertyFromCode("CB_LONG");
                        // Both cables must carry CB_LONG, since the property objects are
                        // dereferenced. The sum is parsed and written in the invariant culture,
                        // matching the "0.10" placeholder value.
                        eqpProp1.Value = (double.Parse(eqpProp1.Value, CultureInfo.InvariantCulture) + double.Parse(eqpProp2.Value, CultureInfo.InvariantCulture)).ToString(CultureInfo.InvariantCulture);
                        toRemove = precedingEquipment;
                        linkedEquipment = eqpt;
                    }

                    // The preceding equipment moves forward on every step, so only pairs that are
                    // directly adjacent in SortedEcodialXmlEquipments are merged.
                    precedingEquipment = eqpt;
                }

                // The removal happens after the loop because the list is being enumerated inside
                // it. Only the second cable of the last pair found is removed. The cable held in
                // toRemove stays with the summed length and is named in the warning.
                if (linkedEquipment != null && toRemove != null)
                {
                    pair.Value.SortedEcodialXmlEquipments.Remove(linkedEquipment);
                    ImportMessages.Add(
                        new LocalizedMessage(
                            "EcodialXmlImport.Warning.XmlCircuitReplaced.TwoFollowingConductors",
                            Ecodial34CompatibilityDictionaryAccessor.Instance,
                            new StringParameter(pair.Value.Name),
                            new StringParameter(toRemove.Id),
                            new StringParameter(linkedEquipment.Id)));
                }
            }
        }

        /// <summary>
        /// Read ecodial equipment
        /// </summary>
        /// <param name="xmlData"></param>
        private bool extractEquipments(XmlNode xmlData)
        {
            EcodialXmlEquipment ecodialXmlEquipment;

            // Each child of ListeComponents becomes one equipment, in document order. A missing
            // ListeComponents element makes SelectSingleNode return null and the loop throw.
            foreach (XmlNode rootNode in xmlData.SelectSingleNode("ListeComponents").ChildNodes)
            {
                ecodialXmlEquipment = new EcodialXmlEquipment(rootNode);
                // The messages produced while parsing each component are copied into this
                // project's list before the support check, so they survive an early stop.
                MergeImportMessagesWith(ecodialXmlEquipment);
                // The component is added before it is checked, so a flagged component is still
                // present in the dictionary. A repeated Id makes Dictionary.Add throw
                // ArgumentException out of the constructor.
                ecodialXmlEquipments.Add(ecodialXmlEquipment.Id, ecodialXmlEquipment);
                // Reading stops at the first flagged component, and false tells the constructor to
                // build no connections or circuits.
                if (isNonSupportedComponentError(ecodialXmlEquipment))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The switch has only a default branch, so the result does not depend on the equipment
        /// type.
        /// </summary>
        private static bool isNonSupportedComponentError(EcodialXmlEquipment ecodialXmlEquipment)
        {
            switch (ecodialXmlEquipment.EcodialXmlEquipmentType)
            {
                default:
                    return false;
            }
        }

        /// <summary>
        /// Read connections between ecodial nodes (ressource equipments)
        /// </summary>
        /// <param name="xmlData"></param>
        private void extractConnections(XmlNode xmlData)
        {
            EcodialXmlEquipementConnection ecodialXmlConnection, ecodialXmlConnectionReverse;

            // Each child of ListeConnections is resolved against the equipment dictionary by the
            // connection constructor. A missing ListeConnections element makes the loop throw.
            foreach (XmlNode rootNode in xmlData.SelectSingleNode("ListeConnections").ChildNodes)
            {
                ecodialXmlConnection = new EcodialXmlEquipementConnection(rootNode, ecodialXmlEquipments);

                // A repeated connection Id is treated as a malformed file: a bad-format error
                // naming the project is added, and the loop stops. Connections read before the
                // duplicate are kept.
                if (!ecodialXmlEquipementConnections.ContainsKey(ecodialXmlConnection.Id))
                {
                    ecodialXmlEquipementConnections.Add(ecodialXmlConnection.Id, ecodialXmlConnection);

                    // A coupling connection is also stored reversed, so lookups by either end
                    // (availableConnectionsFromInput/Output) find it from both sides. The reverse
                    // is skipped when its Id already exists, for example when the file already
                    // lists both directions.
                    if (ecodialXmlConnection.CouplingConnection)
                    {
                        ecodialXmlConnectionReverse = ecodialXmlConnection.ReverseConnection();

                        if (!ecodialXmlEquipementConnections.ContainsKey(ecodialXmlConnectionReverse.Id))
                        {
                            ecodialXmlEquipementConnections.Add(ecodialXmlConnectionReverse.Id, ecodialXmlConnectionReverse);
                        }
                    }
                }
                else
                {
                    ImportMessages.Add(
                            new LocalizedMessage(
                                "EcodialXmlImport.Error.XmlFileBadFormat",
                                Ecodial34CompatibilityDictionaryAccessor.Instance,
                                new StringParameter(Name)));
                    break;
                }
            }
        }

        /// <summary>
        /// Build circuits from the connections between equipments
        /// </summary>
        private void extractCircuits()
        {
            // For every connection, both ends are placed into the circuits named by their
            // CircuitIdAndName, and circuits are created on first mention. The Output end of a
            // connection comes first: the Input end is inserted after it, and the Output end is
            // inserted before the Input end, when both lie in the same circuit.
            EcodialXmlCircuit fromCircuit, toCircuit;

            foreach (var edxConnection in ecodialXmlEquipementConnections.Values)
            {
                // Circuits are created lazily, so every circuit made here holds at least the
                // equipment that caused its creation.
                if (!ecodialXmlCircuits.ContainsKey(edxConnection.InputEcodialXmlEquipment.CircuitIdAndName))
                {
                    fromCircuit = new EcodialXmlCircuit(
                                        edxConnection.InputEcodialXmlEquipment.CircuitIdAndName);
                    ecodialXmlCircuits.Add(fromCircuit.Id, fromCircuit);
                }

                fromCircuit = ecodialXmlCircuits[edxConnection.InputEcodialXmlEquipment.CircuitIdAndName];

                // Each equipment is inserted only once per circuit, even though it can appear in
                // many connections.
                if (!fromCircuit.ContainsKey(edxConnection.InputEcodialXmlEquipment.Id))
                {
                    // When the other end belongs to a different circuit (an inter-circuit
                    // connection), the anchor is null instead of an Id.
                    if (fromCircuit.ContainsKey(edxConnection.OutputEcodialXmlEquipment.Id))
                    {
                        fromCircuit.InsertAfter(edxConnection.InputEcodialXmlEquipment, edxConnection.OutputEcodialXmlEquipment.Id);
                    }
                    else
                    {
                        fromCircuit.InsertAfter(edxConnection.InputEcodialXmlEquipment, null);
                    }
                }

                // The Output end may belong to a different circuit from the Input end, so its
                // circuit is looked up or created separately.
                if (!ecodialXmlCircuits.ContainsKey(edxConnection.OutputEcodialXmlEquipment.CircuitIdAndName))
                {
                    toCircuit = new EcodialXmlCircuit(
                                        edxConnection.OutputEcodialXmlEquipment.CircuitIdAndName);
                    ecodialXmlCircuits.Add(toCircuit.Id, toCircuit);
                }

                // Reference equipment and circuit not required ingraph
                fromCircuit = ecodialXmlCircuits[edxConnection.OutputEcodialXmlEquipment.CircuitIdAndName];

                // The same single-insert rule applies to the Output end, anchored before the Input
                // end when both share this circuit.
                if (!fromCircuit.ContainsKey(edxConnection.OutputEcodialXmlEquipment.Id))
                {
                    if (fromCircuit.ContainsKey(edxConnection.InputEcodialXmlEquipment.Id))
                    {
                        fromCircuit.InsertBefore(edxConnection.OutputEcodialXmlEquipment, edxConnection.InputEcodialXmlEquipment.Id);
                    }
                    else
                    {
                        fromCircuit.InsertBefore(edxConnection.OutputEcodialXmlEquipment, null);
                    }
                }
            }
        }

        #endregion

        #region GRAPH

        /// <summary>
        /// Returns the live dictionary, not a copy. Circuits added or replaced by the adaptation
        /// steps are visible to callers.
        /// </summary>
        public Dictionary<string, EcodialXmlCircuit> EcodialXmlCircuits
        {
            get { return ecodialXmlCircuits; }
        }

        /// <summary>
        /// BuildUpsBlock and BuildInterconnectionBusbarBlock add connections through this property,
        /// so it stays the same instance as the private field.
        /// </summary>
        public Dictionary<string, EcodialXmlEquipementConnection> EcodialXmlEquipementConnections
        {
            get { return ecodialXmlEquipementConnections; }
        }

        /// <summary>
        /// The live equipment dictionary; CircuitId changes made during circuit building show
        /// through it.
        /// </summary>
        public Dictionary<string, EcodialXmlEquipment> EcodialXmlEquipments
        {
            get { return ecodialXmlEquipments; }
        }

        /// <summary>
        /// For each circuit, the first and last equipment are taken, the inter-circuit neighbours
        /// are found, and one repair is chosen by the type of the last equipment. Circuit
        /// replacements are collected and applied after the loop, because ecodialXmlCircuits is
        /// being enumerated. A last pass then replaces open NOD-ended circuits with load circuits
        /// and removes their connections.
        /// </summary>
        private void adaptSpecialCircuits()
        {
            List<EcodialXmlEquipementConnection> connectionsToRemove = new List<EcodialXmlEquipementConnection>();
            List<EcodialXmlCircuit> circuitsToAdd = new List<EcodialXmlCircuit>();
            List<EcodialXmlCircuit> circuitsToRemove = new List<EcodialXmlCircuit>();

            foreach (var circuit in ecodialXmlCircuits.Values)
            {
                // Every circuit must hold at least one equipment: an empty
                // SortedEcodialXmlEquipments makes these indexers throw
                // ArgumentOutOfRangeException.
                var lastEquipment = circuit.SortedEcodialXmlEquipments[circuit.SortedEcodialXmlEquipments.Count - 1];
                var firstEquipment = circuit.SortedEcodialXmlEquipments[0];

                EcodialXmlEquipment precedingEquipment = null;
                EcodialXmlEquipment nextEquipment = null;
                EcodialXmlEquipementConnection connection = null;

                // precedingEquipment is the equipment that feeds the first one from another
                // circuit. nextEquipment is the equipment the last one feeds in another circuit,
                // and connection is that link. When several links match, the last in dictionary
                // order wins.
                foreach (var conn in ecodialXmlEquipementConnections.Values)
                {
                    if (conn.InterCircuitConnection)
                    {
                        if (conn.InputEcodialXmlEquipment == firstEquipment)
                        {
                            precedingEquipment = conn.OutputEcodialXmlEquipment;
                        }

                        if (conn.OutputEcodialXmlEquipment == lastEquipment)
                        {
                            nextEquipment = conn.InputEcodialXmlEquipment;
                            connection = conn;
                        }
                    }
                }

                // Circuits ending in CONDENS or MOTOR are left unchanged.
                if ((lastEquipment.EcodialXmlEquipmentType != EcodialXmlEquipmentTypes.CONDENS) &&
                        (lastEquipment.EcodialXmlEquipmentType != EcodialXmlEquipmentTypes.MOTOR))
                {
                    // Transformer protection (GEO file alway set this circuit in 2 equipments: CB (first) and MV cable)
                    if (circuit.SortedEcodialXmlEquipments.Count == 2 &&
                        (firstEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.FUSE
                        || firstEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CB)
                        && (lastEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.INTER))
                    {
                        // The placeholder cable's name is built from the DefaultCableName resource
                        // format with the first equipment's Id. Its circuit id is the circuit's
                        // own Id, so it belongs to the circuit it is inserted into.
                        FakeEcodialXmlEquipment eqpt = new FakeEcodialXmlEquipment(
                            string.Format(CultureInfo.InvariantCulture, Resources.DefaultCableName, firstEquipment.Id),
                            circuit.Id,
                            "Cable",
                            EcodialXmlEquipmentTypes.CABLE);
                        eqpt.AddXmlElectricalProperty(
                            "CB_LONG",
                            new EcodialXmlElectricalProperty(
                                "CB_LONG",
                                EcodialXmlElectricalPropertyTypes.doubleEcodialXml,
                                "0.10",
                                1));
                        // Index 1 puts the cable between the protection and the INTER.
                        circuit.SortedEcodialXmlEquipments.Insert(1, eqpt);
                    }
                    else if (isLightingBts(nextEquipment)
                        && (lastEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.INTER ||
                            lastEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.FUSE ||
                            lastEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CB) &&
                            circuit.SortedEcodialXmlEquipments.Count == 3)
                    {
                        // for the case "BTS-input cable/protection-light", we remove the protection
                        circuit.SortedEcodialXmlEquipments.RemoveAt(2);
                        // After RemoveAt(2), the last element is the equipment that preceded the
                        // removed protection. Both the rewiring below and the warning use it.
                        EcodialXmlEquipment lastCircuitEqt = circuit.SortedEcodialXmlEquipments.Last();
                        ImportMessages.Add(
                                new LocalizedMessage(
                                    "EcodialXmlImport.Warning.ProtectionRemovedFromLightingBts",
                                    Ecodial34CompatibilityDictionaryAccessor.Instance,
                                    new StringParameter(lastEquipment.Name),
                                    new StringParameter(lastEquipment.CircuitName)));

                        // The first connection inside the circuit that ends at the removed
                        // protection (as its Input end) is dropped, so no connection refers to
                        // equipment that is no longer in the circuit.
                        EcodialXmlEquipementConnection connectionToRemove = null;
                        foreach (EcodialXmlEquipementConnection eec in ecodialXmlEquipementConnections.Values)
                        {
                            if (!eec.InterCircuitConnection && eec.InputEcodialXmlEquipment == lastEquipment)
                            {
                                connectionToRemove = eec;
                                break;
                            }
                        }

                        if (connectionToRemove != null)
                        {
                            ecodialXmlEquipementConnections.Remove(connectionToRemove.Id);
                        }

                        // The link from the circuit to the BTS is moved to the new last equipment,
                        // so the BTS stays connected. When no such link was found, connection is
                        // null and nothing is rewired.
                        if (connection != null)
                        {
                            connection.OutputEcodialXmlEquipment = lastCircuitEqt;
                        }
                    }
                    else if (lastEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.LOAD
                            || lastEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.LIGHT
                            || lastEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.PRISEDECOURANT)
                    {
                        // A placeholder CB is put at the front of a load circuit, unless the
                        // circuit already starts with CB or FUSE or is fed by a lighting BTS. For
                        // example, [CABLE, LOAD] becomes [CB, CABLE, LOAD].
                        if (!isLightingBts(precedingEquipment)
                            && firstEquipment.EcodialXmlEquipmentType != EcodialXmlEquipmentTypes.CB
                            && firstEquipment.EcodialXmlEquipmentType != EcodialXmlEquipmentTypes.FUSE)
                        {
                            // We add a protection in front of a load
                            FakeEcodialXmlEquipment eqpt = new FakeEcodialXmlEquipment(
                                string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, lastEquipment.Id),
                                circuit.Id,
                                "CircuitBreaker",
                                EcodialXmlEquipmentTypes.CB);
                            // The placeholder CB gets IsNoProtectionApplicable false in front of
                            // LIGHT and PRISEDECOURANT, and true in front of a plain LOAD.
                            if (lastEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.LIGHT
                                || lastEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.PRISEDECOURANT)
                            {
                                eqpt.IsNoProtectionApplicable = false;
                            }
                            else
                            {
                                eqpt.IsNoProtectionApplicable = true;
                            }
                            circuit.SortedEcodialXmlEquipments.Insert(0, eqpt);
                        }
                    }
                    else
                    {
                        // found records whether one of the named shapes below handled the circuit.
                        // When none did, the fallback after the switch runs.
                        bool found = false;

                        // Import from Ecodial34 (No Load after the device)
                        if (SourceApplication != SourceApplicationEnum.IDSPECPLUS)
                        {
                            // This block runs only for sources other than IDSPECPLUS. The string
                            // form of circuit.Type is matched against fixed shape names, and each
                            // case below shows the lists it expects.
                            switch (circuit.Type.ToString())
                            {
                                // The whole circuit is replaced by one from
                                // getEcodialCircuitReplacement, with a placeholder load named from
                                // the first equipment's Id. The replacement reuses this circuit's
                                // Id, so it is queued in circuitsToRemove and circuitsToAdd rather
                                // than changed in place.
                                case "NOD_":
                                    EcodialXmlEquipment newEquipment = new FakeEcodialXmlEquipment(
                                        string.Format(CultureInfo.InvariantCulture, Resources.DefaultLoadName, firstEquipment.Id),
                                        circuit.Id,
                                        "Load",
                                        EcodialXmlEquipmentTypes.LOAD);

                                    EcodialXmlCircuit newLoadCircuit = getEcodialCircuitReplacement(circuit, newEquipment);
                                    // getEcodialCircuitReplacement puts the protection first, so
                                    // this marks the protection of the new load circuit.
                                    newLoadCircuit.SortedEcodialXmlEquipments[0].IsNoProtectionApplicable = true;
                                    circuitsToRemove.Add(circuit);
                                    circuitsToAdd.Add(newLoadCircuit);
                                    found = true;

                                    // We update NOD neighboors
                                    foreach (var connectionNode in ecodialXmlEquipementConnections.Values)
                                    {
                                        // The first inter-circuit connection whose Input end is a
                                        // NOD gets that equipment's type changed to the
                                        // protection's type. This keeps the NOD pass at the end of
                                        // this method from matching it again. Only one connection
                                        // is changed, in dictionary order, whichever circuit it
                                        // belongs to.
                                        if (connectionNode.InterCircuitConnection
                                            && connectionNode.InputEcodialXmlEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.NOD)
                                        {
                                            connectionNode.InputEcodialXmlEquipment.EcodialXmlEquipmentType = newLoadCircuit.SortedEcodialXmlEquipments[0].EcodialXmlEquipmentType;
                                            break;
                                        }
                                    }

                                    break;
                                // A protection but no protected equipment (Assuming all protections have inter circuit connections)
                                case "CABLE_INTER_NOD_":
                                // For a list [CABLE, INTER, NOD], inserting the CB at 0 gives [CB,
                                // CABLE, INTER, NOD], and RemoveAt(2) then drops the INTER,
                                // leaving [CB, CABLE, NOD].
                                case "CEP_INTER_NOD_":
                                    FakeEcodialXmlEquipment fakeEquipment = new FakeEcodialXmlEquipment(
                                        string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, lastEquipment.Id),
                                        circuit.Id,
                                        "CircuitBreaker",
                                        EcodialXmlEquipmentTypes.CB);
                                    // The placeholder is flagged as not requiring protection, like
                                    // the other placeholder CBs in this switch.
                                    fakeEquipment.IsNoProtectionApplicable = true;
                                    circuit.SortedEcodialXmlEquipments.Insert(0, fakeEquipment);
                                    circuit.SortedEcodialXmlEquipments.RemoveAt(2);
                                    found = true;
                                    break;

                                case "CABLE_CEP_NOD_":
                                case "CABLE_CABLE_NOD_":
                                    // A CB is only added in front; nothing is removed from the
                                    // list.
                                    fakeEquipment = new FakeEcodialXmlEquipment(
                                        string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, lastEquipment.Id),
                                        circuit.Id,
                                        "CircuitBreaker",
                                        EcodialXmlEquipmentTypes.CB);
                                    fakeEquipment.IsNoProtectionApplicable = true;
                                    circuit.SortedEcodialXmlEquipments.Insert(0, fakeEquipment);
                                    found = true;
                                    break;

                                case "INTER_NOD_":
                                    // For [INTER, NOD]: the CB at 0 gives [CB, INTER, NOD], the
                                    // cable at 1 gives [CB, cable, INTER, NOD], and RemoveAt(2)
                                    // drops the INTER, leaving [CB, cable, NOD].
                                    fakeEquipment = new FakeEcodialXmlEquipment(
                                        string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, lastEquipment.Id),
                                        circuit.Id,
                                        "CircuitBreaker",
                                        EcodialXmlEquipmentTypes.CB);
                                    fakeEquipment.IsNoProtectionApplicable = true;
                                    circuit.SortedEcodialXmlEquipments.Insert(0, fakeEquipment);

                                    FakeEcodialXmlEquipment fakeEquipmentCable = new FakeEcodialXmlEquipment(
                                        string.Format(CultureInfo.InvariantCulture, Resources.DefaultCableName, firstEquipment.Id),
                                        circuit.Id,
                                        "Cable",
                                        EcodialXmlEquipmentTypes.CABLE);
                                    fakeEquipmentCable.AddXmlElectricalProperty(
                                        "CB_LONG",
                                        new EcodialXmlElectricalProperty(
                                            "CB_LONG",
                                            EcodialXmlElectricalPropertyTypes.doubleEcodialXml,
                                            "0.10",
                                            1));
                                    circuit.SortedEcodialXmlEquipments.Insert(1, fakeEquipmentCable);
                                    circuit.SortedEcodialXmlEquipments.RemoveAt(2);
                                    found = true;
                                    break;

                                case "CABLE_NOD_":
                                case "CEP_NOD_":
                                case "CABLE_":
                                case "CABLE_INTER_":
                                case "CEP_INTER_":
                                    // These shapes already have a cable or CEP, so only a leading
                                    // placeholder CB is added.
                                    fakeEquipment = new FakeEcodialXmlEquipment(
                                        string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, lastEquipment.Id),
                                        circuit.Id,
                                        "CircuitBreaker",
                                        EcodialXmlEquipmentTypes.CB);
                                    fakeEquipment.IsNoProtectionApplicable = true;
                                    circuit.SortedEcodialXmlEquipments.Insert(0, fakeEquipment);
                                    found = true;
                                    break;

                                case "CEP_":
                                    // The CEP-only shape is handled only when the sub-part type
                                    // derived from its first equipment equals "Bts", ignoring
                                    // case. Any other designation leaves found false and falls
                                    // through to the fallback.
                                    string designation = EcodialXmlToSrpConverter.RetreiveFBSubPartTypeFromEcodialXmlEquipment(circuit.SortedEcodialXmlEquipments[0]);
                                    if (string.Compare(designation, "Bts", StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        fakeEquipment = new FakeEcodialXmlEquipment(
                                            string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, lastEquipment.Id),
                                            circuit.Id,
                                            "CircuitBreaker",
                                            EcodialXmlEquipmentTypes.CB);
                                        fakeEquipment.IsNoProtectionApplicable = true;
                                        circuit.SortedEcodialXmlEquipments.Insert(0, fakeEquipment);
                                        found = true;
                                    }

                                    break;

                                case "INTER_":
                                    // For [INTER]: the CB at 0 and a placeholder cable at 1 give
                                    // [CB, cable, INTER]. Nothing is removed, unlike the
                                    // INTER_NOD_ case.
                                    fakeEquipment = new FakeEcodialXmlEquipment(
                                        string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, lastEquipment.Id),
                                        circuit.Id,
                                        "CircuitBreaker",
                                        EcodialXmlEquipmentTypes.CB);
                                    fakeEquipment.IsNoProtectionApplicable = true;
                                    circuit.SortedEcodialXmlEquipments.Insert(0, fakeEquipment);

                                    FakeEcodialXmlEquipment fakeEquipmentCable2 = new FakeEcodialXmlEquipment(
                                        string.Format(CultureInfo.InvariantCulture, Resources.DefaultCableName, firstEquipment.Id),
                                        circuit.Id,
                                        "Cable",
                                        EcodialXmlEquipmentTypes.CABLE);
                                    fakeEquipmentCable2.AddXmlElectricalProperty(
                                        "CB_LONG",
                                        new EcodialXmlElectricalProperty(
                                            "CB_LONG",
                                            EcodialXmlElectricalPropertyTypes.doubleEcodialXml,
                                            "0.10",
                                            1));
                                    circuit.SortedEcodialXmlEquipments.Insert(1, fakeEquipmentCable2);
                                    found = true;
                                    break;
                                case "CABLE_CABLE_":
                                case "CABLE_CEP_":
                                    // This case only adds a leading placeholder CB.
                                    fakeEquipment = new FakeEcodialXmlEquipment(
                                        string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, lastEquipment.Id),
                                        circuit.Id,
                                        "CircuitBreaker",
                                        EcodialXmlEquipmentTypes.CB);
                                    fakeEquipment.IsNoProtectionApplicable = true;
                                    circuit.SortedEcodialXmlEquipments.Insert(0, fakeEquipment);
                                    found = true;
                                    break;
                                default:
                                    break;
                            }
                        }

                        // Fallback for circuits that no named shape handled, including every such
                        // circuit from IDSPECPLUS sources.
                        if (!found)
                        {
                            if (lastEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.NOD)
                            {
                                // Example: [CB, CABLE, INTER, NOD] becomes [CB, CABLE, NOD].
                                // Circuits with three or fewer items keep their NOD ending.
                                if (circuit.SortedEcodialXmlEquipments.Count > 3)
                                {
                                    circuit.SortedEcodialXmlEquipments.RemoveAt(2);
                                }
                            }
                            else if (
                                     lastEquipment.EcodialXmlEquipmentType != EcodialXmlEquipmentTypes.PFC &&
                                     !lastEquipment.IsFake)
                            {
                                // Independent load and source
                                bool isValid = false;
                                // The last equipment counts as connected when any connection,
                                // inside the circuit or to another, has it as its Output end, that
                                // is, when it feeds something. Circuits ending in PFC or in
                                // placeholder equipment skip this test.
                                foreach (var existingConnection in ecodialXmlEquipementConnections.Values)
                                {
                                    if (existingConnection.OutputEcodialXmlEquipment == lastEquipment)
                                    {
                                        isValid = true;
                                        break;
                                    }
                                }
                                // A circuit whose last equipment feeds nothing is queued for
                                // replacement by a protection, cable and placeholder load built
                                // from its own first CB and first cable.
                                if (!isValid)
                                {
                                    EcodialXmlEquipment newEquipment = new FakeEcodialXmlEquipment(
                                    string.Format(CultureInfo.InvariantCulture, Resources.DefaultLoadName, firstEquipment.Id),
                                    circuit.Id,
                                    "Load",
                                    EcodialXmlEquipmentTypes.LOAD);

                                    EcodialXmlCircuit newLoadCircuit = getEcodialCircuitReplacement(circuit, newEquipment);
                                    circuitsToRemove.Add(circuit);
                                    circuitsToAdd.Add(newLoadCircuit);
                                }
                            }
                        }
                    }
                }
            }

            // Removals run before additions because each replacement circuit reuses the Id of the
            // circuit it replaces, and adding first would make Dictionary.Add throw on the
            // duplicate key.
            foreach (EcodialXmlCircuit circuit in circuitsToRemove)
            {
                ecodialXmlCircuits.Remove(circuit.Id);
            }

            foreach (EcodialXmlCircuit circuit in circuitsToAdd)
            {
                ecodialXmlCircuits.Add(circuit.Id, circuit);
            }

            // Loop split and return source
            foreach (var connectionNode in ecodialXmlEquipementConnections.Values)
            {
                // Each remaining inter-circuit link whose Input end is a NOD makes the circuit on
                // the Output side be rebuilt with the NOD as its load. Both circuit keys are
                // removed, and the rebuilt circuit is added under the Output side's Id. Editing
                // the circuit dictionary is allowed here because the loop enumerates connections,
                // not circuits.
                if (connectionNode.InterCircuitConnection && connectionNode.InputEcodialXmlEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.NOD)
                {
                    // The Output end's CircuitIdAndName must be a key in ecodialXmlCircuits, or
                    // the indexer throws KeyNotFoundException.
                    EcodialXmlCircuit inputCircuit = ecodialXmlCircuits[connectionNode.OutputEcodialXmlEquipment.CircuitIdAndName];
                    EcodialXmlEquipment inputEquipment = connectionNode.InputEcodialXmlEquipment;
                    EcodialXmlCircuit newLoadCircuit = getEcodialCircuitReplacement(inputCircuit, inputEquipment);
                    ecodialXmlCircuits.Remove(connectionNode.OutputEcodialXmlEquipment.CircuitIdAndName);
                    ecodialXmlCircuits.Remove(connectionNode.InputEcodialXmlEquipment.CircuitIdAndName);
                    ecodialXmlCircuits.Add(newLoadCircuit.Id, newLoadCircuit);
                    connectionsToRemove.Add(connectionNode);
                    // The warning names the circuit that was replaced, not the rebuilt one.
                    ImportMessages.Add(
                        new LocalizedMessage(
                            "EcodialXmlImport.Warning.XmlCircuitReplaced.OpenCircuitReplacedByPassiveLoad",
                            Ecodial34CompatibilityDictionaryAccessor.Instance,
                            new StringParameter(inputCircuit.Name)));
                }
            }

            // The connections are removed only now because the connection dictionary was being
            // enumerated above.
            foreach (EcodialXmlEquipementConnection connection in connectionsToRemove)
            {
                ecodialXmlEquipementConnections.Remove(connection.Id);
            }
        }

        /// <summary>
        /// Verify if a EcodialXml Equipment has a property CP_APPLICATION with value ECL 
        /// </summary>
        /// <param name="ecodialXmlEquipment"></param>
        /// <returns></returns>
        private static bool isLightingBts(EcodialXmlEquipment ecodialXmlEquipment)
        {
            // A null argument returns false, so callers can pass a neighbour that was never found.
            // Only a CEPJDB whose CP_APPLICATION equals "ECL" (ordinal, case-sensitive) counts as
            // a lighting BTS.
            if (ecodialXmlEquipment != null &&
                    ecodialXmlEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEPJDB)
            {
                EcodialXmlElectricalProperty prop = ecodialXmlEquipment.GetPropertyFromCode("CP_APPLICATION");

                if (prop != null && prop.Value == "ECL")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Build new circuit in order to form a valid load circuit ( contain only one protection (cb, fuse, sw) and one cable
        /// </summary>
        /// <param name="circuitToReplace"></param>
        /// <param name="load"></param>
        /// <returns></returns>
        private static EcodialXmlCircuit getEcodialCircuitReplacement(EcodialXmlCircuit circuitToReplace, EcodialXmlEquipment load)
        {
            // The new circuit keeps the old circuit's Id, so a caller must remove the old entry
            // before adding this one. Only the first CB and the first CABLE of the old circuit are
            // reused; FUSE or SW do not count as protection here, and all other equipment of the
            // old circuit is dropped.
            EcodialXmlCircuit newCircuit = new EcodialXmlCircuit(circuitToReplace.Id);
            EcodialXmlEquipment eqpToAdd = null;
            EcodialXmlEquipment cableToAdd = null;

            // Extract first protection and first cable
            foreach (var eqpt in circuitToReplace.SortedEcodialXmlEquipments)
            {
                // Scanning goes through the whole list, but each slot keeps only its first match.
                if (eqpToAdd == null && eqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CB)
                {
                    eqpToAdd = eqpt;
                }

                if (cableToAdd == null && eqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CABLE)
                {
                    cableToAdd = eqpt;
                }
            }

            // Without a CB in the old circuit, a placeholder CB is named from the load's Id. It
            // carries no electrical properties.
            if (eqpToAdd == null)
            {
                eqpToAdd = new FakeEcodialXmlEquipment(
                    string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, load.Id),
                    circuitToReplace.Id,
                    "CircuitBreaker",
                    EcodialXmlEquipmentTypes.CB);
            }

            // The placeholder cable gets the same "0.10" CB_LONG as the other placeholder cables,
            // so the cable merge can parse it.
            if (cableToAdd == null)
            {
                cableToAdd = new FakeEcodialXmlEquipment(
                    string.Format(CultureInfo.InvariantCulture, Resources.DefaultCableName, load.Id),
                    circuitToReplace.Id,
                    "Cable",
                    EcodialXmlEquipmentTypes.CABLE);
                ((FakeEcodialXmlEquipment)cableToAdd).AddXmlElectricalProperty(
                                    "CB_LONG",
                                    new EcodialXmlElectricalProperty(
                                        "CB_LONG",
                                        EcodialXmlElectricalPropertyTypes.doubleEcodialXml,
                                        "0.10",
                                        1));
            }

            // Each insertion anchors on the Id of the one before, giving protection, cable, load
            // in that order, which is why callers can take index 0 as the protection.
            newCircuit.InsertAfter(eqpToAdd, null);
            newCircuit.InsertAfter(cableToAdd, eqpToAdd.Id);
            newCircuit.InsertAfter(load, cableToAdd.Id);

            return newCircuit;
        }

        /// <summary>
        /// Extract the last ecodial equipement of a specific type in a circuit
        /// </summary>
        /// <param name="type"></param>
        /// <param name="circuit"></param>
        /// <returns></returns>
        private static EcodialXmlEquipment ExtractEquipment(EcodialXmlEquipmentTypes type, EcodialXmlCircuit circuit)
        {
            // Returns the last equipment of the given type in the circuit's order, or null when
            // none matches.
            EcodialXmlEquipment result = null;
            foreach (EcodialXmlEquipment equipment in circuit.SortedEcodialXmlEquipments)
            {
                if (equipment.EcodialXmlEquipmentType == type)
                {
                    result = equipment;
                }
            }

            return result;
        }

        /// <summary>
        /// Extract the last ecodial equipement of a specific type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="ecodialXmlEquipments"></param>
        /// <returns></returns>
        private static EcodialXmlEquipment ExtractEquipment(EcodialXmlEquipmentTypes type, Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipments)
        {
            // Returns the last match in the dictionary's enumeration order, or null. The
            // extraction loops in extractIDSpecPlusCircuits call this again after each build, so
            // they end only because each pass removes the returned equipment from the copy it
            // searches.
            EcodialXmlEquipment result = null;
            foreach (var equipment in ecodialXmlEquipments.Values)
            {
                if (equipment.EcodialXmlEquipmentType == type)
                {
                    result = equipment;
                }
            }
            return result;
        }

        /// <summary>
        /// Extract ecodial connections according to the output equipment
        /// </summary>
        /// <param name="outputEquipment"></param>
        /// <returns></returns>
        private List<EcodialXmlEquipementConnection> availableConnectionsFromOutput(EcodialXmlEquipment outputEquipment)
        {
            // Returns every connection in which the equipment is the Output end, that is, the
            // equipment it feeds. Matching is by reference, and the result is a new list, empty
            // when there is none.
            List<EcodialXmlEquipementConnection> availableCircuits = new List<EcodialXmlEquipementConnection>();
            foreach (var connection in ecodialXmlEquipementConnections.Values)
            {
                if (connection.OutputEcodialXmlEquipment == outputEquipment)
                {
                    availableCircuits.Add(connection);
                }
            }
            return availableCircuits;
        }

        /// <summary>
        /// Extract ecodial connections according to the input equipment
        /// </summary>
        /// <param name="inputEquipment"></param>
        /// <returns></returns>
        private List<EcodialXmlEquipementConnection> availableConnectionsFromInput(EcodialXmlEquipment inputEquipment)
        {
            // Returns every connection in which the equipment is the Input end, that is, the
            // equipment feeding it. Matching is by reference, and the result is a new, possibly
            // empty list.
            List<EcodialXmlEquipementConnection> availableCircuits = new List<EcodialXmlEquipementConnection>();
            foreach (var connection in ecodialXmlEquipementConnections.Values)
            {
                if (connection.InputEcodialXmlEquipment == inputEquipment)
                {
                    availableCircuits.Add(connection);
                }
            }
            return availableCircuits;
        }

        /// <summary>
        /// Remove recursively all downstream ecodial equipements
        /// </summary>
        /// <param name="node"></param>
        /// <param name="ecodialXmlEquipmentsCopy"></param>
        private void removeDownStreamComponents(EcodialXmlEquipment node, Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipmentsCopy)
        {
            // Walks downstream through the connections the node feeds and removes each reached
            // equipment from the given copy, deepest first. Only the copy changes; the connection
            // dictionary and the master equipment dictionary are untouched.
            List<EcodialXmlEquipementConnection> availableCircuits = availableConnectionsFromOutput(node);
            foreach (var circuit in availableCircuits)
            {
                removeDownStreamComponents(circuit.InputEcodialXmlEquipment, ecodialXmlEquipmentsCopy);
                ecodialXmlEquipmentsCopy.Remove(circuit.InputEcodialXmlEquipment.Id);
            }
        }

        /// <summary>
        /// Build circuit around ups equipment
        /// </summary>
        /// <param name="extractedUps"></param>
        /// <param name="ecodialXmlEquipmentsCopy"></param>
        private void BuildUpsBlock(EcodialXmlEquipment extractedUps, Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipmentsCopy)
        {
            // The connections counted here are the ones feeding the UPS.
            List<EcodialXmlEquipementConnection> availableCircuits = availableConnectionsFromInput(extractedUps);
            if (availableCircuits.Count > 1) // mutualization
            {
                // With more than one feeding connection IsUpsMutualize is false; with one or none
                // it is true.
                extractedUps.IsUpsMutualize = false;
            }
            else // Single ups
            {
                extractedUps.IsUpsMutualize = true;
            }

            // The UPS is always removed from the copy, which lets the caller's loop end. Its block is
            // built only the first time for a given circuit Id.
            ecodialXmlEquipmentsCopy.Remove(extractedUps.Id);
            // The block is built only when no circuit is keyed by the UPS's CircuitId yet, so a
            // second UPS sharing that circuit id gets no block of its own.
            if (!EcodialXmlCircuits.ContainsKey(extractedUps.CircuitId))
            {
                EcodialXmlCircuit newCircuit = new EcodialXmlCircuit(extractedUps.CircuitId);
                newCircuit.Insert(extractedUps);
                ecodialXmlCircuits.Add(newCircuit.Id, newCircuit);
                // Written through the master dictionary, which holds the same object as the copy,
                // so extractedUps itself is updated.
                ecodialXmlEquipments[extractedUps.Id].CircuitId = newCircuit.Id;

                // Create circuit break circuit
                EcodialXmlCircuit cbCircuit = new EcodialXmlCircuit(getProtectionName(EcodialXmlEquipmentTypes.CB));
                // getProtectionName advanced the static CB counter for the circuit Id above, and
                // createFakeCircuitBreak advances it again for the breaker's name. Each UPS block
                // therefore uses two CB numbers.
                EcodialXmlEquipment cb = createFakeCircuitBreak(cbCircuit.Id);
                cbCircuit.Insert(cb);
                ecodialXmlCircuits.Add(cbCircuit.Id, cbCircuit);

                // Create a busbar circuit
                EcodialXmlCircuit busbarCircuit = new EcodialXmlCircuit(getBusbarName());
                // The busbar's first two constructor arguments are both the busbar circuit's Id,
                // so the busbar and its circuit share the number from getBusbarName.
                FakeEcodialXmlEquipment busbar = new FakeEcodialXmlEquipment(busbarCircuit.Id, busbarCircuit.Id, "Busbar", EcodialXmlEquipmentTypes.BUSBAR);
                busbarCircuit.Insert(busbar);
                ecodialXmlCircuits.Add(busbarCircuit.Id, busbarCircuit);

                // Inter circuit connections
                EcodialXmlEquipementConnection eec = new EcodialXmlEquipementConnection(extractedUps.Id + cb.Id, cb, extractedUps);
                EcodialXmlEquipementConnections.Add(eec.Id, eec);

                EcodialXmlEquipementConnection ebb = new EcodialXmlEquipementConnection(cb.Id + busbar.Id, busbar, cb);
                EcodialXmlEquipementConnections.Add(ebb.Id, ebb);

                // Connect in input ups
                foreach (var conn in EcodialXmlEquipementConnections)
                {
                    // The first other connection that the UPS feeds is moved so the busbar feeds
                    // that equipment instead. Only one such connection is moved; any others stay
                    // on the UPS.
                    if (conn.Value.OutputEcodialXmlEquipment.Id == extractedUps.Id && conn.Value != eec)
                    {
                        // Remove connection
                        EcodialXmlEquipementConnections.Remove(conn.Key);

                        // Add connection
                        EcodialXmlEquipementConnection ecodialXmlConnection = new EcodialXmlEquipementConnection(
                            conn.Value.InputEcodialXmlEquipment.Id + busbar.Id,
                            conn.Value.InputEcodialXmlEquipment,
                            busbar);
                        // The loop breaks right after changing the dictionary, so the enumerator
                        // is never advanced past the change, which would throw
                        // InvalidOperationException.
                        EcodialXmlEquipementConnections.Add(ecodialXmlConnection.Id, ecodialXmlConnection);

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Build circuit around transformer equipment
        /// </summary>
        /// <param name="extractedTransfo"></param>
        /// <param name="ecodialXmlEquipmentsCopy"></param>
        private void BuildSourceBlockFromTransfo(EcodialXmlEquipment extractedTransfo, Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipmentsCopy)
        {
            // A transformer with no WQCQMT found upstream is reported and skipped. The caller has
            // already removed it from the working copy, so the loop still ends.
            EcodialXmlEquipment upstreamSource = findUpstreamSource(extractedTransfo, new List<string>());
            if (upstreamSource == null)
            {
                // No source transformer (BT/BT) though ignored by Ecodial
                ImportMessages.Add(
                        new LocalizedMessage(
                            "EcodialXmlImport.Error.NotSupportedComponent",
                            Ecodial34CompatibilityDictionaryAccessor.Instance,
                            new StringParameter(extractedTransfo.Name)));
                return;
            }

            // Find mv cable with the folowing model MtCable/MTProtecion/Transformer/LVCable
            EcodialXmlEquipment upstreamMVCable = findUpstreamMVCable(extractedTransfo, new List<string>(), false);

            // The branch is chosen by whether the upstream source already sits in a circuit: no
            // circuit means a new source circuit; a circuit means this transformer may be in
            // parallel with one already built.
            EcodialXmlCircuit upstreamCircuit = circuitContainingSource(upstreamSource);
            if (upstreamCircuit == null)
            {
                // New source circuit
                EcodialXmlCircuit transfoCircuit = new EcodialXmlCircuit(upstreamSource.CircuitId);
                // The new circuit is keyed by the source's CircuitId and is filled in sequence:
                // source, then MV protection and MV cable or a placeholder CB, then the
                // transformer, its LV cable and its LV protection.
                transfoCircuit.Insert(upstreamSource);
                // Any circuit keyed by the transformer's Id is removed.
                ecodialXmlCircuits.Remove(extractedTransfo.Id);

                // Add mv protection if exist
                if (upstreamMVCable != null)
                {
                    // An MV cable found upstream is preceded by a placeholder MVPROT, and the
                    // cable itself moves into this circuit; any circuit keyed by the cable's Id is
                    // removed.
                    FakeEcodialXmlEquipment mvprotection =
                            new FakeEcodialXmlEquipment(
                                    string.Format(CultureInfo.InvariantCulture, Resources.DefaultMVProtectionName, transfoCircuit.Id),
                                    transfoCircuit.Id,
                                    "MVProtection",
                                    EcodialXmlEquipmentTypes.MVPROT);
                    transfoCircuit.Insert(mvprotection);

                    transfoCircuit.Insert(upstreamMVCable);
                    ecodialXmlEquipments[upstreamMVCable.Id].CircuitId = transfoCircuit.Id;
                    ecodialXmlCircuits.Remove(upstreamMVCable.Id);
                }
                else
                {
                    // Without an MV cable, a placeholder CB named from the circuit Id stands in
                    // the protection position.
                    FakeEcodialXmlEquipment cbCircuitIf =
                            new FakeEcodialXmlEquipment(
                                    string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, transfoCircuit.Id),
                                    transfoCircuit.Id,
                                    "CircuitBreaker",
                                    EcodialXmlEquipmentTypes.CB);
                    transfoCircuit.Insert(cbCircuitIf);
                }


                transfoCircuit.Insert(extractedTransfo);
                ecodialXmlEquipments[extractedTransfo.Id].CircuitId = transfoCircuit.Id;
                ecodialXmlEquipments[upstreamSource.Id].CircuitId = transfoCircuit.Id;
                List<EcodialXmlEquipementConnection> outputConnections = availableConnectionsFromOutput(extractedTransfo);
                EcodialXmlEquipment cable = null;
                // The transformer must feed exactly one equipment. Zero or several feeds throw
                // ArgumentException, which leaves the constructor and aborts the import.
                if (outputConnections.Count == 1)
                {
                    cable = outputConnections.First().InputEcodialXmlEquipment;
                    // A CABLE, or a CEP whose CP_APPLICATION is "LI", is taken into the circuit as
                    // the LV cable.
                    if (cable.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CABLE)
                    {
                        transfoCircuit.Insert(cable);
                        ecodialXmlEquipments[cable.Id].CircuitId = transfoCircuit.Id;
                        ecodialXmlEquipmentsCopy.Remove(cable.Id);
                    }
                    else if (cable.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEP && cable.GetPropertyFromCode("CP_APPLICATION").Value == "LI")
                    {
                        transfoCircuit.Insert(cable);
                        ecodialXmlEquipments[cable.Id].CircuitId = transfoCircuit.Id;
                        ecodialXmlEquipmentsCopy.Remove(cable.Id);
                    }
                    else if (cable.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.MVCABLE)
                    {
                        // An MVCABLE here is not inserted. A placeholder LV cable takes its place,
                        // and the MVCABLE is only given this circuit's id and removed from the
                        // working copy.
                        FakeEcodialXmlEquipment cableLT = createFakeCable(transfoCircuit.Id);
                        ecodialXmlEquipments[cable.Id].CircuitId = transfoCircuit.Id;
                        transfoCircuit.Insert(cableLT);
                        ecodialXmlEquipmentsCopy.Remove(cable.Id);
                    }
                    else
                    {
                        throw new ArgumentException("Error while extracting Transfo (Cable):" + extractedTransfo.Name);
                    }
                }
                else
                {
                    throw new ArgumentException("Error while extracting Transfo :" + extractedTransfo.Name + ", too much interconnections for Cable.");
                }

                if (cable != null)
                {
                    // The equipment fed by the LV cable must be the cable's only downstream
                    // neighbour and be a CB, FUSE or SW. It is renamed from the static counters
                    // and moved into this circuit.
                    outputConnections = availableConnectionsFromOutput(cable);
                    if (outputConnections.Count == 1)
                    {
                        EcodialXmlEquipment protection = outputConnections.First().InputEcodialXmlEquipment;
                        if (protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CB
                            || protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.FUSE
                            || protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.SW)
                        {
                            // Hide the name if protection if from the ecodial lighting bts because of renaming in EMC ("prot.ECL")
                            // With the name changing for EMC, there is no possibility to know its origin
                            protection.Name = getProtectionName(protection.EcodialXmlEquipmentType);
                            ecodialXmlEquipments[protection.Id].CircuitId = transfoCircuit.Id;
                            transfoCircuit.Insert(protection);
                            ecodialXmlEquipmentsCopy.Remove(protection.Id);
                        }
                        else
                        {
                            throw new ArgumentException("Error while extracting Transfo (Protection):" + extractedTransfo.Name);
                        }
                    }
                    else
                    {
                        throw new ArgumentException("Error while extracting Transfo :" + extractedTransfo.Name + ", too much interconnections for Cable.");
                    }
                }

                // Dictionary.Add throws if a circuit is already keyed by the source's CircuitId.
                ecodialXmlCircuits.Add(transfoCircuit.Id, transfoCircuit);
            }
            else
            {
                // Two transfos in parallel ( Transfo / Protection / Switch  ----- Source / Protection / Transfo  )
                EcodialXmlEquipment downstreamBusBar = findDownstreamBusBar(extractedTransfo);
                EcodialXmlEquipment transfo = ExtractEquipment(EcodialXmlEquipmentTypes.TRANSFO, upstreamCircuit);
                // If the source's circuit has no TRANSFO, nothing is built for this transformer
                // and no message is added.
                if (transfo != null)
                {
                    // verify if is a double connection (two transformer in //)
                    EcodialXmlEquipment otherDownstreamBusBar = findDownstreamBusBar(transfo);
                    // Both transformers reaching the same busbar is the parallel case: the
                    // existing circuit's SourceCountInMutualisation goes up by one and no new
                    // circuit is built. Two null results also compare equal here.
                    if (otherDownstreamBusBar == downstreamBusBar)
                    {
                        upstreamCircuit.SourceCountInMutualisation++;
                        return; // same transforme: nothing to do
                    }

                    // Build new transo circuit
                    FakeEcodialXmlEquipment node =
                            new FakeEcodialXmlEquipment(
                                string.Format(CultureInfo.InvariantCulture, Resources.DefaultHVSourceName, extractedTransfo.Id),
                                extractedTransfo.Id,
                                "HVSource",
                                EcodialXmlEquipmentTypes.WQCQMT);

                    // The new circuit starts with a placeholder WQCQMT. Its name is built from the
                    // transformer's Id, and the transformer's Id is also passed as its circuit id.
                    EcodialXmlCircuit transfoCircuit = new EcodialXmlCircuit(node.CircuitId);
                    transfoCircuit.Insert(node);
                    // Any circuit keyed by the transformer's Id is removed before the new circuit
                    // is added at the end.
                    ecodialXmlCircuits.Remove(extractedTransfo.Id);

                    // Add mv protection if exist
                    if (upstreamMVCable != null)
                    {
                        FakeEcodialXmlEquipment mvprotection =
                                new FakeEcodialXmlEquipment(
                                        string.Format(CultureInfo.InvariantCulture, Resources.DefaultMVProtectionName, transfoCircuit.Id),
                                        transfoCircuit.Id,
                                        "MVProtection",
                                        EcodialXmlEquipmentTypes.MVPROT);
                        transfoCircuit.Insert(mvprotection);

                        transfoCircuit.Insert(upstreamMVCable);
                        ecodialXmlEquipments[upstreamMVCable.Id].CircuitId = transfoCircuit.Id;
                        ecodialXmlCircuits.Remove(upstreamMVCable.Id);
                    }
                    else
                    {
                        FakeEcodialXmlEquipment cbCircuitIf =
                                new FakeEcodialXmlEquipment(
                                        string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, transfoCircuit.Id),
                                        transfoCircuit.Id,
                                        "CircuitBreaker",
                                        EcodialXmlEquipmentTypes.CB);
                        transfoCircuit.Insert(cbCircuitIf);
                    }

                    transfoCircuit.Insert(extractedTransfo);
                    ecodialXmlEquipments[extractedTransfo.Id].CircuitId = transfoCircuit.Id;
                    ecodialXmlEquipments[upstreamSource.Id].CircuitId = transfoCircuit.Id;
                    List<EcodialXmlEquipementConnection> outputConnections = availableConnectionsFromOutput(extractedTransfo);
                    EcodialXmlEquipment cable = null;
                    if (outputConnections.Count == 1)
                    {
                        cable = outputConnections.First().InputEcodialXmlEquipment;
                        // Unlike the first branch, any CEP is accepted as the LV cable here,
                        // whatever its CP_APPLICATION.
                        if (cable.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CABLE || cable.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEP)
                        {
                            transfoCircuit.Insert(cable);
                            ecodialXmlEquipments[cable.Id].CircuitId = transfoCircuit.Id;
                            ecodialXmlEquipmentsCopy.Remove(cable.Id);
                        }
                        else if (cable.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.MVCABLE)
                        {
                            FakeEcodialXmlEquipment cableLT = createFakeCable(transfoCircuit.Id);
                            ecodialXmlEquipments[cable.Id].CircuitId = transfoCircuit.Id;
                            transfoCircuit.Insert(cableLT);
                            ecodialXmlEquipmentsCopy.Remove(cable.Id);
                        }
                        else
                        {
                            throw new ArgumentException("Error while extracting Transfo (Cable):" + extractedTransfo.Name);
                        }
                    }
                    else
                    {
                        throw new ArgumentException("Error while extracting Transfo :" + extractedTransfo.Name + ", too much interconnections for Cable.");
                    }

                    if (cable != null)
                    {
                        outputConnections = availableConnectionsFromOutput(cable);
                        if (outputConnections.Count == 1)
                        {
                            EcodialXmlEquipment protection = outputConnections.First().InputEcodialXmlEquipment;
                            // Unlike the first branch, only CB or FUSE is accepted as the LV
                            // protection; an SW throws ArgumentException.
                            if (protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CB
                                || protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.FUSE)
                            {
                                protection.Name = getProtectionName(protection.EcodialXmlEquipmentType);
                                ecodialXmlEquipments[protection.Id].CircuitId = transfoCircuit.Id;
                                transfoCircuit.Insert(protection);
                                ecodialXmlEquipmentsCopy.Remove(protection.Id);
                            }
                            else
                            {
                                throw new ArgumentException("Error while extracting Transfo (Protection):" + extractedTransfo.Name);
                            }
                        }
                        else
                        {
                            throw new ArgumentException("Error while extracting Transfo :" + extractedTransfo.Name + ", too much interconnections for Cable.");
                        }
                    }

                    ecodialXmlCircuits.Add(transfoCircuit.Id, transfoCircuit);
                }
            }
        }

        /// <summary>
        /// Extract the last busbar before source
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private EcodialXmlEquipment findDownstreamBusBar(EcodialXmlEquipment node)
        {
            // Follows only the first downstream connection at each step until it meets a BUSBAR or
            // an equipment that feeds nothing. Example: TRANSFO → CABLE → CB → BUSBAR returns that
            // BUSBAR; a chain with no busbar returns null.
            EcodialXmlEquipment result = null;

            List<EcodialXmlEquipementConnection> outputConnections = availableConnectionsFromOutput(node);

            while (outputConnections.Count > 0)
            {
                if (outputConnections.First().InputEcodialXmlEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.BUSBAR)
                {
                    result = outputConnections.First().InputEcodialXmlEquipment;
                    break;
                }
                else
                {
                    outputConnections = availableConnectionsFromOutput(outputConnections.First().InputEcodialXmlEquipment);
                }
            }

            return result;
        }

        /// <summary>
        /// Extract the source unvoltage upstream
        /// </summary>
        /// <param name="node"></param>
        /// <param name="alreadyCheckedNode"></param>
        /// <returns></returns>
        private EcodialXmlEquipment findUpstreamSource(EcodialXmlEquipment node, List<string> alreadyCheckedNode)
        {
            // A depth-first upstream search through the equipment feeding each node, which returns
            // the first WQCQMT met. A non-null result is therefore always a WQCQMT, and null means
            // none was found on any explored path.
            List<EcodialXmlEquipementConnection> inputConnections = availableConnectionsFromInput(node);

            EcodialXmlEquipment result = null;
            if (inputConnections.Count == 0)
            {
                return null;
            }

            foreach (var conn in inputConnections)
            {
                // A direct WQCQMT feeder is returned before any deeper search is made from this
                // node.
                if (conn.OutputEcodialXmlEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.WQCQMT)
                {
                    return conn.OutputEcodialXmlEquipment;
                }

                // alreadyCheckedNode is shared across the whole search and limits how often
                // equipment is revisited.
                if (!alreadyCheckedNode.Contains(conn.OutputEcodialXmlEquipment.Id))
                {
                    alreadyCheckedNode.Add(node.Id);
                    result = findUpstreamSource(conn.OutputEcodialXmlEquipment, alreadyCheckedNode);
                }

                // The loop stops at the first branch that found a source, so later feeders are not
                // explored.
                if (result != null && result.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.WQCQMT)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Extract the MV cable upstream
        /// </summary>
        /// <param name="node"></param>
        /// <param name="alreadyCheckedNode"></param>
        /// <param name="emptyMVCableFound"></param>
        /// <returns></returns>
        private EcodialXmlEquipment findUpstreamMVCable(EcodialXmlEquipment node, List<string> alreadyCheckedNode, bool emptyMVCableFound)
        {
            // An upstream search that returns the second MVCABLE met on a path. Example: TRANSFO ←
            // MVCABLE a ← MVPROT ← MVCABLE b gives b. Meeting a sets the flag, and the search then
            // continues upstream from a.
            List<EcodialXmlEquipementConnection> inputConnections = availableConnectionsFromInput(node);

            EcodialXmlEquipment result = null;
            if (inputConnections.Count == 0)
            {
                return null;
            }

            foreach (var conn in inputConnections)
            {
                List<EcodialXmlEquipementConnection> innerInputConnections = availableConnectionsFromInput(conn.OutputEcodialXmlEquipment);
                // A feeder that is itself fed by exactly two connections, the first from an MVSB,
                // is skipped along with everything above it.
                if (innerInputConnections.Count == 2 && innerInputConnections[0].OutputEcodialXmlEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.MVSB)
                {
                    continue;
                }

                if (conn.OutputEcodialXmlEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.MVCABLE)
                {
                    // An MVCABLE met before the flag is set is not returned; the recursion below
                    // continues from it with the flag set.
                    if (emptyMVCableFound) // Catch mv cable after source
                    {
                        return conn.OutputEcodialXmlEquipment;
                    }
                }

                if (!alreadyCheckedNode.Contains(conn.OutputEcodialXmlEquipment.Id))
                {
                    alreadyCheckedNode.Add(node.Id);
                    // Once set, the flag stays true for the remaining feeders of this node as
                    // well, not only for the branch that set it.
                    emptyMVCableFound = emptyMVCableFound || conn.OutputEcodialXmlEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.MVCABLE;
                    result = findUpstreamMVCable(conn.OutputEcodialXmlEquipment, alreadyCheckedNode, emptyMVCableFound);
                }

                if (result != null && result.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.MVCABLE)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Retreive the circuit containing a specific equipment
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private EcodialXmlCircuit circuitContainingSource(EcodialXmlEquipment source)
        {
            // Finds by reference the first circuit whose list contains the equipment, in
            // dictionary order. Null means the equipment is not placed yet, which is what
            // BuildSourceBlockFromTransfo tests.
            EcodialXmlCircuit result = null;

            foreach (var circuit in ecodialXmlCircuits.Values)
            {
                if (circuit.SortedEcodialXmlEquipments.Contains(source))
                {
                    result = circuit;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Build a busbar circuit
        /// </summary>
        /// <param name="extractedBusbar"></param>
        /// <param name="ecodialXmlEquipmentsCopy"></param>
        private void BuildBusbarBlock(EcodialXmlEquipment extractedBusbar, Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipmentsCopy)
        {
            // A busbar gets a circuit of its own keyed by its CircuitId. Dictionary.Add throws if
            // a circuit with that Id already exists, for example one created earlier by
            // BuildUpsBlock.
            EcodialXmlCircuit newCircuit = new EcodialXmlCircuit(extractedBusbar.CircuitId);
            newCircuit.Insert(extractedBusbar);
            ecodialXmlCircuits.Add(newCircuit.Id, newCircuit);
            ecodialXmlEquipments[extractedBusbar.Id].CircuitId = newCircuit.Id;
            ecodialXmlEquipmentsCopy.Remove(extractedBusbar.Id);
        }

        /// <summary>
        /// Build a babar circuit if it is a RC no LI
        /// </summary>
        /// <param name="extractedCEP"></param>
        /// <param name="ecodialXmlEquipmentsCopy"></param>
        private void BuildCEPBlock(EcodialXmlEquipment extractedCEP, Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipmentsCopy)
        {
            // Only a CEP whose CP_APPLICATION is DPD, DFD or DET gets its own circuit. Every CEP
            // must carry CP_APPLICATION, because the property is dereferenced without a null
            // check.
            EcodialXmlCircuit newCircuit = new EcodialXmlCircuit(extractedCEP.CircuitId);
            if (extractedCEP.GetPropertyFromCode("CP_APPLICATION").Value == "DPD" ||
                extractedCEP.GetPropertyFromCode("CP_APPLICATION").Value == "DFD" ||
                extractedCEP.GetPropertyFromCode("CP_APPLICATION").Value == "DET")
            {
                // Placed CEPs are removed from the CEP-pass copy passed in; unplaced ones are
                // removed by the caller from that copy only.
                newCircuit.Insert(extractedCEP);
                ecodialXmlCircuits.Add(newCircuit.Id, newCircuit);
                ecodialXmlEquipments[extractedCEP.Id].CircuitId = newCircuit.Id;
                ecodialXmlEquipmentsCopy.Remove(extractedCEP.Id);
            }
        }

        /// <summary>
        /// Build a load circuit
        /// </summary>
        /// <param name="extractedLoad"></param>
        /// <param name="ecodialXmlEquipmentsCopy"></param>
        private void BuildLoadBlock(EcodialXmlEquipment extractedLoad, Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipmentsCopy)
        {
            // The circuit grows upstream from the load: first its feeding cable, then the
            // protection feeding that cable, each added with InsertBefore and a null anchor. The
            // circuit is added even when an unsupported shape is reported.
            EcodialXmlCircuit newCircuit = new EcodialXmlCircuit(extractedLoad.CircuitId);
            ecodialXmlEquipments[extractedLoad.Id].CircuitId = newCircuit.Id;
            newCircuit.Insert(extractedLoad);

            List<EcodialXmlEquipementConnection> inputConnections = availableConnectionsFromInput(extractedLoad);

            EcodialXmlEquipment cable = null;
            // The load must have exactly one feeder. Otherwise an error naming the load is added,
            // and the circuit holds only the load.
            if (inputConnections.Count == 1)
            {
                // Insert cable if present
                cable = inputConnections.First().OutputEcodialXmlEquipment;
                // A CABLE, or a CEP whose CP_APPLICATION is "LI", is adopted as the load's cable.
                if (cable.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CABLE)
                {
                    newCircuit.InsertBefore(cable, null);
                    ecodialXmlEquipments[cable.Id].CircuitId = newCircuit.Id;
                    ecodialXmlEquipmentsCopy.Remove(cable.Id);
                }
                else if (cable.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEP && cable.GetPropertyFromCode("CP_APPLICATION").Value == "LI")
                {
                    newCircuit.InsertBefore(cable, null);
                    ecodialXmlEquipments[cable.Id].CircuitId = newCircuit.Id;
                    ecodialXmlEquipmentsCopy.Remove(cable.Id);
                }
                else if (cable.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.MVCABLE)
                {
                    // An MVCABLE is not inserted. A placeholder LV cable takes its place, and the
                    // MVCABLE is only reassigned and removed from the working copy.
                    FakeEcodialXmlEquipment cableLT = createFakeCable(newCircuit.Id);
                    ecodialXmlEquipments[cable.Id].CircuitId = newCircuit.Id;
                    newCircuit.InsertBefore(cableLT, null);
                    ecodialXmlEquipmentsCopy.Remove(cable.Id);
                }
                else
                {
                    ImportMessages.Add(
                            new LocalizedMessage(
                                "EcodialXmlImport.Error.NotSupportedComponent",
                                Ecodial34CompatibilityDictionaryAccessor.Instance,
                                new StringParameter(extractedLoad.Name)));
                }
            }
            else
            {
                ImportMessages.Add(
                        new LocalizedMessage(
                            "EcodialXmlImport.Error.NotSupportedComponent",
                            Ecodial34CompatibilityDictionaryAccessor.Instance,
                            new StringParameter(extractedLoad.Name)));
            }

            if (cable != null)
            {
                // The feeders of the cable are looked up next. For a placeholder cable standing in
                // for an MVCABLE, that is the MVCABLE's own feeders, since cable still refers to
                // the MVCABLE.
                inputConnections = availableConnectionsFromInput(cable);

                // Insert circuit break if present
                if (inputConnections.Count == 1)
                {
                    // A CB, FUSE or SW feeding the cable is adopted and renamed from the static
                    // counters. A CEP or BUSBAR feeding the cable directly gets a placeholder CB
                    // in front instead, and is not taken into the circuit.
                    EcodialXmlEquipment protection = inputConnections.First().OutputEcodialXmlEquipment;
                    if (protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CB ||
                        protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.FUSE ||
                        protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.SW)
                    {
                        ecodialXmlEquipments[protection.Id].CircuitId = newCircuit.Id;

                        // Hide the name if protection if from the ecodial lighting bts because of renaming in EMC ("prot.ECL")
                        // With the name changing for EMC, there is no possibility to know its origin
                        protection.Name = getProtectionName(protection.EcodialXmlEquipmentType);

                        newCircuit.InsertBefore(protection, null);
                        ecodialXmlEquipmentsCopy.Remove(protection.Id);
                    }
                    else if (
                            protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEP ||
                            protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.BUSBAR)
                    {
                        FakeEcodialXmlEquipment eqpt = createFakeCircuitBreak(newCircuit.Id);
                        newCircuit.InsertBefore(eqpt, null);
                    }
                    else
                    {
                        ImportMessages.Add(
                                new LocalizedMessage(
                                    "EcodialXmlImport.Error.NotSupportedComponent",
                                    Ecodial34CompatibilityDictionaryAccessor.Instance,
                                    new StringParameter(extractedLoad.Name)));
                    }
                }
                else
                {
                    ImportMessages.Add(
                            new LocalizedMessage(
                                "EcodialXmlImport.Error.NotSupportedComponent",
                                Ecodial34CompatibilityDictionaryAccessor.Instance,
                                new StringParameter(extractedLoad.Name)));
                }
            }

            // Keep the circuit even for an unmapped load because a load at SEA must be connected to the network
            ecodialXmlCircuits.Add(newCircuit.Id, newCircuit);
            // The load is removed from the copy on every path, so the load extraction loop always
            // advances.
            ecodialXmlEquipmentsCopy.Remove(extractedLoad.Id);
        }

        /// <summary>
        /// Build a cable coupling ( bb/cb/cable/cb/bb)
        /// </summary>
        /// <param name="extractedCable"></param>
        /// <param name="ecodialXmlEquipmentsCopy"></param>
        private void BuildCableCouplingBlock(EcodialXmlEquipment extractedCable, Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipmentsCopy)
        {
            // Recognises a coupling of the shape busbar, device, cable, device, busbar through
            // coupling connections. The feeders of the cable are checked for CB, SW or INTER
            // devices that in turn reach a BUSBAR through a coupling connection. The first such
            // device is inserted with the cable; the second becomes COUPL.
            EcodialXmlCircuit newCircuit = new EcodialXmlCircuit(extractedCable.CircuitId);
            int portCountMax = 0;
            int busbarPlugCount = 0;
            List<EcodialXmlEquipment> interToModify = new List<EcodialXmlEquipment>();

            // Is correct cable coupling form
            List<EcodialXmlEquipementConnection> inputCircuits = availableConnectionsFromInput(extractedCable);
            // portCountMax counts qualifying devices feeding the cable. busbarPlugCount counts the
            // busbars they reach through coupling connections, so a device reaching two busbars
            // counts twice.
            EcodialXmlEquipment inputCoupling = null;

            // Coupling connections are stored in both directions, so the cable's feeders include
            // the devices on both of its sides.
            foreach (var conn in inputCircuits)
            {
                if (conn.CouplingConnection)
                {
                    inputCoupling = conn.OutputEcodialXmlEquipment;

                    // Upstream busbar and cable/switch
                    if (inputCoupling.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CB
                                    || inputCoupling.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.SW
                                    || inputCoupling.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.INTER)
                    {
                        portCountMax++;
                        List<EcodialXmlEquipementConnection> outputCircuits = availableConnectionsFromOutput(inputCoupling);
                        EcodialXmlEquipment outputCoupling = null;

                        foreach (var conn2 in outputCircuits)
                        {
                            if (conn2.CouplingConnection)
                            {
                                outputCoupling = conn2.InputEcodialXmlEquipment;

                                // Downstream busbar
                                if (outputCoupling.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.BUSBAR)
                                {
                                    busbarPlugCount++;
                                    interToModify.Add(inputCoupling);

                                    if (portCountMax == 1)
                                    {
                                        newCircuit.Insert(inputCoupling);
                                        newCircuit.Insert(extractedCable);
                                    }
                                    else if (portCountMax == 2)
                                    {
                                        // The type change to COUPL is applied at once, so it
                                        // remains on the equipment even when the final check fails
                                        // and the circuit is discarded.
                                        inputCoupling.EcodialXmlEquipmentType = EcodialXmlEquipmentTypes.COUPL;
                                        newCircuit.Insert(inputCoupling);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The circuit is added only for exactly two devices and two busbar hits. Example: CB1
            // and CB2 each reaching one busbar gives [CB1, CABLE, CB2 as COUPL]; anything else
            // leaves no circuit.
            if (busbarPlugCount == 2 && portCountMax == 2)
            {
                // Verify busbars sites ( a busbar is arounf a coupl, a busbar conencted on one of busbar port et the cable sites)
                foreach (var equipment in interToModify)
                {
                    ecodialXmlEquipments[equipment.Id].CircuitId = newCircuit.Id;
                    ecodialXmlEquipmentsCopy.Remove(equipment.Id);
                }

                ecodialXmlCircuits.Add(newCircuit.Id, newCircuit);
            }

            // The cable is removed from the copy whatever the outcome, so the cable pass in
            // extractIDSpecPlusCircuits always advances.
            ecodialXmlEquipmentsCopy.Remove(extractedCable.Id);
        }

        /// <summary>
        /// Build a pfc circuit
        /// </summary>
        /// <param name="extractedPfc"></param>
        /// <param name="ecodialXmlEquipmentsCopy"></param>
        private void BuildPfcBlock(EcodialXmlEquipment extractedPfc, Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipmentsCopy)
        {
            // A PFC circuit holds the PFC, a placeholder cable and the single device feeding the
            // PFC. It is added even when only an error is reported and the circuit holds just the
            // PFC.
            EcodialXmlCircuit newCircuit = new EcodialXmlCircuit(extractedPfc.CircuitId);
            ecodialXmlEquipments[extractedPfc.Id].CircuitId = newCircuit.Id;
            newCircuit.Insert(extractedPfc);

            List<EcodialXmlEquipementConnection> inputConnections = availableConnectionsFromInput(extractedPfc);

            // The PFC must be fed by exactly one SW, CB or INTER; any other shape adds an error
            // naming the PFC.
            if (inputConnections.Count == 1)
            {
                EcodialXmlEquipment protection = inputConnections.First().OutputEcodialXmlEquipment;
                if (protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.SW
                    || protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CB
                    || protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.INTER
                    )
                {
                    // The placeholder cable goes in first, then the protection before it, so the
                    // protection ends upstream of the cable.
                    FakeEcodialXmlEquipment cable = createFakeCable(newCircuit.Id);
                    newCircuit.InsertBefore(cable, null);

                    // Hide the name if protection if from the ecodial lighting bts because of renaming in EMC ("prot.ECL")
                    // With the name changing for EMC, there is no possibility to know its origin
                    protection.Name = getProtectionName(protection.EcodialXmlEquipmentType);

                    newCircuit.InsertBefore(protection, null);
                    ecodialXmlEquipments[protection.Id].CircuitId = newCircuit.Id;
                    ecodialXmlEquipmentsCopy.Remove(protection.Id);
                }
                else
                {
                    ImportMessages.Add(
                            new LocalizedMessage(
                                "EcodialXmlImport.Error.NotSupportedComponent",
                                Ecodial34CompatibilityDictionaryAccessor.Instance,
                                new StringParameter(extractedPfc.Name)));
                }
            }
            else
            {
                ImportMessages.Add(
                        new LocalizedMessage(
                            "EcodialXmlImport.Error.NotSupportedComponent",
                            Ecodial34CompatibilityDictionaryAccessor.Instance,
                            new StringParameter(extractedPfc.Name)));
            }

            // Dictionary.Add throws if a circuit already has the PFC's CircuitId.
            ecodialXmlCircuits.Add(newCircuit.Id, newCircuit);
            ecodialXmlEquipmentsCopy.Remove(extractedPfc.Id);
        }

        /// <summary>
        ///  Create a fake cable
        /// </summary>
        /// <param name="circuitId"></param>
        /// <returns></returns>
        private static FakeEcodialXmlEquipment createFakeCable(string circuitId)
        {
            // The name comes from the DefaultCableName format with the circuit id. CB_LONG "0.10"
            // matches the other placeholder cables, so the cable merge can parse it.
            FakeEcodialXmlEquipment cableLT =
                    new FakeEcodialXmlEquipment(
                            string.Format(CultureInfo.InvariantCulture, Resources.DefaultCableName, circuitId),
                            circuitId,
                            "Cable",
                            EcodialXmlEquipmentTypes.CABLE);
            cableLT.AddXmlElectricalProperty(
                    "CB_LONG",
                    new EcodialXmlElectricalProperty(
                            "CB_LONG",
                            EcodialXmlElectricalPropertyTypes.doubleEcodialXml,
                            "0.10",
                            1));

            return cableLT;
        }

        /// <summary>
        /// Get the name of the kind of protection
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static string getProtectionName(EcodialXmlEquipmentTypes type)
        {
            // CB, SW and FUSE each have a static counter that is used and then incremented, but
            // all three are formatted with DefaultCircuitBreakerName. Example: after
            // resetProtectionNumbers, the first CB and the first SW both get number 1, and the
            // second CB gets 2. Other types get an empty string and leave every counter unchanged.
            switch (type)
            {
                case EcodialXmlEquipmentTypes.CB:
                    return string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, fakeCBNumber++);
                case EcodialXmlEquipmentTypes.SW:
                    return string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, fakeSWNumber++);
                case EcodialXmlEquipmentTypes.FUSE:
                    return string.Format(CultureInfo.InvariantCulture, Resources.DefaultCircuitBreakerName, fakeFuseNumber++);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Get the name of a busbar
        /// </summary>
        private static string getBusbarName()
        {
            // Uses the busbar counter and then increments it, so consecutive calls give 1, 2, 3
            // after a reset.
            return string.Format(CultureInfo.InvariantCulture, Resources.DefaultBusbarName, fakeBusbarNumber++);
        }

        /// <summary>
        /// Create a fake protection
        /// </summary>
        /// <param name="circuitId"></param>
        /// <returns></returns>
        private static FakeEcodialXmlEquipment createFakeCircuitBreak(string circuitId)
        {
            // Each call consumes one CB number for the name. The breaker carries no electrical
            // properties.
            FakeEcodialXmlEquipment cb =
                new FakeEcodialXmlEquipment(
                        getProtectionName(EcodialXmlEquipmentTypes.CB),
                        circuitId,
                        "Circuitbreaker",
                        EcodialXmlEquipmentTypes.CB);

            return cb;
        }

        /// <summary>
        /// Create a fake switch
        /// </summary>
        /// <param name="circuitId"></param>
        /// <returns></returns>
        private static FakeEcodialXmlEquipment createFakeSwitch(string circuitId)
        {
            // Each call consumes one SW number for the name.
            FakeEcodialXmlEquipment cb =
                new FakeEcodialXmlEquipment(
                        getProtectionName(EcodialXmlEquipmentTypes.SW),
                        circuitId,
                        "Switch",
                        EcodialXmlEquipmentTypes.SW);

            return cb;
        }

        /// <summary>
        /// Create a fake load
        /// </summary>
        /// <param name="circuitId"></param>
        /// <returns></returns>
        private static FakeEcodialXmlEquipment createFakeLoad(string circuitId)
        {
            // The placeholder load carries RC_TYPE_CHARGE set to the string form of
            // LVLoadTypeEnumeration.Undefined.
            FakeEcodialXmlEquipment load =
                new FakeEcodialXmlEquipment(
                        string.Format(CultureInfo.InvariantCulture, Resources.DefaultLoadName, circuitId),
                        circuitId,
                        "Load",
                        EcodialXmlEquipmentTypes.LOAD);

            load.AddXmlElectricalProperty(
                    "RC_TYPE_CHARGE",
                    new EcodialXmlElectricalProperty(
                            "RC_TYPE_CHARGE",
                            EcodialXmlElectricalPropertyTypes.stringEcodialXml,
                            LVLoadTypeEnumeration.Undefined.ToString(),
                            1));

            return load;
        }

        /// <summary>
        /// Build a generator circuit
        /// </summary>
        /// <param name="extractedGenerator"></param>
        /// <param name="ecodialXmlEquipmentsCopy"></param>
        private void BuildGeneratorBlock(EcodialXmlEquipment extractedGenerator, Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipmentsCopy)
        {
            // Builds a generator circuit downstream: the generator, the single equipment it feeds,
            // then the single device that equipment feeds. The circuit is added even when an
            // unsupported shape is reported.
            EcodialXmlCircuit newCircuit = new EcodialXmlCircuit(extractedGenerator.CircuitId);
            ecodialXmlEquipments[extractedGenerator.Id].CircuitId = newCircuit.Id;
            newCircuit.Insert(extractedGenerator);

            List<EcodialXmlEquipementConnection> outputConnections = availableConnectionsFromOutput(extractedGenerator);

            EcodialXmlEquipment cable = null;
            if (outputConnections.Count == 1)
            {
                // Insert cable if present
                cable = outputConnections.First().InputEcodialXmlEquipment;
                // A CABLE or a CEP whose CP_APPLICATION is "LI" is adopted. An MVCABLE is replaced
                // by a placeholder LV cable; the MVCABLE is only reassigned and removed from the
                // working copy.
                if (cable.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CABLE)
                {
                    newCircuit.Insert(cable);
                    ecodialXmlEquipments[cable.Id].CircuitId = newCircuit.Id;
                    ecodialXmlEquipmentsCopy.Remove(cable.Id);
                }
                else if (cable.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEP && cable.GetPropertyFromCode("CP_APPLICATION").Value == "LI")
                {
                    newCircuit.Insert(cable);
                    ecodialXmlEquipments[cable.Id].CircuitId = newCircuit.Id;
                    ecodialXmlEquipmentsCopy.Remove(cable.Id);
                }
                else if (cable.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.MVCABLE)
                {
                    FakeEcodialXmlEquipment cableLT = createFakeCable(newCircuit.Id);
                    ecodialXmlEquipments[cable.Id].CircuitId = newCircuit.Id;
                    newCircuit.Insert(cableLT);
                    ecodialXmlEquipmentsCopy.Remove(cable.Id);
                }
                else
                {
                    ImportMessages.Add(
                            new LocalizedMessage(
                                "EcodialXmlImport.Error.NotSupportedComponent",
                                Ecodial34CompatibilityDictionaryAccessor.Instance,
                                new StringParameter(extractedGenerator.Name)));
                }
            }
            else
            {
                ImportMessages.Add(
                        new LocalizedMessage(
                            "EcodialXmlImport.Error.NotSupportedComponent",
                            Ecodial34CompatibilityDictionaryAccessor.Instance,
                            new StringParameter(extractedGenerator.Name)));
            }

            if (cable != null)
            {
                // For the MVCABLE case, cable still refers to the MVCABLE, so this looks at what
                // the MVCABLE feeds.
                outputConnections = availableConnectionsFromOutput(cable);

                // Insert circuit break if present
                if (outputConnections.Count == 1)
                {
                    EcodialXmlEquipment protection = outputConnections.First().InputEcodialXmlEquipment;
                    // Unlike in the load block, an adopted CB or FUSE keeps its own name.
                    if (protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CB
                        || protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.FUSE)
                    {
                        ecodialXmlEquipments[protection.Id].CircuitId = newCircuit.Id;
                        newCircuit.Insert(protection);
                        ecodialXmlEquipmentsCopy.Remove(protection.Id);
                    }
                    else if (
                            protection.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.SW)
                    {
                        // An SW is replaced by a placeholder CB. The SW itself is reassigned to
                        // this circuit and removed from the working copy, but it is not inserted.
                        newCircuit.Insert(createFakeCircuitBreak(newCircuit.Id));
                        ecodialXmlEquipments[protection.Id].CircuitId = newCircuit.Id;
                        ecodialXmlEquipmentsCopy.Remove(protection.Id);
                    }
                    else
                    {
                        ImportMessages.Add(
                                new LocalizedMessage(
                                    "EcodialXmlImport.Error.NotSupportedComponent",
                                    Ecodial34CompatibilityDictionaryAccessor.Instance,
                                    new StringParameter(extractedGenerator.Name)));
                    }
                }
                else
                {
                    ImportMessages.Add(
                            new LocalizedMessage(
                                "EcodialXmlImport.Error.NotSupportedComponent",
                                Ecodial34CompatibilityDictionaryAccessor.Instance,
                                new StringParameter(extractedGenerator.Name)));
                }
            }

            ecodialXmlCircuits.Add(newCircuit.Id, newCircuit);
            ecodialXmlEquipmentsCopy.Remove(extractedGenerator.Id);
        }

        /// <summary>
        /// Build a busbar switch circuit
        /// </summary>
        /// <param name="extractedSwitch"></param>
        /// <param name="ecodialXmlEquipmentsCopy"></param>
        private void BuildInterconnectionBusbarBlock(EcodialXmlEquipment extractedSwitch, Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipmentsCopy)
        {
            // Handles a CB or SW that joins busbar-like equipment, meaning a BUSBAR or a CEP whose
            // CP_APPLICATION is not "LI". Cable-like equipment means CABLE, MVCABLE or an "LI"
            // CEP. Depending on its neighbours, the device gets a circuit alone or together with a
            // cable and a second device. Removals affect only the copy passed in, so equipment
            // absorbed here stays in the caller's main copy.
            EcodialXmlCircuit newCircuit = new EcodialXmlCircuit(extractedSwitch.CircuitId);
            List<EcodialXmlEquipementConnection> outputConnections = availableConnectionsFromOutput(extractedSwitch);
            List<EcodialXmlEquipementConnection> inputConnections = availableConnectionsFromInput(extractedSwitch);

            string removedCbSw = "";

            if (outputConnections != null
                    && outputConnections.Count > 0
                    && inputConnections != null
                    && inputConnections.Count > 0)
            {
                // Bb/cb/bb
                EcodialXmlEquipment inputEqpt = outputConnections.First().InputEcodialXmlEquipment;
                // inputEqpt is the first equipment the device feeds, and ouputEqpt is the first
                // equipment feeding it; other neighbours are ignored.
                EcodialXmlEquipment ouputEqpt = inputConnections.First().OutputEcodialXmlEquipment;
                if (inputEqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.BUSBAR || (inputEqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEP && inputEqpt.GetPropertyFromCode("CP_APPLICATION").Value != "LI"))
                {
                    // Busbar-like on both sides: the device forms a one-item circuit under its own
                    // CircuitId.
                    if (ouputEqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.BUSBAR || (ouputEqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEP && ouputEqpt.GetPropertyFromCode("CP_APPLICATION").Value != "LI"))
                    {
                        newCircuit.Insert(extractedSwitch);
                        ecodialXmlCircuits.Add(newCircuit.Id, newCircuit);
                        ecodialXmlEquipmentsCopy.Remove(extractedSwitch.Id);
                        return;
                    }
                    else if (ouputEqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CABLE || ouputEqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.MVCABLE || (ouputEqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEP && ouputEqpt.GetPropertyFromCode("CP_APPLICATION").Value == "LI"))
                    {
                        // The cable-like feeder must itself be fed by something, or First throws
                        // InvalidOperationException.
                        List<EcodialXmlEquipementConnection> inputOuputConnections = availableConnectionsFromInput(ouputEqpt);
                        EcodialXmlEquipment outputOuput = inputOuputConnections.First().OutputEcodialXmlEquipment;
                        if (outputOuput.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CB
                            || outputOuput.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.SW
                            || outputOuput.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.INTER)
                        {
                            // The device upstream of the cable must have no feeder, or a first
                            // feeder that is busbar-like. Only then are device, cable and upstream
                            // device grouped.
                            List<EcodialXmlEquipementConnection> inputOutputConnections = availableConnectionsFromInput(outputOuput);
                            if (inputOutputConnections.Count == 0
                                || (inputOutputConnections.First().OutputEcodialXmlEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.BUSBAR)
                                || (inputOutputConnections.First().OutputEcodialXmlEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEP && inputOutputConnections.First().OutputEcodialXmlEquipment.GetPropertyFromCode("CP_APPLICATION").Value != "LI"))
                            {
                                // The device's original Id is kept so that it can still be removed
                                // from the copy after an SW is swapped for a placeholder switch.
                                removedCbSw = extractedSwitch.Id;
                                ecodialXmlEquipments[ouputEqpt.Id].CircuitId = newCircuit.Id;
                                if (extractedSwitch.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.SW)
                                {
                                    extractedSwitch = createFakeSwitch(newCircuit.Id);
                                }

                                newCircuit.Insert(extractedSwitch);

                                newCircuit.InsertBefore(ouputEqpt, null);
                                ecodialXmlEquipments[outputOuput.Id].CircuitId = newCircuit.Id;
                                newCircuit.InsertBefore(outputOuput, null);
                                ecodialXmlCircuits.Add(newCircuit.Id, newCircuit);
                                ecodialXmlEquipmentsCopy.Remove(ouputEqpt.Id);
                                ecodialXmlEquipmentsCopy.Remove(outputOuput.Id);
                            }
                        }
                        else if (outputOuput.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.BUSBAR)
                        {
                            // When a busbar feeds the cable directly, a new connection from that
                            // busbar to the device is added, and the device forms a one-item
                            // circuit. The cable is not absorbed.
                            EcodialXmlEquipementConnection eec = new EcodialXmlEquipementConnection(
                                extractedSwitch.Id + outputOuput.Id,
                                extractedSwitch,
                                outputOuput);
                            EcodialXmlEquipementConnections.Add(eec.Id, eec);

                            newCircuit.Insert(extractedSwitch);
                            ecodialXmlCircuits.Add(newCircuit.Id, newCircuit);
                            ecodialXmlEquipmentsCopy.Remove(extractedSwitch.Id);
                        }

                        // Remove a circuit break element in multi busbar architecture
                        // switch is keps in case of only one destination circuit connected to the busbar
                        if (!string.IsNullOrEmpty(removedCbSw))
                        {
                            // Reached only after the device-cable-device group was built. In the
                            // other outcomes of this branch the method simply ends.
                            ecodialXmlEquipmentsCopy.Remove(removedCbSw);
                            return;
                        }
                    }
                }
                else if ((ouputEqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.BUSBAR || (ouputEqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEP && ouputEqpt.GetPropertyFromCode("CP_APPLICATION").Value != "LI")) && (inputEqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CABLE || inputEqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.MVCABLE || inputEqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEP && inputEqpt.GetPropertyFromCode("CP_APPLICATION").Value == "LI"))
                {
                    // Mirror case: a busbar-like feeder and a cable-like equipment downstream. The
                    // cable must feed something, or First throws InvalidOperationException.
                    List<EcodialXmlEquipementConnection> outputInputConnections = availableConnectionsFromOutput(inputEqpt);
                    EcodialXmlEquipment inputInput = outputInputConnections.First().InputEcodialXmlEquipment;
                    if (inputInput.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CB
                        || inputInput.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.SW
                        || inputInput.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.INTER)
                    {
                        // The device after the cable qualifies when it feeds nothing or its first
                        // fed equipment is a BUSBAR; a busbar-like CEP does not count here.
                        List<EcodialXmlEquipementConnection> outputInputConnections2 = availableConnectionsFromOutput(inputInput);
                        if (outputInputConnections2.Count == 0
                            || (outputInputConnections2.First().InputEcodialXmlEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.BUSBAR))
                        {
                            removedCbSw = extractedSwitch.Id;
                            ecodialXmlEquipments[inputInput.Id].CircuitId = newCircuit.Id;
                            if (inputInput.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.SW)
                            {
                                inputInput = createFakeSwitch(newCircuit.Id);
                            }

                            newCircuit.Insert(inputInput);

                            ecodialXmlEquipments[inputEqpt.Id].CircuitId = newCircuit.Id;
                            newCircuit.Insert(inputEqpt);
                            newCircuit.Insert(extractedSwitch);
                            ecodialXmlCircuits.Add(newCircuit.Id, newCircuit);
                            ecodialXmlEquipmentsCopy.Remove(inputEqpt.Id);
                            ecodialXmlEquipmentsCopy.Remove(inputInput.Id);
                        }
                    }
                    else if (inputInput.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEP || inputInput.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.UPS)
                    {
                        // When the cable feeds a CEP or a UPS, the circuit holds the device and
                        // the cable, and the CEP or UPS is left for its own pass.
                        removedCbSw = extractedSwitch.Id;
                        newCircuit.Insert(extractedSwitch);
                        newCircuit.Insert(inputEqpt);
                        ecodialXmlCircuits.Add(newCircuit.Id, newCircuit);
                        ecodialXmlEquipments[inputEqpt.Id].CircuitId = newCircuit.Id;
                        ecodialXmlEquipmentsCopy.Remove(inputEqpt.Id);
                    }

                    // Remove a circuit break element in multi busbar architecture
                    // switch is keps in case of only one destination circuit connected to the busbar
                    if (!string.IsNullOrEmpty(removedCbSw))
                    {
                        // Removes the device only after a group was built; otherwise the caller
                        // removes it from its copy.
                        ecodialXmlEquipmentsCopy.Remove(removedCbSw);
                        return;
                    }
                }
            }
            else if (outputConnections != null && outputConnections.Count == 0 && inputConnections != null && inputConnections.Count > 0)
            {
                // if(bb / busbab -> add interconnectio nswitch/busbar source)
                EcodialXmlEquipment inputEqpt = inputConnections.First().OutputEcodialXmlEquipment;
                // A device that feeds nothing but is fed by a BUSBAR forms a one-item circuit. Any
                // other feeder leaves the device without a circuit.
                if (inputEqpt.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.BUSBAR)
                {
                    newCircuit.Insert(extractedSwitch);
                    ecodialXmlCircuits.Add(newCircuit.Id, newCircuit);
                    ecodialXmlEquipmentsCopy.Remove(extractedSwitch.Id);
                }
            }
        }

        /// <summary>
        /// Static, so it holds the value read by the most recently constructed project and is
        /// shared by all instances; the constructor overwrites it.
        /// </summary>
        private static SourceApplicationEnum sourceApplicationEnum = SourceApplicationEnum.UNDEFINED;
        /// <summary>
        /// The counters are doubles starting at 1 and are passed as format arguments, so they print
        /// as "1", "2" and so on. They are shared by all instances and reset only by
        /// resetProtectionNumbers.
        /// </summary>
        private static double fakeCBNumber = 1;
        private static double fakeSWNumber = 1;
        private static double fakeFuseNumber = 1;
        private static double fakeBusbarNumber = 1;

        /// <summary>
        /// Called only at the start of extractIDSpecPlusCircuits, so placeholder numbering restarts
        /// at 1 for each IDSPECPLUS import.
        /// </summary>
        private static void resetProtectionNumbers()
        {
            fakeCBNumber = 1;
            fakeFuseNumber = 1;
            fakeSWNumber = 1;
            fakeBusbarNumber = 1;
        }

        /// <summary>
        /// Search and create particular circuits (generator, tr protection)
        /// </summary>
        private void extractIDSpecPlusCircuits()
        {
            // Runs the extraction passes in a fixed order: UPS, transformers, generators, loads,
            // busbars, CEP, SW then CB, PFC, and cables last. Each pass takes the last remaining
            // equipment of its type until none is left. Equipment absorbed by an earlier block is
            // removed, so later passes do not see it again; for example, a cable taken by a load
            // block is not treated as a coupling.
            resetProtectionNumbers();
            // A shallow copy: removing entries does not touch ecodialXmlEquipments, but both
            // dictionaries hold the same equipment objects.
            Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipmentsCopy =
                new Dictionary<string, EcodialXmlEquipment>(ecodialXmlEquipments);

            // Look on ups
            EcodialXmlEquipment extractedUps = ExtractEquipment(EcodialXmlEquipmentTypes.UPS, ecodialXmlEquipmentsCopy);
            while (extractedUps != null)
            {
                // BuildUpsBlock removes the UPS from the copy on every path, which is what ends
                // this loop.
                BuildUpsBlock(extractedUps, ecodialXmlEquipmentsCopy);
                extractedUps = ExtractEquipment(EcodialXmlEquipmentTypes.UPS, ecodialXmlEquipmentsCopy);
            }

            // Look on transformer
            EcodialXmlEquipment extractedTransfo = ExtractEquipment(EcodialXmlEquipmentTypes.TRANSFO, ecodialXmlEquipmentsCopy);
            while (extractedTransfo != null)
            {
                // Removed before building because BuildSourceBlockFromTransfo has paths that
                // return without removing the transformer.
                ecodialXmlEquipmentsCopy.Remove(extractedTransfo.Id);
                BuildSourceBlockFromTransfo(extractedTransfo, ecodialXmlEquipmentsCopy);
                extractedTransfo = ExtractEquipment(EcodialXmlEquipmentTypes.TRANSFO, ecodialXmlEquipmentsCopy);
            }

            // Look on generator
            EcodialXmlEquipment extractedGenerator = ExtractEquipment(EcodialXmlEquipmentTypes.GENERA, ecodialXmlEquipmentsCopy);
            while (extractedGenerator != null)
            {
                BuildGeneratorBlock(extractedGenerator, ecodialXmlEquipmentsCopy);
                extractedGenerator = ExtractEquipment(EcodialXmlEquipmentTypes.GENERA, ecodialXmlEquipmentsCopy);
            }

            // Load extraction
            EcodialXmlEquipment extractedLoad = ExtractEquipment(EcodialXmlEquipmentTypes.LOAD, ecodialXmlEquipmentsCopy);
            while (extractedLoad != null)
            {
                // BuildLoadBlock removes the load on every path, so this loop ends.
                BuildLoadBlock(extractedLoad, ecodialXmlEquipmentsCopy);
                extractedLoad = ExtractEquipment(EcodialXmlEquipmentTypes.LOAD, ecodialXmlEquipmentsCopy);
            }

            // BusBar extraction
            EcodialXmlEquipment extractedBusbar = ExtractEquipment(EcodialXmlEquipmentTypes.BUSBAR, ecodialXmlEquipmentsCopy);
            while (extractedBusbar != null)
            {
                // BuildBusbarBlock removes the busbar on every path, so this loop ends.
                BuildBusbarBlock(extractedBusbar, ecodialXmlEquipmentsCopy);
                extractedBusbar = ExtractEquipment(EcodialXmlEquipmentTypes.BUSBAR, ecodialXmlEquipmentsCopy);
            }

            // CEP circuit
            Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipmentsCopyCEP =
                new Dictionary<string, EcodialXmlEquipment>(ecodialXmlEquipmentsCopy);
            // The CEP pass uses its own copy so that CEPs without a circuit of their own stay in
            // ecodialXmlEquipmentsCopy for the later passes.
            EcodialXmlEquipment extractedCEP = ExtractEquipment(EcodialXmlEquipmentTypes.CEP, ecodialXmlEquipmentsCopyCEP);
            while (extractedCEP != null)
            {
                BuildCEPBlock(extractedCEP, ecodialXmlEquipmentsCopyCEP);
                // Removed here because BuildCEPBlock removes the CEP only when it builds a
                // circuit.
                ecodialXmlEquipmentsCopyCEP.Remove(extractedCEP.Id);
                extractedCEP = ExtractEquipment(EcodialXmlEquipmentTypes.CEP, ecodialXmlEquipmentsCopyCEP);
            }

            // Looking for bs extractions
            Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipmentsCopyIcBB = new Dictionary<string, EcodialXmlEquipment>(ecodialXmlEquipmentsCopy);
            // The switch and CB passes share a copy taken after the CEP pass. All SW are visited
            // before any CB, and each visited device is removed here because
            // BuildInterconnectionBusbarBlock does not always remove it.
            EcodialXmlEquipment extractedSwitch = ExtractEquipment(EcodialXmlEquipmentTypes.SW, ecodialXmlEquipmentsCopyIcBB);
            while (extractedSwitch != null)
            {
                BuildInterconnectionBusbarBlock(extractedSwitch, ecodialXmlEquipmentsCopyIcBB);
                ecodialXmlEquipmentsCopyIcBB.Remove(extractedSwitch.Id);
                extractedSwitch = ExtractEquipment(EcodialXmlEquipmentTypes.SW, ecodialXmlEquipmentsCopyIcBB);
            }

            EcodialXmlEquipment extractedCB = ExtractEquipment(EcodialXmlEquipmentTypes.CB, ecodialXmlEquipmentsCopyIcBB);
            while (extractedCB != null)
            {
                BuildInterconnectionBusbarBlock(extractedCB, ecodialXmlEquipmentsCopyIcBB);
                ecodialXmlEquipmentsCopyIcBB.Remove(extractedCB.Id);
                extractedCB = ExtractEquipment(EcodialXmlEquipmentTypes.CB, ecodialXmlEquipmentsCopyIcBB);
            }

            // Looking for pfc extractions
            EcodialXmlEquipment extractedPfc = ExtractEquipment(EcodialXmlEquipmentTypes.PFC, ecodialXmlEquipmentsCopy);
            while (extractedPfc != null)
            {
                BuildPfcBlock(extractedPfc, ecodialXmlEquipmentsCopy);
                extractedPfc = ExtractEquipment(EcodialXmlEquipmentTypes.PFC, ecodialXmlEquipmentsCopy);
            }

            // We go after the others circuits because thay are connexions 'links' for the algorithm
            EcodialXmlEquipment cableCoupling = ExtractEquipment(EcodialXmlEquipmentTypes.CABLE, ecodialXmlEquipmentsCopy);
            // BuildCableCouplingBlock removes each cable it is given, so this loop ends.
            while (cableCoupling != null)
            {
                BuildCableCouplingBlock(cableCoupling, ecodialXmlEquipmentsCopy);
                cableCoupling = ExtractEquipment(EcodialXmlEquipmentTypes.CABLE, ecodialXmlEquipmentsCopy);
            }
        }

        #endregion

        #region GETTERS AND SETTERS

        /// <summary>
        /// Comes from the mandatory Frequency attribute of the Network node.
        /// </summary>
        public int Frequency
        {
            get { return frequency; }
        }

        /// <summary>
        /// Null when the Standard attribute is absent or was not reached.
        /// </summary>
        public string Standard
        {
            get { return standard; }
        }

        /// <summary>
        /// 0.0 when CD_COSPHIDEF is absent or was not reached.
        /// </summary>
        public double CosPhiDef
        {
            get { return cosPhiDef; }
        }

        /// <summary>
        /// Static: it reflects the project constructed most recently, not necessarily the instance
        /// through which it is read.
        /// </summary>
        public static SourceApplicationEnum SourceApplication
        {
            get { return sourceApplicationEnum; }
        }

        /// <summary>
        /// False when GE_NEUPLEINDEM is absent or was not reached.
        /// </summary>
        public bool ReducedNeutral
        {
            get { return reducedNeutral; }
        }

        /// <summary>
        /// Comes from the mandatory GE_SMAX attribute, parsed with the invariant culture.
        /// </summary>
        public double CableCsaMax
        {
            get { return cableCsaMax; }
        }

        #endregion
    }
}
