using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Controller;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    public partial class TranslateTag : IDataReferenceResolver
    {
        private void initializeReportElementLists()
        {
            // Initialization

            listElectricalNetworkComponent = new Dictionary<string, Dictionary<int, NetworkItem>>();

            globalRcdList = new Dictionary<Guid, RcdDisplayResult>();
            globalModularContactorList = new Dictionary<Guid, ModularContactorDisplayResult>();
            globalContactorList = new Dictionary<Guid, ContactorDisplayResult>();
            globalThermalRelayList = new Dictionary<Guid, ThermalRelayDisplayResult>();
            globalSoftStarterList = new Dictionary<Guid, SoftStarterDisplayResult>();
            globalNetCableList = new Dictionary<Guid, NetCable>();

            // A functionalBlocks list that is already set is kept as is. Only a null list is
            // filled with every functional block of the current network.
            if (functionalBlocks == null)
            {
                functionalBlocks = project.CurrentElectricalNetwork.FunctionalBlocks.Keys.ToList();
            }

            List<Guid> ccs = new List<Guid>();

            foreach (Guid functionalBlockKey in functionalBlocks)
            {
                FunctionalBlock functionalBlock = project.CurrentElectricalNetwork.GetFunctionalBlock(functionalBlockKey);
                // An empty functionalBlockIdentifier means every functional block is reported.
                // Otherwise only the block with that id is reported.
                if ((functionalBlockIdentifier == Guid.Empty) || (functionalBlockIdentifier == functionalBlock.Id))
                {
                    if (SRPReportGenerator.IsFunctionalBlockCanBePreviewed(project, functionalBlock.Id))
                    {
                        // Functional Block
                        ReportFunctionalBlock reportFunctionalBlock = new ReportFunctionalBlock(functionalBlock);
                        reportFunctionalBlockList.AddReportElement(reportFunctionalBlock);

                        foreach (ElectricalNetworkComponent electricalComponent in functionalBlock.ElectricalComponents.Values)
                        {
                            // Busbars, busbar distributions and UPS units have their upstream and
                            // downstream breakers and RCDs gathered before the filters below. The
                            // exploitation-mode dictionaries read by the selectivity section
                            // depend on this step.
                            if (electricalComponent is NetBusbar || electricalComponent is NetBtsDistribution || electricalComponent is NetUps)
                            {
                                RetrieveUpstreamCircuitBreaker(electricalComponent);
                                RetrieveDownstreamCircuitBreaker(electricalComponent);

                                RetrieveUpstreamRcd(electricalComponent);
                                RetrieveDownstreamRcd(electricalComponent);
                            }
                            ReportElectricalNetworkComponent rePortElectricalNetworkComponent = new ReportElectricalNetworkComponent(electricalComponent);
                            reportFunctionalBlock.Add(rePortElectricalNetworkComponent);
                            reportElectricalNetworkComponentBlockList.AddReportElement(rePortElectricalNetworkComponent);
                            
                            NetCircuitBreaker netCircuitBreaker = electricalComponent as NetCircuitBreaker;
                            // Circuit breakers, fuse combination units, cables and busbar trunking
                            // whose change choice is Advisor stay in the functional block's report
                            // but are left out of the per-type component lists.
                            if (netCircuitBreaker != null && netCircuitBreaker.ElectricalComponent.ComponentChangeChoice.Value == SwitchgearChoice.Advisor.ToString())
                            {
                                continue;
                            }

                            NetFuseCombinationUnit netFuseCombinationUnit = electricalComponent as NetFuseCombinationUnit;
                            if (netFuseCombinationUnit != null && netFuseCombinationUnit.ElectricalComponent.ComponentChangeChoice.Value == SwitchgearChoice.Advisor.ToString())
                            {
                                continue;
                            }

                            NetCable netCable = electricalComponent as NetCable;
                            if (netCable != null && netCable.ElectricalComponent.ComponentChangeChoice.Value == WiringSystemChoice.Advisor.ToString())
                            {
                                continue;
                            }

                            NetBts netBts = electricalComponent as NetBts;
                            if (netBts != null && netBts.ElectricalComponent.ComponentChangeChoice.Value == WiringSystemChoice.Advisor.ToString())
                            {
                                continue;
                            }

                            string type = electricalComponent.GetType().Name;
                            if (!listElectricalNetworkComponent.ContainsKey(type))
                            {
                                listElectricalNetworkComponent.Add(type, new Dictionary<int, NetworkItem>());
                            }
                            // The key is the bucket's current count, so each type's entries are
                            // numbered 0, 1, 2... in insertion order. This holds only while
                            // nothing is removed from a bucket.
                            listElectricalNetworkComponent[type].Add(listElectricalNetworkComponent[type].Count, electricalComponent);
                            NetCircuitBreaker ccr = electricalComponent as NetCircuitBreaker;
                            if (ccr != null)
                            {
                                ccs.Add(ccr.Id);
                            }
                        }
                    }
                }
            }

            // Switchboards are added after the functional-block pass, so each switchboard type's
            // indices follow any components of that type collected above.
            foreach (NetLVSwitchboard swb in switchBoards)
            {
                string type = swb.GetType().Name;
                if (!listElectricalNetworkComponent.ContainsKey(type))
                {
                    listElectricalNetworkComponent.Add(type, new Dictionary<int, NetworkItem>());
                }
                listElectricalNetworkComponent[type].Add(listElectricalNetworkComponent[type].Count, swb);
            }

            if (listElectricalNetworkComponent.ContainsKey("NetCable"))
            {
                SortedDictionary<double, NetworkItem> sortedCables = new SortedDictionary<double, NetworkItem>();
                foreach (NetCable nc in listElectricalNetworkComponent["NetCable"].Values)
                {
                    // Each cable is keyed on its negated length, so the ascending SortedDictionary
                    // yields cables longest first. Equal lengths would collide on the key, so
                    // 0.001 is added until the key is free. Two 25.0 cables become keys -25.0 and
                    // -25.001, and the second one sorts after the first.
                    double add = 0;
                    while (sortedCables.ContainsKey(-(nc.ElectricalComponent.Length.Value + add)))
                    {
                        add += 0.001;
                    }
                    sortedCables.Add(-(nc.ElectricalComponent.Length.Value + add), nc);
                }
                // The type bucket is rebuilt with dense keys 0..n-1 in length order, so a later
                // read by index gets cables longest first.
                listElectricalNetworkComponent["NetCable"].Clear();
                int i = 0;
                foreach (NetworkItem nc in sortedCables.Values)
                {
                    listElectricalNetworkComponent["NetCable"].Add(i++, nc);
                }
            }
           

            // Busbar feeders are cleared and rebuilt on each call, for busbars, distribution
            // trunking and lighting trunking in that order.
            reportNetBusbarFeederList.Clear();
            buildBusbarFeedersForComponentType("NetBusbar");
            buildBusbarFeedersForComponentType("NetBtsDistribution");
            buildBusbarFeedersForComponentType("NetBtsLighting");
            
            exploitationModeDictionnary = new Dictionary<int, ExploitationMode>();
            int j = 0;
            // Operating modes are indexed 0..n-1 in the order the network's dictionary enumerates
            // them.
            foreach (ExploitationMode exploitationMode in project.CurrentElectricalNetwork.ExploitationModeDictionary.Values)
            {
                exploitationModeDictionnary.Add(j++, exploitationMode);
                // currentExploitationModeDictionaryIndex is set only when a mode matches
                // currentExploitationMode. With no match, it keeps the value it had before this
                // method ran.
                if (currentExploitationMode == exploitationMode.Id)
                {
                    currentExploitationModeDictionaryIndex = j-1;
                }
            }

            // The sorted cable list is rebuilt only when the whole network is reported. A report
            // for a single functional block keeps the previous reportNetCableSortedList.
            if ((functionalBlockIdentifier == Guid.Empty) && (listElectricalNetworkComponent.ContainsKey("NetCable")))
            {
                reportNetCableSortedList = ElectricalComponentFinder.GetListCableSorted(new List<NetworkItem>(listElectricalNetworkComponent["NetCable"].Values));
            }

            exploitationModeDictionnaryForDiscrimination = new Dictionary<int, ExploitationMode>();
            exploitationModeDictionnaryForRcdDiscrimination = new Dictionary<int, ExploitationMode>();
            listProtectionCoupleForDiscrimination = new Dictionary<string, Dictionary<int, ProtectionCouple>>();
            listRcdCoupleForDiscrimination = new Dictionary<string, Dictionary<int, RcdCouple>>(); 
            // Without a selectivity controller, both couple lists and both discrimination mode
            // maps are left empty. They are never null, since they are created just above.
            if (project.NetworkSelectivityController != null)
            {
                int protectionCoupleCounter = 0;
                foreach (Guid exploitationModeId in project.NetworkSelectivityController.SelectivityNetworkDictionary.Keys)
                {
                    // The name ProtectionCouple{n} uses the counter of modes kept so far, not the
                    // position of the current mode. A mode that contributes no couple does not use
                    // up a number, so the names stay contiguous and line up with
                    // exploitationModeDictionnaryForDiscrimination.
                    string nameprotectionCouple = String.Format(CultureInfo.InvariantCulture, "ProtectionCouple{0}", protectionCoupleCounter);
                    bool draw = true;

                    foreach (Guid idComponent in project.NetworkSelectivityController.SelectivityNetworkDictionary[exploitationModeId].Keys)
                    {
                        List<ProtectionCouple> protectionCouples = project.NetworkSelectivityController.SelectivityNetworkDictionary[exploitationModeId][idComponent];
                        // Only the first couple in each component's list is examined. A component
                        // with an empty list adds nothing.
                        if (protectionCouples.Count == 0)
                        {
                            continue;
                        }
                        
                        ProtectionCouple pc = protectionCouples[0];
                        List<string> alreadyUseProtectionCouple = new List<string>();

                        switch (pc.Selectivity)
                        {
                            // The kernel's Limited and None stand for the partial and backup
                            // states, its Total for TotalBackEnd.
                            case SelectivityStates.Limited:
                            case SelectivityStates.None:
                            case SelectivityStates.Partial:
                            case SelectivityStates.PartialAtIn:
                            case SelectivityStates.PartialAtIr:
                            case SelectivityStates.BackupTest:
                            case SelectivityStates.FullBackup:
                            case SelectivityStates.FullBackupAtIn:
                                // For the partial and backup states, a couple is kept in three
                                // cases. In the first, its upstream device is an upstream breaker
                                // of this mode and its downstream device is a downstream breaker.
                                // In the second, its upstream device is an upstream breaker, the
                                // downstream device is also an upstream breaker, and both sit in
                                // source blocks. In the third, only the downstream device is a
                                // downstream breaker of the mode.
                                if ((pc.UpStreamProtection != null) && (_upstreamCircuitBreakerExploitationDictionary.ContainsKey(exploitationModeId)) &&
                                   (_upstreamCircuitBreakerExploitationDictionary[exploitationModeId].Contains(pc.UpStreamProtection.DesignElectricalNetworkComponent.Id)))
                                {
                                    if ((pc.DownStreamProtection != null) && (_downstreamCircuitBreakerExploitationDictionary.ContainsKey(exploitationModeId)) &&
                                       (_downstreamCircuitBreakerExploitationDictionary[exploitationModeId].Contains(pc.DownStreamProtection.DesignElectricalNetworkComponent.Id)))
                                    {
                                        if (!listProtectionCoupleForDiscrimination.ContainsKey(nameprotectionCouple))
                                        {
                                            listProtectionCoupleForDiscrimination.Add(nameprotectionCouple, new Dictionary<int, ProtectionCouple>());
                                        }
                                        listProtectionCoupleForDiscrimination[nameprotectionCouple].Add(listProtectionCoupleForDiscrimination[nameprotectionCouple].Count, pc);
                                        draw = false;
                                    }
                                    else if ((pc.DownStreamProtection != null) && (_upstreamCircuitBreakerExploitationDictionary[exploitationModeId].Contains(pc.DownStreamProtection.DesignElectricalNetworkComponent.Id)) &&
                                        (pc.UpStreamProtection.DesignElectricalNetworkComponent.OwnerFunctionalBlock.IsSourceBlock()) &&
                                        (pc.DownStreamProtection.DesignElectricalNetworkComponent.OwnerFunctionalBlock.IsSourceBlock()))
                                    {
                                        if (!listProtectionCoupleForDiscrimination.ContainsKey(nameprotectionCouple))
                                        {
                                            listProtectionCoupleForDiscrimination.Add(nameprotectionCouple, new Dictionary<int, ProtectionCouple>());
                                        }

                                        listProtectionCoupleForDiscrimination[nameprotectionCouple].Add(listProtectionCoupleForDiscrimination[nameprotectionCouple].Count, pc);
                                        draw = false;
                                    }
                                }
                                else if ((pc.DownStreamProtection != null) && (_downstreamCircuitBreakerExploitationDictionary.ContainsKey(exploitationModeId)) &&
                                    (_downstreamCircuitBreakerExploitationDictionary[exploitationModeId].Contains(pc.DownStreamProtection.DesignElectricalNetworkComponent.Id)))
                                {

                                    if (!listProtectionCoupleForDiscrimination.ContainsKey(nameprotectionCouple))
                                    {
                                        listProtectionCoupleForDiscrimination.Add(nameprotectionCouple, new Dictionary<int, ProtectionCouple>());
                                    }
                                    listProtectionCoupleForDiscrimination[nameprotectionCouple].Add(listProtectionCoupleForDiscrimination[nameprotectionCouple].Count, pc);
                                    draw = false;
                                }
                                break;

                            // For TotalBackEnd, a couple is kept only when its downstream device
                            // is an upstream breaker of this mode and lies in a source block.
                            case SelectivityStates.Total:
                            case SelectivityStates.TotalBackEnd:
                                if ((pc.DownStreamProtection != null) && (_upstreamCircuitBreakerExploitationDictionary.ContainsKey(exploitationModeId)) &&
                                    (_upstreamCircuitBreakerExploitationDictionary[exploitationModeId].Contains(pc.DownStreamProtection.DesignElectricalNetworkComponent.Id)) &&
                                    (pc.DownStreamProtection.DesignElectricalNetworkComponent.OwnerFunctionalBlock.IsSourceBlock()))
                                {
                                    if (!listProtectionCoupleForDiscrimination.ContainsKey(nameprotectionCouple))
                                    {
                                        listProtectionCoupleForDiscrimination.Add(nameprotectionCouple, new Dictionary<int, ProtectionCouple>());
                                    }

                                    listProtectionCoupleForDiscrimination[nameprotectionCouple].Add(listProtectionCoupleForDiscrimination[nameprotectionCouple].Count, pc);
                                    draw = false;
                                }
                                break;
                        }
                    }

                    // A mode is registered under the counter only after at least one couple was
                    // kept for it. This keeps the counter and the couple names in step.
                    if (!draw)
                    {
                        // The mode is looked up in the current network by its selectivity key. The
                        // key must exist there, or the indexer throws.
                        exploitationModeDictionnaryForDiscrimination.Add(protectionCoupleCounter, project.CurrentElectricalNetwork.ExploitationModeDictionary[exploitationModeId]);
                        protectionCoupleCounter++;
                    }
                }

                int rcdCoupleCounter = 0;
                foreach (Guid exploitationModeId in project.NetworkSelectivityController.RcdSelectivityNetworkDictionary.Keys)
                {
                    string nameRcdCouple = String.Format(CultureInfo.InvariantCulture, "RcdCouple{0}", rcdCoupleCounter);
                    bool draw = true;

                    foreach (Guid idComponent in project.NetworkSelectivityController.RcdSelectivityNetworkDictionary[exploitationModeId].Keys)
                    {
                        RcdCouple rcdCouple = project.NetworkSelectivityController.RcdSelectivityNetworkDictionary[exploitationModeId][idComponent];
                        // alreadyUseRcdCouple is recreated for every component, so the check below
                        // never finds an earlier id and every couple reaches the switch.
                        List<string> alreadyUseRcdCouple = new List<string>();
                        string idRcdCouple;
                        // The couple id combines the selectivity state with the ids of whichever
                        // RCDs are present. With neither RCD present, it is the state alone.
                        if (rcdCouple.UpStreamRcd == null && rcdCouple.DownStreamRcd != null)
                        {
                            idRcdCouple = String.Format(CultureInfo.InvariantCulture, "{0}{1}", rcdCouple.Selectivity, rcdCouple.DownStreamRcd.Id);
                        }
                        else if (rcdCouple.DownStreamRcd == null && rcdCouple.UpStreamRcd != null)
                        {
                            idRcdCouple = String.Format(CultureInfo.InvariantCulture, "{0}{1}", rcdCouple.Selectivity, rcdCouple.UpStreamRcd.Id);
                        }
                        else if (rcdCouple.DownStreamRcd != null && rcdCouple.UpStreamRcd != null)
                        {
                            idRcdCouple = String.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", rcdCouple.Selectivity, rcdCouple.UpStreamRcd.Id, rcdCouple.DownStreamRcd.Id);
                        }
                        else
                        {
                            idRcdCouple = String.Format(CultureInfo.InvariantCulture, "{0}", rcdCouple.Selectivity);
                        }
                        if (!alreadyUseRcdCouple.Contains(idRcdCouple))
                        {
                            alreadyUseRcdCouple.Add(idRcdCouple);

                            switch (rcdCouple.Selectivity)
                            {
                                case SelectivityStates.Partial:
                                case SelectivityStates.PartialAtIn:
                                case SelectivityStates.PartialAtIr:
                                case SelectivityStates.BackupTest:
                                case SelectivityStates.FullBackup:
                                case SelectivityStates.FullBackupAtIn:
                                    // The membership tests use the electrical components that
                                    // carry the RCDs, while the null checks are on the RCDs
                                    // themselves. The cases kept follow the same pattern as the
                                    // protection couples.
                                    if ((rcdCouple.UpStreamRcd != null) && (_upstreamRcdExploitationDictionary.ContainsKey(exploitationModeId)) &&
                                       (_upstreamRcdExploitationDictionary[exploitationModeId].Contains(rcdCouple.UpStreamElectricalComponent.Id)))
                                    {
                                        if ((rcdCouple.DownStreamRcd != null) && (_downstreamRcdExploitationDictionary.ContainsKey(exploitationModeId)) &&
                                           (_downstreamRcdExploitationDictionary[exploitationModeId].Contains(rcdCouple.DownStreamElectricalComponent.Id)))
                                        {
                                            if (!listRcdCoupleForDiscrimination.ContainsKey(nameRcdCouple))
                                            {
                                                listRcdCoupleForDiscrimination.Add(nameRcdCouple, new Dictionary<int, RcdCouple>());
                                            }
                                            listRcdCoupleForDiscrimination[nameRcdCouple].Add(listRcdCoupleForDiscrimination[nameRcdCouple].Count, rcdCouple);
                                            draw = false;
                                        }
                                        else if ((_upstreamRcdExploitationDictionary[exploitationModeId].Contains(rcdCouple.DownStreamElectricalComponent.Id)) &&
                                            (rcdCouple.UpStreamElectricalComponent.OwnerFunctionalBlock.IsSourceBlock()) &&
                                            (rcdCouple.DownStreamElectricalComponent.OwnerFunctionalBlock.IsSourceBlock()))
                                        {
                                            if (!listRcdCoupleForDiscrimination.ContainsKey(nameRcdCouple))
                                            {
                                                listRcdCoupleForDiscrimination.Add(nameRcdCouple, new Dictionary<int, RcdCouple>());
                                            }

                                            listRcdCoupleForDiscrimination[nameRcdCouple].Add(listRcdCoupleForDiscrimination[nameRcdCouple].Count, rcdCouple);
                                            draw = false;
                                        }
                                    }
                                    else if ((rcdCouple.DownStreamRcd != null) && (_downstreamRcdExploitationDictionary.ContainsKey(exploitationModeId)) &&
                                        (_downstreamRcdExploitationDictionary[exploitationModeId].Contains(rcdCouple.DownStreamElectricalComponent.Id)))
                                    {

                                        if (!listRcdCoupleForDiscrimination.ContainsKey(nameRcdCouple))
                                        {
                                            listRcdCoupleForDiscrimination.Add(nameRcdCouple, new Dictionary<int, RcdCouple>());
                                        }
                                        listRcdCoupleForDiscrimination[nameRcdCouple].Add(listRcdCoupleForDiscrimination[nameRcdCouple].Count, rcdCouple);
                                        draw = false;
                                    }
                                    break;

                                // For TotalBackEnd, a couple needs a downstream RCD. It is kept
                                // when the downstream component is a downstream RCD holder of this
                                // mode, or when it is an upstream holder inside a source block.
                                case SelectivityStates.TotalBackEnd:
                                    if (rcdCouple.DownStreamRcd != null)
                                    {
                                        if ((_downstreamRcdExploitationDictionary.ContainsKey(exploitationModeId)) &&
                                        (_downstreamRcdExploitationDictionary[exploitationModeId].Contains(rcdCouple.DownStreamElectricalComponent.Id)))
                                        {
                                            if (!listRcdCoupleForDiscrimination.ContainsKey(nameRcdCouple))
                                            {
                                                listRcdCoupleForDiscrimination.Add(nameRcdCouple, new Dictionary<int, RcdCouple>());
                                            }
                                            listRcdCoupleForDiscrimination[nameRcdCouple].Add(listRcdCoupleForDiscrimination[nameRcdCouple].Count, rcdCouple);
                                            draw = false;
                                        }
                                        else if ((_upstreamRcdExploitationDictionary.ContainsKey(exploitationModeId)) &&
                                        (_upstreamRcdExploitationDictionary[exploitationModeId].Contains(rcdCouple.DownStreamElectricalComponent.Id)) &&
                                        (rcdCouple.DownStreamElectricalComponent.OwnerFunctionalBlock.IsSourceBlock()))
                                        {
                                            if (!listRcdCoupleForDiscrimination.ContainsKey(nameRcdCouple))
                                            {
                                                listRcdCoupleForDiscrimination.Add(nameRcdCouple, new Dictionary<int, RcdCouple>());
                                            }

                                            listRcdCoupleForDiscrimination[nameRcdCouple].Add(listRcdCoupleForDiscrimination[nameRcdCouple].Count, rcdCouple);
                                            draw = false;
                                        }
                                    }
                                    break;
                            }
                        }
                    }

                    // As with protection couples, RcdCouple{n} and
                    // exploitationModeDictionnaryForRcdDiscrimination share a counter that
                    // advances only for modes with a kept couple.
                    if (!draw)
                    {
                        exploitationModeDictionnaryForRcdDiscrimination.Add(rcdCoupleCounter, project.CurrentElectricalNetwork.ExploitationModeDictionary[exploitationModeId]);
                        rcdCoupleCounter++;
                    }
                }
            }
        }
    }
}
