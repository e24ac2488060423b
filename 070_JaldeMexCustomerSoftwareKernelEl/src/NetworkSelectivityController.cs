/*
 * Builds, for each exploitation mode, the upstream/downstream protection couples and RCD couples
 * of a network, and writes the resulting discrimination text onto each circuit breaker's
 * exploitation data. A caller first hands over the component calculation dictionary through
 * UpdateComponentCalculationDictionary, then calls CheckSelectivity and/or CheckRcdSelectivity;
 * each rebuilds its own dictionary from scratch by walking every calculation component. Both
 * result dictionaries are keyed by exploitation mode id, then by the downstream electrical
 * component id. The lookup and removal methods read or prune those dictionaries between rebuilds.
 */
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using System.Globalization;
using System.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity
{
    /// <summary>
    /// Specialized class for discrimination values
    /// </summary>
    public class NetworkSelectivityController: INotifyPropertyChanged
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkSelectivityController"/> class.
        /// </summary>
        public NetworkSelectivityController()
        {
            // Both result dictionaries start empty and the same instances are reused for the
            // object's lifetime; later rebuilds clear them in place rather than replacing them.
            selectivityNetworkDictionary = new Dictionary<Guid, ProtectionCoupleDictionary>();
            rcdSelectivityNetworkDictionary = new Dictionary<Guid, RcdCoupleDictionary>();
        }

        #region selectivity

        // The network component calculation dictionary
        private CalculationComponentDictionary networkComponentCalculationDictionary;

		// The selectivity network dictionarie
		private Dictionary<Guid, ProtectionCoupleDictionary> selectivityNetworkDictionary;

        /// <summary>
        /// Gets the selectivity network dictionary.
        /// </summary>
        public Dictionary<Guid, ProtectionCoupleDictionary> SelectivityNetworkDictionary
        {
            // Returns the live field, not a copy, so a caller holding this reference sees every
            // later rebuild and removal.
            get { return selectivityNetworkDictionary; }
        }
		
		/// <summary>
		/// The component calculation dictionary builder.
		/// </summary>
		/// <param name="networkComponentCalculationDictionary">The network component calculation dictionary.</param>
		public void UpdateComponentCalculationDictionary(CalculationComponentDictionary networkComponentCalculationDictionary)
		{
			// Only stores the reference; nothing is computed here. It must be called before
			// CheckSelectivity or CheckRcdSelectivity, because the field stays null until then and
			// both builders enumerate it.
			this.networkComponentCalculationDictionary = networkComponentCalculationDictionary;
		}

		/// <summary>
		/// Checks the selectivity and calculates the protection upstream.
		/// </summary>
		public void CheckSelectivity()
		{
            // build all selectivity network dictionaries
			buildSelectivityDictionaries();
		}

		/// <summary>
		/// Builds the selectivity dictionaries.
		/// </summary>
		private void buildSelectivityDictionaries()
		{
            // We clear all the protection couples
            foreach (ProtectionCoupleDictionary protectionCoupleDictionary in selectivityNetworkDictionary.Values)
            {
                // Every couple from the previous run has Clear called on it before the dictionary
                // itself is emptied, so a rebuild always starts from no couples at all.
                foreach (KeyValuePair<Guid, List<ProtectionCouple>> keyValuePair in protectionCoupleDictionary)
                {
                    foreach (ProtectionCouple protectionCouple in keyValuePair.Value)
                    {
                        protectionCouple.Clear();
                    }
                }
            }

            // Emptying the outer dictionary drops every per-mode ProtectionCoupleDictionary; the
            // loop below re-creates one for a mode the first time a couple for that mode is added.
            this.selectivityNetworkDictionary.Clear();

            // Iterate on all of the components
            foreach (CalculationComponent calculationComponent in this.networkComponentCalculationDictionary.Values)
            {
                // If the component has a selectivity aspect
                if (calculationComponent.DesignElectricalNetworkComponent.CurrentSolution == null || !(calculationComponent.DesignElectricalNetworkComponent is IHasSelectivity))
                {
                    // Components with no current solution, or whose design component does not
                    // implement IHasSelectivity, get no protection couple and no discrimination
                    // value in this pass.
                    continue;
                }

                // This source-block test does not end the iteration, so a component in a source
                // block also continues into the substation/else branching below and gets the
                // couples built there as well.
                if (calculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock is SourceBlock)
                {
                    // Retrieve the corresponding source block
                    var sourceBlock = calculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock as SourceBlock;
                    // The LV-to-MV couples are built only when the source block's first switchgear
                    // item is an MV protection; any other source block adds nothing in this
                    // section.
                    bool isMVProtection = sourceBlock.FirstSwitchgearItem is NetMVProtection;
                    if (isMVProtection == true)
                    {
                        // Is an LV to MV component
                        var mvProtection = sourceBlock.FirstSwitchgearItem as NetMVProtection;
                        // MV protections whose type value is "Generic" are skipped entirely, so
                        // neither the LV-side nor the MV-side couple is created for them here.
                        if (!(mvProtection.ElectricalComponent.ProtectionMVTypeOf.Value == "Generic"))
                        {
                            // The scale factor is computed once per source block and shared by
                            // every exploitation mode in the loop below.
                            var lvToMVScaleFactor = sourceBlock.CalculateLVToMVScaleFactor();

                            // One couple is built per exploitation mode of the component, so a
                            // component with three modes adds three couples, each under its own
                            // mode id.
                            foreach (ExploitationComponentCalculation exploitationComponentCalculation in calculationComponent.ExploitationComponentCalculationDictionary.Values)
                            {
                                // When the component is the block's first LV switchgear item, its
                                // couple points upstream to the MV protection instead of to an LV
                                // protection, with no cable or bts in between.
                                if (sourceBlock.FirstLVSwitchgearItem == calculationComponent.DesignElectricalNetworkComponent)
                                {
                                    // The MV protection's calculation component is looked up by
                                    // the id of the block's first switchgear item; the indexer
                                    // expects that id to be present in the calculation dictionary.
                                    var mvcalculationComponent = this.networkComponentCalculationDictionary[sourceBlock.FirstSwitchgearItem.Id];

                                    LVToMVCoupleInformation theLVToMVCoupleInformation = null;
                                    // Only the "Relay" and "FuseCombinationUnit" types produce
                                    // couple information; for any other type it stays null and no
                                    // couple is added for that mode.
                                    if(mvProtection.ElectricalComponent.ProtectionMVTypeOf.Value == "Relay")
                                    {
                                        theLVToMVCoupleInformation = LVToMVCoupleInformation.LVToMVForRelay(lvToMVScaleFactor);
                                    }
                                    else if (mvProtection.ElectricalComponent.ProtectionMVTypeOf.Value == "FuseCombinationUnit")
                                    {
                                        theLVToMVCoupleInformation = LVToMVCoupleInformation.LVToMVForFuse(lvToMVScaleFactor);
                                    }
                                    // The LV-to-MV couple is handed the None state together with
                                    // the scale-factor information, unlike the LV couples below,
                                    // which start from NonApplicable or one of its variants.
                                    if(theLVToMVCoupleInformation != null)
                                    {
                                        var protectioncouple = new ProtectionCouple(exploitationComponentCalculation.ExploitationModeId,
                                                calculationComponent, null, null, mvcalculationComponent, SelectivityStates.None, theLVToMVCoupleInformation);
                                        // The per-mode dictionary is created on demand, so a mode
                                        // only appears as a key once at least one couple exists
                                        // for it.
                                        if (!SelectivityNetworkDictionary.ContainsKey(exploitationComponentCalculation.ExploitationModeId))
                                        {
                                            SelectivityNetworkDictionary.Add(exploitationComponentCalculation.ExploitationModeId,
                                                new ProtectionCoupleDictionary());
                                        }
                                        SelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId]
                                            .Add(calculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.Id, protectioncouple);
                                    }
                                }

                                else if (sourceBlock.FirstSwitchgearItem == calculationComponent.DesignElectricalNetworkComponent)
                                {
                                    // We create a protection couple
                                    var protectionCouple = new ProtectionCouple(exploitationComponentCalculation.ExploitationModeId,
                                                calculationComponent, null, null, null, SelectivityStates.NonApplicable, LVToMVCoupleInformation.NotLVToMV);
                                    // When the component is the MV protection itself, it is given
                                    // a couple with no upstream protection and the NonApplicable
                                    // state, marked as not LV-to-MV.
                                    if (!SelectivityNetworkDictionary.ContainsKey(exploitationComponentCalculation.ExploitationModeId))
                                    {
                                        SelectivityNetworkDictionary.Add(exploitationComponentCalculation.ExploitationModeId,
                                            new ProtectionCoupleDictionary());
                                    }
                                    SelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId]
                                        .Add(calculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.Id, protectionCouple);
                                }
                            }
                        }

                    }
                }
                
                // Substation blocks are handled apart from every other block type, because their
                // first LV switchgear item can feed several cables and several busbar trunkings,
                // each needing its own couple.
                if(calculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock is SubstationBlock)                                        
                {
                    // Only the first LV switchgear item gets the per-cable and per-bts couples;
                    // the second LV switchgear item is handled after these loops, and a component
                    // matching both would get both sets.
                    if (((SubstationBlock)calculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock).FirstLVSwitchgearItem == calculationComponent.DesignElectricalNetworkComponent)
                    {
                        // Each cable of the substation yields its own couple per exploitation
                        // mode, so with two cables and two modes four couples are added under the
                        // same component id.
                        foreach (NetCable cable in ((SubstationBlock)calculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock).Cables)
                        {
                            CalculationCable calculationCable = null;
                            // The calculation cable stays null when the cable is missing from the
                            // calculation dictionary or its entry is not a CalculationCable, since
                            // the as-cast gives null.
                            if (cable != null && this.networkComponentCalculationDictionary.ContainsKey(cable.Id))
                                calculationCable = this.networkComponentCalculationDictionary[cable.Id] as CalculationCable;

                            CalculationBts calculationBts = null;

                            // Iterate on the exploitation modes
                            foreach (ExploitationComponentCalculation exploitationComponentCalculation in calculationComponent.ExploitationComponentCalculationDictionary.Values)
                            {
                                // The state starts as NonApplicable and is only narrowed by the
                                // checks below. With exactly one upstream protection that is not
                                // an LV transformer's switchgear item, NonApplicable is what gets
                                // passed to the couple.
                                SelectivityStates theSelectivityState = SelectivityStates.NonApplicable;

                                // Several upstream protections give NonApplicableForMutualisation;
                                // a single one that is the switchgear item of an LV transformer
                                // block gives NonApplicableForLvLvTransformer.
                                if (exploitationComponentCalculation.SelectivityUpstreamProtectionList.Count > 0)
                                {
                                    // YT #7479
                                    if (exploitationComponentCalculation.SelectivityUpstreamProtectionList.Count > 1)
                                    {
                                        theSelectivityState = SelectivityStates.NonApplicableForMutualisation;
                                    }
                                    else
                                    {
                                        // The as-cast yields null for any block other than an LV
                                        // transformer block, so the identity check after it only
                                        // succeeds when the upstream protection is that
                                        // transformer's own switchgear item.
                                        LVTransformerBlock lvTransformer = exploitationComponentCalculation.SelectivityUpstreamProtection.DesignElectricalNetworkComponent.OwnerFunctionalBlock as LVTransformerBlock;
                                        if (lvTransformer != null && lvTransformer.SwitchgearItem == exploitationComponentCalculation.SelectivityUpstreamProtection.DesignElectricalNetworkComponent)
                                        {
                                            theSelectivityState = SelectivityStates.NonApplicableForLvLvTransformer;
                                        }
                                    }
                                }

                                // YTP #18019 FT 806106
                                if (exploitationComponentCalculation.HasAnLvTransformerBetweenUpstreamProtectionAndMe)
                                {
                                    // This override runs after the checks above, so an LV
                                    // transformer between the upstream protection and this
                                    // component forces NonApplicableForLvLvTransformer even when
                                    // mutualisation was found.
                                    theSelectivityState = SelectivityStates.NonApplicableForLvLvTransformer;
                                }

                                // Create a new protection couple
                                ProtectionCouple protectionCouple = new ProtectionCouple(exploitationComponentCalculation.ExploitationModeId,
                                                 calculationComponent, calculationCable, calculationBts, exploitationComponentCalculation.SelectivityUpstreamProtection, theSelectivityState, LVToMVCoupleInformation.NotLVToMV);

                                // The cable thermal-constraint check is only run when the
                                // substation actually lists a cable object here.
                                if (cable != null)
                                    protectionCouple.VerifyCableThermalConstraintProtectionByCoupleDownstreamProtection(cable);

                                // All couples built for the same component in one mode are added
                                // under the same component id, so that id maps to a list of
                                // couples.
                                if (!SelectivityNetworkDictionary.ContainsKey(exploitationComponentCalculation.ExploitationModeId))
                                {
                                    SelectivityNetworkDictionary.Add(exploitationComponentCalculation.ExploitationModeId,
                                        new ProtectionCoupleDictionary());
                                }
                                // The discrimination value is set right after the add, because
                                // SetDiscriminationValue reads back the couple that was just added
                                // through the per-mode dictionary.
                                SelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId]
                                    .Add(calculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.Id, protectionCouple);

                                // Set discrimination value for selectivity check
                                SetDiscriminationValue(calculationComponent, exploitationComponentCalculation);
                            }
                        }                       
                        /* handling when multiple bts change CURRENT_MAX_T constraint */
                        foreach (NetBts btsItem in ((SubstationBlock)calculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock).Btss)
                        {
                            // In the bts loop the cable stays null and the bts comes from the
                            // calculation dictionary, the mirror image of the cable loop above; no
                            // cable thermal check is done here.
                            CalculationCable calculationCable = null;

                            CalculationBts calculationBts = null;
                            // As with cables, a bts absent from the calculation dictionary or not
                            // a CalculationBts leaves the calculation bts null, and the couple is
                            // still created.
                            if (btsItem != null && this.networkComponentCalculationDictionary.ContainsKey(btsItem.Id))
                                calculationBts = this.networkComponentCalculationDictionary[btsItem.Id] as CalculationBts;

                            // Iterate on the exploitation modes
                            foreach (ExploitationComponentCalculation exploitationComponentCalculation in calculationComponent.ExploitationComponentCalculationDictionary.Values)
                            {
                                SelectivityStates theSelectivityState = SelectivityStates.NonApplicable;

                                if (exploitationComponentCalculation.SelectivityUpstreamProtectionList.Count > 0)
                                {
                                    // YT #7479
                                    if (exploitationComponentCalculation.SelectivityUpstreamProtectionList.Count > 1)
                                    {
                                        theSelectivityState = SelectivityStates.NonApplicableForMutualisation;
                                    }
                                    else
                                    {
                                        LVTransformerBlock lvTransformer = exploitationComponentCalculation.SelectivityUpstreamProtection.DesignElectricalNetworkComponent.OwnerFunctionalBlock as LVTransformerBlock;
                                        if (lvTransformer != null && lvTransformer.SwitchgearItem == exploitationComponentCalculation.SelectivityUpstreamProtection.DesignElectricalNetworkComponent)
                                        {
                                            theSelectivityState = SelectivityStates.NonApplicableForLvLvTransformer;
                                        }
                                    }
                                }

                                // YTP #18019 FT 806106
                                if (exploitationComponentCalculation.HasAnLvTransformerBetweenUpstreamProtectionAndMe)
                                {
                                    theSelectivityState = SelectivityStates.NonApplicableForLvLvTransformer;
                                }

                                // Create a new protection couple
                                ProtectionCouple protectionCouple = new ProtectionCouple(exploitationComponentCalculation.ExploitationModeId,
                                                 calculationComponent, calculationCable, calculationBts, exploitationComponentCalculation.SelectivityUpstreamProtection, theSelectivityState, LVToMVCoupleInformation.NotLVToMV);

                                if (!SelectivityNetworkDictionary.ContainsKey(exploitationComponentCalculation.ExploitationModeId))
                                {
                                    SelectivityNetworkDictionary.Add(exploitationComponentCalculation.ExploitationModeId,
                                        new ProtectionCoupleDictionary());
                                }
                                SelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId]
                                    .Add(calculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.Id, protectionCouple);

                                // Set discrimination value for selectivity check
                                SetDiscriminationValue(calculationComponent, exploitationComponentCalculation);
                            }
                        }

                    }
                    
                    // The second LV switchgear item gets a single couple per mode with neither
                    // cable nor bts, using the same state rules as the first item.
                    if (((SubstationBlock)calculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock).SecondLVSwitchgearItem == calculationComponent.DesignElectricalNetworkComponent)
                    {

                        // Iterate on the exploitation modes
                        foreach (ExploitationComponentCalculation exploitationComponentCalculation in calculationComponent.ExploitationComponentCalculationDictionary.Values)
                        {
                            // The state logic repeats the one for the first LV item: more than one
                            // upstream protection gives mutualisation, a single LV transformer
                            // switchgear upstream gives the LV/LV state, and the transformer flag
                            // overrides both.
                            SelectivityStates theSelectivityState = SelectivityStates.NonApplicable;

                            if (exploitationComponentCalculation.SelectivityUpstreamProtectionList.Count > 0)
                            {
                                // YT #7479
                                if (exploitationComponentCalculation.SelectivityUpstreamProtectionList.Count > 1)
                                {
                                    theSelectivityState = SelectivityStates.NonApplicableForMutualisation;
                                }
                                else
                                {
                                    LVTransformerBlock lvTransformer = exploitationComponentCalculation.SelectivityUpstreamProtection.DesignElectricalNetworkComponent.OwnerFunctionalBlock as LVTransformerBlock;
                                    if (lvTransformer != null && lvTransformer.SwitchgearItem == exploitationComponentCalculation.SelectivityUpstreamProtection.DesignElectricalNetworkComponent)
                                    {
                                        theSelectivityState = SelectivityStates.NonApplicableForLvLvTransformer;
                                    }
                                }
                            }

                            // YTP #18019 FT 806106
                            if (exploitationComponentCalculation.HasAnLvTransformerBetweenUpstreamProtectionAndMe)
                            {
                                theSelectivityState = SelectivityStates.NonApplicableForLvLvTransformer;
                            }

                            // Create a new protection couple
                            ProtectionCouple protectionCouple = new ProtectionCouple(exploitationComponentCalculation.ExploitationModeId,
                                             calculationComponent, null, null, exploitationComponentCalculation.SelectivityUpstreamProtection, theSelectivityState, LVToMVCoupleInformation.NotLVToMV);

                            if (!SelectivityNetworkDictionary.ContainsKey(exploitationComponentCalculation.ExploitationModeId))
                            {
                                SelectivityNetworkDictionary.Add(exploitationComponentCalculation.ExploitationModeId,
                                    new ProtectionCoupleDictionary());
                            }
                            SelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId]
                                .Add(calculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.Id, protectionCouple);

                            // Set discrimination value for selectivity check
                            SetDiscriminationValue(calculationComponent, exploitationComponentCalculation);
                        }
                    }
                }
                else
                {
                    // We retrieve the cable from the downStreamFunctionalBlock
                    NetCable cable = calculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Cable;
                    // For every block that is not a substation, the couple uses the owner block's
                    // single cable and single bts, either of which may be null.
                    CalculationCable calculationCable = null;
                    if (cable != null && this.networkComponentCalculationDictionary.ContainsKey(cable.Id))
                        calculationCable = this.networkComponentCalculationDictionary[cable.Id] as CalculationCable;

                    // We retrieve the bts from the downStreamFunctionalBlock
                    NetBts bts = calculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.Bts;
                    CalculationBts calculationBts = null;
                    // The bts lookup follows the cable lookup: missing from the dictionary or of
                    // another type leaves it null.
                    if (bts != null && this.networkComponentCalculationDictionary.ContainsKey(bts.Id))
                        calculationBts = this.networkComponentCalculationDictionary[bts.Id] as CalculationBts;

                    // Iterate on the exploitation modes
                    foreach (ExploitationComponentCalculation exploitationComponentCalculation in calculationComponent.ExploitationComponentCalculationDictionary.Values)
                    {
                        SelectivityStates theSelectivityState = SelectivityStates.NonApplicable;
                        // The upstream protection defaults to the mode's own selectivity upstream
                        // protection; the coupler analysis below may replace it with a
                        // source-block protection from the list.
                        CalculationProtection calculationProtection = exploitationComponentCalculation.SelectivityUpstreamProtection;

                        if (exploitationComponentCalculation.SelectivityUpstreamProtectionList.Count > 0)
                        {
                            // When more than 1 selectivity upstream protection 
                            if (exploitationComponentCalculation.SelectivityUpstreamProtectionList.Count > 1)
                            {
                                // YT #6815 id201 : <<The selectivity status of protections or busbars that are upstream/downstream of couplers is non-applicable
                                bool isCoupleWithCoupler = false;
                                // With several upstream protections, the count of those in source
                                // blocks and the presence of a coupler decide the state, and the
                                // last source-block protection found becomes the couple's
                                // upstream.
                                int numberOfSources = 0;
                                // Worked cases: a source protection A plus a coupler protection
                                // gives NonApplicable with A as upstream; sources A and B plus a
                                // coupler give NonApplicableForMutualisation with B as upstream;
                                // two coupler protections and no source give
                                // NonApplicableForCoupling with the default upstream kept.
                                foreach (CalculationProtection calculationProtectionItem in exploitationComponentCalculation.SelectivityUpstreamProtectionList)
                                {
                                    if (calculationProtectionItem.DesignElectricalNetworkComponent.OwnerFunctionalBlock is SourceBlock)
                                    {
                                        numberOfSources++;
                                        calculationProtection = calculationProtectionItem;
                                    }
                                    else if (calculationProtectionItem.DesignElectricalNetworkComponent.OwnerFunctionalBlock is CouplerBlock)
                                    {
                                        isCoupleWithCoupler = true;
                                    }
                                }

                                // Without any coupler, several upstream protections always give
                                // NonApplicableForMutualisation, whatever their number of sources,
                                // though a source-block protection still replaces the upstream if
                                // one was found.
                                if (isCoupleWithCoupler == true)
                                {
                                    if (numberOfSources == 1)
                                    {
                                        theSelectivityState = SelectivityStates.NonApplicable;
                                    }
                                    else
                                    {
                                        if (numberOfSources > 1)
                                        {
                                            theSelectivityState = SelectivityStates.NonApplicableForMutualisation;
                                        }
                                        else
                                        {
                                            theSelectivityState = SelectivityStates.NonApplicableForCoupling;
                                        }
                                    }
                                }
                                else
                                {
                                    theSelectivityState = SelectivityStates.NonApplicableForMutualisation;
                                }
                            }
                            else
                            {
                                // With exactly one upstream protection, only the LV transformer
                                // switchgear case changes the state; the upstream stays the mode's
                                // default protection.
                                LVTransformerBlock lvTransformer = exploitationComponentCalculation.SelectivityUpstreamProtection.DesignElectricalNetworkComponent.OwnerFunctionalBlock as LVTransformerBlock;
                                if (lvTransformer != null && lvTransformer.SwitchgearItem == exploitationComponentCalculation.SelectivityUpstreamProtection.DesignElectricalNetworkComponent)
                                {
                                    theSelectivityState = SelectivityStates.NonApplicableForLvLvTransformer;
                                }
                            }
                        }

                        // YTP #18019 FT 806106
                        if (exploitationComponentCalculation.HasAnLvTransformerBetweenUpstreamProtectionAndMe)
                        {
                            // The transformer flag is checked last and overrides whatever the
                            // coupler or mutualisation analysis decided for this mode.
                            theSelectivityState = SelectivityStates.NonApplicableForLvLvTransformer;
                        }

                        // Create a new protection couple
                        ProtectionCouple protectionCouple = new ProtectionCouple(exploitationComponentCalculation.ExploitationModeId,
                                         calculationComponent, calculationCable, calculationBts, calculationProtection, theSelectivityState, LVToMVCoupleInformation.NotLVToMV);

                        // Only components whose owner block has a cable get the cable
                        // thermal-constraint check against this couple's downstream protection.
                        if (cable != null)
                            protectionCouple.VerifyCableThermalConstraintProtectionByCoupleDownstreamProtection(cable);

                        // The couple is filed under the downstream component id, the same key
                        // scheme used by the substation branches, so GetProtectionCouple can find
                        // it for any block type.
                        if (!SelectivityNetworkDictionary.ContainsKey(exploitationComponentCalculation.ExploitationModeId))
                        {
                            SelectivityNetworkDictionary.Add(exploitationComponentCalculation.ExploitationModeId,
                                new ProtectionCoupleDictionary());
                        }
                        SelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId]
                            .Add(calculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.Id, protectionCouple);

                        // Set discrimination value for selectivity check
                        SetDiscriminationValue(calculationComponent, exploitationComponentCalculation);
                    }
                }
            }
		}

        /// <summary>
        /// Writes the discrimination text for one component in one exploitation mode, for circuit
        /// breakers and fuse combination units only; any other component type leaves its
        /// exploitation data untouched. It reads the couple back from the dictionary, so it must
        /// run after the couple for this mode has been added.
        /// </summary>
        private void SetDiscriminationValue(CalculationComponent calculationComponent, ExploitationComponentCalculation exploitationComponentCalculation)
        {
            // Net circuit breaker specific case
            if (calculationComponent.DesignElectricalNetworkComponent is NetCircuitBreaker)
            {
                // The exploitation data for this mode is fetched by mode id and cast to
                // ExploitationNetCircuitBreaker; the write below goes to that object.
                ExploitationNetCircuitBreaker netCircuitBreaker = calculationComponent.DesignElectricalNetworkComponent.ExploitationElectricalComponentDictionary[exploitationComponentCalculation.ExploitationModeId] as ExploitationNetCircuitBreaker;

                // The value of the selectivity found for the most downstream (cable) couple corresponding to the circuit breaker
                SelectivityStates most_downStreamSelectivitystate = SelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId].Values.Last().FirstOrDefault().Selectivity;

                // Check if selectivity is 'None' comparing the net current value of the circuit breaker to the Isc of the downstream cable
                  if (SelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId].Values.Last().FirstOrDefault().SelectivityLimit < 0)
                  {
                      // A negative selectivity limit overrides whatever state the couple reports,
                      // so a Limited or Total couple with a limit of −1 is shown as None.
                      most_downStreamSelectivitystate = SelectivityStates.None;
                  }
                // IsApplicable is set to true before any state is tested, including the
                // non-applicable states, which are expressed through the text value instead.
                netCircuitBreaker.Discrimination.IsApplicable = true;

                // A Limited state is shown as the limit rounded down to whole amperes with an "A"
                // suffix, e.g. a limit of 1234.7 becomes "1234 A", formatted with the current
                // culture.
                if (most_downStreamSelectivitystate == SelectivityStates.Limited)
                {
                    // The state and limit are both read from the first couple of the list
                    // enumerated last in the mode's dictionary, which is the entry
                    // SetDiscriminationValue relies on being the one just added.
                    netCircuitBreaker.Discrimination.Value = Math.Floor(SelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId].Values.Last().FirstOrDefault().SelectivityLimit).ToString("0", CultureInfo.CurrentCulture) + " A";
                }
                else
                {
                    // Each of the four non-applicable variants collapses into the single
                    // non-applicable text, so the reason for non-applicability is not visible in
                    // this value.
                    switch (most_downStreamSelectivitystate)
                    {
                        case SelectivityStates.NonApplicable:
                        case SelectivityStates.NonApplicableForMutualisation:
                        case SelectivityStates.NonApplicableForCoupling:
                        case SelectivityStates.NonApplicableForLvLvTransformer:
                            netCircuitBreaker.Discrimination.Value = Dictionary.Discrimination_NonApplicable;
                            break;
                        case SelectivityStates.Total:
                            netCircuitBreaker.Discrimination.Value = Dictionary.Discrimination_Total;
                            break;
                        case SelectivityStates.None:
                            netCircuitBreaker.Discrimination.Value = Dictionary.Discrimination_None;
                            break;
                        // Any state not listed, Limited excepted, leaves the previous
                        // discrimination text unchanged.
                        default:
                            break;
                    }
                }
            }
            
            // Net fuse combination unit specific case
            if (calculationComponent.DesignElectricalNetworkComponent is NetFuseCombinationUnit)
            {
                // Fuse combination units use the same exploitation type and the same field as
                // circuit breakers, so the text they get follows the same rules.
                ExploitationNetCircuitBreaker netCircuitBreaker = calculationComponent.DesignElectricalNetworkComponent.ExploitationElectricalComponentDictionary[exploitationComponentCalculation.ExploitationModeId] as ExploitationNetCircuitBreaker;

                // As for circuit breakers, applicability is switched on before the state is known.
                netCircuitBreaker.Discrimination.IsApplicable = true;

                // The couple is again taken as the first element of the list enumerated last for
                // this mode.
                SelectivityStates calculatedSelectivityState = SelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId].Values.Last().FirstOrDefault().Selectivity;

                // A negative limit forces None here too, ahead of the Limited test, so a negative
                // number is never formatted as amperes.
                if (SelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId].Values.Last().FirstOrDefault().SelectivityLimit < 0)
                {
                    calculatedSelectivityState = SelectivityStates.None;
                }

                // Limited writes the floored limit and returns at once, so the switch below only
                // sees the other states.
                if (calculatedSelectivityState == SelectivityStates.Limited)
                {
                    // Same formatting as for circuit breakers: a limit of 630.0 gives "630 A".
                    netCircuitBreaker.Discrimination.Value = Math.Floor(SelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId].Values.Last().FirstOrDefault().SelectivityLimit).ToString("0", CultureInfo.CurrentCulture) + " A";
                    // Returning here skips the switch; since this is the last block of the method,
                    // behaviour matches the circuit breaker's if/else.
                    return;
                }

                // The mapping matches the circuit breaker case: non-applicable variants share one
                // text, Total and None have their own, and other states keep the old value.
                switch (calculatedSelectivityState)
                {
                    case SelectivityStates.NonApplicable:
                    case SelectivityStates.NonApplicableForMutualisation:
                    case SelectivityStates.NonApplicableForCoupling:
                    case SelectivityStates.NonApplicableForLvLvTransformer:
                        netCircuitBreaker.Discrimination.Value = Dictionary.Discrimination_NonApplicable;
                        break;
                    case SelectivityStates.Total:
                        netCircuitBreaker.Discrimination.Value = Dictionary.Discrimination_Total;
                        break;
                    case SelectivityStates.None:
                        netCircuitBreaker.Discrimination.Value = Dictionary.Discrimination_None;
                        break;
                    default:
                        break;
                }

            }

        }
        #endregion

        /// <summary>
        /// The rcd selectivity network dictionary
        /// </summary>
        private Dictionary<Guid, RcdCoupleDictionary> rcdSelectivityNetworkDictionary;

        /// <summary>
        /// Gets the rcd selectivity network dictionary.
        /// </summary>
        public Dictionary<Guid, RcdCoupleDictionary> RcdSelectivityNetworkDictionary
        {
            get { return rcdSelectivityNetworkDictionary; }
        }

        /// <summary>
        /// Checks the rcd selectivity and calculates the first protection
        /// RCD/Protection upstream.
        /// </summary>
        public void CheckRcdSelectivity()
        {
            buildRcdSelectivityDictionaries();
        }

        /// <summary>
        /// Builds the rcd selectivity dictionaries.
        /// </summary>
        private void buildRcdSelectivityDictionaries()
        {
            // Only the dictionary is cleared; unlike the protection couples, the old RCD couples
            // get no Clear call before being dropped.
            this.rcdSelectivityNetworkDictionary.Clear();

            // Iterate on all of the components in order to create the couple
            IEnumerable<CalculationComponent> networkComponentCalculationEnumerable = this.networkComponentCalculationDictionary.Values;
            // Every calculation component is visited; the filters below decide which ones produce
            // an RCD couple.
            foreach (CalculationComponent calculationComponent in networkComponentCalculationEnumerable)
            {
                // Components are only considered once an offer has been both searched and found;
                // any other component gets no RCD couple and its RCD discrimination is left as it
                // was.
                if (calculationComponent.OfferFound && calculationComponent.OfferSearched)
                {
                    // The RCD flag lives on the electrical component while the sizing result lives
                    // on the design component, so both casts must succeed for a couple to be
                    // built.
                    IRcdOwner theRcdOwner = calculationComponent.DesignElectricalNetworkComponent.ElectricalComponent as IRcdOwner;

                    // This component has a rcd tag
                    if (theRcdOwner != null)
                    {
                        foreach (ExploitationComponentCalculation exploitationComponentCalculation in calculationComponent.ExploitationComponentCalculationDictionary.Values)
                        {
                            // This cast does not depend on the exploitation mode, so it gives the
                            // same result on every pass of the mode loop.
                            IHasRcdResult theHasRcdResult = calculationComponent.DesignElectricalNetworkComponent as IHasRcdResult;

                            if (theHasRcdResult != null)
                            {
                                // Enable the rcd
                                if (theRcdOwner.HasRcd.Value == true && theHasRcdResult.RcdSizingResult != null)
                                {
                                    CalculationRcd theCalculationRcd = null;

                                    // With no upstream RCD protection in the list, the upstream
                                    // RCD stays null and the couple is built with no upstream
                                    // side.
                                    if (exploitationComponentCalculation.SelectivityRcdUpstreamProtectionList.Any())
                                    {
                                        // With several upstream protections, coupler blocks are
                                        // searched through to find an RCD; with exactly one, its
                                        // own RCD is taken directly, even if it is null.
                                        if (exploitationComponentCalculation.SelectivityRcdUpstreamProtectionList.Count() > 1)
                                        {
                                            theCalculationRcd = GetFirstUpstreamRcdNotInCoupler(exploitationComponentCalculation);//YTP #37579 when having a coupler on selectivity, getting upstream rcd should not return from coupler
                                        }
                                        else
                                        {
                                            // OwnedCalculationRcd may be null for a protection
                                            // without an RCD, in which case the couple gets no
                                            // upstream solution or component.
                                            theCalculationRcd = exploitationComponentCalculation.SelectivityRcdUpstreamProtectionList[0].OwnedCalculationRcd;                                           
                                        }
                                    }

                                    // The upstream solution is only filled when the upstream RCD's
                                    // owner design component also implements IHasRcdResult;
                                    // otherwise the couple has an upstream component but no
                                    // upstream solution.
                                    RcdSolution theSolutionUpstreamRcd = null;

                                    // If the upstream rcd exists
                                    if (theCalculationRcd != null)
                                    {
                                        // Retrieve corresponding sizing solution
                                        IHasRcdResult theHasRcdResult2 = theCalculationRcd.OwnerCalculationComponent.DesignElectricalNetworkComponent as IHasRcdResult;
                                        // The upstream solution is the owner's current sizing
                                        // solution, read through RcdSizingResult.
                                        if (theHasRcdResult2 != null)
                                            theSolutionUpstreamRcd = theHasRcdResult2.RcdSizingResult.CurrentSolution;
                                    }                                    

                                    // Create a new rcd couple
                                    RcdCouple theRcdCouple = new RcdCouple(theHasRcdResult.RcdSizingResult.CurrentSolution, theSolutionUpstreamRcd,
                                                                            calculationComponent.DesignElectricalNetworkComponent, (theCalculationRcd != null) ? theCalculationRcd.DesignElectricalNetworkComponent : null );

                                    // As with protection couples, the per-mode RCD dictionary is
                                    // created lazily on the first couple for that mode.
                                    if (!this.rcdSelectivityNetworkDictionary.ContainsKey(exploitationComponentCalculation.ExploitationModeId))
                                    {
                                        this.rcdSelectivityNetworkDictionary.Add(exploitationComponentCalculation.ExploitationModeId, new RcdCoupleDictionary());
                                    }

                                    // RCD couples hold one couple per component id and mode,
                                    // unlike protection couples, which hold a list.
                                    this.rcdSelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId].Add(calculationComponent.DesignElectricalNetworkComponent.ElectricalComponent.Id, theRcdCouple);

                                    #region update rcd discrimination

                                    // The RCD discrimination is written on the same exploitation
                                    // breaker object, for this mode, that carries the protection
                                    // discrimination.
                                    ExploitationNetCircuitBreaker theExploitationCircuitBreaker = calculationComponent.DesignElectricalNetworkComponent.ExploitationElectricalComponentDictionary[exploitationComponentCalculation.ExploitationModeId] as ExploitationNetCircuitBreaker;
                                    theExploitationCircuitBreaker.RcdDiscrimination.IsApplicable = true;

                                    // The state is read from the entry enumerated last in the
                                    // mode's RCD dictionary, meant to be the couple added just
                                    // above.
                                    SelectivityStates theSelectivityState = this.rcdSelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId].Last().Value.Selectivity;

                                    switch (theSelectivityState)
                                    {
                                        case SelectivityStates.NonApplicable:
                                        case SelectivityStates.NonApplicableForMutualisation:
                                        case SelectivityStates.NonApplicableForCoupling:
                                        case SelectivityStates.NonApplicableForLvLvTransformer:
                                            theExploitationCircuitBreaker.RcdDiscrimination.Value = Dictionary.Discrimination_NonApplicable;
                                            break;
                                        case SelectivityStates.Total:
                                            theExploitationCircuitBreaker.RcdDiscrimination.Value = Dictionary.Discrimination_Total;
                                            break;
                                        case SelectivityStates.None:
                                            theExploitationCircuitBreaker.RcdDiscrimination.Value = Dictionary.Discrimination_None;
                                            break;
                                        default:
                                            // Any state outside the listed cases, such as Limited,
                                            // is written as the enum name itself, e.g. "Limited",
                                            // rather than as a resource text.
                                            theExploitationCircuitBreaker.RcdDiscrimination.Value = this.rcdSelectivityNetworkDictionary[exploitationComponentCalculation.ExploitationModeId].Last().Value.Selectivity.ToString();
                                            break;
                                    }

                                    #endregion
                                }
                            }
                        }
                    }
                }
            }

            
        }

        /// <summary>
        /// Walks the mode's upstream RCD protection list in order and returns the first RCD it can
        /// reach, descending through coupler blocks instead of taking an RCD from them. Returns
        /// null when no protection in the list, nor anything reached through a coupler, has an RCD.
        /// </summary>
        private static CalculationRcd GetFirstUpstreamRcdNotInCoupler(ExploitationComponentCalculation exploitationComponentCalculation)
        {
            CalculationRcd theCalculationRcd = null;
            foreach (CalculationProtection calculatedProtection in exploitationComponentCalculation.SelectivityRcdUpstreamProtectionList)
            {
                // For a protection in a coupler block, its own RCD is ignored and the search
                // restarts from that protection's exploitation calculation for the same mode,
                // recursing as long as couplers keep appearing upstream.
                if (calculatedProtection.DesignElectricalNetworkComponent.OwnerFunctionalBlock.IsCouplerBlock())
                {
                    // The coupler protection's calculation is fetched by the caller's exploitation
                    // mode id, so the recursive search stays within one mode.
                    theCalculationRcd = GetFirstUpstreamRcdNotInCoupler(calculatedProtection.ExploitationComponentCalculationDictionary[exploitationComponentCalculation.ExploitationModeId]);
                }
                else
                {
                    theCalculationRcd = calculatedProtection.OwnedCalculationRcd;
                }

                // The loop stops at the first non-null result. Example: for the list [coupler K,
                // breaker B], if K's upstream search finds RCD R, R is returned and B is never
                // visited; if it finds nothing, B's RCD is tried.
                if (theCalculationRcd != null)
                {
                    break;
                }
            }

            // Null here means no reachable upstream RCD; the caller then builds the couple with no
            // upstream side.
            return theCalculationRcd;
        }

        /// <summary>
		/// Retrieve a list of protection which corresponds to the electrical network component identifier and the exploitation mode identifier
		/// </summary>
		/// <param name="exploitationModeIdentifier">The exploitation mode identifier.</param>
		/// <param name="downStreamComponentIdentifier">The down stream component identifier.</param>
        public List<ProtectionCouple> GetProtectionCouple(Guid exploitationModeIdentifier, Guid downStreamComponentIdentifier)
        {
            // Both keys are checked before indexing, so an unknown mode or component yields null
            // instead of an exception.
            if(SelectivityNetworkDictionary.ContainsKey(exploitationModeIdentifier))
            {
                ProtectionCoupleDictionary protectionCoupleDictionary = SelectivityNetworkDictionary[exploitationModeIdentifier];
                if (protectionCoupleDictionary.ContainsKey(downStreamComponentIdentifier))
                {
                    return protectionCoupleDictionary[downStreamComponentIdentifier];
                }
            }
            // Null covers both a mode with no couples and a component with no couple in that mode;
            // callers cannot tell these apart.
            return null;
        }

        /// <summary>
        /// Retrieve rcd couple which corresponds to the electrical network component identifier and the exploitation mode identifier
        /// </summary>
        /// <param name="exploitationModeIdentifier">The exploitation mode identifier.</param>
        /// <param name="downStreamComponentIdentifier">The down stream component identifier.</param>
        public RcdCouple GetRcdCouple(Guid exploitationModeIdentifier, Guid downStreamComponentIdentifier)
        {
            // Same two-level lookup as GetProtectionCouple, returning null when either the mode or
            // the component is absent.
            if (this.rcdSelectivityNetworkDictionary.ContainsKey(exploitationModeIdentifier))
            {
                RcdCoupleDictionary rcdCoupleDictionary = this.rcdSelectivityNetworkDictionary[exploitationModeIdentifier];
                if (rcdCoupleDictionary.ContainsKey(downStreamComponentIdentifier))
                {
                    return rcdCoupleDictionary[downStreamComponentIdentifier];
                }
            }
            return null;
        }

        /// <summary>
        /// The attribute applies to the event's backing field, so the delegate and its subscribers
        /// are left out when the object is serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Verifies the name of the property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Because of the Conditional attribute, calls to this method are removed from builds
            // without the DEBUG symbol; the lookup goes through TypeDescriptor by property name.
            PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(this)[propertyName];
        }

        /// <summary>
        /// Raises the PropertyChanged event if needed.
        /// </summary>
        /// <param name="propertyName">The name of the changed property.</param>                       
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null and nothing is raised.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this,

                    new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Retrieve rcd couple into the rcd selectivity dictionary which corresponds to the downstream rcd <see cref="RcdSolution"/>.
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode identifier.</param>
        /// <param name="rcdSolutionId">The rcd solution identifier.</param>               
        public List<RcdCouple> GetRcdCoupleWithDownStreamSolutionId(Guid exploitationModeId, Guid rcdSolutionId)
        {
            // The result list is always new and may be empty; it is never null.
            List<RcdCouple> theRcdCoupleList = new List<RcdCouple>();
            // The mode is indexed directly, so it must already exist in the RCD dictionary; an
            // unknown mode makes the Dictionary indexer throw KeyNotFoundException.
            foreach (RcdCouple rcdCouple in this.rcdSelectivityNetworkDictionary[exploitationModeId].Values)
            {
                if (rcdCouple.DownStreamRcd.Id == rcdSolutionId)
                {
                    theRcdCoupleList.Add(rcdCouple);
                }
            }
            return theRcdCoupleList;
        }

        /// <summary>
        /// Retrieve rcd couple into the rcd selectivity dictionary which corresponds to the upstream rcd <see cref="RcdSolution"/>.
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode identifier.</param>
        /// <param name="rcdSolutionId">The rcd solution identifier.</param>               
        public List<RcdCouple> GetRcdCoupleWithUpStreamSolutionId(Guid exploitationModeId, Guid rcdSolutionId)
        {
            List<RcdCouple> theRcdCoupleList = new List<RcdCouple>();
            foreach (RcdCouple rcdCouple in this.rcdSelectivityNetworkDictionary[exploitationModeId].Values)
            {
                // The upstream RCD is null-checked because couples are built with no upstream
                // solution when no upstream RCD was found; the downstream RCD is dereferenced
                // without such a check.
                if (rcdCouple.UpStreamRcd != null && rcdCouple.UpStreamRcd.Id == rcdSolutionId)
                {
                    theRcdCoupleList.Add(rcdCouple);
                }
            }
            return theRcdCoupleList;
        }

        /// <summary>
        /// Remove rcd selectivity results corresponding to an rcd
        /// </summary>
        /// <param name="theElectricalNetworkComponent">
        /// The electrical network component.
        /// </param>
        public void RemoveRcdSelectivityOfComponent(IHasRcdResult theElectricalNetworkComponent)
        {
            // Matching couples are first collected into a separate dictionary and removed
            // afterwards, because removing entries from a Dictionary while enumerating it throws
            // InvalidOperationException.
            Dictionary<Guid, RcdCoupleDictionary> rcdCoupleToRemoveDictionary = new Dictionary<Guid, RcdCoupleDictionary>();

            // We must remove all the couple which use the electrical network component
            foreach (KeyValuePair<Guid, RcdCoupleDictionary> rcdCoupleDictionarykeyValuePair in this.rcdSelectivityNetworkDictionary)
            {
                // An entry is added for every mode, even when nothing in that mode matches, so the
                // removal loop may walk empty dictionaries.
                rcdCoupleToRemoveDictionary.Add(rcdCoupleDictionarykeyValuePair.Key, new RcdCoupleDictionary());
                foreach (KeyValuePair<Guid, RcdCouple> rcdCouplekeyValuePair in rcdCoupleDictionarykeyValuePair.Value)
                {
                    // Comparison is by reference against the downstream and upstream components
                    // recorded in each couple.
                    if (rcdCouplekeyValuePair.Value.DownStreamElectricalComponent == theElectricalNetworkComponent)
                    {
                        rcdCoupleToRemoveDictionary[rcdCoupleDictionarykeyValuePair.Key].Add(rcdCouplekeyValuePair.Key, rcdCouplekeyValuePair.Value);
                    }

                    // The component is matched on both sides, so couples where it is the upstream
                    // RCD are removed too, not only its own couple.
                    if (rcdCouplekeyValuePair.Value.UpStreamElectricalComponent == theElectricalNetworkComponent)
                    {
                        rcdCoupleToRemoveDictionary[rcdCoupleDictionarykeyValuePair.Key].Add(rcdCouplekeyValuePair.Key, rcdCouplekeyValuePair.Value);
                    }
                }
            }

            // Remove out of the dictionary
            foreach (KeyValuePair<Guid, RcdCoupleDictionary> rcdCoupleToRemoveDictionaryKeyValuePair in rcdCoupleToRemoveDictionary)
            {
                // Removal is by downstream component id, which removes the whole couple stored
                // under that key in the mode.
                foreach (KeyValuePair<Guid, RcdCouple> rcdCouple in rcdCoupleToRemoveDictionaryKeyValuePair.Value)
                {
                    this.rcdSelectivityNetworkDictionary[rcdCoupleToRemoveDictionaryKeyValuePair.Key].Remove(rcdCouple.Key);
                }
            }
        }
        
        // YT #409878
        /// <summary>
        /// Remove selectivity results of electrical network component
        /// </summary>
        /// <param name="networkComponent">
        /// The network component.
        /// </param>
        public void RemoveSelectivityResultOfComponent(IHasSelectivity networkComponent)
        {
            // Same collect-then-remove pattern as for RCD couples, for the same reason of not
            // changing a dictionary during its enumeration.
            Dictionary<Guid, ProtectionCoupleDictionary> protectionCoupleToRemoveDictionary = new Dictionary<Guid, ProtectionCoupleDictionary>();

            // We must remove all the couple that use the electrical network component
            foreach (KeyValuePair<Guid, ProtectionCoupleDictionary> protectionCoupleDictionaryKeyValuePair in SelectivityNetworkDictionary)
            {
                // Every mode gets an entry in the collection dictionary, matching or not.
                protectionCoupleToRemoveDictionary.Add(protectionCoupleDictionaryKeyValuePair.Key, new ProtectionCoupleDictionary());
                foreach (KeyValuePair<Guid, List<ProtectionCouple>> protectionCouplekeyValuePair in protectionCoupleDictionaryKeyValuePair.Value)
                {
                    foreach (ProtectionCouple protectionCouple in protectionCouplekeyValuePair.Value)
                    {
                        // Each couple in every list is tested on its downstream protection's
                        // design component, compared by reference.
                        if (protectionCouple.DownStreamProtection.DesignElectricalNetworkComponent == networkComponent)
                        {
                            protectionCoupleToRemoveDictionary[protectionCoupleDictionaryKeyValuePair.Key].Add(protectionCouplekeyValuePair.Key, protectionCouple);
                        }

                        // The upstream side is null-checked because couples such as the MV
                        // protection's own couple are built without an upstream protection.
                        if (protectionCouple.UpStreamProtection != null && protectionCouple.UpStreamProtection.DesignElectricalNetworkComponent == networkComponent)
                        {
                            protectionCoupleToRemoveDictionary[protectionCoupleDictionaryKeyValuePair.Key].Add(protectionCouplekeyValuePair.Key, protectionCouple);
                        }
                    }

                }
            }

            // Remove out of the dictionary
            foreach (KeyValuePair<Guid, ProtectionCoupleDictionary> protectionCoupleToRemoveDictionaryKeyValuePair in protectionCoupleToRemoveDictionary)
            {
                // Removal works per downstream component id: once any couple in a list matches,
                // every couple in that id's list is reset and the whole list is removed, not only
                // the matching couple.
                foreach (KeyValuePair<Guid, List<ProtectionCouple>> protectionCouple in protectionCoupleToRemoveDictionaryKeyValuePair.Value)
                {
                    // YT-415850 Notify downstream of removal and reset protection display results
                    foreach (ProtectionCouple item in SelectivityNetworkDictionary[protectionCoupleToRemoveDictionaryKeyValuePair.Key][protectionCouple.Key])
                    {
                        // Display results are reset before the list is removed, while its couples
                        // are still reachable through the dictionary.
                        item.ResetDisplayResult();
                    }
                    // After this, GetProtectionCouple returns null for this mode and component id
                    // until the next CheckSelectivity rebuild.
                    SelectivityNetworkDictionary[protectionCoupleToRemoveDictionaryKeyValuePair.Key].Remove(protectionCouple.Key);
                }
            }
        }
    }
}
