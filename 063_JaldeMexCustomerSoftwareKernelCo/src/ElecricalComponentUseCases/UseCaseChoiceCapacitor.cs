using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using CapacitorSizingResult = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.CapacitorSizingResult;


namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
    public class UseCaseChoiceCapacitor : UseCaseChoiceElectricalComponent
    {
        public UseCaseChoiceCapacitor(KernelController theParentController) : base(theParentController) { }

        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // The first launch parameter must be a Capacitor; it is looked up by id to find its
            // node in the current network.
            var capacitor = launchParameters[0] as Capacitor;
            var netCapacitor =
                ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(capacitor.Id) as NetCapacitor;
            bool useCaseAccomplished = UseCaseTreatment(netCapacitor);
            // The launch is recorded for rollback only when the treatment succeeded and rollback
            // tracking is on, so failed runs are never replayed.
            if (useCaseAccomplished && ParentController.IsUseCaseRollBackTrackingEnabled)
            {
                UseCaseChoiceElectricalComponentLaunchParameters launchParam = new UseCaseChoiceElectricalComponentLaunchParameters(capacitor);
                ParentController.UseCaseTransactionList.Add(new UseCaseLaunch(this, launchParam));
            }
            return useCaseAccomplished;
        }

        /// <summary>
        /// Sizes one capacitor node. Returns false only when the node is missing; every sizing
        /// result, including failures, counts as accomplished.
        /// </summary>
        protected virtual bool UseCaseTreatment(NetCapacitor netCapacitor)
        {
            var useCaseAccomplished = true;
            if (netCapacitor == null)
            {
                return false;
            }
            var aCapacitor = netCapacitor.ElectricalComponent as Capacitor;
            // delete Association Management
            foreach (ExploitationMode currentExploitationMode in netCapacitor.OwnerElectricalNetwork.ExploitationModeDictionary.Values)
            {
                netCapacitor.UnsubscribeToElectricalComponentEvent(currentExploitationMode.Id);
            }
            // end of Delete Association Management

            var function = ElectricalEquipmentSizingFactory.Instance.CreateCapacitorSizingController();

            // The total reactive power must be computed first, because
            // TotalReactivePowerToCompensate is read from the capacitor when the wishes are built.
            netCapacitor.ComputeTotalReactivePowerToCompensate();
            double pollution = netCapacitor.ComputePollution();
            int networkFrequency = netCapacitor.OwnerElectricalNetwork.ElectricalDistributionSolutionItem.Frequency.Value;
            // Enum.Parse throws if the installation type text is not a CapacitorInstallationType
            // member name.
            var targetInstallationType = (CapacitorInstallationType)Enum.Parse(typeof(CapacitorInstallationType), aCapacitor.InstallationType.Value);
            var capacitorType = netCapacitor.CapacitorType;
            var capacitorNature = netCapacitor.ComputeNature();

            // sizing
            var capacitorSizingWishes = new CapacitorSizingWishes(
                aCapacitor,
                netCapacitor.Id,
                aCapacitor.Vr.Value,
                networkFrequency,
                capacitorNature,
                capacitorType,
                aCapacitor.TotalReactivePowerToCompensate.Value,
                targetInstallationType,
                netCapacitor.DownstreamReactivePower,
                aCapacitor.UpstreamReactivePowerToCompensate.Value,
                netCapacitor.ActivePower,
                pollution);
            CapacitorSizingResult result = function.Sizing(capacitorSizingWishes);

            // Previous solutions, messages and displayed results are cleared before any branch
            // runs, so a new result never mixes with old ones.
            netCapacitor.SizingResult.SolutionList.Clear();
            netCapacitor.SizingResult.SizingMessageCollection.Clear();
            netCapacitor.DisplayedResult.SetNoResults();

            // Results other than Ok, NoSizingRequired and the explicit
            // out-of-range/failure cases fall to the default branch, which clears the current
            // solution without posting a message.
            switch (result)
            {
                case CapacitorSizingResult.NoSolutionFound:
                case CapacitorSizingResult.NoCapacitorFetchedFromDatabase:
                case CapacitorSizingResult.NoSolutionForVoltage:
                case CapacitorSizingResult.NoSolutionForFrequency:
                case CapacitorSizingResult.NoSolutionForNature:
                case CapacitorSizingResult.NoSolutionForType:
                    // This null check comes after SolutionList and SizingMessageCollection were
                    // already cleared above, so those calls would already have dereferenced
                    // SizingResult if it were null.
                    if (netCapacitor.SizingResult == null)
                    {
                        netCapacitor.CreateNewSizingResult();
                    }
                    netCapacitor.SizingResult.CurrentSolution = null;

                    // On failure a placeholder solution is still built, carrying only the
                    // requested total reactive power, so the capacitor keeps a value to show and
                    // the user can still choose manually.
                    var capacitorSol = new CapacitorSolution();
                    capacitorSol.ReactivePowerInstalled = aCapacitor.TotalReactivePowerToCompensate.Value;
                    var sol = new[] {capacitorSol};

                    // The placeholder is added to the list only when the sizing function produced
                    // a solution list, even an empty one; otherwise CurrentSolution is set but the
                    // list stays empty.
                    if (function.CapacitorSolutions != null)
                    {
                        netCapacitor.SizingResult.SolutionList.AddRange(sol);
                    }

                    // The node's current solution is set directly, while the sizing result's own
                    // CurrentSolution was just reset to null.
                    netCapacitor.CurrentSolution = capacitorSol;
                    netCapacitor.DisplayedResult.IsManualChoiceEnabled = true;

                    var displayResult = netCapacitor.DisplayedResult as CapacitorDisplayResult;
                    if (displayResult != null)
                    {
                        displayResult.DisplayCapacitorSolutionProperties(false);
                    }

                    break;

                case CapacitorSizingResult.Ok:
                    // On success the solution properties are shown, unlike the failure branches,
                    // which hide them.
                    var castedResultItemDisplayed = netCapacitor.DisplayedResult as CapacitorDisplayResult;
                    if (castedResultItemDisplayed != null)
                    {
                        castedResultItemDisplayed.DisplayCapacitorSolutionProperties(true);
                    }

                    if (netCapacitor.SizingResult == null)
                    {
                        netCapacitor.CreateNewSizingResult();
                    }
                    netCapacitor.SizingResult.CurrentSolution = null;

                    if (function.CapacitorSolutions != null)
                    {
                        // ToArray copies the candidates, so later changes to the sizing function's
                        // list do not alter the stored solution list.
                        netCapacitor.SizingResult.SolutionList.AddRange(function.CapacitorSolutions.ToArray());
                    }

                    netCapacitor.CurrentSolution = function.CapacitorSolution;
                    netCapacitor.DisplayedResult.IsManualChoiceEnabled = true;

                    break;

                case CapacitorSizingResult.NoSizingRequired:
                    var castedResDisplayed = netCapacitor.DisplayedResult as CapacitorDisplayResult;
                    if (castedResDisplayed != null)
                    {
                        castedResDisplayed.DisplayCapacitorSolutionProperties(false);
                    }
                    netCapacitor.CurrentSolution = null;
                    netCapacitor.DisplayedResult.IsManualChoiceEnabled = false;
                    // When no component is available, Ir and Qr are reset so the capacitor shows
                    // no stale rated values from an earlier sizing.
                    netCapacitor.ResetIrAndQr();

                    break;

                default:
                    var castedDisplayedRes = netCapacitor.DisplayedResult as CapacitorDisplayResult;
                    if (castedDisplayedRes != null)
                    {
                        castedDisplayedRes.DisplayCapacitorSolutionProperties(true);
                    }
                    netCapacitor.CurrentSolution = null;
                    netCapacitor.DisplayedResult.IsManualChoiceEnabled = false;
                    netCapacitor.ResetIrAndQr();
                    break;
            }
            
            // The message context is the capacitor item id; the same array is used both to add
            // filters and to remove them below, so a warning is tied to this capacitor only.
            var msgCtx = new IComparable[] { netCapacitor.CapacitorItem.Id };
            SizingMessage msg = null;
            switch (result)
            {
                    case CapacitorSizingResult.NoCapacitorFetchedFromDatabase:
                        msg = new SizingMessage(netCapacitor.Id,
                                                   Guid.Empty,
                                                   "SRPController.UseCaseChoiceCapacitor.Warning.Database",
                                                   ParentController.MessagesLocalizer);
                    break;

                    case CapacitorSizingResult.NoSizingRequired:
                        var cap = netCapacitor.OwnerFunctionalBlock as CapacitorBlock;
                        // The "no sizing required" warning is raised only when the block's first
                        // LV switchgear terminal is connected; an unconnected capacitor gets no
                        // message. The cast is not checked, so the owner block must be a
                        // CapacitorBlock here.
                        if (cap.FirstLVSwitchgearItem.FirstTerminal.ConnectedConnection != null)
                        {
                            msg = new SizingMessage(netCapacitor.Id,
                                                        Guid.Empty,
                                                        "SRPController.UseCaseChoiceCapacitor.Warning.NoSizingRequired",
                                                        ParentController.MessagesLocalizer);
                        }
                        
                    break;
                    
                    case CapacitorSizingResult.NoSolutionForFrequency:
                        msg = new SizingMessage(netCapacitor.Id,
                                                       Guid.Empty,
                                                       "SRPController.UseCaseChoiceCapacitor.Warning.Frequency",
                                                       ParentController.MessagesLocalizer,
                                                       capacitorSizingWishes.NetworkFrequencyFilter.Build());
                    break;

                    case CapacitorSizingResult.NoSolutionForNature:
                        msg = new SizingMessage(netCapacitor.Id,
                                                       Guid.Empty,
                                                       "SRPController.UseCaseChoiceCapacitor.Warning.Nature",
                                                       ParentController.MessagesLocalizer,
                                                       capacitorSizingWishes.CalculatedNatureFilter.Build(netCapacitor.CapacitorItem.Nature.Power10Ratio,
                                                                                                          netCapacitor.CapacitorItem.Nature.MksaUnit));
                    break;

                    case CapacitorSizingResult.NoSolutionForType:
                        msg = new SizingMessage(netCapacitor.Id,
                                                       Guid.Empty,
                                                       "SRPController.UseCaseChoiceCapacitor.Warning.Type",
                                                       ParentController.MessagesLocalizer,
                                                       netCapacitor.CapacitorItem.MaxTypeThreshold.Build(netCapacitor.CapacitorItem.TargetCosPhi.Power10Ratio,
                                                                                                         netCapacitor.CapacitorItem.TargetCosPhi.MksaUnit));
                    break;
                    
                    case CapacitorSizingResult.NoSolutionForVoltage:
                        msg = new SizingMessage(netCapacitor.Id,
                                                       Guid.Empty,
                                                       "SRPController.UseCaseChoiceCapacitor.Warning.Voltage",
                                                       ParentController.MessagesLocalizer,
                                                       netCapacitor.CapacitorItem.Vr.Build(
                                                          netCapacitor.CapacitorItem.Vr.Power10Ratio, netCapacitor.CapacitorItem.Vr.MksaUnit));
                    break;

                    case CapacitorSizingResult.NoSolutionFound:
                        msg = new SizingMessage(netCapacitor.Id,
                                                   Guid.Empty,
                                                   "SRPController.UseCaseChoiceCapacitor.Warning.NoSolution",
                                                   ParentController.MessagesLocalizer,
                                                   netCapacitor.CapacitorItem.Vr.Value.Build(netCapacitor.CapacitorItem.Vr.Power10Ratio,
                                                                                       netCapacitor.CapacitorItem.Vr.MksaUnit),
                                                   netCapacitor.CapacitorItem.TotalReactivePowerToCompensate.Value.Build(
                                                       netCapacitor.CapacitorItem.TotalReactivePowerToCompensate.Power10Ratio,
                                                       netCapacitor.CapacitorItem.TotalReactivePowerToCompensate.MksaUnit));
                    break;

                    case CapacitorSizingResult.Ok:
                        // Success posts no message; the old warnings are removed in the block
                        // after this switch.
                        msg = null;
                    break;
            }
            
            if (msg != null)
            {
                // The context must be set before sending and filtering, because the filter is
                // keyed on the message identifier together with its context.
                msg.SetContext(msgCtx);
                KernelUseCase.SendUseCaseMessage(msg);
                MessagesNotifier.Instance.MessageFiltering.AddFilter(msg.Identifier, msg.GetContext());
                // Once sent, the message is stored with publish-on-demand behaviour so it can be
                // shown again from the sizing result without being re-sent.
                msg.Behavior = MessageBehavior.PublishOnDemand;
                netCapacitor.SizingResult.SizingMessageCollection.Add(msg);
            }

            // Only a clean success removes every warning key this use case can raise for this
            // capacitor; a failure adds its own warning but leaves earlier ones in place.
            if (result == CapacitorSizingResult.Ok && msg == null)
            {

                // These keys must match the ones used to create the messages above, or stale
                // warnings would stay filtered in.
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoiceCapacitor.Warning.Database", msgCtx);
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoiceCapacitor.Warning.NoSizingRequired", msgCtx);
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoiceCapacitor.Warning.Frequency", msgCtx);
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoiceCapacitor.Warning.Nature", msgCtx);
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoiceCapacitor.Warning.Type", msgCtx);
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoiceCapacitor.Warning.Voltage", msgCtx);
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoiceCapacitor.Warning.NoSolution", msgCtx);
            }

            // Subscriptions for each exploitation mode are restored only here, after all updates;
            // the early return for a null node happens before the unsubscribe, so the two always
            // stay paired.
            foreach (ExploitationMode currentExploitationMode in netCapacitor.OwnerElectricalNetwork.ExploitationModeDictionary.Values)
            {
                netCapacitor.SubscribeToElectricalComponentEvent(currentExploitationMode.Id);
            }

            return useCaseAccomplished;
        }

        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return CheckElectricalComponentWithType(theComponent, typeof(Capacitor));
        }
    }
}
