namespace JaldeMex.CustomerSoftware.SRP.Report
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.IO;
	using System.Linq;
	using System.Reflection;


	using IdqsFoundations.DataModelAccessor;
	using IdqsFoundations.DocumentGenerator;
	using IdqsFoundations.Internationalization;

	using Kernel.ElectricalEquipment.ElectricalProperties;
	using Kernel.ElectricalTopology;
	using Kernel.ElectricalTopology.FunctionalBlocks;

	using log4net;

	/// <summary>
	/// TranslateTag class
	/// </summary>
	public partial class TranslateTag : IDataReferenceResolver
	{
		/// <summary>
		/// Retrieves the property value by reflection.
		/// </summary>
		/// <param name="the_object">The object.</param>
		/// <param name="propertyName">The property name.</param>
		/// <returns>The value of the given property</returns>
		private object GetPropertyObjectByReflection(object the_object, string propertyName)
		{
			if (the_object != null)
			{
				// The cache key pairs the runtime type with the whole dotted path, so "A.B" on two
				// different types gives two entries. Each entry holds the PropertyInfo chain
				// resolved on the first call.
				string cacheKey = the_object.GetType() + "_" + propertyName;
				if (registerPropertyInfo.ContainsKey(cacheKey))
				{
					object value = the_object;
					foreach (PropertyInfo property in registerPropertyInfo[cacheKey])
					{
						if (value != null)
						{
							try
							{
								value = property.GetValue(value, null);
								var electricalProperty = value as ElectricalProperty;
								// The suffix test runs on the whole key, so any path ending in
								// DisplayedValue returns the culture-formatted text of the first
								// ElectricalProperty met and skips the remaining steps.
								if (electricalProperty != null && cacheKey.EndsWith("DisplayedValue", true, culture))
								{
									value = electricalProperty.ReadDisplayedValue(culture);
									break;
								}

								if (value == null)
								{
									return "NA";
								}
							}
							catch (TargetInvocationException ex)
							{
								log.Error(ex, ex);
								// A cached chain can fail when a later object in the path has a
								// different runtime type than the one cached. The entry is dropped
								// and the path resolved again from scratch; the new entry makes
								// the retry take the cached branch.
								if (registerPropertyInfo.ContainsKey(cacheKey))
								{
									registerPropertyInfo.Remove(cacheKey);
									return this.GetPropertyObjectByReflection(the_object, propertyName);
								}

								this.exceptionOccuredWhileResolving = true;
								return "TargetInvocationException Property not found : " + property.Name;
							}
							catch (TargetException ex)
							{
								log.Error(ex, ex);
								if (registerPropertyInfo.ContainsKey(cacheKey))
								{
									registerPropertyInfo.Remove(cacheKey);
									return this.GetPropertyObjectByReflection(the_object, propertyName);
								}

								this.exceptionOccuredWhileResolving = true;
								return "TargetException Property not found : " + property.Name;
							}
						}
						else
						{
							if (registerPropertyInfo.ContainsKey(cacheKey))
							{
								registerPropertyInfo.Remove(cacheKey);
								return this.GetPropertyObjectByReflection(the_object, propertyName);
							}

							this.exceptionOccuredWhileResolving = true;
							return "Property not found : " + property.Name;
						}
					}

					if (value != null)
					{
						return value;
					}
					else
					{
						this.exceptionOccuredWhileResolving = true;
						return "Property not found : " + propertyName;
					}
				}
				else
				{
					// The empty collection is added before resolving so steps can be appended.
					// Every failure path below must remove it, or a half-built chain stays cached.
					registerPropertyInfo.Add(cacheKey, new Collection<PropertyInfo>());

					var allPropertiesName = propertyName.Split('.');

					Object objectReturned = the_object;
					PropertyInfo _property = null;
					var objectType = the_object.GetType();
					for (int i = 0; i < allPropertiesName.Length; i++)
					{
						// For each path segment the search climbs from the current runtime type
						// towards object, using DeclaredOnly so a property hidden by "new" in a
						// derived class resolves to the most derived declaration instead of
						// raising ambiguity.
						while (objectType.FullName != typeof(object).FullName)
						{
							try
							{
								_property = null;
								Type propertyType = objectType;
								while (_property == null)
								{
									_property = propertyType.GetProperty(allPropertiesName[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
									if (_property == null && propertyType.BaseType != typeof(object))
									{
										propertyType = propertyType.BaseType;
									}
									else
									{
										break;
									}
								}
							}
							catch (AmbiguousMatchException ex)
							{
								_property = objectType.GetProperty(allPropertiesName[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
								log.Error(ex, ex);
							}

							if (_property != null)
							{
								registerPropertyInfo[cacheKey].Add(_property);
								break;
							}

							objectType = objectType.BaseType;
						}

						// When no type declares the segment, objectReturned stays unchanged and
						// the next segment is looked up on the same object, so the cached chain is
						// shorter than the path.
						if (_property != null)
						{
							try
							{
								objectReturned = _property.GetValue(objectReturned, null);
							}
							catch (TargetInvocationException ex)
							{
								log.Error(ex, ex);
								registerPropertyInfo.Remove(cacheKey);
								this.exceptionOccuredWhileResolving = true;
								return "TargetInvocationException Property not found : " + _property.Name;
							}
						}

						if (objectReturned != null)
						{
							objectType = objectReturned.GetType();
						}
						else
						{
							// A null along the path uncaches the chain so the next call resolves
							// again, since the value may be set by then.
							registerPropertyInfo.Remove(cacheKey);
							this.exceptionOccuredWhileResolving = true;
							return "NA";
						}
					}

					// If no segment resolved at all, the input object itself is returned and the
					// resolution is flagged as failed.
					if (objectReturned == the_object)
					{
						this.exceptionOccuredWhileResolving = true;
					}

					return objectReturned;
				}
			}

			return "NA";
		}

		/// <summary>
		/// Gets the word template report element.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <returns>The report element</returns>
		private IReportElement GetWordTemplateReportElement(string fileName)
		{
			// Templates are looked up under a folder named after the culture, for example
			// Templates\fr-FR\Cover.doc, and ".doc" is appended unless the name already ends with
			// it in any letter case.
			string finalFilePath = Path.Combine(Path.Combine(this.templateDirectoryPath, this.culture.Name), fileName + (fileName.EndsWith(".doc", StringComparison.OrdinalIgnoreCase) ? string.Empty : ".doc"));

			// it means that we cannot find the template
			if (!File.Exists(finalFilePath))
			{
				// The missing name is recorded and the placeholder template from the same culture
				// folder is used instead, so the report still builds. Its existence is not
				// checked.
				this.exceptionOccuredWhileResolving = true;
				this.missingFiles.Add(fileName);

				// In this case we use default template
				finalFilePath = Path.Combine(Path.Combine(this.templateDirectoryPath, this.culture.Name), "MissingTemplate" + ".doc");
			}

			ReportElement reportElement = null;
			if (finalFilePath != null)
			{
				var tmpFileInfo = new FileInfo(finalFilePath);
				var fileInfo = new GlobalObject<string>(this.culture, tmpFileInfo.Name);

				if (tmpFileInfo.Directory != null)
				{
					reportElement = new ReportElement(
						fileInfo,
						new GlobalFileInfo(
							tmpFileInfo.Name,
							new DirectoryInfo(tmpFileInfo.Directory.FullName)));
				}
			}

			return reportElement;
		}

		#region RetrieveDownstreamCircuitBreaker(electricalNetworkComponent)

		/// <summary>
		/// Retrieve the downstream circuit breaker
		/// </summary>
		/// <param name="electricalNetworkComponent">The electrical network component</param>
		private void RetrieveDownstreamCircuitBreaker(ElectricalNetworkComponent electricalNetworkComponent)
		{
			if (electricalNetworkComponent == null)
			{
				return;
			}

			if (electricalNetworkComponent is NetCircuitBreaker)
			{
				// A breaker inside a coupler block that has both an input and a coupler
				// terminal is followed through its input terminals instead of its
				// outputs. One with an input but no coupler terminal ends the walk here.
				if (electricalNetworkComponent.OwnerFunctionalBlock is CouplerBlock)
				{
					if (electricalNetworkComponent.AllTerminals.ToList().Where(terminal => terminal.Value != null && terminal.Value.Type == TerminalType.Input).Any())
					{
						if (electricalNetworkComponent.AllTerminals.ToList().Where(terminal => terminal.Value != null && terminal.Value.Type == TerminalType.Input).Any()
							&& electricalNetworkComponent.AllTerminals.ToList().Where(terminal => terminal.Value != null && terminal.Value.Type == TerminalType.Coupler).Any())
						{
							foreach (var inputTerminal in electricalNetworkComponent.AllTerminals.Where(terminal => terminal.Value != null && terminal.Value.Type == TerminalType.Input))
							{
								RetrieveDownstreamCircuitBreakerForCbCableCbCoupler(inputTerminal);
							}
						}

						return;
					}
				}
			}

			foreach (var outputTerminal in electricalNetworkComponent.AllTerminals.Where(terminal => terminal.Value != null && terminal.Value.Type == TerminalType.Output))
			{
				RetrieveDownstreamCircuitBreaker(outputTerminal);
			}
		}

		/// <summary>
		/// Retrieve the downstream circuit breaker
		/// </summary>
		/// <param name="terminal">The terminal</param>
		private void RetrieveDownstreamCircuitBreaker(KeyValuePair<Guid, Terminal> terminal)
		{
			// The downstream walk follows connections from output terminals to the next
			// component's input. Nothing tracks visited components, so a loop in the topology
			// would recurse without end.
			if (terminal.Value.ConnectedConnection != null)
			{
				var networkComponentInput = terminal.Value.ConnectedConnection.NetworkComponentInput;
				if (networkComponentInput != null)
				{
					var _circuitBreaker = networkComponentInput as NetCircuitBreaker;
					var _fcu = networkComponentInput as NetFuseCombinationUnit;
					if ((_circuitBreaker != null && !_circuitBreaker.IsNoProtection) || _fcu != null)
					{
						foreach (KeyValuePair<Guid, ExploitationElectricalNetworkComponent> exploitation in networkComponentInput.ExploitationElectricalComponentDictionary)
						{
							if (!this._downstreamCircuitBreakerExploitationDictionary.ContainsKey(exploitation.Key))
							{
								this._downstreamCircuitBreakerExploitationDictionary.Add(exploitation.Key, new List<Guid>());
							}

							// Only closed breaker states record the id; exploitation entries that
							// are not breaker states are skipped. A mode key gets an empty list even
							// when the device is open in that mode.
							if (exploitation.Value is ExploitationNetCircuitBreaker && (exploitation.Value as ExploitationNetCircuitBreaker).IsClosed.Value)
							{
								this._downstreamCircuitBreakerExploitationDictionary[exploitation.Key].Add(networkComponentInput.Id);
							}
						}

						this.RetrieveDownstreamCircuitBreaker(networkComponentInput);
					}
					else if (!(networkComponentInput is NetBusbar || networkComponentInput is NetBtsDistribution || networkComponentInput is NetUps))
					{
						this.RetrieveDownstreamCircuitBreaker(networkComponentInput);
					}
				}
			}
		}

		#endregion RetrieveDownstreamCircuitBreaker(electricalNetworkComponent)

		#region RetrieveUpstreamCircuitBreaker(electricalNetworkComponent)

		/// <summary>
		/// Retrieves the upstream circuit breaker.
		/// </summary>
		/// <param name="electricalNetworkComponent">The electrical network component.</param>
		private void RetrieveUpstreamCircuitBreaker(ElectricalNetworkComponent electricalNetworkComponent)
		{
			if (electricalNetworkComponent == null)
			{
				return;
			}

			foreach (var inputTerminal in electricalNetworkComponent.AllTerminals.Where(terminal => terminal.Value != null && terminal.Value.Type == TerminalType.Input))
			{
				if (inputTerminal.Value.ConnectedConnection != null)
				{
					var networkComponentOutput = inputTerminal.Value.ConnectedConnection.NetworkComponentOutput;
					if (networkComponentOutput != null)
					{
						var _circuitBreaker = networkComponentOutput as NetCircuitBreaker;
						var _fcu = networkComponentOutput as NetFuseCombinationUnit;
						if ((_circuitBreaker != null && !_circuitBreaker.IsNoProtection) || _fcu != null)
						{
							foreach (KeyValuePair<Guid, ExploitationElectricalNetworkComponent> exploitation in networkComponentOutput.ExploitationElectricalComponentDictionary)
							{
								if (!this._upstreamCircuitBreakerExploitationDictionary.ContainsKey(exploitation.Key))
								{
									this._upstreamCircuitBreakerExploitationDictionary.Add(exploitation.Key, new List<Guid>());
								}

								if (exploitation.Value is ExploitationNetCircuitBreaker && (exploitation.Value as ExploitationNetCircuitBreaker).IsClosed.Value)
								{
									this._upstreamCircuitBreakerExploitationDictionary[exploitation.Key].Add(networkComponentOutput.Id);
									// Beyond the first protecting device, the walk continues
									// upstream only through source blocks, and from then on only
									// for the mode in which that device is closed.
									if (networkComponentOutput.OwnerFunctionalBlock.IsSourceBlock())
									{
										this.RetrieveUpstreamCircuitBreaker(networkComponentOutput, exploitation.Key);
									}
								}
							}
						}
						else if (networkComponentOutput is NetSwitch)
						{
							// A switch records no id but opens an empty list for each mode; it
							// passes the walk upstream only for closed modes in a source block,
							// reading its state through the breaker exploitation type.
							foreach (KeyValuePair<Guid, ExploitationElectricalNetworkComponent> exploitation in networkComponentOutput.ExploitationElectricalComponentDictionary)
							{
								if (!this._upstreamCircuitBreakerExploitationDictionary.ContainsKey(exploitation.Key))
								{
									this._upstreamCircuitBreakerExploitationDictionary.Add(exploitation.Key, new List<Guid>());
								}

								if (exploitation.Value is ExploitationNetCircuitBreaker && (exploitation.Value as ExploitationNetCircuitBreaker).IsClosed.Value && networkComponentOutput.OwnerFunctionalBlock.IsSourceBlock())
								{
									this.RetrieveUpstreamCircuitBreaker(networkComponentOutput, exploitation.Key);
								}
							}
						}
						else
						{
							if (networkComponentOutput.OwnerFunctionalBlock.IsSourceBlock())
							{
								this.RetrieveUpstreamCircuitBreaker(networkComponentOutput);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Retrieves the upstream circuit breaker.
		/// </summary>
		/// <param name="electricalNetworkComponent">The electrical network component.</param>
		/// <param name="exploitationMode">The exploitation mode.</param>
		private void RetrieveUpstreamCircuitBreaker(ElectricalNetworkComponent electricalNetworkComponent, Guid exploitationMode)
		{
			if (electricalNetworkComponent == null)
			{
				return;
			}

			foreach (var inputTerminal in electricalNetworkComponent.AllTerminals.Where(terminal => terminal.Value != null && terminal.Value.Type == TerminalType.Input))
			{
				if (inputTerminal.Value.ConnectedConnection != null)
				{
					var networkComponentOutput = inputTerminal.Value.ConnectedConnection.NetworkComponentOutput;
					if (networkComponentOutput != null)
					{
						var _circuitBreaker = networkComponentOutput as NetCircuitBreaker;
						var _fcu = networkComponentOutput as NetFuseCombinationUnit;
						var _mv = networkComponentOutput as NetMVProtection;
						// From the second level up, medium-voltage protections also count as
						// protecting devices unless their protection type is "Generic".
						if ((_circuitBreaker != null && !_circuitBreaker.IsNoProtection) || (_fcu != null || (_mv != null && _mv.ElectricalComponent.ProtectionMVTypeOf.Value != "Generic")))
						{
							foreach (KeyValuePair<Guid, ExploitationElectricalNetworkComponent> exploitation in networkComponentOutput.ExploitationElectricalComponentDictionary)
							{
								if (!this._upstreamCircuitBreakerExploitationDictionary.ContainsKey(exploitation.Key))
								{
									this._upstreamCircuitBreakerExploitationDictionary.Add(exploitation.Key, new List<Guid>());
								}

								if (exploitation.Value is ExploitationNetCircuitBreaker && (exploitation.Value as ExploitationNetCircuitBreaker).IsClosed.Value)
								{
									// Only the mode being followed is recorded, so a device closed
									// in another mode does not leak into this mode's list.
									if (exploitation.Key.Equals(exploitationMode))
									{
										this._upstreamCircuitBreakerExploitationDictionary[exploitation.Key].Add(networkComponentOutput.Id);
										if (networkComponentOutput.OwnerFunctionalBlock.IsSourceBlock())
										{
											this.RetrieveUpstreamCircuitBreaker(networkComponentOutput, exploitationMode);
										}
									}
								}
							}
						}
						else
						{
							// Non-protecting components are passed through only when they belong
							// to a source block.
							if (networkComponentOutput.OwnerFunctionalBlock.IsSourceBlock())
							{
								this.RetrieveUpstreamCircuitBreaker(networkComponentOutput, exploitationMode);
							}
						}
					}
				}
			}
		}

		#endregion RetrieveUpstreamCircuitBreaker(electricalNetworkComponent)
	}
}
