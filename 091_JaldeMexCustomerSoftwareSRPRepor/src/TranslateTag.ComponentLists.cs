namespace JaldeMex.CustomerSoftware.SRP.Report
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Text;

	using log4net;

	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
	using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
	using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;

	using System.Diagnostics;

	/// <summary>
	/// Provides information about deployed Translate Tags.
	/// </summary>
	/// <remarks>Spelling error are not modifiable</remarks>
	public partial class TranslateTag : IDataReferenceResolver
	{
		#region Private Methods

		/// <summary>
		/// Returns the feeder type of the upstream transformer.
		/// </summary>
		/// <param name="netInterconnectionSwitch">current  Interconnectionswitch.</param>
		/// <returns>returns the Network Power Source Type</returns>
		private string GetUpStreamFeederType(NetInterconnectionSwitch netInterconnectionSwitch)
		{
		    // A null switch yields an empty string so the tag prints blank rather than failing.
		    if (netInterconnectionSwitch == null)
		    {
		        return string.Empty;
		    }
		
		    // Get Upstream transformer.
			foreach (var terminal in netInterconnectionSwitch.AllTerminals)
			{
				// Only the first upstream terminal connected to a busway distribution gives a
				// result; other upstream terminals are skipped.
				if (terminal.Value.Type == JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.TerminalType.Input 
                    && terminal.Value.ConnectedConnection != null
                    && terminal.Value.ConnectedConnection.NetworkComponentOutput != null)
				{
				    var netBtsDistribution = terminal.Value.ConnectedConnection.NetworkComponentOutput as JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetBtsDistribution;
                    if (netBtsDistribution != null)
				    {
				        var bts = netBtsDistribution.ElectricalComponent;
                        if (bts != null)
                        {
                            return bts.FeedersDistribution.Value;
                        }
				    }
				}
			}
			
			return string.Empty;
		}

		/// <summary>
		/// Returns value of Net component Discrimination tag.
		/// </summary>
		/// <param name="propertyObjectType">property Object Type.</param>
		/// <param name="exploitationMode">Exploitation mode</param>
		/// <returns>Returns the value of Net component Discrimination tag</returns>
		private object ResolveNetComponentDiscrimination(ComponentDataTypes propertyObjectType, Guid exploitationMode)
		{
			var reportElectricalNetworkComponent = this.getCurrentReportElectricalNetworkComponent();
			string networkComponentDiscrimination = "NA";
			switch (propertyObjectType)
			{
			case ComponentDataTypes.UpStreamDevice:
				// The couple list is fetched again for each check and use; only its first couple
				// describes the upstream protection.
				if (this.project.NetworkSelectivityController.GetProtectionCouple(exploitationMode, reportElectricalNetworkComponent.ElectricalNetworkComponent.ElectricalComponent.Id) != null &&
					this.project.NetworkSelectivityController.GetProtectionCouple(exploitationMode, reportElectricalNetworkComponent.ElectricalNetworkComponent.ElectricalComponent.Id).Count > 0)
				{
						var protectionCouple = this.project.NetworkSelectivityController.GetProtectionCouple(exploitationMode, reportElectricalNetworkComponent.ElectricalNetworkComponent.ElectricalComponent.Id)[0];
					if (protectionCouple != null && protectionCouple.UpStreamProtection != null)
					{
					    // Lines are separated by vertical tab characters, so the name and its
					    // ratings appear on separate lines within one report field.
					    StringBuilder upStreamProtectionName = new StringBuilder();
					    NetMVProtection netMVProtection = protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent as NetMVProtection;
					    var circuitBreakerDisplayResult = protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.DisplayedResult as CircuitBreakerDisplayResult;
                        upStreamProtectionName.Append(protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.Name.DisplayedValue);
					    if (netMVProtection != null)
					    {
					        var mvProtectionDisplayResult = protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.DisplayedResult as MVProtectionDisplayResult;
					        if (mvProtectionDisplayResult != null)
					        {
					            // Only fuse combination units and relays add a rating line; other
					            // MV protection types show the name alone.
					            if (netMVProtection.ElectricalComponent.ProtectionMVTypeOf.Value == "FuseCombinationUnit")
					            {
					                upStreamProtectionName.Append('\v');
					                upStreamProtectionName.Append(mvProtectionDisplayResult.FuseRange.DisplayedValue + " / " + mvProtectionDisplayResult.FuseRating.DisplayedValue + mvProtectionDisplayResult.FuseRating.UnitLabel);
					            }
					            else if (netMVProtection.ElectricalComponent.ProtectionMVTypeOf.Value == "Relay")
					            {
					                upStreamProtectionName.Append('\v');
                                    upStreamProtectionName.Append(mvProtectionDisplayResult.Range.DisplayedValue + " / " + mvProtectionDisplayResult.ProtectionRating.DisplayedValue + mvProtectionDisplayResult.ProtectionRating.UnitLabel);
					            }
					        }
					    }
					    else if (circuitBreakerDisplayResult != null)
					    {
					        upStreamProtectionName.Append('\v');
					        upStreamProtectionName.Append(circuitBreakerDisplayResult.BreakerDesignation.DisplayedValue);
					        upStreamProtectionName.Append('\v');
					        upStreamProtectionName.Append(circuitBreakerDisplayResult.ProtectionDesignation.DisplayedValue);
					        upStreamProtectionName.Append('\v');
					        // Rating and polarity share one line, e.g. "63 A / 3P".
					        upStreamProtectionName.Append(circuitBreakerDisplayResult.ProtectionRating.DisplayedValue + " " + circuitBreakerDisplayResult.ProtectionRating.UnitLabel + " / " + circuitBreakerDisplayResult.Polarity.DisplayedValue);
					    }
					    else
					    {
					        var fuseCombinationUnitDisplayResult = protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent.DisplayedResult as FuseCombinationUnitDisplayResult;
					        if (fuseCombinationUnitDisplayResult != null)
					        {
					            upStreamProtectionName.Append('\v');
					            upStreamProtectionName.Append(fuseCombinationUnitDisplayResult.FuseCarrierDesignation.DisplayedValue);
					            upStreamProtectionName.Append('\v');
					            upStreamProtectionName.Append(fuseCombinationUnitDisplayResult.FuseTypeTechnology.DisplayedValue);
					            upStreamProtectionName.Append('\v');
					            upStreamProtectionName.Append(fuseCombinationUnitDisplayResult.PhaseRating.DisplayedValue + " " + fuseCombinationUnitDisplayResult.PhaseRating.UnitLabel + " / " + fuseCombinationUnitDisplayResult.Polarity.DisplayedValue);
					        }
					    }

					    return upStreamProtectionName.ToString();
					}
				}

				// With no couple or no upstream protection the tag falls through and yields "NA".
				break;
			case ComponentDataTypes.UpStreamLimit:
				if (this.project.NetworkSelectivityController.GetProtectionCouple(exploitationMode, reportElectricalNetworkComponent.ElectricalNetworkComponent.ElectricalComponent.Id) != null &&
					this.project.NetworkSelectivityController.GetProtectionCouple(exploitationMode, reportElectricalNetworkComponent.ElectricalNetworkComponent.ElectricalComponent.Id).Count > 0)
				{
					var protectionCouple = this.project.NetworkSelectivityController.GetProtectionCouple(exploitationMode, reportElectricalNetworkComponent.ElectricalNetworkComponent.ElectricalComponent.Id)[0];
					if (protectionCouple != null)
					{
						networkComponentDiscrimination = GetDiscriminationLimit(protectionCouple);
					}
				}

				break;
            case ComponentDataTypes.UpStreamRCDDevice:
                // An RCD couple is shown only when it has an upstream component; its RCD
                // designation comes first, the component name in brackets.
                var rcdCouple = this.project.NetworkSelectivityController.GetRcdCouple(exploitationMode, reportElectricalNetworkComponent.ElectricalNetworkComponent.ElectricalComponent.Id);
                if (rcdCouple != null && rcdCouple.UpStreamElectricalComponent != null)
				{
					networkComponentDiscrimination = string.Format(CultureInfo.InvariantCulture, "{0} ({1})", rcdCouple.UpStreamRcd.Designation, rcdCouple.UpStreamElectricalComponent.Name.DisplayedValue);
				}

				break;
            case ComponentDataTypes.UpStreamRCDLimit:
                var rcdCoupleLimit = this.project.NetworkSelectivityController.GetRcdCouple(exploitationMode, reportElectricalNetworkComponent.ElectricalNetworkComponent.ElectricalComponent.Id);
					if (rcdCoupleLimit != null)
					{
                    networkComponentDiscrimination = GetDiscriminationLimit(rcdCoupleLimit);
					}

				break;

			default:
				// Unrecognized data types return "NA" at once, same as a component with no
				// discrimination data.
				return "NA";
			}

			return networkComponentDiscrimination;
		}

		/// <summary>
		/// Returns Surge Arrester Image..
		/// </summary>
		/// <returns>Returns Surge Arrester Image.</returns>
		private object GetSurgeArresterImage()
		{
			// Images are looked up in a folder named after the current culture, so each language
			// can carry its own picture.
			string resourseDircetoryPath = System.IO.Path.Combine(templateDirectoryPath, this.culture.Name);
			string imagePathPng = resourseDircetoryPath + "/SurgeArrester.png";
			string imagePathJpeg = resourseDircetoryPath + "/SurgeArrester.jpg";
			Image image;
			// PNG is preferred; JPEG is used only when no PNG exists.
			if (System.IO.File.Exists(imagePathPng))
			{
				image = new Bitmap(imagePathPng);
				return image;
			}
			else if (System.IO.File.Exists(imagePathJpeg))
			{
				image = new Bitmap(imagePathJpeg);
				return image;
			}
			else
			{
				Trace.WriteLine("SurgeArrester Image File Not Found In Directory." + imagePathPng);
			}

			// A dash is printed in place of the image when neither file exists.
			return "-";
		}

		/// <summary>
		/// Returns a bool value if the component categoery type is available .
		/// </summary>
		/// <param name="currentGlobalListFunctionalBlock">Component category type</param>
		/// <returns>Bool value depicting whether component category type is available.</returns>
		private object resolveIsAtLeastAFunctionalBlockInList(string currentGlobalListFunctionalBlock)
		{
			// The argument may list several block types separated by semicolons; it is true if any
			// of them has at least one block.
			string[] currentGlobalListFunctionalBlockTypes = currentGlobalListFunctionalBlock.Split(new char[] { ';' });
			bool atLeastOneFunctionalBlockInList = false;
			foreach (string functionalblock in currentGlobalListFunctionalBlockTypes)
			{
				// The current type is set before each resolve, since ResolveFunctionalBlock may
				// read it.
				this.currentFunctionalBlockType = functionalblock;
				object functionalBlockList =ResolveFunctionalBlock(functionalblock);
				if (null != functionalBlockList)
				{
					Dictionary<long, ReportFunctionalBlock> functionalBlockListAsDictionary = functionalBlockList as Dictionary<long, ReportFunctionalBlock>;
					if (null != functionalBlockListAsDictionary && functionalBlockListAsDictionary.Count > 0)
					{
						atLeastOneFunctionalBlockInList = true;
					}
				}
			}

			// A single group name that found no blocks is expanded into its member list and
			// checked again, e.g. "FeederCircuits" is replaced by the types held in
			// FeederCircuits.
			if (!atLeastOneFunctionalBlockInList && 1 == currentGlobalListFunctionalBlockTypes.Length)
			{
				if ("FeederCircuits" == currentGlobalListFunctionalBlockTypes[0])
				{
					return this.resolveIsAtLeastAFunctionalBlockInList(FeederCircuits);
				}
				else if ("LVTransformerCircuits" == currentGlobalListFunctionalBlockTypes[0])
				{
					return this.resolveIsAtLeastAFunctionalBlockInList(LVTransformerCircuits);
				}
				else if ("MTSource" == currentGlobalListFunctionalBlockTypes[0])
				{
					return this.resolveIsAtLeastAFunctionalBlockInList(MTSource);
				}
				else if ("NetSurgeArrester" == currentGlobalListFunctionalBlockTypes[0])
				{
					return this.resolveIsAtLeastAFunctionalBlockInList(NetSurgeArrest);
				}
			}

			return atLeastOneFunctionalBlockInList;
		}

		/// <summary>
		/// Returns a bool value if the net component category type is available .
		/// </summary>
		/// <param name="currentGlobalListComponentType">Net Component category type</param>
		/// <returns>Bool value depicting whether component category type is available.</returns>
		private object resolveNetComponentListAvailable(string currentGlobalListComponentType)
		{
			// Missing list types count as unavailable rather than throwing.
			if (this.listElectricalNetworkComponent.ContainsKey(currentGlobalListComponentType))
			{
				return this.listElectricalNetworkComponent[currentGlobalListComponentType].Count > 0;
			}

			return false;
		}

		/// <summary>
		/// Returns a bool value if the discrimination category type is available .
		/// </summary>
		/// <param name="currentGlobalListComponentType">Net Component category type</param>
		/// <returns>Bool value depicting whether component category type is available.</returns>
		private object resolveDiscriminationComponentListAvailable(string currentGlobalListComponentType)
		{
			if (this.listProtectionCoupleForDiscrimination.ContainsKey(currentGlobalListComponentType))
			{
				return this.listProtectionCoupleForDiscrimination[currentGlobalListComponentType].Count > 0;
			}

			return false;
		}

        /// <summary>
        /// Returns a bool value if the discrimination category type is available .
        /// </summary>
        /// <param name="currentGlobalListComponentType">Net Component category type</param>
        /// <returns>Bool value depicting whether component category type is available.</returns>
        private object resolveDiscriminationRcdComponentListAvailable(string currentGlobalListComponentType)
        {
            if (this.listRcdCoupleForDiscrimination.ContainsKey(currentGlobalListComponentType))
            {
                return this.listRcdCoupleForDiscrimination[currentGlobalListComponentType].Count > 0;
            }

            return false;
        }

		/// <summary>
		/// Returns a list of net components list.
		/// </summary>
		/// <param name="currentGlobalListComponentType">Net Component category type</param>
		/// <returns>Returns component List</returns>
		private object resolveNetComponentList(string currentGlobalListComponentType)
		{
			if (this.listElectricalNetworkComponent.ContainsKey(currentGlobalListComponentType))
			{
				return this.listElectricalNetworkComponent[currentGlobalListComponentType].Values;
			}

			// The shared empty list is returned so templates can iterate without a null check.
			return this.emptyList;
		}

		/// <summary>
		/// Returns Net cable summary list.
		/// </summary>
		/// <param name="currentGlobalListComponentType">Net Component category type</param>
		/// <returns>boolean value if cable List</returns>
		private object ResolveListNetCableSummary(string currentGlobalListComponentType)
		{
		    // The summary is rebuilt on every call; true only when at least one cable group
		    // exists.
		    var cableSummaryListTagData = CreateCableSummaryList(currentGlobalListComponentType);
		    if (cableSummaryListTagData != null)
		    {
		        return cableSummaryListTagData.Count > 0;
		    }

		    return false;
		}

		/// <summary>
		/// Returns list of cable summary of cable data.
		/// </summary>
		/// <param name="currentGlobalListComponentType">Net Component category type</param>
		/// <returns>Returns cable List</returns>
        private object ResolveNetCableSummary(string currentGlobalListComponentType)
        {
            var cableSummaryListTagData = CreateCableSummaryList(currentGlobalListComponentType);
            if (cableSummaryListTagData != null)
            {
                return cableSummaryListTagData.Values;
            }

            return emptyList;
        }

		/// <summary>
		/// Returns list of cable summary of instance.
		/// </summary>
		/// <param name="currentGlobalListComponentType">Net Component category type</param>
		/// <returns>Returns value as list</returns>
        private object ResolveNetCableSummaryInstance(string currentGlobalListComponentType)
        {
            // The type argument is ignored for building the list; the summary is always built from
            // the "NetCable" list, and the argument is only parsed for index and property.
            var cableSummaryListTagData = this.CreateCableSummaryList("NetCable");
            if (cableSummaryListTagData != null)
            {
				List<double> lengthList = cableSummaryListTagData.Values.ToList();
				List<CableSummary> cableSummaryList = cableSummaryListTagData.Keys.ToList();
				// The tag is expected as "prefix.index.property", e.g. "NetCable.2.length" reads
				// the total length of the third summary row; fewer than three parts leaves the
				// property empty and returns an empty string.
				string[] strArray = currentGlobalListComponentType.Split('.');
				string strCable = string.Empty;
				int iIndex = 0;

				if (strArray.Length >= 3)
				{
				    // A non-numeric index throws here, and an index past the summary count throws
				    // on the lookups below; neither is caught.
				    iIndex = int.Parse(strArray[1], CultureInfo.CurrentCulture);
					for (int iCounter = 2; iCounter < strArray.Length; iCounter++)
					{
						strCable = strCable + strArray[iCounter] + ".";
					}

					// Parts after the index are rejoined with dots so a property name containing
					// dots stays whole.
					strCable = strCable.TrimEnd('.');
				}

                // Length and summary lists are taken from the same map in one pass, so the same
                // index selects matching key and value.
                if ((strCable == "length"))
                {
                    return lengthList[iIndex];
                }
                else if ((strCable == "phaseconductorCSA"))
                {
                    return cableSummaryList[iIndex].phaseconductorCSA;
                }
                else if ((strCable == "phaseConductor"))
                {
                    return cableSummaryList[iIndex].phaseConductor;
                }
                else if ((strCable == "insulation"))
                {
                    return cableSummaryList[iIndex].insulation;
                }

                return string.Empty;
            }

            return string.Empty;
        }   

		/// <summary>
		/// Create Cable Summary List.
		/// </summary>
		/// <param name="currentGlobalListComponentType">Net Component category type</param>
		/// <returns>Returns Cable Summary List</returns>
        private Dictionary<CableSummary, double> CreateCableSummaryList(string currentGlobalListComponentType)
        {
			// The summary map is a shared field rebuilt on every call, so results from an earlier
			// component type never leak in; any caller holding the old inner dictionaries sees
			// them emptied of their parent map.
			if (this.cableSummaryList.Count > 0)
			{
				this.cableSummaryList.Clear();
			}

            Dictionary<CableSummary, double> nCableSummaryList = new Dictionary<CableSummary, double>();
            if (this.listElectricalNetworkComponent.ContainsKey(currentGlobalListComponentType))
            {
                foreach (var netcable in this.listElectricalNetworkComponent[currentGlobalListComponentType].Values)
                {
                    Dictionary<CableSummary, double> lCableSummaryList = new Dictionary<CableSummary, double>();
                    NetCable m_cable = netcable as NetCable;
                    if (m_cable != null)
                    {
						CableSummary m_CableSummary = new CableSummary();
                        string m_strPhaseConductor = m_cable.ElectricalComponent.PhaseConductorCore.Value;
                        string m_strInsulation = m_cable.ElectricalComponent.Insulation.Value;
                        // The displayed result is assumed to be a CableDisplayResult; any other
                        // type gives null here and the next line throws.
                        var cable = m_cable.DisplayedResult as CableDisplayResult;
                        string m_strPhaseConductorCSA = cable.PhaseConductorCrossSectionArea.DisplayedValue;
						// Cables are grouped by phase conductor, insulation and displayed
						// cross-section text joined with no separator, so two different triples
						// whose concatenations match fall into one group.
						string m_CableID = m_strPhaseConductor + m_strInsulation + m_strPhaseConductorCSA;
                        double m_strLength = m_cable.ElectricalComponent.Length.Value;
						m_CableSummary.insulation = m_strInsulation;
						m_CableSummary.phaseConductor = m_strPhaseConductor;
						m_CableSummary.phaseconductorCSA = m_strPhaseConductorCSA;
                        // Each cable gets its own one-entry dictionary; only the first cable of a
                        // group is kept as the group's key, and later cables only add their length
                        // to it.
                        lCableSummaryList.Add(m_CableSummary, m_strLength);
                        if (!this.cableSummaryList.ContainsKey(m_CableID))
                        {
							this.cableSummaryList.Add(m_CableID, lCableSummaryList);
                        }
                        else
                        {
							Dictionary<CableSummary, double> tempCableSummaryList = this.cableSummaryList[m_CableID];
							CableSummary m_CableSummaryID = tempCableSummaryList.Keys.First();
							// Lengths of matching cables are summed, e.g. two cables of 12.5 and
							// 30 in the same group give one summary row of 42.5.
							tempCableSummaryList[m_CableSummaryID] = tempCableSummaryList[m_CableSummaryID] + m_strLength;
                        }
                    }
                }

				// The result is rebuilt from the grouped map so each group yields one summary with
				// its total length; the row order follows the order of the grouped map.
				foreach (Dictionary<CableSummary, double> value in this.cableSummaryList.Values)
				{
					nCableSummaryList.Add(value.Keys.First(), value.Values.First());
				}

                return nCableSummaryList;
            }

            // Null, not an empty map, signals that the component type has no list at all; the
            // callers turn that into false or the empty list.
            return null;
        }

		/// <summary>
		/// Returns Net MVCable summary list.
		/// </summary>
		/// <param name="currentGlobalListComponentType">Net Component category type</param>
		/// <returns>boolean value if MVcable List</returns>
		private object ResolveListNetMVCableSummary(string currentGlobalListComponentType)
		{
		    var mvcableSummaryListTagData = CreateMVCableSummaryList(currentGlobalListComponentType);
		    if (mvcableSummaryListTagData != null)
		    {
		        return mvcableSummaryListTagData.Count > 0;
		    }

		    return false;
		}

		/// <summary>
		/// Returns list of MVcable summary of MVcable data.
		/// </summary>
		/// <param name="currentGlobalListComponentType">Net Component category type</param>
		/// <returns>Returns MV cable List</returns>
        private object ResolveNetMVCableSummary(string currentGlobalListComponentType)
        {
            var mvcableSummaryListTagData = CreateMVCableSummaryList(currentGlobalListComponentType);
            if (mvcableSummaryListTagData != null)
            {
                return mvcableSummaryListTagData.Values;
            }

			return emptyList;
        }

		/// <summary>
		/// Returns list of MVcable summary of instance.
		/// </summary>
		/// <param name="currentGlobalListComponentType">Net Component category type</param>
		/// <returns>Returns value as list</returns>
        private object ResolveNetMVCableSummaryInstance(string currentGlobalListComponentType)
        {
            // Always built from the "NetMVCable" list regardless of the argument; the argument
            // only supplies index and property name.
            var mvcableSummaryListTagData = this.CreateMVCableSummaryList("NetMVCable");
            if (mvcableSummaryListTagData != null)
            {
				List<double> lengthList = mvcableSummaryListTagData.Values.ToList();
				List<MVCableSummary> mvcableSummaryList = mvcableSummaryListTagData.Keys.ToList();
				string[] strArray = currentGlobalListComponentType.Split('.');
				string strCable = string.Empty;
				int iIndex = 0;

				if (strArray.Length >= 3)
				{
				    // Non-numeric or out-of-range indexes throw, unlike
				    // resolveNetComponentInstance, which falls back to index 0.
				    iIndex = int.Parse(strArray[1], CultureInfo.CurrentCulture);
					for (int iCounter = 2; iCounter < strArray.Length; iCounter++)
					{
						strCable = strCable + strArray[iCounter] + ".";
					}

					strCable = strCable.TrimEnd('.');
				}

                if ((strCable == "length"))
                {
                    return lengthList[iIndex];
                }
                else if ((strCable == "Csa"))
                {
                    return mvcableSummaryList[iIndex].Csa;
                }
                else if ((strCable == "phaseConductor"))
                {
                    return mvcableSummaryList[iIndex].phaseConductor;
                }

                return string.Empty;
            }

            return string.Empty;
        }

		/// <summary>
		/// Returns Dictionary of MVCable Summary
		/// </summary>
		/// <param name="currentGlobalListComponentType">Net Component category type</param>
		/// <returns>Returns MVCable Summary List</returns>
        private Dictionary<MVCableSummary, double> CreateMVCableSummaryList(string currentGlobalListComponentType)
        {
			// Same rebuild rule as the low-voltage summary: the shared MV map is cleared on every
			// call so each call reflects only the requested type.
			if (this.mvcableSummaryList.Count > 0)
			{
				this.mvcableSummaryList.Clear();
			}

            Dictionary<MVCableSummary, double> nMVCableSummaryList = new Dictionary<MVCableSummary, double>();
            if (this.listElectricalNetworkComponent.ContainsKey(currentGlobalListComponentType))
            {
                foreach (var netMVCable in this.listElectricalNetworkComponent[currentGlobalListComponentType].Values)
                {
                    Dictionary<MVCableSummary, double> lMVCableSummaryList = new Dictionary<MVCableSummary, double>();
                    NetMVCable m_MVCable = netMVCable as NetMVCable;
                    if (m_MVCable != null)
                    {
						MVCableSummary m_MVCableSummary = new MVCableSummary();
                        string m_strPhaseConductor = m_MVCable.ElectricalComponent.PhaseConductorCore.Value;
                        var mvcable = m_MVCable.DisplayedResult as MVCableDisplayResult;
                        string m_strCsa = mvcable.CrossSectionArea.DisplayedValue;
                        // MV cables are grouped only by phase conductor and displayed
                        // cross-section, joined with no separator.
                        string m_MVCableID = m_strPhaseConductor + m_strCsa;
                        double m_strLength = m_MVCable.ElectricalComponent.Length.Value;
						m_MVCableSummary.phaseConductor = m_strPhaseConductor;
						m_MVCableSummary.Csa = m_strCsa;
                        lMVCableSummaryList.Add(m_MVCableSummary, m_strLength);
                        if (!this.mvcableSummaryList.ContainsKey(m_MVCableID))
                        {
							this.mvcableSummaryList.Add(m_MVCableID, lMVCableSummaryList);
                        }
                        else
                        {
							Dictionary<MVCableSummary, double> tempMVCableSummaryList = this.mvcableSummaryList[m_MVCableID];
							MVCableSummary m_MVCableSummaryID = tempMVCableSummaryList.Keys.First();
							// Lengths of MV cables in the same group are summed onto the first
							// cable's summary.
							tempMVCableSummaryList[m_MVCableSummaryID] = tempMVCableSummaryList[m_MVCableSummaryID] + m_strLength;
                        }
                    }
                }

				foreach (Dictionary<MVCableSummary, double> value in this.mvcableSummaryList.Values)
				{
					nMVCableSummaryList.Add(value.Keys.First(), value.Values.First());
				}

                return nMVCableSummaryList;
            }

            // Null means the component type has no list; callers map it to false or the empty
            // list.
            return null;
        }

		/// <summary>
		/// Returns list of  Discrimination component lists.
		/// </summary>
		/// <param name="currentGlobalListComponentType">Net Component category type</param>
		/// <returns>boolean value If Net Component List as return</returns>
		private object resolveDiscriminationComponentList(string currentGlobalListComponentType)
		{
			if (this.listProtectionCoupleForDiscrimination.ContainsKey(currentGlobalListComponentType))
			{
				return this.listProtectionCoupleForDiscrimination[currentGlobalListComponentType].Values;
			}

			return this.emptyList;
		}

        /// <summary>
        /// Returns list of  Discrimination component lists.
        /// </summary>
        /// <param name="currentGlobalListComponentType">Net Component category type</param>
        /// <returns>boolean value If Net Component List as return</returns>
        private object resolveDiscriminationRcdComponentList(string currentGlobalListComponentType)
        {
            if (this.listRcdCoupleForDiscrimination.ContainsKey(currentGlobalListComponentType))
            {
                return this.listRcdCoupleForDiscrimination[currentGlobalListComponentType].Values;
            }

            return this.emptyList;
        }

		/// <summary>
		/// Returns list of network Instance .
		/// </summary>
		/// <param name="currentGlobalListComponentType">Net Component category type</param>
		/// <returns>bool value if Net Component INstace as return</returns>
		private object resolveNetComponentInstance(string currentGlobalListComponentType)
		{
			// The tag is "listType.index.property"; the first part picks the component list, the
			// rest is read by reflection from that item.
			string[] strArray = currentGlobalListComponentType.Split('.');
			if (strArray.Length >= 3)
			{
				int iIndex = 0;
			    try
			    {
			        iIndex = int.Parse(strArray[1], CultureInfo.CurrentCulture);
			    }
			    catch (Exception)
			    {
			        // An unparsable index falls back to the first item rather than failing the
			        // tag.
			        iIndex = 0;
			    }
			    string strPropertyObject = string.Empty;
				for (int iCounter = 2; iCounter < strArray.Length; iCounter++)
				{
					strPropertyObject = strPropertyObject + strArray[iCounter] + ".";
				}

				strPropertyObject = strPropertyObject.TrimEnd('.');
				if (this.listElectricalNetworkComponent.ContainsKey(strArray[0]))
				{
					// The list is looked up by the key iIndex, so a missing index throws rather
					// than returning null.
					return GetPropertyObjectByReflection(this.listElectricalNetworkComponent[strArray[0]][iIndex], strPropertyObject);
				}
			}

			return null;
		}

		#endregion
	}
}
