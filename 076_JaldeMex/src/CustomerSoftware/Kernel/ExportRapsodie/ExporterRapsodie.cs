using JaldeMex.CustomerSoftware.Kernel.Controller;
using static JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.RuntimeDatabaseManager;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Reflection;

namespace JaldeMex.CustomerSoftware.Kernel.ExportRapsodie
{
    public class ExporterRapsodie
    {
        #region Private fields

        private bool isPRT_DIFFApplicable = false;

        private bool checkForRCD = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExporterRapsodie()
        {
        }

        #endregion

        #region public methods


        /// <summary>
        /// Return the rapsodie extension.
        /// </summary>
        public string RapsodieExt
        {
            get
            {
                return ".ecd";
            }
        }


        /// <summary>
        /// User to know if the calculation d PRT_DIFF is applicable or not.
        /// </summary>
        protected bool IsPRT_DIFFApplicable
        {
            get
            {
                return isPRT_DIFFApplicable;
            }
            set
            {
                isPRT_DIFFApplicable = value;
            }
        }

        /// <summary>
        /// Used to know if the RCD preference has been checked.
        /// </summary>
        protected bool CheckForRCD
        {
            get
            {
                return checkForRCD;
            }
            set
            {
                checkForRCD = value;
            }
        }

        /// <summary>
        /// List the distribution panel suggested by Ecodial
        /// </summary>
        /// <param name="currentProject"></param>
        /// <returns></returns>
        public List<NetLVSwitchboard> ListElements(KernelProject currentProject)
        {
            // Returns a new list built from the switchboard values. Adding or removing entries
            // does not change the network's dictionary.
            return new System.Collections.Generic.List<NetLVSwitchboard>(currentProject.CurrentElectricalNetwork.LVSwitchboardDictionary.Values);
        }

        /// <summary>
        /// Export a panel
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="path"></param>
        public void ExportElements(List<NetLVSwitchboard> elements, string path)
        {
            // A null list or null entries are skipped. Each switchboard goes to its own file in
            // the same folder, so two boards with the same name overwrite each other.
            if (elements != null)
            {
                foreach (var element in elements)
                {
                    if (element != null)
                    {
                        this.ExportFile(element, path);
                    }
                }
            }
        }


        /// <summary>
        /// The hook returns true only when it wrote a block under the given id. The caller then
        /// advances the id.
        /// </summary>
        protected virtual bool ExportSeperateVigirex(CircuitBreakerSolution solution, NetCircuitBreaker cb, StreamWriter file, int id)
        {
            return false;
        }

        /// <summary>
        /// Called after the RCD preference for this component has been stored. The return value is
        /// not used.
        /// </summary>
        protected virtual bool HandleRCDAddon(CircuitBreakerSolution solution, NetCircuitBreaker cb, StreamWriter file, int id)
        {
            return false;
        }


        protected virtual bool HandleRCDAddon(SwitchSolution solution, NetSwitch sw, StreamWriter file, int id)
        {
            return false;
        }

        protected virtual bool ExportSeperateVigirex(SwitchSolution solution, NetSwitch sw, StreamWriter file, int id)
        {
            return false;
        }

        protected virtual void ExportAdditionalProperties(NetCircuitBreaker currentCircuitBreaker, ModularContactorSizingResult currentModularContactor, StreamWriter file, int id)
        {
            //Nothing to do
        }

        /// <summary>
        /// Writes one tab-separated record: Key, Ident, Val1, Val2. WriteLine adds its own line
        /// break after the "\r", so each record ends in "\r" plus the platform newline. An empty or
        /// null value is written as "Missing", so every optional field that falls back to "" shows
        /// up as "Missing" in the file.
        /// </summary>
        protected virtual void AddLine(StreamWriter file, string key, string ident, string val1, string val2, Guid? componentId)
        {
            if (String.IsNullOrEmpty(val2)) val2 = "Missing";
            file.WriteLine(key + "\t" + ident + "\t" + val1 + "\t" + val2 + "\r");
        }

        #endregion

        #region private methods.


        /// <summary>
        /// Change gstEntr value to product code based on breaker Id and trip unit Id
        /// </summary>
        /// <param name="id"></param>
        /// <param name="tripUnitId"></param>
        /// <returns></returns>
        private string GetDatabaseCBBreakerGstEntr(int id, int tripUnitId)
        {
            return this.GetCBDatabaseData(id, tripUnitId, "CBBreaker", "Gst_Entr");
        }

        /// <summary>
        /// Change gstEntr value to product code based on switch Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetDatabaseSwitchGstEntr(int id)
        {
            return this.GetDatabaseData(id, "Switch", "gst_entr");
        }

        /// <summary>
        /// Change gstEntr value to product code based on contactor Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetDatabaseContactorGstEntr(int id)
        {
            return this.GetDatabaseData(id, "Contactor", "gst_entr");
        }

        /// <summary>
        /// Change gstEntr value to product code based on modular contactor Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetDatabaseModularContactorGstEntr(int id)
        {
            return this.GetDatabaseData(id, "ModularContactor", "gst_entr", "ModConId");
        }

        /// <summary>
        /// Change gstEntr value to product code based on fuse carrier Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetDatabaseFuseCarrierGstEntr(int id)
        {
            return this.GetDatabaseData(id, "FuseCarrier", "gst_entr");
        }

        /// <summary>
        /// Change gstEntr value to product code based on thermal relay Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetDatabaseThRelGstEntr(int id)
        {
            return this.GetDatabaseData(id, "ThRel", "gst_entr");
        }

        /// <summary>
        /// Change product installation to product code based on breaker Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetDatabaseCBBreakerInstallation(int id)
        {
            return this.GetDatabaseData(id, "CBBreaker", "Installation");
        }

        /// <summary>
        /// Change product characteristics to product code based on breaker Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private string GetDatabaseCBBreakerPerfo(int id)
        {
            return this.GetDatabaseData(id, "CBBreaker", "BreakingCapacityLevel");
        }

        /// <summary>
        /// Returns a stream writer used to export information.
        /// </summary>
        /// <param name="switchBoard"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        protected virtual StreamWriter GetStreamWriter(NetLVSwitchboard switchBoard, String path)
        {
            // The file is named after the switchboard with the ".ecd" extension and is
            // overwritten, not appended to, on every export.
            return new StreamWriter(path + "//" + switchBoard.Name + this.RapsodieExt, false);
        }

        /// <summary>
        /// Export elements to file.
        /// </summary>
        /// <param name="switchBoard"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        private void ExportFile(NetLVSwitchboard switchBoard, String path)
        {
            // Every component block shares one running id, so all lines of a block carry the same
            // Key. The header record takes 0 and the first device block starts at 1. Overrides
            // that add a block must only advance the id when they wrote one, as the Vigirex hook
            // does through its return value.
            StreamWriter file = null;
            try
            {
                int id = 0;
                file = this.GetStreamWriter(switchBoard, path);

                this.AddLine(file, "Key", "Ident", "Val1", "Val2", null);
                // Identification record written once per file, before any device block.
                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "G", "Ecodial", "3.00", null);
                id += 1;
                foreach (var output in switchBoard.EnclosedComponentDictionary.Values)
                {
                    if (output is ElectricalNetworkComponent)
                    {
                        ElectricalNetworkComponent currentComponent = (ElectricalNetworkComponent)output;
                        Boolean hasMoreThanOne = false;
                        // A component standing for several identical devices is written once per
                        // device. Names and locations then get a zero-based suffix, so a count of
                        // 3 gives "Q1 (0)", "Q1 (1)" and "Q1 (2)".
                        if (currentComponent.ElectricalComponent.ComponentCount.Value > 1)
                        {
                            hasMoreThanOne = true;
                        }
                        // if component count is 0 , meaning the value has not assigned or is still set to default 0.
                        // Hence we are setting it to 1.
                        int numberOfLoop = currentComponent.ElectricalComponent.ComponentCount.Value;
                        // A count of 0 still exports the component once. In that case
                        // hasMoreThanOne stays false, so no suffix is added.
                        if (numberOfLoop == 0)
                        {
                            numberOfLoop = numberOfLoop + 1;
                        }
                        for (int componentId = 0; componentId < numberOfLoop; componentId++)
                        {
                            if (output is NetCircuitBreaker)
                            {
                                NetCircuitBreaker cb = output as NetCircuitBreaker;
                                var solution = cb.CurrentSolution as CircuitBreakerSolution;
                                // Breakers owned by motor or dynamic compensation feeder blocks,
                                // on either side of a transformer, are exported as motor circuit
                                // breakers. All other breakers are exported as plain breakers.
                                if (cb.OwnerFunctionalBlock != null && (cb.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.TransformerPrimaryMotorFeeders || cb.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.TransformerSecondaryMotorFeeders
                                || cb.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.TransformerPrimaryDynamicCompensationFeeders
                                || cb.OwnerFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.TransformerSecondaryDynamicCompensationFeeders || cb.OwnerFunctionalBlock.IsMotorBlock()))
                                {
                                    // Change device type for motor feeder
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "TYPE", "ECD_DISJMOTEUR", output.Id);
                                }
                                else
                                {
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "TYPE", "ECD_DISJONCTEUR", output.Id);
                                }
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "NF", cb.Name != null ? hasMoreThanOne == true ? cb.Name.DisplayedValue + " (" + componentId.ToString() + ")" : cb.Name.DisplayedValue : "", output.Id);
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "LOCAL", cb.OwnerFunctionalBlock != null && cb.OwnerFunctionalBlock.Name != null ? hasMoreThanOne == true ? cb.OwnerFunctionalBlock.Name.DisplayedValue + " (" + componentId.ToString() + ")" : cb.OwnerFunctionalBlock.Name.DisplayedValue : "", output.Id);
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "GST_ENTR", solution != null ? this.GetDatabaseCBBreakerGstEntr(solution.BddBreakerId, solution.BddTripUnitId) : "", output.Id);
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_CDECL", solution != null && solution.IProtectDesignation != null ? solution.IProtectDesignation.DisplayedValue : "", output.Id);
                                // Check if the user has prefer RCD for this
                                this.IsPRT_DIFFApplicable = cb.RcdSizingResult.CurrentSolution == null ? false : this.CheckForRCDPreference(cb.RcdSizingResult.CurrentSolution.Implementation.ToString(), cb.RcdSizingResult.CurrentSolution.Designation.ToString())? true : false;
                                this.CheckForRCD = true;
                                this.HandleRCDAddon(solution, cb, file, id);
                                // "Y" needs both a break device on the solution and a chosen RCD
                                // solution. This flag does not depend on the regional preference
                                // computed above.
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_DIFF", solution != null && solution.IBreakDevice != null && cb.RcdSizingResult != null && cb.RcdSizingResult.CurrentSolution != null ? "Y" : "N", output.Id);
                                string ecodialInstallationType = solution != null ? this.GetDatabaseCBBreakerInstallation(solution.BddBreakerId) : "";
                                string predesignedInstallationType = "";
                                // If the device is withdrawable, DEB is preferred when available.
                                // Else DIN or FIX is preferred, as per ECODial's suggestion.
                                if (solution != null)
                                {
                                    // DEB is tried first only when the component is marked
                                    // withdrawable and the chosen solution also allows it. For
                                    // example, a database value containing both "DIN" and "DEB"
                                    // gives "DEB" for such a breaker and "DIN" for any other.
                                    if (!(cb.ElectricalComponent == null) && cb.ElectricalComponent.IsWithdrawable!=null && cb.ElectricalComponent.IsWithdrawable.Value == "Yes" && solution.IsWithdrawable)
                                    {
                                        if(ecodialInstallationType.Contains("DEB"))
                                        {
                                            predesignedInstallationType = "DEB";
                                        }
                                        else if(ecodialInstallationType.Contains("DIN"))
                                        {
                                            predesignedInstallationType = "DIN";
                                        }
                                        else if(ecodialInstallationType.Contains("FIX"))
                                        {
                                            predesignedInstallationType = "FIX";
                                        }
                                        else
                                        {
                                            predesignedInstallationType = "FIX";
                                        }
                                    }
                                    else if(ecodialInstallationType.Contains("DIN"))
                                    {
                                        predesignedInstallationType = "DIN";
                                    }
                                    else if(ecodialInstallationType.Contains("FIX"))
                                    {
                                        predesignedInstallationType = "FIX";
                                    }
                                    else if(ecodialInstallationType.Contains("DEB"))
                                    {
                                        predesignedInstallationType = "DEB";
                                    }
                                    else
                                    {
                                        predesignedInstallationType = "FIX";
                                    }
                                }
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_INST", predesignedInstallationType, output.Id);
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_CAL", solution != null && solution.BreakerRating != null ? solution.BreakerRating.Value.ToString(CultureInfo.InvariantCulture) : "", output.Id);
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_PERFO", solution != null ? this.GetDatabaseCBBreakerPerfo(solution.BddBreakerId) : "", output.Id);
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_NBPPP", solution != null && solution.Poles != null ? solution.Poles.ToUpper(CultureInfo.InvariantCulture) : "", output.Id);
                                // Always written as "N" for breakers.
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_TCDE", "N", output.Id);
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_REF", solution != null && solution.IBreakDesignation != null ? solution.IBreakDesignation.DisplayedValue : "", output.Id);


                                // Closes the breaker block. Any contactor, modular contactor,
                                // thermal relay or Vigirex lines that follow get their own ids, in
                                // that order.
                                id += 1;

                                ContactorSizingResult contactorSizingResult = cb.ContactorSizingResult;
                                // A contactor is exported only when a contactor solution exists
                                // and the component is flagged as having one. The modular
                                // contactor below needs only a solution, so both can appear for
                                // the same breaker.
                                if (contactorSizingResult != null && contactorSizingResult.CurrentSolution != null && cb.ElectricalComponent != null && cb.ElectricalComponent.HasContactor != null && cb.ElectricalComponent.HasContactor.Value == true)
                                {
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "TYPE", "ECD_CONTACTEUR", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "NF", contactorSizingResult.CurrentSolution.Designation != null ? contactorSizingResult.CurrentSolution.Designation : "", output.Id);
                                    // The null check on OwnerFunctionalBlock made in the breaker
                                    // block is not repeated here. This line requires the owner
                                    // block to be set.
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "LOCAL", cb.OwnerFunctionalBlock.Name != null ? hasMoreThanOne == true ? cb.OwnerFunctionalBlock.Name.DisplayedValue + " (" + componentId.ToString() + ")" : cb.OwnerFunctionalBlock.Name.DisplayedValue : "", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_REF", contactorSizingResult.CurrentSolution.Designation != null ? contactorSizingResult.CurrentSolution.Designation : "", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "GST_ENTR", this.GetDatabaseContactorGstEntr(contactorSizingResult.CurrentSolution.ContactorDatabaseId), output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "CDE_IE", contactorSizingResult.CurrentSolution.Rating.ToString(CultureInfo.InvariantCulture), output.Id);
                                    id += 1;
                                }

                                ModularContactorSizingResult modularContactorSizingResult = cb.ModularContactorSizingResult;
                                if (modularContactorSizingResult != null && modularContactorSizingResult.CurrentSolution != null)
                                {
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "TYPE", "ECD_CONTACTEUR", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "NF", modularContactorSizingResult.CurrentSolution.ModularContactorDesignation != null ? modularContactorSizingResult.CurrentSolution.ModularContactorDesignation : "", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "LOCAL", cb.OwnerFunctionalBlock.Name != null ? hasMoreThanOne == true ? cb.OwnerFunctionalBlock.Name.DisplayedValue + " (" + componentId.ToString() + ")" : cb.OwnerFunctionalBlock.Name.DisplayedValue : "", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_REF", modularContactorSizingResult.CurrentSolution.ModularContactorDesignation != null ? modularContactorSizingResult.CurrentSolution.ModularContactorDesignation : "", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "GST_ENTR", this.GetDatabaseModularContactorGstEntr(modularContactorSizingResult.CurrentSolution.ModularContactorId), output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "CDE_IE", modularContactorSizingResult.CurrentSolution.ModularContactorRating.ToString(CultureInfo.InvariantCulture), output.Id);
                                    // The hook writes extra lines under the same id as the modular
                                    // contactor, before the id moves on.
                                    this.ExportAdditionalProperties(cb, modularContactorSizingResult, file, id);
                                    id += 1;
                                }

                                ThermalRelaySizingResult thermalRelaySizingResult = cb.ThermalRelaySizingResult;
                                if (thermalRelaySizingResult != null && thermalRelaySizingResult.CurrentSolution != null)
                                {
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "TYPE", "ECD_RELAIS", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "NF", thermalRelaySizingResult.CurrentSolution.Designation != null ? thermalRelaySizingResult.CurrentSolution.Designation : "", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "LOCAL", cb.OwnerFunctionalBlock != null && cb.OwnerFunctionalBlock.Name != null ? hasMoreThanOne == true ? cb.OwnerFunctionalBlock.Name.DisplayedValue + " (" + componentId.ToString() + ")" : cb.OwnerFunctionalBlock.Name.DisplayedValue : "", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "GST_ENTR", this.GetDatabaseThRelGstEntr(thermalRelaySizingResult.CurrentSolution.ThermalRelayDatabaseId), output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "CDE_REGTH", thermalRelaySizingResult.CurrentSolution.Ir.ToString(CultureInfo.InvariantCulture), output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "CDE_DEMAR", thermalRelaySizingResult.CurrentSolution.TripClass.ToString(CultureInfo.InvariantCulture), output.Id);
                                    id += 1;
                                }

                                // The id advances only when the override reports that it wrote a
                                // separate Vigirex block.
                                if (this.ExportSeperateVigirex(solution, cb, file, id))
                                {
                                    id += 1;
                                }
                            }
                            else if (output is NetSwitch)
                            {
                                NetSwitch sw = output as NetSwitch;
                                var solution = sw.CurrentSolution as SwitchSolution;
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "TYPE", "ECD_INTER", output.Id);
                                // Unlike breakers, switches read Name and
                                // OwnerFunctionalBlock.Name without null checks, so both must be
                                // set.
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "NF", hasMoreThanOne == true ? sw.Name.DisplayedValue + " (" + componentId.ToString() + ")" : sw.Name.DisplayedValue, output.Id);
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "LOCAL", hasMoreThanOne == true ? sw.OwnerFunctionalBlock.Name.DisplayedValue + " (" + componentId.ToString() + ")" : sw.OwnerFunctionalBlock.Name.DisplayedValue, output.Id);
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "GST_ENTR", solution != null ? this.GetDatabaseSwitchGstEntr(solution.SwitchDatabaseId) : "", output.Id);
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_INTER", solution != null && solution.Designation != null ? solution.Designation : "", output.Id);

                                // Check if the user has prefer RCD for this
                                this.IsPRT_DIFFApplicable = sw.RcdSizingResult.CurrentSolution == null ? false : this.CheckForRCDPreference(sw.RcdSizingResult.CurrentSolution.Implementation.ToString(), sw.RcdSizingResult.CurrentSolution.Designation.ToString()) ? true : false;
                                this.CheckForRCD = true;
                                this.HandleRCDAddon(solution, sw, file, id);
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_DIFF", solution != null && sw.RcdSizingResult != null && sw.RcdSizingResult.CurrentSolution != null ? "Y" : "N", output.Id);
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_CAL", solution != null ? solution.Rating.ToString(CultureInfo.InvariantCulture) : "", output.Id);
                                // The pole count is followed by "P", so 4 interrupted poles give
                                // "4P". Breakers instead pass their Poles text through as it is.
                                this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_NBP", solution != null ? solution.InterruptedPoles.ToString(CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture) + "P" : "", output.Id);
                                id += 1;

                                if (this.ExportSeperateVigirex(solution, sw, file, id))
                                {
                                    id += 1;
                                }
                            }
                            else if (output is NetFuseCombinationUnit)
                            {
                                NetFuseCombinationUnit fcu = output as NetFuseCombinationUnit;
                                FuseCombinationUnitSolution solution = fcu.CurrentSolution as FuseCombinationUnitSolution;
                                RcdSizingResult rcdSizingResult = fcu.RcdSizingResult;
                                // A fuse combination unit without a fuse carrier writes nothing,
                                // and no id is used. Fuse units get no RCD add-on or Vigirex hook.
                                if (solution != null && solution.HasFuseCarrier)
                                {
                                    // Fuse carriers are exported with the same device type as
                                    // switches.
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "TYPE", "ECD_INTER", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "NF", fcu.Name != null ? hasMoreThanOne == true ? fcu.Name.DisplayedValue + " (" + componentId.ToString() + ")" : fcu.Name.DisplayedValue : "", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "LOCAL", fcu.OwnerFunctionalBlock != null && fcu.OwnerFunctionalBlock.Name != null ? hasMoreThanOne == true ? fcu.OwnerFunctionalBlock.Name.DisplayedValue + " (" + componentId.ToString() + ")" : fcu.OwnerFunctionalBlock.Name.DisplayedValue : "", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "GST_ENTR", this.GetDatabaseFuseCarrierGstEntr(solution.FuseCarrierId), output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_INTER", solution.FuseCarrierDesignation != null ? solution.FuseCarrierDesignation : "", output.Id);

                                    // Check if the user has prefer RCD for this
                                    this.IsPRT_DIFFApplicable = fcu.RcdSizingResult.CurrentSolution == null ? false : this.CheckForRCDPreference(fcu.RcdSizingResult.CurrentSolution.Implementation.ToString(), fcu.RcdSizingResult.CurrentSolution.Designation.ToString()) ? true : false;
                                    this.CheckForRCD = true;

                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_DIFF", rcdSizingResult != null && rcdSizingResult.CurrentSolution != null ? "Y" : "N", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_CAL", solution.BreakerRating != null ? solution.BreakerRating.Value.ToString(CultureInfo.InvariantCulture) : "", output.Id);
                                    // Unlike switches, no "P" is appended here.
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_NBP", solution.FuseCarrierPolarity.InterruptedPoles.ToString(CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture), output.Id);
                                    id += 1;

                                    ContactorSizingResult contactorSizingResult = fcu.ContactorSizingResult;
                                    if (contactorSizingResult != null && contactorSizingResult.CurrentSolution != null && fcu.ElectricalComponent != null && fcu.ElectricalComponent.HasContactor != null && fcu.ElectricalComponent.HasContactor.Value == true)
                                    {
                                        this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "TYPE", "ECD_CONTACTEUR", output.Id);
                                        this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "NF", contactorSizingResult.CurrentSolution.Designation != null ? contactorSizingResult.CurrentSolution.Designation : "", output.Id);
                                        this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "LOCAL", fcu.OwnerFunctionalBlock.Name != null ? hasMoreThanOne == true ? fcu.OwnerFunctionalBlock.Name.DisplayedValue + " (" + componentId.ToString() + ")" : fcu.OwnerFunctionalBlock.Name.DisplayedValue : "", output.Id);
                                        this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "PRT_REF", contactorSizingResult.CurrentSolution.Designation != null ? contactorSizingResult.CurrentSolution.Designation : "", output.Id);
                                        this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "GST_ENTR", this.GetDatabaseContactorGstEntr(fcu.ContactorSizingResult.CurrentSolution.ContactorDatabaseId), output.Id);
                                        this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "CDE_IE", fcu.ContactorSizingResult.CurrentSolution.Rating.ToString(CultureInfo.InvariantCulture), output.Id);
                                        id += 1;
                                    }

                                    ThermalRelaySizingResult thermalRelaySizingResult = fcu.ThermalRelaySizingResult;
                                    if (thermalRelaySizingResult != null && thermalRelaySizingResult.CurrentSolution != null)
                                    {
                                        this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "TYPE", "ECD_RELAIS", output.Id);
                                        this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "NF", thermalRelaySizingResult.CurrentSolution.Designation != null ? thermalRelaySizingResult.CurrentSolution.Designation : "", output.Id);
                                        this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "LOCAL", fcu.OwnerFunctionalBlock != null && fcu.OwnerFunctionalBlock.Name != null ? hasMoreThanOne == true ? fcu.OwnerFunctionalBlock.Name.DisplayedValue + " (" + componentId.ToString() + ")" : fcu.OwnerFunctionalBlock.Name.DisplayedValue : "", output.Id);
                                        this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "GST_ENTR", this.GetDatabaseThRelGstEntr(thermalRelaySizingResult.CurrentSolution.ThermalRelayDatabaseId), output.Id);
                                        this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "CDE_REGTH", thermalRelaySizingResult.CurrentSolution.Ir.ToString(CultureInfo.InvariantCulture), output.Id);
                                        this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "CDE_DEMAR", thermalRelaySizingResult.CurrentSolution.TripClass.ToString(CultureInfo.InvariantCulture), output.Id);
                                        id += 1;
                                    }
                                }
                            }
                            else if (output is NetBts)
                            {
                                NetBts main = output as NetBts;
                                // Busway written as a named item with its location only, with no
                                // product code or ratings.
                                if (main != null)
                                {
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "TYPE", "ECD_CEP", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "NF", main.Name != null ? hasMoreThanOne == true ? main.Name.DisplayedValue + " (" + componentId.ToString() + ")" : main.Name.DisplayedValue : "", output.Id);
                                    this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "LOCAL", main.OwnerFunctionalBlock != null && main.OwnerFunctionalBlock.Name != null ? hasMoreThanOne == true ? main.OwnerFunctionalBlock.Name.DisplayedValue + " (" + componentId.ToString() + ")" : main.OwnerFunctionalBlock.Name.DisplayedValue : "", output.Id);
                                    id += 1;
                                }
                            }
                            else if (output is NetBusbar)
                            {
                                NetBusbar busbar = output as NetBusbar;
                                if (busbar != null)
                                {
                                    // A busbar exports one busway line for every terminal whose
                                    // connection has a busway on either end. The input side is
                                    // checked first, so a connection with busways on both ends is
                                    // counted once.
                                    foreach (Terminal terminal in busbar.AllTerminals.Values)
                                    {
                                        if (terminal.ConnectedConnection != null && terminal.ConnectedConnection.NetworkComponentInput is NetBts)
                                        {
                                            this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "TYPE", "ECD_CEP", output.Id);
                                            this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "NF", terminal.ConnectedConnection.NetworkComponentInput.Name != null ? terminal.ConnectedConnection.NetworkComponentInput.Name.DisplayedValue : "", output.Id);
                                            // The location is the busway's own block, as for an
                                            // enclosed busway.
                                            this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "LOCAL", terminal.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock != null && terminal.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock.Name != null ? hasMoreThanOne == true ? terminal.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock.Name.DisplayedValue + " (" + componentId.ToString() + ")" : terminal.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock.Name.DisplayedValue : "", output.Id);
                                            id += 1;
                                        }
                                        else if (terminal.ConnectedConnection != null && terminal.ConnectedConnection.NetworkComponentOutput is NetBts)
                                        {
                                            this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "TYPE", "ECD_CEP", output.Id);
                                            this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "NF", terminal.ConnectedConnection.NetworkComponentOutput.Name != null ? terminal.ConnectedConnection.NetworkComponentOutput.Name.DisplayedValue : "", output.Id);
                                            this.AddLine(file, id.ToString(CultureInfo.InvariantCulture), "C", "LOCAL", terminal.ConnectedConnection.NetworkComponentOutput.OwnerFunctionalBlock != null && terminal.ConnectedConnection.NetworkComponentOutput.OwnerFunctionalBlock.Name != null ? hasMoreThanOne == true ? terminal.ConnectedConnection.NetworkComponentOutput.OwnerFunctionalBlock.Name.DisplayedValue + " (" + componentId.ToString() + ")" : terminal.ConnectedConnection.NetworkComponentOutput.OwnerFunctionalBlock.Name.DisplayedValue : "", output.Id);
                                            id += 1;
                                        }

                                    }
                                }
                            }
                        }
                    }
                }

                // On success the writer is closed after the last block. On any exception it is
                // closed and the exception is rethrown, so callers still see the failure. A partly
                // written file is left on disk.
                if (file != null)
                {
                    file.Close();
                }
            }
            catch (Exception)
            {
                if (file != null)
                {
                    file.Close();
                }
                throw;
            }
        }

        /// <summary>
        /// Reads the regional RcdDisplayResult.xml from "..\param\&lt;regulation area&gt;" relative
        /// to the assembly folder. The child element named after the RCD technology decides the
        /// result. "Yes" returns true and "No" returns false straight away. Otherwise its Value
        /// children list designations, and the result is true only when the given designation is
        /// not among them. When several ExportToRapsodie elements are present, the last one
        /// decides. The list keeps values collected from earlier elements. A missing technology
        /// element makes Element return null and the comparison throws.
        /// </summary>
        protected Boolean CheckForRCDPreference(string RCDTechnology, string Designation)
        {
            XmlDocument doc = new XmlDocument();
            var results = new List<string>();
            // CodeBase is a URI: its local path gives the folder, and the separators are the system's.
            string path = System.IO.Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            String regulation = ElectricalResourcesResources.Instance.RegulationAreaSetting;
            var elements = XElement.Load(System.IO.Path.Combine(path, ("..\\param\\" + regulation + "\\RcdDisplayResult.xml").Replace('\\', System.IO.Path.DirectorySeparatorChar))).Elements("ExportToRapsodie");
            Boolean result = false;
            if (elements != null)
            {
                foreach (XElement element in elements)
                {
                    if (element.Element(RCDTechnology).Value.ToString() == "Yes")
                    {
                        // No need to export as RCD needed in that case
                        return true;
                    }
                    else if (element.Element(RCDTechnology).Value.ToString() == "No")
                    {
                        // Export as RCD option present in that case
                        return false;
                    }
                    // The whole element, including its tag, is reparsed so that its Value nodes
                    // can be enumerated.
                    string ecodialRCDValues = element.Element(RCDTechnology).ToString();
                    doc.LoadXml(ecodialRCDValues);
                    foreach (XmlNode childNode in doc.GetElementsByTagName("Value"))
                    {
                        results.Add(childNode.InnerText.ToString());
                    }
                    if (results.Any(x => x.ToString() == Designation) ? false : true)
                        result = true;
                    else
                        result = false;
                }
            }
            return result;
        }

        #region Database access

        /// <summary>
        /// Builds the breaker product code from the breaker and trip unit ids, using positional "?"
        /// parameters that bind in the order they are added. The code column is chosen in priority
        /// order. The one- or two-pole code comes first, when poles are 2 or fewer and that code is
        /// not blank. Then the motor mechanism code, then the BCH-only code, and finally the
        /// generic code. In this database, -1 is the true value of a boolean column. The result
        /// column is always named GST_ENTR, so callers must pass that name as data. The result is
        /// "" when there is no row or the value is null. Only the first row is read.
        /// </summary>
        protected string GetCBDatabaseData(int id, int tripUnitId, string table, string data)
        {
            String result = "";

            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            string query = @"
                SELECT
                                IIF(C.InterruptedPoles<=2 AND TRIM(CBL.GST_ENTR_UNIBI)<>'',CBL.GST_ENTR_UNIBI,IIF(C.MotorMechanism=-1 AND TRIM(CBL.GST_ENTR_MOT)<>'', CBl.GST_ENTR_MOT,IIF(C.OnlyBCH=-1 AND TRIM(CBL.GST_ENTR_BCH)<>'', CBl.GST_ENTR_BCH,CBL.GST_ENTR))) AS GST_ENTR
                FROM
                    CBLink CBL,
                    CircuitBreaker CB,
                    CBBreaker C
                WHERE 
                CBL.CBLinkID = CB.CBLinkID 
                AND CB.CBBreakerid = C.CBBreakerid
                AND CB.CBBreakerid = ?
                AND CB.CBTripunitID = ?
        ;";

            IDbDataParameter breakerIdParam = KernelManager.CreateDBDataParameter("breakerIdParam", id);
            IDbDataParameter tripUnitIdParam = KernelManager.CreateDBDataParameter("tripUnitIdParam", tripUnitId);
            parameters.Add(breakerIdParam);
            parameters.Add(tripUnitIdParam);

            DataTable tabel = KernelManager.ExecuteQueryToDataTable(query, parameters);
            if (tabel != null && tabel.Rows.Count > 0)
            {
                DataRow row = tabel.Rows[0];
                if (row != null && row[data] != DBNull.Value)
                {
                    result = Convert.ToString(row[data], CultureInfo.InvariantCulture);
                }
            }
            return result;
        }

        /// <summary>
        /// Change ecodial breaker data to product code based on database id
        /// preparation of the database query
        /// </summary>
        /// <param name="id"></param>
        /// <param name="table"></param>
        /// <param name="data"></param>
        /// <param name="columnName"></param>
        /// <returns></returns>
        protected string GetDatabaseData(int id, string table, string data, string columnName = null)
        {
            String result = "";

            List<IDbDataParameter> parameters = new List<IDbDataParameter>();

            string query = @"
                    SELECT " + table + "." + data + @"
                    FROM " + table + @" 
                    WHERE " + table + "Id = ?;";

            // when we do not use ext tables
            if(columnName != null)
            {
                query = @"
                    SELECT " + table + "." + data + @"
                    FROM " + table + @" 
                    WHERE " + columnName + " = ?;";
            }

            IDbDataParameter idParam = KernelManager.CreateDBDataParameter("idParam", id);
            parameters.Add(idParam);

            DataTable tabel = KernelManager.ExecuteQueryToDataTable(query, parameters);
            if (tabel != null && tabel.Rows.Count > 0)
            {
                DataRow row = tabel.Rows[0];
                if (row != null && row[data] != DBNull.Value)
                {
                    result = Convert.ToString(row[data], CultureInfo.InvariantCulture);
                }
            }
            return result;
        }

        #endregion
        #endregion
    }
}
