/*
 * Imports an XML network description into a newly created kernel project and returns an import
 * status together with the messages collected along the way. LoadXml parses a patched in-memory
 * copy of the file, creates the project, writes project-level settings, and then adds functional
 * blocks circuit by circuit. While blocks are added, the FunctionalBlockAdded handler files each
 * new block in associatedBlocks under the circuit held in ecodialXmlCircuitCurrentlyAdded. Those
 * records drive the later steps: copying equipment properties onto block components through one of
 * two static type tables picked by EcodialXmlProject.SourceApplication, connecting blocks, and
 * duplicating exploitation modes. During connections, doMutualize and circuitNameToMutualizeWith
 * tell Instance_MessagesAdded how to answer source-mutualization questions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility.Network;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.Resources;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Loads a xml and generates a network from it.
    /// </summary>
    public class EcodialXmlLoader : IXmlLoader
    {
        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EcodialXmlLoader" /> class.
        /// </summary>
        public EcodialXmlLoader()
        {
        }

        #endregion

        #region API

        /// <summary>
        /// Loads the specified XML.
        /// </summary>
        /// <param name="xmlFilePath">The XML file with the electrical network description.</param>
        /// <param name="kernelController">The kernel controller.</param>
        /// <param name="regulationArea">The regulation area to assigned to the project.</param>
        /// <returns>An IImportResult containing what actually happened during import.</returns>
        public IImportResult LoadXml(string xmlFilePath, KernelController kernelController, string regulationArea)
        {
			// Only XML schema and parse exceptions are turned into messages by the handlers below.
			// Any other exception leaves the method once the finally block has detached the
			// message handler.
			try
			{
				// Xml open
                StreamWriter stream = patchFileForDTDAnalysis(xmlFilePath);

                // The stream returned by patchFileForDTDAnalysis is already rewound to position 0,
                // so Load reads the patched text from its first byte. Malformed content raises
                // XmlException, which the handlers at the end of this method catch.
                var xmlDoc = new XmlDocument();
				xmlDoc.Load(stream.BaseStream);
				
				// Load Mapping properties
				EcodialXmlMappingUtility.LoadMappings(regulationArea);

				// Read Xml and build EcodialXmlProject if possible.
				EcodialXmlProject ecodialXmlProject = EcodialXmlProject.CreateEcodialXmlProjectFromXml(xmlDoc);

				// Check Messages from Xml processing are just information
				bool hasErrors = false;
				// Messages with Information or Unknown criticity are dropped here. Every other
				// message is copied into importMessages so that it reaches the result and counts
				// in the final status, even when it does not stop the import.
				foreach (LocalizedMessage message in ecodialXmlProject.ImportMessages)
				{
					if (message.Criticity != MessageCriticity.Information && message.Criticity != MessageCriticity.Unknown)
					{
						this.importMessages.Add(message);
						// Only messages flagged IsError stop the import. A project that yields
						// just warnings still goes on to create the network. A single error skips
						// everything up to stream.Close, and the status is then computed from the
						// copied messages alone.
						if (message.IsError)
						{
							hasErrors = true;
						}
					}
				}

				// We could not get the full EcodialXmlProject, so we stop the import and we return message.
				if (!hasErrors)
				{

					// Create Project and Retieve Network
					var newProjectUseCase = kernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject) as UseCaseNewProject;
					// The new-project use case must exist and return true before any network work
					// is done. The network is read from kernelController.CurrentProject right
					// after this launch. If the use case is missing or fails, nothing else is
					// imported.
					if (newProjectUseCase != null && newProjectUseCase.LaunchUseCase())
					{	
						// Get Network to modify Exploitation Mode Name.
						ElectricalNetwork network = kernelController.CurrentProject.CurrentElectricalNetwork;
						// The name set here matters later. The duplication step at the end takes
						// the first entry of ExploitationModeDictionary as its base mode, and
						// every copy it creates gets a ' (n)' counter appended to its name.
						network.ExploitationModeDictionary.MainExploitationMode.Name.DisplayedValue = GuiControllerResource.DefaultMainExploitationName;

						// Fill the Network properties with the Interpreted EcodialXmlProject
						if (this.loadSrpProjectSetting(ecodialXmlProject, network, regulationArea))
						{
							// Reaching this point means loadSrpProjectSetting returned true. It
							// does so unless setting the regulation area threw. Frequency and
							// cable cross-section problems only add messages and do not stop block
							// creation.
							var addFunctionBlockUseCase = kernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkAddFunctionalBlock) as UseCaseElectricalNetworkAddFunctionalBlock;
							
							// Without the add-block use case no circuit gets blocks, and
							// associatedBlocks receives no entries from this import. The property
							// transfer and connection loops below then have nothing to work on.
							if (addFunctionBlockUseCase != null)
							{
								// Subscribe to Add Functional Block event and add Blocks and Associated functionnal Block
								network.FunctionalBlocks.FunctionalBlockAdded += this.FunctionalBlocks_FunctionalBlockAdded;
								
								// Circuits are processed in the order EcodialXmlCircuits yields
								// its values. That order is also the order in which blocks are
								// created and filed by the handler.
								foreach (EcodialXmlCircuit ecodialXmlCircuit in ecodialXmlProject.EcodialXmlCircuits.Values)
								{
									// The handler attached just above reads this field for every
									// block added during LaunchUseCase, so it must be set before
									// the launches. While the field is null the handler records
									// nothing.
									this.ecodialXmlCircuitCurrentlyAdded = ecodialXmlCircuit;
									// The converter decides the block type, and whether the
									// no-protection flag applies to the whole circuit. An
									// UnknownBlockType result means that no block is made in any
									// of the iterations below.
									var useCaseEquivalentToEcodialXmlCircut =
										EcodialXmlToSrpConverter.RetreiveFunctionalBlockTypeFromEcodialXmlCircuit(ecodialXmlCircuit);
									
									// One block is launched per source counted in the
									// mutualisation. For a count of 3, the use case runs three
									// times and the handler files the blocks with indexes 0, 1 and
									// 2; where the transfer step renames them after a circuit
									// named X, they become 'X', 'X (1)' and 'X (2)'. A count of 0
									// adds no block and no warning.
									for (int verifIdx = 0; verifIdx < ecodialXmlCircuit.SourceCountInMutualisation; ++verifIdx)
									{
										// An unknown block type means the circuit has no equivalent; a
										// warning is recorded once per iteration and no block is
										// created.
										if (
											useCaseEquivalentToEcodialXmlCircut.FbType != FunctionalBlockTypeEnumeration.UnknownBlockType)
										{
											// When the converter marks the whole circuit as
											// no-protection, the use case receives the fixed list
											// {0}. Otherwise it receives the positions of the
											// individual equipments flagged
											// IsNoProtectionApplicable.
											if (
												useCaseEquivalentToEcodialXmlCircut.IsNoProtectionApplicable)
											{
												addFunctionBlockUseCase.LaunchUseCase(
													useCaseEquivalentToEcodialXmlCircut.FbType,
													new List<int> { 0 });
												
											}
											else
											{
												// Example: sorted equipments [CB, CABLE, LOAD] with
												// only the cable flagged give {1}. A circuit with no
												// flagged equipment passes an empty list.
												addFunctionBlockUseCase.LaunchUseCase(
													useCaseEquivalentToEcodialXmlCircut.FbType,
	                                                this.FindPositionOfNoProtectionComponent(ecodialXmlCircuit));
											}
										}
										else
										{
											// Underscores in the circuit type appear as spaces in
											// the message, so a type 'A_B' is shown as 'A B'.
											// Because this sits inside the loop, a circuit with a
											// source count of 2 adds the same warning twice.
											this.importMessages.Add(new LocalizedMessage("EcodialXmlImport.Warning.XmlCircuit.UnsupportedCircuit",Ecodial34CompatibilityDictionaryAccessor.Instance,
												new StringParameter(ecodialXmlCircuit.Type.Replace('_', ' ')),
												new  StringParameter(ecodialXmlCircuit.Name)));
										}
									}

									// Cleared before the next circuit, so that no block created
									// outside this loop is filed under the last circuit. The
									// handler is also detached right after the loop.
									this.ecodialXmlCircuitCurrentlyAdded = null;
								}
								
								// Unsubscribe.
								kernelController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.FunctionalBlockAdded -= this.FunctionalBlocks_FunctionalBlockAdded;
							}

							// Process associated blocks to complete the functionnal blocks.
                            foreach (var eXmlCircuitToAssociatedBlocks in associatedBlocks)
                            {
                                foreach (var associatedBlock in eXmlCircuitToAssociatedBlocks.Value)
                                {
                                    // Properties are copied only once every circuit has its
                                    // blocks. Index is the block's position within its circuit and
                                    // drives the ' (n)' name suffix; index 0 leaves the name
                                    // without a suffix.
                                    this.transfertFunctionalBlockProperties(eXmlCircuitToAssociatedBlocks.Key, associatedBlock.FunctionalBlock, associatedBlock.Index, ecodialXmlProject);
                                }
                            }
                            
							// Fetched once here only to check that the use case is available.
							// connectBlocks fetches its own instance from kernelController on
							// every call.
							var connectComponentsUseCase = kernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents) as UseCaseElectricalNetworkConnectComponents;
                            
							// SourceApplication is read on the EcodialXmlProject type, not on the
							// parsed instance. The same value chooses the connection strategy
							// here, gates the switchboard step below, and earlier picked the
							// property table in transfertFunctionalBlockProperties.
							if (EcodialXmlProject.SourceApplication == SourceApplicationEnum.IDSPECPLUS)
							{
								// We make the connections between all the functional blocks 
								if (connectComponentsUseCase != null)
								{
									
									// The connect use case can raise questions through
									// MessagesNotifier while it links blocks. The handler answers
									// them from doMutualize and circuitNameToMutualizeWith, which
									// connectBlocks sets before each connection.
									MessagesNotifier.Instance.MessagesAdded += this.Instance_MessagesAdded;

                                    // Each entry holds the input circuit first and the output
                                    // circuit second. These links are deferred and replayed only
                                    // after all other links exist.
                                    var srcSrcConnections = new List<List<string>>();	// List of source to source connections, to treat them at the end
									// TryGetValue yields 0 for a UPS not seen yet. Its first
									// feeding connection counts 1 and goes to the ordinary input,
									// and the second counts 2 and goes to R2 through
									// DirectUpsInput. A third counts 3 and is connected like the
									// first.
									var upsInputCounters = new Dictionary<string, int>();              // counter of the number of sources feeding each UPS circuit

									// We connect all the Equipements together 
									foreach (EcodialXmlEquipementConnection ecodialXmlEquipementConnection in ecodialXmlProject.EcodialXmlEquipementConnections.Values)
                                    {
                                        // The output equipment's circuit feeds the input
                                        // equipment's circuit. The test below skips links inside a
                                        // single circuit and links that name a circuit absent from
                                        // EcodialXmlCircuits.
                                        var outputCircuitRef = ecodialXmlEquipementConnection.OutputEcodialXmlEquipment.CircuitId;
                                        var circuitToUseAsInput = ecodialXmlEquipementConnection.InputEcodialXmlEquipment.CircuitId;
                                        // The source test matches substrings of the type text: a
                                        // circuit type containing 'GENERA' or 'WQCQMT' anywhere,
                                        // on either side, defers the link. This test runs before
                                        // the UPS test, so a link between a source and a UPS is
                                        // deferred and never counted by the UPS counter.
                                        if ((outputCircuitRef != circuitToUseAsInput) && ecodialXmlProject.EcodialXmlCircuits.ContainsKey(outputCircuitRef) && ecodialXmlProject.EcodialXmlCircuits.ContainsKey(circuitToUseAsInput))
                                        {
											// The block is connected to a sources : we need to treat it after whe connected the sources togethers 
                                            if (ecodialXmlProject.EcodialXmlCircuits[circuitToUseAsInput].Type.Contains(EcodialXmlEquipmentTypes.WQCQMT.ToString())
                                                 || ecodialXmlProject.EcodialXmlCircuits[circuitToUseAsInput].Type.Contains(EcodialXmlEquipmentTypes.GENERA.ToString())
                                                 || ecodialXmlProject.EcodialXmlCircuits[outputCircuitRef].Type.Contains(EcodialXmlEquipmentTypes.WQCQMT.ToString())
                                                 || ecodialXmlProject.EcodialXmlCircuits[outputCircuitRef].Type.Contains(EcodialXmlEquipmentTypes.GENERA.ToString()))
                                            {
                                                // Add the connection to process the connections between the sources at the end
	                                            srcSrcConnections.Add(new List<string> { circuitToUseAsInput, outputCircuitRef });
                                            }
											// The second block to the input of the UPS needs to be connected in R2 instead of R1.
											else if (ecodialXmlProject.EcodialXmlCircuits[circuitToUseAsInput].Type.Contains(EcodialXmlEquipmentTypes.UPS.ToString()))
											{
												upsInputCounters.TryGetValue(circuitToUseAsInput, out int upsInputCount);
												upsInputCounters[circuitToUseAsInput] = ++upsInputCount;
												if (upsInputCount == 2)
												{
													// Connection of the IO of the source to the R2 of the UPS 
                                                    this.connectBlocks(outputCircuitRef, circuitToUseAsInput, ecodialXmlProject, kernelController, true);	
												}
												else
												{
													// Connection of the IO
                                                    this.connectBlocks(outputCircuitRef, circuitToUseAsInput, ecodialXmlProject, kernelController, false);	
												}
                                            }
                                            else
                                            {
                                                // Connection of the IO
                                                this.connectBlocks(outputCircuitRef, circuitToUseAsInput, ecodialXmlProject, kernelController, false);
                                            }
                                        }
                                    }
									// All the connections to the other blocks are created : we can now connect the sources
		                            foreach (List<string> srcSrcConnection in srcSrcConnections)
									{
										// Each stored entry has two items, as built above, and the
										// count check only guards the indexing. Passing index 1 as
										// the output and index 0 as the input restores the
										// original feeding direction.
										if (srcSrcConnection.Count == 2)
										{
                                            this.connectBlocks(srcSrcConnection[1], srcSrcConnection[0], ecodialXmlProject, kernelController, false);
										}
	                                }
                                }

								// Detached as soon as connecting ends. The finally block removes
								// the handler again; removing a delegate that is no longer
								// attached leaves the event unchanged.
								MessagesNotifier.Instance.MessagesAdded -= this.Instance_MessagesAdded;
							}
							else
							{
								if (connectComponentsUseCase != null)
								{
									// The questions are answered the same way as in the other
									// branch. Here doMutualize is set inline for each block pair
									// instead of by connectBlocks.
									MessagesNotifier.Instance.MessagesAdded += this.Instance_MessagesAdded;

									// On loop on the connections 
									foreach (EcodialXmlEquipementConnection ecodialXmlEquipementConnection in ecodialXmlProject.EcodialXmlEquipementConnections.Values)
                                    {
	                                    // Only connections flagged InterCircuitConnection link
	                                    // blocks in this branch. Circuits are looked up by
	                                    // CircuitIdAndName here, whereas the other branch uses
	                                    // CircuitId.
	                                    if (ecodialXmlEquipementConnection.InterCircuitConnection)
	                                    {
		                                    EcodialXmlCircuit srcCircuit = ecodialXmlProject.EcodialXmlCircuits[ecodialXmlEquipementConnection.OutputEcodialXmlEquipment.CircuitIdAndName];
		                                    EcodialXmlCircuit destCircuit = ecodialXmlProject.EcodialXmlCircuits[ecodialXmlEquipementConnection.InputEcodialXmlEquipment.CircuitIdAndName];

		                                    // Reset for each connection, so that values left by
		                                    // the previous connection do not carry over when this
		                                    // one has no recorded blocks.
		                                    this.doMutualize = false;
		                                    this.circuitNameToMutualizeWith = string.Empty;

		                                    // We get the functional block for the source and the destination of the connection 
		                                    if (this.associatedBlocks.ContainsKey(srcCircuit))
		                                    {
			                                    // Every source block is linked to every destination
			                                    // block. A source circuit with 2 blocks feeding a
			                                    // destination with 3 gives 6 connect calls, all with
			                                    // the same mutualize setting.
			                                    foreach (IndexedFunctionalBlock sourceIndexedBlock in this.associatedBlocks[srcCircuit])
			                                    {
				                                    if (this.associatedBlocks.ContainsKey(destCircuit))
				                                    {
					                                    foreach (IndexedFunctionalBlock destIndexedBlock in this.associatedBlocks[destCircuit])
					                                    {
						                                    // A source circuit that produced more than one block
						                                    // asks for mutualization. Its name lets the handler
						                                    // pick the question whose text mentions it.
						                                    if (srcCircuit.SourceCountInMutualisation > 1)
						                                    {
							                                    this.doMutualize = true;
							                                    this.circuitNameToMutualizeWith = srcCircuit.Name;
						                                    }
						                                    else
						                                    {
							                                    this.doMutualize = false;
							                                    this.circuitNameToMutualizeWith = string.Empty;
						                                    }

						                                    FunctionalBlock functionalBlock1 = sourceIndexedBlock.FunctionalBlock;
						                                    // With neither block a coupler, the link runs from
						                                    // the source's Output to the destination's Input.
						                                    TerminalType terminalType1 = TerminalType.Output;
						                                    FunctionalBlock functionalBlock2 = destIndexedBlock.FunctionalBlock;
						                                    TerminalType terminalType2 = TerminalType.Input;

						                                    // A coupler takes its link on the coupling terminal;
						                                    // the other side is then forced to Output.
						                                    if (functionalBlock2 is ICoupler)
						                                    {
							                                    terminalType2 = TerminalType.Coupler;
							                                    terminalType1 = TerminalType.Output;
						                                    }

						                                    // If both blocks are couplers, this second test
						                                    // wins: the first uses its coupling terminal and the
						                                    // second uses Output.
						                                    if (functionalBlock1 is ICoupler)
						                                    {
							                                    terminalType1 = TerminalType.Coupler;
							                                    terminalType2 = TerminalType.Output;
						                                    }

						                                    // We connect the Blocks together
						                                    if (!connectComponentsUseCase.LaunchUseCase(functionalBlock1, terminalType1, functionalBlock2, terminalType2))
						                                    {
							                                    // A refused connection adds a message that names the
							                                    // destination block first and the source block
							                                    // second. The loop then goes on with the remaining
							                                    // pairs.
							                                    this.importMessages.Add(new LocalizedMessage("EcodialXmlImport.Warning.Connection.UnsupportedConnection", Ecodial34CompatibilityDictionaryAccessor.Instance,
								                                                                                     new StringParameter(destIndexedBlock.FunctionalBlock.Name.DisplayedValue),
								                                                                                     new StringParameter(sourceIndexedBlock.FunctionalBlock.Name.DisplayedValue)));
						                                    }
					                                    }
				                                    }
			                                    }
		                                    }
	                                    }
                                    }
								}

								MessagesNotifier.Instance.MessagesAdded -= this.Instance_MessagesAdded;
							}

							// The switchboard step runs only for IDSPECPLUS files. Each SB
							// equipment is matched to switchboards by comparing its SB_MAINBUSBAR
							// text with the name of the switchboard's main busbar. Every
							// switchboard with an equal name receives the range and IP values.
							if (EcodialXmlProject.SourceApplication == SourceApplicationEnum.IDSPECPLUS)
							{
								foreach (EcodialXmlEquipment ecodialXmlEquipment in ecodialXmlProject.EcodialXmlEquipments.Values)
                                {
                                    // Only SB equipments carry the switchboard settings applied
                                    // below; other equipment types are passed over.
                                    if (ecodialXmlEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.SB)
                                    {
										string circuitsBusbarNameString = ecodialXmlEquipment.GetPropertyFromCode("SB_MAINBUSBAR").Value.ToString(CultureInfo.InvariantCulture);
										
                                        foreach (NetLVSwitchboard switchboard in network.LVSwitchboardDictionary.Values)
                                        {
											// The range and IP writes sit in separate try blocks,
											// so a failure on one still lets the other be tried on
											// the same switchboard. An exception is reported with
											// an empty value against the property's short label.
											try
											{
												if (switchboard.MainBusbar.Name.Value.ToString(CultureInfo.InvariantCulture) == circuitsBusbarNameString)
												{
													string IMaxConnection = ecodialXmlEquipment.GetPropertyFromCode("SB_TYPE").Value.ToString(CultureInfo.InvariantCulture);
		                                            
													// SB_TYPE is translated through the mapping loaded
													// for the regulation area, keyed first by the Range
													// property key and then by the file value. An
													// unmapped value is tried as it stands. It is
													// written only when Range.ValueList has it as a key;
													// otherwise an error message is added.
													if (EcodialXmlMappingUtility.MappingDictionary.ContainsKey(switchboard.Range.Key))
													{
		                                                if (EcodialXmlMappingUtility.MappingDictionary[switchboard.Range.Key].ContainsKey(IMaxConnection))
		                                                {
		                                                    IMaxConnection = EcodialXmlMappingUtility.MappingDictionary[switchboard.Range.Key][IMaxConnection];
		                                                }
	                                                }

	                                                if (switchboard.Range.ValueList.ContainsKey(IMaxConnection))
	                                                {
													    switchboard.Range.WriteValue(IMaxConnection);
	                                                }
	                                                else
	                                                {
	                                                    this.importMessages.Add(new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable",
							                                                         MessageType.Error, switchboard.Id, Ecodial34CompatibilityDictionaryAccessor.Instance,
							                                                         new StringParameter(IMaxConnection), new StringParameter(switchboard.Range.ShortLabel)));
	                                                }
												}
											}
											catch (Exception)
											{
												this.importMessages.Add(new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable",
												                                             MessageType.Error, switchboard.Id, Ecodial34CompatibilityDictionaryAccessor.Instance,
												                                             new StringParameter(""), new StringParameter(switchboard.Range.ShortLabel)));
											}

											try
											{
												if (switchboard.MainBusbar.Name.Value.ToString(CultureInfo.InvariantCulture) == circuitsBusbarNameString)
												{
													// The file value gets an 'IP' prefix, so '54' is
													// checked as 'IP54' against IP.ValueList. No mapping
													// step is applied to this value.
													string IPConnection = "IP" + ecodialXmlEquipment.GetPropertyFromCode("SB_IP").Value.ToString(CultureInfo.InvariantCulture);
		                                            
													if (switchboard.IP.ValueList.ContainsKey(IPConnection))
													{
													    switchboard.IP.WriteValue(IPConnection);
		                                            }
		                                            else
		                                            {
		                                                this.importMessages.Add(new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable",
							                                                         MessageType.Error, switchboard.Id, Ecodial34CompatibilityDictionaryAccessor.Instance,
							                                                         new StringParameter(IPConnection), new StringParameter(switchboard.IP.ShortLabel)));
		                                            }
												}
											}
											catch (Exception)
											{
												this.importMessages.Add(new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable",
												                                             MessageType.Error, switchboard.Id, Ecodial34CompatibilityDictionaryAccessor.Instance,
												                                             new StringParameter(""), new StringParameter(switchboard.IP.ShortLabel)));
											}
                                        }
                                    }
                                }
                            }

							//Duplicate the exploitation mode for the functional blocks synchronized around the same busbar
							var busbarSynchronizedFunctionalBlockManagerDictionary = new Dictionary<JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetBusbar, Collection<JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ISynchronizedFunctionalBlockManager>>();
							// Collects, for each busbar, the distinct parent managers of the
							// source blocks attached to its Input terminals. A busbar enters the
							// map only with two or more managers, so two source blocks under one
							// manager count once and leave the busbar out. Components other than
							// busbars are passed over, and so are terminals with no connection.
							foreach (ElectricalNetworkComponent networkComponent in network.ElectricalComponents.Values)
							{
								// Get the FBs around the busbar
								// If the functional block are synchro togethers => we need to add the synchro information in the map. 
								var busbar = networkComponent as JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetBusbar;

								if (busbar != null)
								{
									// We get FBs around the busbar
									var busbarSynchronizedFunctionalBlockManagerList = new Collection<ISynchronizedFunctionalBlockManager>();
									foreach (Terminal busbarTerminal in busbar.AllTerminals.Values)
									{
										if (busbarTerminal.Type == TerminalType.Input)
										{
											if (busbarTerminal.ConnectedConnection != null)
											{
                                                //Get the component around the busbar
												Terminal terminalLinkedOnTheOtherSideOfTheBusbar = busbarTerminal.ConnectedConnection.FindOppositeTerminal(busbarTerminal);
                                                // FindOppositeTerminal can yield null. Only
                                                // terminals owned by a SourceBlock add a manager;
                                                // terminals with any other owner are ignored.
                                                if (terminalLinkedOnTheOtherSideOfTheBusbar != null)
                                                {
                                                    var sourceOnTheOtherSideOfTheBusbar = terminalLinkedOnTheOtherSideOfTheBusbar.OwnerFunctionalBlock as SourceBlock;
                                                    if (sourceOnTheOtherSideOfTheBusbar != null)
                                                    {
                                                        // Contains keeps each manager once per busbar, even
                                                        // when several of its source blocks reach the same
                                                        // busbar.
                                                        if (!busbarSynchronizedFunctionalBlockManagerList.Contains(sourceOnTheOtherSideOfTheBusbar.ParentManager))
                                                        {
                                                            busbarSynchronizedFunctionalBlockManagerList.Add(sourceOnTheOtherSideOfTheBusbar.ParentManager);
                                                        }
                                                    }
                                                }
											}
										}
									}
									
									// If we get more than one synchronized Functional block around the same busbar
									if (busbarSynchronizedFunctionalBlockManagerList.Count > 1)
									{
										busbarSynchronizedFunctionalBlockManagerDictionary.Add(busbar, busbarSynchronizedFunctionalBlockManagerList);
									}
								}
							}

							// For each recorded busbar, every manager whose coordinator is open in
							// the base mode gets its own duplicated mode, in which it alone is
							// closed among that busbar's managers. Example: with A closed and B
							// open, one new mode ending in ' (1)' is created where B is closed and
							// A open; A gets no copy. Without the use case, no mode is duplicated.
							var mutalizeEquipmentsDuplicateExploitationMode = kernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkDuplicateExploitationMode) as UseCaseElectricalNetworkDuplicateExploitationMode;
							if (mutalizeEquipmentsDuplicateExploitationMode != null)
							{
								// Duplicate the exploitation mode to solve coordination issues.
								Guid exploitationModeGuid = network.ExploitationModeDictionary.Values.First().Id;
								// The counter is shared across all busbars and incremented before
								// it is appended. The first copy therefore ends in ' (1)', and the
								// copies for a second busbar continue the same numbering.
								var exploitationModeCounter = 0;
                                foreach (var listOfFunctionalBlocks in busbarSynchronizedFunctionalBlockManagerDictionary.Values)
                                {
                                    foreach (ISynchronizedFunctionalBlockManager synchronizedFunctionalBlockManager in listOfFunctionalBlocks)
                                    {
                                        // The manager is cast to ISwitchCoordinatorOwner to reach
                                        // the coordinator, which holds the closed state for each
                                        // exploitation mode.
                                        var sourceCoordinator2 = (synchronizedFunctionalBlockManager as ISwitchCoordinatorOwner).OwnedCoordinator;
                                        if (!sourceCoordinator2.IsClosed(exploitationModeGuid))
                                        {
                                            // The copy just created is reached through
                                            // CreatedExploitationMode, which is read immediately
                                            // after this launch.
                                            mutalizeEquipmentsDuplicateExploitationMode.LaunchUseCase(exploitationModeGuid);
                                            mutalizeEquipmentsDuplicateExploitationMode.CreatedExploitationMode.Name.DisplayedValue = mutalizeEquipmentsDuplicateExploitationMode.CreatedExploitationMode.Name.DisplayedValue + " (" + ++exploitationModeCounter + ")";
                                            foreach (ISynchronizedFunctionalBlockManager synchronizedFunctionalBlockManager2 in listOfFunctionalBlocks)
                                            {
                                                // Every other manager of the busbar is opened in the
                                                // new mode, and this one is closed, so each copy has
                                                // exactly one closed manager among them.
                                                if (synchronizedFunctionalBlockManager != synchronizedFunctionalBlockManager2)
                                                {
                                                    var sourceCoordinator1 = (synchronizedFunctionalBlockManager2 as ISwitchCoordinatorOwner).OwnedCoordinator;
                                                    sourceCoordinator1.SetCloseStateClose(mutalizeEquipmentsDuplicateExploitationMode.CreatedExploitationMode.Id, false);
                                                }
                                            }
											
											sourceCoordinator2.SetCloseStateClose(mutalizeEquipmentsDuplicateExploitationMode.CreatedExploitationMode.Id, true);
                                        }
                                    }
                                }
							}
						}
					}
				}
				// Reached only when no exception escapes the block above. Closing the writer also
				// closes the memory stream behind it.
				stream.Close();
			}
			catch (System.Xml.Schema.XmlSchemaException)
			{
				// Schema failures and plain parse failures produce the same bad-format message,
				// which names the file path.
				this.importMessages.Add(new LocalizedMessage("EcodialXmlImport.Error.XmlFileBadFormat",
											      Ecodial34CompatibilityDictionaryAccessor.Instance,
										          new StringParameter(xmlFilePath)));
			}
            catch (XmlException)
            {
                this.importMessages.Add(new LocalizedMessage("EcodialXmlImport.Error.XmlFileBadFormat",
                                                              Ecodial34CompatibilityDictionaryAccessor.Instance,
                                                              new StringParameter(xmlFilePath)));
            }
            finally
            {
                // An exception while connecting skips the detaching below the connections: the
                // handler must not stay on to answer later questions in the application.
                MessagesNotifier.Instance.MessagesAdded -= this.Instance_MessagesAdded;
            }

			// The status is the worst criticity found. The first Error ends the scan with Error, a
			// Warning sets Warning while the scan goes on, and other criticities change nothing.
			// Example: [Warning, Information] gives Warning, [Warning, Error] gives Error, and an
			// empty list gives Ok.
			ImportStatus importStatus = ImportStatus.Ok;

			foreach (LocalizedMessage localizedMessage in this.importMessages)
			{
				if (localizedMessage.Criticity == MessageCriticity.Error)
				{
					importStatus = ImportStatus.Error;
					break;
				}

				if (localizedMessage.Criticity == MessageCriticity.Warning)
				{
					importStatus = ImportStatus.Warning;
				}
			}
			return new EcodialXmlImportResult(importStatus, this.importMessages);
        }
		#endregion

		#region private fields
		/// <summary>
		/// Maps each circuit to the blocks created for it, in creation order, each tagged with its
		/// position in the circuit. Only FunctionalBlocks_FunctionalBlockAdded fills it. The
		/// property transfer and both connection strategies read it. A circuit whose type had no
		/// equivalent has no key here.
		/// </summary>
		private Dictionary<EcodialXmlCircuit, Collection<IndexedFunctionalBlock>> associatedBlocks = new Dictionary<EcodialXmlCircuit, Collection<IndexedFunctionalBlock>>();

		/// <summary>
		/// Collects the messages from parsing, settings, block creation, connections and property
		/// conversion. LoadXml derives the final status from it and passes it to the result.
		/// </summary>
		private Collection<LocalizedMessage> importMessages = new Collection<LocalizedMessage>();

		/// <summary>
		/// The circuit whose blocks are being launched. The add handler files new blocks under it,
		/// and ignores blocks while it is null.
		/// </summary>
		private EcodialXmlCircuit ecodialXmlCircuitCurrentlyAdded;
		#endregion

		#region mutualize management to avoid coordination problem.
		/// <summary>
		/// To merge the source together
		/// </summary>
		private bool doMutualize = false;

		/// <summary>
		/// To create good exploitation mode
		/// </summary>
		private string circuitNameToMutualizeWith;

		/// <summary>
		/// Returns true when at least one equipment in the circuit has a CP_CHARGE value exactly
		/// equal to 'quelconque'; the comparison is case-sensitive. Returns false otherwise, and
		/// for a circuit without equipments. The caller asks only for circuits whose last sorted
		/// equipment is CEPJDB.
		/// </summary>
		private bool GetDistributionType(EcodialXmlCircuit theCircuit)
		{
			// si au moins 1 seul quelconque dans le circuit >> quelconque
			bool quelconqueFound = false;

			// on boucle et si on detecte un quelconque, on passe le booleen a vrai
			foreach (EcodialXmlEquipment equip in theCircuit.SortedEcodialXmlEquipments)
			{
				// The property is read for every equipment of the circuit, not only for the CEPJDB
				// one.
				EcodialXmlElectricalProperty prop = equip.GetPropertyFromCode("CP_CHARGE");

				if (prop.Value == "quelconque" )
				{
					quelconqueFound = true;
				}
			}
			return quelconqueFound;
		}
		#endregion

		#region Attribute Retreive betwen SRP and XMLEcodial
		/// <summary>
		/// Lists the zero-based positions, in sorted equipment order, of equipments flagged
		/// IsNoProtectionApplicable. A circuit with none returns an empty list, which is still
		/// passed to the add-block use case.
		/// </summary>
		private List<int> FindPositionOfNoProtectionComponent(EcodialXmlCircuit ecodialXmlCircuit)
		{
			List<int> noProtectionComponentIndex = new List<int>();
			for (int i = 0; i < ecodialXmlCircuit.SortedEcodialXmlEquipments.Count; i++)
			{
				EcodialXmlEquipment lEcodialXmlEquipment = ecodialXmlCircuit.SortedEcodialXmlEquipments[i];
				if (lEcodialXmlEquipment.IsNoProtectionApplicable)
				{
					noProtectionComponentIndex.Add(i);
				}
			}
			return noProtectionComponentIndex;
		}

        /// <summary>
        /// Links every block of the output circuit to every block of the input circuit. isR2Ups
        /// moves the destination terminal to DirectUpsInput, but a coupler on either side overrides
        /// that choice: a coupler destination gives Output to Coupler, and a coupler source gives
        /// Coupler to Output. Unlike the inline branch, a refused link adds no message here.
        /// </summary>
        private void connectBlocks(string outputCircuitRef, string circuitToUseAsInput, EcodialXmlProject ecodialXmlProject, KernelController kernelController, bool isR2Ups)
        {
           
            // Fetched again on every call. The caller checks that this use case exists before it
            // enters the branch that calls this method.
            var useCase = kernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseElectricalNetworkConnectComponents) as UseCaseElectricalNetworkConnectComponents;
                                                
            // Cleared before the early return, so that a later question is not answered with the
            // choice left by the previous pair.
            this.doMutualize = false;
            this.circuitNameToMutualizeWith = string.Empty;

            // A circuit of an unsupported type got no blocks, so there is nothing to connect.
            if (!associatedBlocks.ContainsKey(ecodialXmlProject.EcodialXmlCircuits[circuitToUseAsInput]) || !associatedBlocks.ContainsKey(ecodialXmlProject.EcodialXmlCircuits[outputCircuitRef]))
            {
                return;
            }

            // We get FBs associated with circuit and connect the I/O if possible. 
            foreach (IndexedFunctionalBlock fbInput in associatedBlocks[ecodialXmlProject.EcodialXmlCircuits[circuitToUseAsInput]])
            {
                foreach (IndexedFunctionalBlock fbOutput in associatedBlocks[ecodialXmlProject.EcodialXmlCircuits[outputCircuitRef]])
                {
                    // Mutualization follows the output circuit, the one that feeds. When it
                    // produced more than one block, mutualization is asked for and its name picks
                    // the matching question.
                    if (ecodialXmlProject.EcodialXmlCircuits[outputCircuitRef].SourceCountInMutualisation > 1)
                    {
                        this.doMutualize = true;
                        this.circuitNameToMutualizeWith = ecodialXmlProject.EcodialXmlCircuits[outputCircuitRef].Name;
                    }
                    else
                    {
                        this.doMutualize = false;
                        this.circuitNameToMutualizeWith = string.Empty;
                    }

                    FunctionalBlock functionalBlock1 = fbOutput.FunctionalBlock;
                    TerminalType terminalType1 = TerminalType.Output;
                    FunctionalBlock functionalBlock2 = fbInput.FunctionalBlock;
                    TerminalType terminalType2 = TerminalType.Input;

										// The caller sets isR2Ups only for the second feed counted
										// into a UPS.
										if (isR2Ups)
										{
										  terminalType2 = TerminalType.DirectUpsInput;
										}

                    if (functionalBlock2 is ICoupler)
                    {
                        terminalType2 = TerminalType.Coupler;
                        terminalType1 = TerminalType.Output;
                    }

                    if (functionalBlock1 is ICoupler)
                    {
                        terminalType1 = TerminalType.Coupler;
                        terminalType2 = TerminalType.Output;
                    }

                    // We connect the Blocks together
                    useCase.LaunchUseCase(functionalBlock1, terminalType1, functionalBlock2, terminalType2);
                }
            }
        }

        #endregion

        #region Event Management

        /// <summary>
        /// Answers questions raised while connecting by marking at most one message as the chosen
        /// action. All messages are first unselected. With doMutualize set, the first
        /// DoMutualizeSources question whose text contains the circuit name is chosen; otherwise
        /// the first DontMutualizeSources question is chosen. If nothing matches, every message
        /// stays unselected.
        /// </summary>
        private void Instance_MessagesAdded(object sender, MessageEventArgs messageEventArgs)
        {
            foreach (LocalizedMessage localizedMessage in messageEventArgs.Messages)
            {
                localizedMessage.ActionSelected = false;
            }

            foreach (LocalizedMessage localizedMessage in messageEventArgs.Messages)
            {
                // Contains matches substrings, so a circuit named 'G1' also matches a question
                // text that mentions 'G10'. The first matching message wins.
                if (this.doMutualize && localizedMessage.Identifier == "CTRL.USECASE.NETWORK.CONNECT.QUESTION.DoMutualizeSources" && localizedMessage.Text.Contains(this.circuitNameToMutualizeWith))
                {
                    localizedMessage.ActionSelected = true;
                    break;
                }

                if (!this.doMutualize && localizedMessage.Identifier == "CTRL.USECASE.NETWORK.CONNECT.QUESTION.DontMutualizeSources")
                {
                    localizedMessage.ActionSelected = true;
                    break;
                }
            }
        }

        #endregion

        #region Network filling Management
        /// <summary>
        /// Loads the current electrical network.
        /// </summary>
        /// <param name="ecodialXmlProject">The xml ecodial project.</param>
        /// <param name="electricalNetwork">The electrical network.</param>
        /// <param name="regulationArea">The regulation area.</param>
		/// <returns>Flag indicating if the loading succeeded.</returns>
        private bool loadSrpProjectSetting(EcodialXmlProject ecodialXmlProject, ElectricalNetwork electricalNetwork, string regulationArea)
        { 
            // The network takes the project name before anything can fail, so the name is set even
            // when this method returns false.
            electricalNetwork.Name.DisplayedValue = ecodialXmlProject.Name;
           
            try
            {
				ElectricalResourcesResources.Instance.RegulationAreaSetting = regulationArea; // Throws a null reference exception if the regulationArea ressource file is not found :
				                                                                              // ElectricalResourcesResources.Instance.RegulationAreaList.Count == 0
				                                                                              // That is what we check below.
			}
			catch (System.NullReferenceException)
			{
				this.importMessages.Add(new LocalizedMessage("EcodialXmlImport.Error.RegulationAreaNotSupported", Ecodial34CompatibilityDictionaryAccessor.Instance,
																 new StringParameter(regulationArea)));
				// Returning false makes LoadXml skip block creation, connections and every later
				// step. The project stays created with only the names written so far.
				return false;
			}

            try
            {
                // The frequency and, for IDSPECPLUS files, the target cos phi are written inside
                // one try block. An exception from either write is reported with the frequency
                // message and the frequency value, and loading continues.
                electricalNetwork.ElectricalDistributionSolutionItem.Frequency.WriteValue(ecodialXmlProject.Frequency);
                if (EcodialXmlProject.SourceApplication == SourceApplicationEnum.IDSPECPLUS)
                {
                    electricalNetwork.ElectricalDistributionSolutionItem.TargetCosPhi.WriteValue(ecodialXmlProject.CosPhiDef);
                }
            }
            catch
            {
                this.importMessages.Add(new LocalizedMessage("EcodialXmlImport.Error.FrequencyNotSupported", Ecodial34CompatibilityDictionaryAccessor.Instance,
                                                                 new StringParameter(ecodialXmlProject.Frequency.ToString(CultureInfo.CurrentCulture))));
            }

            bool found = false;
            foreach (KeyValuePair<double, string> valuePair in electricalNetwork.ElectricalDistributionSolutionItem.CablesMaxCsaRequested.ValueList)
            {
                // The file value is scaled by 10^(2 × Power10Ratio) and matched to the first list
                // key that lies closer than one scaled unit. With a ratio of 0, CableCsaMax 240
                // and keys 185, 240, 300 give 240, and 239.5 would also pick 240. With a ratio of
                // 1, 2.4 is compared as 240 within a tolerance of 100, so a key 185 listed first
                // would be taken.
                if (Math.Abs(valuePair.Key - (ecodialXmlProject.CableCsaMax * Math.Pow(10, 2 * (int)electricalNetwork.ElectricalDistributionSolutionItem.CablesMaxCsaRequested.Power10Ratio))) < Math.Pow(10, 2 * (int)electricalNetwork.ElectricalDistributionSolutionItem.CablesMaxCsaRequested.Power10Ratio))
                {
                    electricalNetwork.ElectricalDistributionSolutionItem.CablesMaxCsaRequested.WriteValue(valuePair.Key);
                    found = true;
                    break;
                }
            }

            // An unmatched value leaves the requested maximum unchanged and adds a message;
            // loading continues.
            if (!found)
            {
                this.importMessages.Add(new LocalizedMessage("EcodialXmlImport.Error.CablesMaxCsaRequested", Ecodial34CompatibilityDictionaryAccessor.Instance,
                                                              new StringParameter(ecodialXmlProject.CableCsaMax.ToString(CultureInfo.CurrentCulture))));
            }

			// The setting key goes through the area's mapping, as the component properties do.
			// This write is not guarded, so an unsupported value here throws out of the import.
			StringCollectionElectricalProperty neutralPhaseCsaRequested = electricalNetwork.ElectricalDistributionSolutionItem.CablesNeutralPhaseCsaRequested;
			// Example: ReducedNeutral true gives 'Reduced'. If the mapping for this property key
			// lists 'Reduced', the mapped text is written instead; otherwise 'Reduced' is written
			// as it is.
			string neutralPhaseCsaValue = getNeutralReducedSrpString(ecodialXmlProject);
			if (EcodialXmlMappingUtility.MappingDictionary.ContainsKey(neutralPhaseCsaRequested.Key) && EcodialXmlMappingUtility.MappingDictionary[neutralPhaseCsaRequested.Key].ContainsKey(neutralPhaseCsaValue))
			{
				neutralPhaseCsaValue = EcodialXmlMappingUtility.MappingDictionary[neutralPhaseCsaRequested.Key][neutralPhaseCsaValue];
			}
			neutralPhaseCsaRequested.WriteValue(neutralPhaseCsaValue);

			// Returns true even when frequency or cross-section messages were added; only the
			// regulation-area failure returns false.
			return true;
        }

		/// <summary>
		/// Turns the flag into the setting key before mapping: true gives 'Reduced' and false gives
		/// 'Full'.
		/// </summary>
		private static string getNeutralReducedSrpString(EcodialXmlProject ecodialXmlProject)
		{
			if (ecodialXmlProject.ReducedNeutral)
			{
				return "Reduced";
			}
			return "Full";

		}

        /// <summary>
        /// Transferts the functional block properties.
        /// </summary>
        /// <param name="ecodialXmlCircuit">The xml circuit.</param>
        /// <param name="functionalBlock">The functional block.</param>
        /// <param name="nameIndex">Index of the name.</param>
        /// <param name="ecodialXmlProject">The xml ecodial project.</param>
	    private void transfertFunctionalBlockProperties(EcodialXmlCircuit ecodialXmlCircuit, FunctionalBlock functionalBlock, int nameIndex, EcodialXmlProject ecodialXmlProject)
        {
            // We store all the variables needed before the loops.
            Dictionary<Type, EcodialXmlEquipementDataSources> ecodialXmlEquipementDataSourcesForType;
			// IDSPECPLUS files use their own table, and only source and LV network feeder source
			// blocks are renamed after the circuit. For other files, every block takes the circuit
			// name. Example: circuit 'Q2' with block index 1 becomes 'Q2 (1)'.
			if (EcodialXmlProject.SourceApplication == SourceApplicationEnum.IDSPECPLUS)
			{
                ecodialXmlEquipementDataSourcesForType = ecodialXmlEquipementDataSourcesForTypeForIDSpecPlus;

				// Replace 'srcXXX' by the XML circuit name for sources
				if (functionalBlock.IsSourceBlock() || functionalBlock.IsLVNetworkFeederSourceBlock())
				{
                    functionalBlock.Name.WriteValue(buildIndexedName(ecodialXmlCircuit.Name, nameIndex));
				}
			}
			else
			{
                ecodialXmlEquipementDataSourcesForType = EcodialXmlLoader.ecodialXmlEquipementDataSourcesForType;
                functionalBlock.Name.WriteValue(buildIndexedName(ecodialXmlCircuit.Name, nameIndex));
			}

		    // Stays false unless the circuit's last sorted equipment is CEPJDB and some equipment
		    // in the circuit has CP_CHARGE 'quelconque'. The CEPJDB branch below reads it.
		    bool isDistribTypeAnyTime = false;
            // The add handler was detached before properties are transferred, so this assignment
            // files no block.
            this.ecodialXmlCircuitCurrentlyAdded = ecodialXmlCircuit;
			EcodialXmlEquipment lastEquipment = ecodialXmlCircuit.SortedEcodialXmlEquipments[ecodialXmlCircuit.SortedEcodialXmlEquipments.Count - 1];
			if (lastEquipment.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEPJDB)
			{
				isDistribTypeAnyTime = this.GetDistributionType(ecodialXmlCircuit);
			}
		    // Components and equipments are walked together in their sorted orders. The enumerator
		    // only moves forward, so each component is matched with the next equipment of an
		    // accepted type. After a match the enumerator stays on that equipment, so consecutive
		    // components that accept the same type share it. In the non-IDSPECPLUS table,
		    // NetSource, NetMVSwitchgear and NetPowerTransformer all accept TRANSFO.
		    IEnumerator<EcodialXmlEquipment> ecodialXmlEquipementsEnumerator = ecodialXmlCircuit.SortedEcodialXmlEquipments.GetEnumerator();
            ecodialXmlEquipementsEnumerator.MoveNext();
			
            foreach (ElectricalNetworkComponent electricalNetworkComponent in functionalBlock.SortedElectricalComponents())
            {
                if (ecodialXmlEquipementDataSourcesForType.ContainsKey(electricalNetworkComponent.GetType()))
                {
					EcodialXmlEquipementDataSources ecodialXmlEquipementDataSources = ecodialXmlEquipementDataSourcesForType[electricalNetworkComponent.GetType()];
					// The code treats a null Current as a scan past the end, and restarts from the
					// first equipment only when a component begins with the scan already there.
					// Example: with equipments [CB, CABLE] and components [cable, breaker, load],
					// the cable matches CABLE and the breaker scans past the end and gets nothing.
					// The load then restarts the scan from CB.
					if (ecodialXmlEquipementsEnumerator.Current == null)
                    {
                        ecodialXmlEquipementsEnumerator = ecodialXmlCircuit.SortedEcodialXmlEquipments.GetEnumerator();
                        ecodialXmlEquipementsEnumerator.MoveNext();
                    }

				    // Equipments whose type this component's entry does not accept are stepped
				    // over.
				    while (ecodialXmlEquipementsEnumerator.Current != null && !ecodialXmlEquipementDataSources.EcodialXmlEquipmentTypes.Contains(ecodialXmlEquipementsEnumerator.Current.EcodialXmlEquipmentType))
                    {
                        ecodialXmlEquipementsEnumerator.MoveNext();
                    }

				    EcodialXmlEquipment ecodialXmlEquipement = ecodialXmlEquipementsEnumerator.Current;
                    // A component with no matching equipment keeps its default name and
                    // properties.
                    if (ecodialXmlEquipement != null)
                    {
						// For IDSPECPLUS files, names come from the equipment Name, which is
						// ignored when it is empty or 'NA', except for MV switchgear. Other files
						// use the equipment Id. Sources and MV switchgear wrap the value in the
						// DefaultHVSourceName or DefaultMVSwitchGear resource format. Every name
						// gets the block's ' (n)' suffix when the index is above 0.
						if( EcodialXmlProject.SourceApplication == SourceApplicationEnum.IDSPECPLUS )
						{
							if( electricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetSource )
							{
								if( ecodialXmlEquipement.Name != "NA" && !string.IsNullOrEmpty( ecodialXmlEquipement.Name ) )
								{
									electricalNetworkComponent.Name.WriteValue( buildIndexedName( string.Format( CultureInfo.InvariantCulture, Properties.Resources.DefaultHVSourceName, ecodialXmlEquipement.Name ), nameIndex ) ); // Replace 'Source' by Default HV Source
								}
							}
							else if( electricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetMVSwitchgear )
							{
								electricalNetworkComponent.Name.WriteValue( buildIndexedName( string.Format( CultureInfo.InvariantCulture, Properties.Resources.DefaultMVSwitchGear, ecodialXmlEquipement.Name ), nameIndex ) ); // Replace 'Switchgear' by Default MV Switchgear
							}
							else if( ecodialXmlEquipement.Name != "NA" && !string.IsNullOrEmpty( ecodialXmlEquipement.Name ) )
							{
								electricalNetworkComponent.Name.WriteValue( buildIndexedName( ecodialXmlEquipement.Name, nameIndex ) );
							}
						}
						else
						{
							if( electricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetSource )
							{
									electricalNetworkComponent.Name.WriteValue( buildIndexedName( string.Format( CultureInfo.InvariantCulture, Properties.Resources.DefaultHVSourceName, ecodialXmlEquipement.Id ), nameIndex ) ); // Replace 'Source' by Default HV Source
							}
							else if( electricalNetworkComponent.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetMVSwitchgear )
							{
									electricalNetworkComponent.Name.WriteValue( buildIndexedName( string.Format( CultureInfo.InvariantCulture, Properties.Resources.DefaultMVSwitchGear, ecodialXmlEquipement.Id ), nameIndex ) ); // Replace 'Switchgear' by Default MV Switchgear
							}
							else
							{
								electricalNetworkComponent.Name.WriteValue( buildIndexedName( ecodialXmlEquipement.Id, nameIndex ) );
							}
						}

						// Each property code of the table entry is processed in turn. Its target
						// key is resolved by the converter method that matches the source
						// application. When the entry has a custom converter, that converter
						// replaces the generic value copy.
						foreach (KeyValuePair<string, EcodialXmlPropertyConverter> ecodialXmlPropertyConverterCodePair in ecodialXmlEquipementDataSources.EcodialXmlElectricalProperties)
                        {
							// Take into account Ecodial application name in the equipment field.
							KeyType electricalPropertyKeyType;
							if (EcodialXmlProject.SourceApplication == SourceApplicationEnum.IDSPECPLUS)
							{
								electricalPropertyKeyType = EcodialXmlToSrpConverter.RetreiveElectricalPropertyKeyFromEcodialXmlElectricalCodeForIDSpecPlus(ecodialXmlPropertyConverterCodePair.Key, ecodialXmlEquipement.EcodialXmlEquipmentType);
							}
							else
							{
								electricalPropertyKeyType = EcodialXmlToSrpConverter.RetreiveElectricalPropertyKeyFromEcodialXmlElectricalCode(ecodialXmlPropertyConverterCodePair.Key, ecodialXmlEquipement.EcodialXmlEquipmentType);
							}

                            EcodialXmlPropertyConverterResult convertedProperty = null;
                            EcodialXmlElectricalProperty ecodialXmlElectricalProperty = ecodialXmlEquipement.GetPropertyFromCode(ecodialXmlPropertyConverterCodePair.Key);

                            // Skips the code when the equipment is fake and lacks it, or when it
                            // is DERIVATION and lacks it. Example: a fake LOAD without RC_COS is
                            // skipped, while a real LOAD without RC_COS still goes through the
                            // switch below.
                            if ((ecodialXmlEquipement.IsFake && ecodialXmlElectricalProperty == null) == false && (ecodialXmlEquipement.EcodialXmlEquipmentType != EcodialXmlEquipmentTypes.DERIVATION || ecodialXmlElectricalProperty != null))
					        {
								// ComponentTypes picks the object that holds the target property.
								// EC targets the component's ElectricalComponent, ENC the network
								// component itself, and CMOI the cable's MethodOfInstallation,
								// after casting the component to Cable. Any other value leaves
								// convertedProperty null, and nothing is recorded.
								switch(electricalPropertyKeyType.ComponentTypes)
								{
									case ComponentTypes.EC:
									if(ecodialXmlPropertyConverterCodePair.Value != null)
									{
										convertedProperty = ecodialXmlPropertyConverterCodePair.Value(electricalNetworkComponent.Id, electricalNetworkComponent.ElectricalComponent, ecodialXmlEquipement);
									}
									else
									{
										convertedProperty = ApplyEcodialXmlElectricalPropertyValue(electricalNetworkComponent.Id, GetElectricalPropertyFromKey(electricalNetworkComponent.ElectricalComponent, electricalPropertyKeyType.Key), ecodialXmlElectricalProperty);
									}
									break;
									case ComponentTypes.ENC:
									if(ecodialXmlPropertyConverterCodePair.Value != null)
									{
										convertedProperty = ecodialXmlPropertyConverterCodePair.Value(electricalNetworkComponent.Id, electricalNetworkComponent, ecodialXmlEquipement);
									}
									else
									{
										convertedProperty = ApplyEcodialXmlElectricalPropertyValue(electricalNetworkComponent.Id, GetElectricalPropertyFromKey(electricalNetworkComponent, electricalPropertyKeyType.Key), ecodialXmlElectricalProperty);
									}
									break;
									case ComponentTypes.CMOI:
									if(ecodialXmlPropertyConverterCodePair.Value != null)
									{
										convertedProperty = ecodialXmlPropertyConverterCodePair.Value(electricalNetworkComponent.Id, ((Cable)electricalNetworkComponent.ElectricalComponent).MethodOfInstallation, ecodialXmlEquipement);
									}
									else
									{
										convertedProperty = ApplyEcodialXmlElectricalPropertyValue(electricalNetworkComponent.Id, GetElectricalPropertyFromKey(((Cable)electricalNetworkComponent.ElectricalComponent).MethodOfInstallation, electricalPropertyKeyType.Key), ecodialXmlElectricalProperty);
									}
									break;
								}

								// Only non-Ok results are recorded; an Ok result carries no
								// message.
								if( convertedProperty != null )
                                {
									if( convertedProperty.EcodialXmlImportStatus != ImportStatus.Ok )
									{
										this.importMessages.Add( convertedProperty.ResultMessage );
									}
                                }
							}
                        }
						// Specific updates for Ecodial files.
		                if (ecodialXmlEquipement.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.MOTOR)
		                {
							// A motor equipment marks its component as containing a motor, when
							// the component supports IContainsMotor; other components are left
							// unchanged.
							IContainsMotor containsMotor= electricalNetworkComponent.ElectricalComponent as IContainsMotor;
							if (containsMotor != null)
							{
			                    containsMotor.ContainsMotor.WriteValue(true);
		                    }
		                }
		                else if (ecodialXmlEquipement.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.CEPJDB)
		                {
				            Bts cep = electricalNetworkComponent.ElectricalComponent as Bts;
                            // The feeders distribution is set to Any only when the circuit-level
                            // check found 'quelconque'; otherwise the component keeps its current
                            // value.
                            if (isDistribTypeAnyTime)
                            {
                                cep.FeedersDistribution.Value = FeedersDistributionType.Any.ToString();
                            }      
		                }
		                else if (ecodialXmlEquipement.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.UPS)
		                {
							Ups ups= electricalNetworkComponent.ElectricalComponent as Ups;

							// A UPS component takes its R1/R2 connection from the equipment's
							// IsUpsMutualize flag, and the value is then locked. It also gets a
							// default UpsSolution when it has no current solution.
							if (ecodialXmlEquipement.IsUpsMutualize)
							{
								ups.R1R2Connection.Value = UpsR1R2Connection.Mutualized.ToString();
							}
							else
							{
								ups.R1R2Connection.Value = UpsR1R2Connection.Separated.ToString();
							}

							ups.R1R2Connection.IsLocked = true;

							electricalNetworkComponent.ElectricalComponent = ups;

							if (electricalNetworkComponent.CurrentSolution == null)
							{
								electricalNetworkComponent.CurrentSolution = new UpsSolution();
							}
						}
	                    else if (EcodialXmlProject.SourceApplication != SourceApplicationEnum.IDSPECPLUS)
	                    {
		                    // The RCD rules below apply only to non-IDSPECPLUS files, and only
		                    // when the matched equipment is not MOTOR, CEPJDB or UPS, because
		                    // those branches are tested first.
		                    if (ecodialXmlEquipement.EcodialXmlEquipmentType == EcodialXmlEquipmentTypes.LOAD)
		                    {
			                    // A fake load, or one whose RC_ENV differs from 'DIV' ignoring
			                    // case, turns on HasRcd of the block's circuit breaker or fuse
			                    // unit. Example: 'div' is upper-cased to 'DIV' and adds nothing,
			                    // while any other value adds the RCD. IsFake is tested first, so
			                    // RC_ENV is not read for fake equipment.
			                    if (ecodialXmlEquipement.IsFake ||
			                        ecodialXmlEquipement.GetPropertyFromCode("RC_ENV").Value.ToUpperInvariant() !=
			                        "DIV")
			                    {
				                    if (electricalNetworkComponent.OwnerFunctionalBlock.CircuitBreakerOrFuseCombinationUnitNetworkComponent != null)
				                    {
					                    var switchgear =
						                    ((ElectricalNetworkComponent)
							                    electricalNetworkComponent.OwnerFunctionalBlock.
								                    CircuitBreakerOrFuseCombinationUnitNetworkComponent)
							                    .ElectricalComponent as Switchgear;

					                    if (switchgear != null)
					                    {
						                    switchgear.HasRcd.WriteValue(true);
					                    }
				                    }
			                    }
		                    }
		                    else if (ecodialXmlEquipement.EcodialXmlEquipmentType ==
		                             EcodialXmlEquipmentTypes.LIGHT)
		                    {
			                    // Lighting follows the same rule, based on EC_ENV compared with
			                    // 'STD'.
			                    if (ecodialXmlEquipement.IsFake ||
			                        ecodialXmlEquipement.GetPropertyFromCode("EC_ENV").Value.ToUpperInvariant() !=
			                        "STD")
			                    {
				                    if (electricalNetworkComponent.OwnerFunctionalBlock.CircuitBreakerOrFuseCombinationUnitNetworkComponent != null)
				                    {
					                    var switchgear =
						                    ((ElectricalNetworkComponent)
							                    electricalNetworkComponent.OwnerFunctionalBlock.
								                    CircuitBreakerOrFuseCombinationUnitNetworkComponent)
							                    .ElectricalComponent as Switchgear;

					                    if (switchgear != null)
					                    {
						                    switchgear.HasRcd.WriteValue(true);
					                    }
				                    }
			                    }
		                    }
						}
					}
                }
            }
        }
		
		/// <summary>
	    /// Builds the name of the indexed.
	    /// </summary>
	    /// <param name="name">The name.</param>
	    /// <param name="nameIndex">Index of the name.</param>
	    /// <returns>returns the new indexed name of the component</returns>
	    private static string buildIndexedName(string name, int nameIndex)
	    {
		    // Example: ('Load', 0) returns 'Load', and ('Load', 2) returns 'Load (2)'. Negative
		    // indexes are treated like 0.
		    string returnedName = name;

		    if (nameIndex > 0)
		    {
                returnedName += string.Format(CultureInfo.InvariantCulture, " ({0})", nameIndex);  
		    }
		    return returnedName;
	    }

        /// <summary>
        /// Applies the ecodial XML electrical property value.
        /// </summary>
        /// <param name="electricalNetworkComponentIdentifier">The electrical network component identifier.</param>
        /// <param name="property">The property.</param>
        /// <param name="ecodialXmlElectricalProperty">The xml electrical property.</param>
        private static EcodialXmlPropertyConverterResult ApplyEcodialXmlElectricalPropertyValue(Guid electricalNetworkComponentIdentifier , ElectricalProperty property, EcodialXmlElectricalProperty ecodialXmlElectricalProperty)
        {

            object convertedPropertyValue = null;

            // A null property means the key lookup found no match, which is reported as an error
            // naming the XML code.
            if (property == null)
            {
                return new EcodialXmlPropertyConverterResult(ImportStatus.Error, new LocalizedMessage("EcodialXmlImport.Error.ImportNok.PropertyNotFound", MessageType.Error, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(ecodialXmlElectricalProperty.Code)));
            }
            
            //  We convert the Ecodial Xml string value to the Srp value. 
            if (!string.IsNullOrEmpty(ecodialXmlElectricalProperty.Value))
            {
                // Empty or null values skip conversion. convertedPropertyValue then stays null,
                // and the method ends with the 'null' not-applicable warning.
                try
                {
                    switch (ecodialXmlElectricalProperty.Type)
                    {
                        // For CB_AMES with 'true' or 'false', nothing is converted, so the value
                        // stays null and the call ends with the 'null' warning. HT_PCC is scaled
                        // by MultiCoeff, so '500' with a coefficient of 1000 gives 500000.0.
                        // Parsing uses the invariant culture; text that is not an invariant number
                        // throws into the catch below.
                        case EcodialXmlElectricalPropertyTypes.doubleEcodialXml:
                            // Specific treatment for Circuit breaker lock.
                            if (ecodialXmlElectricalProperty.Code == "CB_AMES" && (ecodialXmlElectricalProperty.Value == "true" || ecodialXmlElectricalProperty.Value == "false"))
                            {
                                // We do nothing, since the property value has already been computed.
                            }
                                // Specific treatment for PCC, because Ecodial value depends on the unit used
                            else if (ecodialXmlElectricalProperty.Code == "HT_PCC")
                            {
                                convertedPropertyValue = double.Parse(ecodialXmlElectricalProperty.Value, CultureInfo.InvariantCulture) * ecodialXmlElectricalProperty.MultiCoeff;
                            }
                            else
                            {
                                convertedPropertyValue = double.Parse(ecodialXmlElectricalProperty.Value, CultureInfo.InvariantCulture);
                            }
                            break;
                        case EcodialXmlElectricalPropertyTypes.shortEcodialXml:
                            // int.Parse accepts only whole numbers: '16' gives 16, while '16.5'
                            // throws and is reported as a value that is invalid for its type.
                            convertedPropertyValue = int.Parse(ecodialXmlElectricalProperty.Value, CultureInfo.InvariantCulture);
                            break;
                        case EcodialXmlElectricalPropertyTypes.stringEcodialXml:
                            // If the XmlValue is a key word for srp, we use the converte value to the srp value.
                            if (EcodialXmlToSrpConverter.ConversionDictionary.ContainsKey(ecodialXmlElectricalProperty.Value))
                            {
                                convertedPropertyValue = EcodialXmlToSrpConverter.ConversionDictionary[ecodialXmlElectricalProperty.Value];
                            }
                            else// else, we use the XmlValue.
                            {
                                convertedPropertyValue = ecodialXmlElectricalProperty.Value;
                            }
                            break;
		        default:
                            // Property types other than double, short and string are reported as
                            // not defined, together with the type name.
                            return new EcodialXmlPropertyConverterResult(ImportStatus.Error, new LocalizedMessage("EcodialXmlImport.Error.ImportNok.XmlPropertyTypeNotDefined", MessageType.Error, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(ecodialXmlElectricalProperty.Type.ToString())));
			}
                }
                catch
                {
                    return new EcodialXmlPropertyConverterResult(ImportStatus.Error, new LocalizedMessage("EcodialXmlImport.Error.ImportNok.XmlPropertyTypeNotValid", MessageType.Error, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(ecodialXmlElectricalProperty.Code), new StringParameter(ecodialXmlElectricalProperty.Value), new StringParameter(ecodialXmlElectricalProperty.Type.ToString())));
                }
            }
            // Else we know that we need to apply the new value.
            if (convertedPropertyValue != null)
            {
                // Case where it is a string value, we need to loop on the value list to found the Xml value coresponding to the XmlProperty Value
                try
                {
                    // With no value list, the property takes the value directly. With a list, the
                    // value must be one of its entries after type alignment and mapping.
                    var valueList = property.GetValueList();
                    if (valueList == null || valueList.Count == 0)
                    {
                        // A zero cable length is replaced by 0.1 and written, and a warning is
                        // returned. Equals(0.0) matches only a boxed double, so an int 0 skips
                        // this rule.
                        if ((property.Key == "EC.DC.ATT.Length") && convertedPropertyValue.Equals(0.0))
                        {
                            convertedPropertyValue = 0.1;
                            property.WriteValue(convertedPropertyValue);
                            return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.CableZeroLengthNotSupported", MessageType.Error, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(convertedPropertyValue.ToString())));
                        }
                        // An int written to a property whose current value is a double is widened
                        // first, so 3 becomes 3.0. Any other pair is written as it is.
                        if ((property.ReadValue().GetType() == typeof(double)) && (convertedPropertyValue.GetType() == typeof(int)))
                        {
                            property.WriteValue((int)convertedPropertyValue * 1.0);
                        }
                        else
                        {
                            property.WriteValue(convertedPropertyValue);
                        }
                    }
                    else
                    {
		                object valueToCheck = null;
						
		                object valueType = null;
		                // The first key decides the list's element type. The list has at least one
		                // entry here, so valueType is set.
		                foreach (object value in valueList.Keys)
		                {
		                    valueType = value;
		                    break;
		                }

                        if (valueType.GetType() == typeof(int))
                        {
                            try
                            {
                                // For integer lists, the value goes through its text. A string
                                // '16' or a double 16.0 both become 16, while 16.5 fails and
                                // returns a not-applicable warning.
                                valueToCheck = int.Parse(convertedPropertyValue.ToString(), CultureInfo.InvariantCulture);
                            }
                            catch (Exception)
                            {
                                return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Error, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(convertedPropertyValue.ToString()), new StringParameter(property.ShortLabel)));
                            }
                        }
                        else if ((valueType.GetType() == typeof(double)) && (convertedPropertyValue.GetType() == typeof(int)))
                        {
                            valueToCheck = (int)convertedPropertyValue * 1.0;
                        }
                        else
                        {
                            valueToCheck = convertedPropertyValue;
			            }

                        // Translate value using conversion dictionary if exists
                        if (EcodialXmlMappingUtility.MappingDictionary.ContainsKey(property.Key) && EcodialXmlMappingUtility.MappingDictionary[property.Key].ContainsKey(valueToCheck.ToString()))
                        {
                            if (valueToCheck.GetType() == typeof(string))
                            {
                                valueToCheck = EcodialXmlMappingUtility.MappingDictionary[property.Key][valueToCheck.ToString()];
                            }
                            else if (valueType.GetType() == typeof(double))
                            {
                                valueToCheck = double.Parse(EcodialXmlMappingUtility.MappingDictionary[property.Key][valueToCheck.ToString()], CultureInfo.InvariantCulture);
                            }
                            else if (valueType.GetType() == typeof(int))
                            {
                                valueToCheck = int.Parse(EcodialXmlMappingUtility.MappingDictionary[property.Key][valueToCheck.ToString()], CultureInfo.InvariantCulture);
                            }
			            }

                        // We check if the valueList Contains the value, if so we apply it, and indicate that it is a success.
                        if (valueList.Contains(valueToCheck))
                        {
                            property.WriteValue(valueToCheck);
                        }
                        else // else we indicate it is an error and don't apply the value.
                        {
                            return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Error, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(convertedPropertyValue.ToString()), new StringParameter(property.ShortLabel)));
		                }
                    }
                }
                catch (Exception)
                {
                    // Any exception while reading the list or writing the value becomes a
                    // not-applicable warning rather than an error.
                    return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Error, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter(convertedPropertyValue.ToString()), new StringParameter(property.ShortLabel)));
		    }
            }
            else
            {
                return new EcodialXmlPropertyConverterResult(ImportStatus.Warning, new LocalizedMessage("EcodialXmlImport.Warning.PropertyValueNotApplicable", MessageType.Error, electricalNetworkComponentIdentifier, Ecodial34CompatibilityDictionaryAccessor.Instance, new StringParameter("null"), new StringParameter(property.ShortLabel)));
            }

	        // Returns Ok with no message; the caller records only non-Ok results.
	        return new EcodialXmlPropertyConverterResult(ImportStatus.Ok, null);
        }

        /// <summary>
        /// Gets the electrical property from the given key.
        /// </summary>
        /// <param name="propertyOwner">The property owner.</param>
        /// <param name="propertyKey">The string key.</param>
        /// <returns>returns the electrical property</returns>
        private static ElectricalProperty GetElectricalPropertyFromKey(IHasElectricalProperty propertyOwner, string propertyKey)
        {
            // Finds the property by scanning every public instance property of the owner through
            // reflection. It returns the first ElectricalProperty whose Key equals propertyKey,
            // using an ordinal, case-sensitive comparison. A null owner or no match gives null,
            // which the apply step reports as PropertyNotFound.
            if (propertyOwner == null)
            {
                return null;
            }

            PropertyInfo[] propertyInfos = propertyOwner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                // GetValue runs every property getter of the owner, and the as cast discards
                // values that are not an ElectricalProperty.
                ElectricalProperty ecodialProperty = propertyInfo.GetValue(propertyOwner, null) as ElectricalProperty;

                if (ecodialProperty != null && ecodialProperty.Key == propertyKey)
                {
                    return ecodialProperty;
                }
            }

            return null;
        }

        /// <summary>
        /// Files each added block under the circuit being launched, with an index equal to the
        /// number of blocks already filed for that circuit; the first block gets 0 and the third
        /// gets 2. Blocks added while no circuit is set are ignored.
        /// </summary>
        private void FunctionalBlocks_FunctionalBlockAdded(object sender, FunctionalBlockEventArgs e)
        {
            if (this.ecodialXmlCircuitCurrentlyAdded != null)
            {
                if (!this.associatedBlocks.ContainsKey(ecodialXmlCircuitCurrentlyAdded))
                {
                    associatedBlocks.Add(ecodialXmlCircuitCurrentlyAdded, new Collection<IndexedFunctionalBlock>());    
                }

                associatedBlocks[ecodialXmlCircuitCurrentlyAdded].Add(new IndexedFunctionalBlock(associatedBlocks[ecodialXmlCircuitCurrentlyAdded].Count, e.FunctionalBlock));
            }
        }

		/// <summary>
		/// Reads the whole file, replaces every MKSAUnit="°C" attribute text with
		/// MKSAUnit="degreeC", and writes the result into a memory stream. The returned writer is
		/// flushed and its stream rewound. The caller owns the writer and closes it after loading.
		/// </summary>
		private static StreamWriter patchFileForDTDAnalysis(string xmlFilePath)
		{
			// StreamReader decodes the file as UTF-8 unless a byte order mark says otherwise. The
			// writer re-encodes the text with its own default encoding.
			var streamReader = new StreamReader(xmlFilePath);
			var fileContent = streamReader.ReadToEnd();
			streamReader.Close();

			// The pattern holds no regex metacharacters, so it matches the attribute text
			// literally, quotes included. Any other spacing or quote style is left unchanged.
			fileContent = Regex.Replace(fileContent,"MKSAUnit=\"°C\"", "MKSAUnit=\"degreeC\"");

			var streamWriter = new StreamWriter(new MemoryStream());
			streamWriter.Write(fileContent);
			streamWriter.Flush();

			// Without this rewind, the parser would start at the end of the written text and find
			// no content.
			streamWriter.BaseStream.Position = 0;
			return streamWriter;
		}

		#endregion		
		
		#region Dictionary instanciation
	    
	    /// <summary>
	    /// Builds the table used for files other than IDSPECPLUS. Each entry maps a network
	    /// component class to the equipment types it may match and to the property codes read from
	    /// that equipment. A null converter sends the value through
	    /// ApplyEcodialXmlElectricalPropertyValue. Dictionary.Add throws on a repeated component
	    /// type, and because the result initializes a static field, that would fail the loader's
	    /// type initializer.
	    /// </summary>
	    private static Dictionary<Type, EcodialXmlEquipementDataSources> initializeEcodialXmlEquipementDataSourcesForType()
	    {
		    var ecodialXmlEquipementDataSourcesForType = new Dictionary<Type, EcodialXmlEquipementDataSources>();
		    // An entry without codes, such as this one, still lets a matched component be renamed
		    // after its equipment.
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetLvNetworkFeeder), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.WQCQ));
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetCapacitor), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.CONDENS));
		    // NetSource, NetMVSwitchgear and NetPowerTransformer all accept TRANSFO. When they
		    // follow one another in a block, they read different codes from the same transformer
		    // equipment.
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetSource), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.TRANSFO));
            ecodialXmlEquipementDataSourcesForType[typeof(NetSource)].EcodialXmlElectricalProperties.Add("HT_PCC", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetSource)].EcodialXmlElectricalProperties.Add("TR_RX", null); 
            ecodialXmlEquipementDataSourcesForType[typeof(NetSource)].EcodialXmlElectricalProperties.Add("TR_XZ", null);
            ecodialXmlEquipementDataSourcesForType.Add(typeof(NetMVSwitchgear), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.TRANSFO));
            ecodialXmlEquipementDataSourcesForType[typeof(NetMVSwitchgear)].EcodialXmlElectricalProperties.Add("HT_TF", EcodialXmlToSrpConverter.TransfoToMvSwitchgearConverter);
			ecodialXmlEquipementDataSourcesForType.Add(typeof(NetPowerTransformer), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.TRANSFO));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetPowerTransformer)].EcodialXmlElectricalProperties.Add("TR_UN", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetPowerTransformer)].EcodialXmlElectricalProperties.Add("REGN", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetPowerTransformer)].EcodialXmlElectricalProperties.Add("TR_TYPE", null);
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetSynchronousGenerator), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.GENERA));
			ecodialXmlEquipementDataSourcesForType[typeof(NetSynchronousGenerator)].EcodialXmlElectricalProperties.Add("TR_UN", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSynchronousGenerator)].EcodialXmlElectricalProperties.Add("REGN", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSynchronousGenerator)].EcodialXmlElectricalProperties.Add("TR_XO", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSynchronousGenerator)].EcodialXmlElectricalProperties.Add("GE_XS", null);
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetCable), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.CABLE));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetCable)].EcodialXmlElectricalProperties.Add("CB_LONG", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetCable)].EcodialXmlElectricalProperties.Add("CB_TYPE", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetCable)].EcodialXmlElectricalProperties.Add("CB_METALPH", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetCable)].EcodialXmlElectricalProperties.Add("CB_METALPE", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetCable)].EcodialXmlElectricalProperties.Add("CB_TYPEPE", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetCable)].EcodialXmlElectricalProperties.Add("CB_ISOLANT", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetCable)].EcodialXmlElectricalProperties.Add("CB_TAMB", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetCable)].EcodialXmlElectricalProperties.Add("CB_AMES", null);
		    // COUPL equipment is matched to circuit breakers as well as CB equipment.
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetCircuitBreaker), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.CB, EcodialXmlEquipmentTypes.COUPL));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetCircuitBreaker)].EcodialXmlElectricalProperties.Add("PR_DR", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetCircuitBreaker)].EcodialXmlElectricalProperties.Add("DJ_TELECOMMANDE", EcodialXmlToSrpConverter.CbDjTelecommandeToMotorMechanismRequired);
            ecodialXmlEquipementDataSourcesForType[typeof(NetCircuitBreaker)].EcodialXmlElectricalProperties.Add("DJ_DDRINTEGRE", EcodialXmlToSrpConverter.CbDjRcdImplementation);
            ecodialXmlEquipementDataSourcesForType[typeof(NetCircuitBreaker)].EcodialXmlElectricalProperties.Add("DJ_DDRCLASSE", EcodialXmlToSrpConverter.CbDjRcdClass);
            ecodialXmlEquipementDataSourcesForType.Add(typeof(NetFuseCombinationUnit), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.FUSE));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetFuseCombinationUnit)].EcodialXmlElectricalProperties.Add("FU_NORME", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetFuseCombinationUnit)].EcodialXmlElectricalProperties.Add("FU_TYPE", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetFuseCombinationUnit)].EcodialXmlElectricalProperties.Add("PR_DR", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetFuseCombinationUnit)].EcodialXmlElectricalProperties.Add("DJ_DDRINTEGRE", EcodialXmlToSrpConverter.CbDjRcdImplementation);
            ecodialXmlEquipementDataSourcesForType[typeof(NetFuseCombinationUnit)].EcodialXmlElectricalProperties.Add("DJ_DDRCLASSE", EcodialXmlToSrpConverter.CbDjRcdClass);
            ecodialXmlEquipementDataSourcesForType.Add(typeof(NetSwitch), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.INTER));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSwitch)].EcodialXmlElectricalProperties.Add("PR_DR", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetSwitch)].EcodialXmlElectricalProperties.Add("DJ_TELECOMMANDE", EcodialXmlToSrpConverter.CbDjTelecommandeToMotorMechanismRequired);
            ecodialXmlEquipementDataSourcesForType[typeof(NetSwitch)].EcodialXmlElectricalProperties.Add("DJ_DDRINTEGRE", EcodialXmlToSrpConverter.CbDjRcdImplementation);
            ecodialXmlEquipementDataSourcesForType[typeof(NetSwitch)].EcodialXmlElectricalProperties.Add("DJ_DDRCLASSE", EcodialXmlToSrpConverter.CbDjRcdClass);
            ecodialXmlEquipementDataSourcesForType[typeof(NetSwitch)].EcodialXmlElectricalProperties.Add("SW_OUVERTURE", EcodialXmlToSrpConverter.CbDjTelecommandeToIsRemoteControl);
		    // NetBusbar also accepts DERIVATION equipment, for which
		    // transfertFunctionalBlockProperties skips the codes that the equipment does not
		    // carry.
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetBusbar), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.BUSBAR, EcodialXmlEquipmentTypes.DERIVATION));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetBusbar)].EcodialXmlElectricalProperties.Add("RC_POL", null);
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetBtsDistribution), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.CEPJDB));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetBtsDistribution)].EcodialXmlElectricalProperties.Add("CB_LONG", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetBtsDistribution)].EcodialXmlElectricalProperties.Add("CB_AMES", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetBtsDistribution)].EcodialXmlElectricalProperties.Add("CP_TAMB", null);
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetBts), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.CEP));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetBts)].EcodialXmlElectricalProperties.Add("CB_LONG", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetBts)].EcodialXmlElectricalProperties.Add("CB_AMES", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetBts)].EcodialXmlElectricalProperties.Add("CP_TAMB", null);
            // Loads match either LOAD or NOD equipment.
            ecodialXmlEquipementDataSourcesForType.Add(typeof(NetLoad), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.LOAD, EcodialXmlEquipmentTypes.NOD));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLoad)].EcodialXmlElectricalProperties.Add("RC_IB", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLoad)].EcodialXmlElectricalProperties.Add("RC_POL", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLoad)].EcodialXmlElectricalProperties.Add("RC_COS", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLoad)].EcodialXmlElectricalProperties.Add("RC_NBCIRCUITS", null);
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetAsynchronousMotor), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.MOTOR));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetAsynchronousMotor)].EcodialXmlElectricalProperties.Add("RC_PUIS_MECA", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetAsynchronousMotor)].EcodialXmlElectricalProperties.Add("RC_TYPE_DEMARRAGE", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetAsynchronousMotor)].EcodialXmlElectricalProperties.Add("RC_NBCIRCUITS", null);
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetSocket), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.PRISEDECOURANT));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSocket)].EcodialXmlElectricalProperties.Add("RC_IB", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSocket)].EcodialXmlElectricalProperties.Add("RC_POL", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSocket)].EcodialXmlElectricalProperties.Add("RC_COS", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSocket)].EcodialXmlElectricalProperties.Add("RC_NBCIRCUITS", null);
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetLighting), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.LIGHT));
            // EC_TYPE has a custom converter, so that converter is handed the whole equipment
            // instead of going through the generic value copy.
            ecodialXmlEquipementDataSourcesForType[typeof(NetLighting)].EcodialXmlElectricalProperties.Add("EC_TYPE", EcodialXmlToSrpConverter.LightingType);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLighting)].EcodialXmlElectricalProperties.Add("RC_POL", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLighting)].EcodialXmlElectricalProperties.Add("RC_COS", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLighting)].EcodialXmlElectricalProperties.Add("RC_NBCIRCUITS", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLighting)].EcodialXmlElectricalProperties.Add("EC_PUNIT", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLighting)].EcodialXmlElectricalProperties.Add("EC_NBUNIT", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLighting)].EcodialXmlElectricalProperties.Add("EC_NOMBRE", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLighting)].EcodialXmlElectricalProperties.Add("EC_PUISS_BALLAST", null);
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetLVPowerTransformer), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.TRBTBT));
			ecodialXmlEquipementDataSourcesForType[typeof(NetLVPowerTransformer)].EcodialXmlElectricalProperties.Add("BT_COUPLAGE", EcodialXmlToSrpConverter.TransformateurBTBTConverter);
            ecodialXmlEquipementDataSourcesForType[typeof(NetLVPowerTransformer)].EcodialXmlElectricalProperties.Add("BT_TEMP", null);

		    return ecodialXmlEquipementDataSourcesForType;
	    }

	    /// <summary>
	    /// Builds the IDSPECPLUS table. Compared with the other table, NetSource matches WQCQMT
	    /// instead of TRANSFO, NetUps and NetMVCable are added, NetSwitch matches SW, and
	    /// NetCapacitor matches PFC. Circuit breakers, switches and capacitors carry no codes here,
	    /// so a match only renames them.
	    /// </summary>
	    private static Dictionary<Type, EcodialXmlEquipementDataSources> initializeEcodialXmlEquipementDataSourcesForTypeForIDSpecPlus()
	    {
		    var ecodialXmlEquipementDataSourcesForType = new Dictionary<Type, EcodialXmlEquipementDataSources>();

		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetUps), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.UPS));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetUps)].EcodialXmlElectricalProperties.Add("RC_PUI", null);


		    // In this table, sources match WQCQMT equipment.
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetSource), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.WQCQMT));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSource)].EcodialXmlElectricalProperties.Add("TR_UN", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSource)].EcodialXmlElectricalProperties.Add("TR_ICCMAX", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSource)].EcodialXmlElectricalProperties.Add("TR_ICCMIN", null);

		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetPowerTransformer), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.TRANSFO));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetPowerTransformer)].EcodialXmlElectricalProperties.Add("TR_UN", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetPowerTransformer)].EcodialXmlElectricalProperties.Add("REGN", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetPowerTransformer)].EcodialXmlElectricalProperties.Add("TR_TYPE", EcodialXmlToSrpConverter.TRTypeConverter);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetPowerTransformer)].EcodialXmlElectricalProperties.Add("SC_NBSOURCES", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetPowerTransformer)].EcodialXmlElectricalProperties.Add("TR_LOSSESTYPE", EcodialXmlToSrpConverter.TRLossesTypeConverter);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetPowerTransformer)].EcodialXmlElectricalProperties.Add("TR_P", null);

		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetSynchronousGenerator), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.GENERA));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSynchronousGenerator)].EcodialXmlElectricalProperties.Add("TR_UN", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSynchronousGenerator)].EcodialXmlElectricalProperties.Add("REGN", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSynchronousGenerator)].EcodialXmlElectricalProperties.Add("SC_NBSOURCES", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetSynchronousGenerator)].EcodialXmlElectricalProperties.Add("GE_P", null);

		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetCable), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.CABLE));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetCable)].EcodialXmlElectricalProperties.Add("CB_LONG", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetCable)].EcodialXmlElectricalProperties.Add("CB_TYPE", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetCable)].EcodialXmlElectricalProperties.Add("CB_METALPH", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetCable)].EcodialXmlElectricalProperties.Add("CB_METALPE", null);

		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetMVCable), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.MVCABLE));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetMVCable)].EcodialXmlElectricalProperties.Add("CB_LONG", null);

            ecodialXmlEquipementDataSourcesForType.Add(typeof(NetBts), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.CEP));
            ecodialXmlEquipementDataSourcesForType[typeof(NetBts)].EcodialXmlElectricalProperties.Add("CB_LONG", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetBts)].EcodialXmlElectricalProperties.Add("CP_METALPH", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetBts)].EcodialXmlElectricalProperties.Add("CP_METALPE", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetBts)].EcodialXmlElectricalProperties.Add("REGN", null);

            // NetBts and NetBtsDistribution both accept CEP. Because the scan does not move past a
            // match, a NetBts followed by a NetBtsDistribution in one block would read the same
            // CEP equipment.
            ecodialXmlEquipementDataSourcesForType.Add(typeof(NetBtsDistribution), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.CEP));
            ecodialXmlEquipementDataSourcesForType[typeof(NetBtsDistribution)].EcodialXmlElectricalProperties.Add("CB_LONG", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetBtsDistribution)].EcodialXmlElectricalProperties.Add("CP_IP", EcodialXmlToSrpConverter.CEPIpPropertyConverter);
            ecodialXmlEquipementDataSourcesForType[typeof(NetBtsDistribution)].EcodialXmlElectricalProperties.Add("CP_IK", EcodialXmlToSrpConverter.CEPIkPropertyConverter);
            ecodialXmlEquipementDataSourcesForType[typeof(NetBtsDistribution)].EcodialXmlElectricalProperties.Add("CP_METALPH", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetBtsDistribution)].EcodialXmlElectricalProperties.Add("CP_METALPE", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetBtsDistribution)].EcodialXmlElectricalProperties.Add("REGN", null);

		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetCircuitBreaker), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.CB, EcodialXmlEquipmentTypes.COUPL));
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetSwitch), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.SW));
		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetBusbar), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.BUSBAR));
            ecodialXmlEquipementDataSourcesForType[typeof(NetBusbar)].EcodialXmlElectricalProperties.Add("BB_KS", null);
            ecodialXmlEquipementDataSourcesForType[typeof(NetBusbar)].EcodialXmlElectricalProperties.Add("REGN", null);

		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetLoad), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.LOAD, EcodialXmlEquipmentTypes.NOD));
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLoad)].EcodialXmlElectricalProperties.Add("RC_POL", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLoad)].EcodialXmlElectricalProperties.Add("RC_COS", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLoad)].EcodialXmlElectricalProperties.Add("RC_KU", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLoad)].EcodialXmlElectricalProperties.Add("RC_PUI", null);
		    ecodialXmlEquipementDataSourcesForType[typeof(NetLoad)].EcodialXmlElectricalProperties.Add("RC_NBCIRCUITS", null);

			// Sockets match the same LOAD and NOD types as loads, and read the same codes.
			ecodialXmlEquipementDataSourcesForType.Add(typeof(NetSocket), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.LOAD, EcodialXmlEquipmentTypes.NOD));
			ecodialXmlEquipementDataSourcesForType[typeof(NetSocket)].EcodialXmlElectricalProperties.Add("RC_POL", null);
			ecodialXmlEquipementDataSourcesForType[typeof(NetSocket)].EcodialXmlElectricalProperties.Add("RC_COS", null);
			ecodialXmlEquipementDataSourcesForType[typeof(NetSocket)].EcodialXmlElectricalProperties.Add("RC_KU", null);
			ecodialXmlEquipementDataSourcesForType[typeof(NetSocket)].EcodialXmlElectricalProperties.Add("RC_PUI", null);
			ecodialXmlEquipementDataSourcesForType[typeof(NetSocket)].EcodialXmlElectricalProperties.Add("RC_NBCIRCUITS", null);

		    ecodialXmlEquipementDataSourcesForType.Add(typeof(NetCapacitor), new EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes.PFC));
		    return ecodialXmlEquipementDataSourcesForType;
	    }

        /// <summary>
        /// Associates the type of the srp electrical component with xml electrical equipments.
        /// </summary>
        private static Dictionary<Type, EcodialXmlEquipementDataSources> ecodialXmlEquipementDataSourcesForType = initializeEcodialXmlEquipementDataSourcesForType();

		/// <summary>
		/// Associates the type of the srp electrical component with xml electrical equipments ONLY for IDSpec+.
		/// </summary>
        private static Dictionary<Type, EcodialXmlEquipementDataSources> ecodialXmlEquipementDataSourcesForTypeForIDSpecPlus = initializeEcodialXmlEquipementDataSourcesForTypeForIDSpecPlus();

	    #endregion
    }
}
