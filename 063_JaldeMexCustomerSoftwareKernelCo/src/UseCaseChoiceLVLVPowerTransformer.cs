using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.Project;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Use case that sizes a low-voltage to low-voltage power transformer for its block's current
    /// demand and reports the outcome as a localized sizing message.
    /// </summary>
    public class UseCaseChoiceLVLVPowerTransformer : UseCaseChoiceElectricalComponent
    {
        public UseCaseChoiceLVLVPowerTransformer(KernelController theParentController)
                : base(theParentController)
        { }

        /// <summary>
        /// Expects launchParameters[0] to be an LVLVPowerTransformer; it is resolved to its network
        /// counterpart before sizing.
        /// </summary>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            LVLVPowerTransformer theLVLVPowerTransformer = launchParameters[0] as LVLVPowerTransformer;
		            NetLVPowerTransformer theLVLVPowerTransformerForUseCaseTreatment = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(theLVLVPowerTransformer.Id) as NetLVPowerTransformer;
            bool theResult = this.UseCaseTreatment(theLVLVPowerTransformerForUseCaseTreatment);

            // The launch is recorded for rollback only when sizing succeeded and tracking is on,
            // so a failed run leaves no transaction entry.
            if (theResult && this.ParentController.IsUseCaseRollBackTrackingEnabled)
            {
                var parameter = new UseCaseChoiceElectricalComponentLaunchParameters(theLVLVPowerTransformer);
                this.ParentController.UseCaseTransactionList.Add(new UseCaseLaunch(this, parameter));
            }
            return theResult;
        }

        /// <summary>
        /// Always returns true except through the default branch, which also returns true but skips
        /// solution assignment and message handling.
        /// </summary>
        protected virtual bool UseCaseTreatment(NetLVPowerTransformer netPowerTransformer)
        {
            bool result = true;

            // Search for guilty transformer
            LVLVPowerTransformer guiltyTransformer = netPowerTransformer.ElectricalComponent;

            LVLVPowerTransformerSizingController transformerSizingController = ElectricalEquipmentSizingFactory.Instance.CreateLVLVPowerTransformerSizingController();
            // The cast assumes the owner block is an LVTransformerBlock; any other owner gives
            // null and the next access throws.
            LVTransformerBlock transformerBlock = netPowerTransformer.OwnerFunctionalBlock as LVTransformerBlock;

            // Demand including Ku is the default; blocks whose type name contains "CBLvlv" use the
            // raw maximum demand instead.
            double transformerDemand = transformerBlock.TransformerItem.CurrentMaxDemandWithKu;
            if (transformerBlock.BlockType.ToString().Contains("CBLvlv"))
            {
                transformerDemand = transformerBlock.TransformerItem.CurrentMaxDemand;
            }
            string sourceId = null;

            sourceId = transformerBlock.Id.ToString();
            // The block id is the message context, so filters added and removed below apply per
            // transformer block.
            IComparable[] context = new IComparable[] { sourceId };

            SizingMessage localizedMessage = null;
            PowerTransformerSizingResult sizingTransformerResult = transformerSizingController.Sizing(guiltyTransformer, transformerDemand);
            // Previous solutions and messages are cleared before the new result is interpreted, so
            // stale warnings never survive a re-sizing.
            netPowerTransformer.SizingResult.SolutionList.Clear();
            netPowerTransformer.SizingResult.SizingMessageCollection.Clear();
            switch (sizingTransformerResult)
            {
                case PowerTransformerSizingResult.TransformerFoundButLesser:
                    localizedMessage = new SizingMessage(netPowerTransformer.Id, Guid.Empty, "SRPController.UseCaseChoicePowerTransformer.Error.Power", this.ParentController.MessagesLocalizer, new INotifyingParameter[] { 
                                    ElectricalPropertyBuilder.Build(transformerSizingController.TransformerSolution.Sr,
                                                                    netPowerTransformer.ElectricalComponent.Sr.Power10Ratio,
                                                                    netPowerTransformer.ElectricalComponent.Sr.MksaUnit),
											ElectricalPropertyBuilder.Build(Math.Round(netPowerTransformer.RealPowerDemandCalculatedFromIr.ApparentPower),
                                                                    netPowerTransformer.ElectricalComponent.Sr.Power10Ratio,
                                                                    netPowerTransformer.ElectricalComponent.Sr.MksaUnit)});
                    break;

                case PowerTransformerSizingResult.TransformerLesserThanRequired:
                    localizedMessage = new SizingMessage(netPowerTransformer.Id, Guid.Empty, "SRPController.UseCaseChoicePowerTransformer.Error.PowerToLow", this.ParentController.MessagesLocalizer, new INotifyingParameter[] { 
                                    ElectricalPropertyBuilder.Build(transformerSizingController.TransformerSolution.Sr,
                                                                    netPowerTransformer.ElectricalComponent.Sr.Power10Ratio,
                                                                    netPowerTransformer.ElectricalComponent.Sr.MksaUnit),
											netPowerTransformer.Name,
                                    ElectricalPropertyBuilder.Build(netPowerTransformer.RealPowerDemandCalculatedFromIr.ApparentPower,
                                                                netPowerTransformer.ElectricalComponent.Sr.Power10Ratio,
                                                                netPowerTransformer.ElectricalComponent.Sr.MksaUnit)});
                    break;

                case PowerTransformerSizingResult.NoSolutionFound:
                    // When sizing reports no change, the biggest available transformer is tried
                    // and the result variable is overwritten with that outcome.
                    sizingTransformerResult = transformerSizingController.GetBiggestTransformer(guiltyTransformer);
					if (sizingTransformerResult == PowerTransformerSizingResult.Ok)
					{
						// A locked rating gets a lock warning naming the block rather than a power
						// error, because the rating cannot be changed anyway.
						if (guiltyTransformer.Sr.IsLocked)
						{
							localizedMessage = new SizingMessage(netPowerTransformer.Id, Guid.Empty, "SRPController.UseCaseChoiceLVLVPowerTransformer.Warning.SrLocked", this.ParentController.MessagesLocalizer, new INotifyingParameter[] {
								netPowerTransformer.OwnerFunctionalBlock.Name });
						}
						else
						{
							localizedMessage = new SizingMessage(netPowerTransformer.Id, Guid.Empty, "SRPController.UseCaseChoicePowerTransformer.Error.Power", this.ParentController.MessagesLocalizer, new INotifyingParameter[] { 
                                        ElectricalPropertyBuilder.Build(transformerSizingController.TransformerSolution.Sr,
                                                                        netPowerTransformer.ElectricalComponent.Sr.Power10Ratio,
                                                                        netPowerTransformer.ElectricalComponent.Sr.MksaUnit),
										ElectricalPropertyBuilder.Build(netPowerTransformer.RealPowerDemandCalculatedFromIr.ApparentPower,
                                                                        netPowerTransformer.ElectricalComponent.Sr.Power10Ratio,
                                                                        netPowerTransformer.ElectricalComponent.Sr.MksaUnit)});
						}
					}
					else
					{
						// No transformer could be found at all, so the warning carries no
						// parameters.
						localizedMessage = new SizingMessage(netPowerTransformer.Id, Guid.Empty, "SRPController.UseCaseChoicePowerTransformer.Warning.NoSolution", this.ParentController.MessagesLocalizer);
					}
                    break;

                case PowerTransformerSizingResult.Ok:
                    break;

                default:
                    // Unknown results leave the cleared solution list empty and set no current
                    // solution or choice type.
                    return result;
            }

            // Assign solution to component
            netPowerTransformer.CurrentSolution = transformerSizingController.TransformerSolution;
            // A locked rating marks the choice as Error even when a solution was assigned, so the
            // user sees the lock conflict.
            if (netPowerTransformer.ElectricalComponent.Sr.IsLocked)
            {
                netPowerTransformer.SizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.Error;
            }
            else
            {
                netPowerTransformer.SizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.Requested;
            }

            if (localizedMessage != null)
            {
                localizedMessage.SetContext(context);
                KernelUseCase.SendUseCaseMessage(localizedMessage);
                // The filter is keyed by message identifier and block context so the same message
                // is not raised again for this block.
                MessagesNotifier.Instance.MessageFiltering.AddFilter(localizedMessage.Identifier, localizedMessage.GetContext());
                netPowerTransformer.SizingResult.SizingMessageCollection.Add(localizedMessage);
            }

            // Only a clean sizing lifts the earlier filters for this block, letting those errors
            // be reported again if they recur.
            if (sizingTransformerResult == PowerTransformerSizingResult.Ok && localizedMessage == null)
            {
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoicePowerTransformer.Error.Power", context);
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoicePowerTransformer.Error.PowerToLow", context);
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoicePowerTransformer.Warning.NoSolution", context);
            }

            return result;
        }

        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.LVLVPowerTransformer));
        }
    }

    public class UseCaseChangePropertyMVCable : UseCaseChangeProperty
    {
        public UseCaseChangePropertyMVCable(KernelController theParentController) : base(theParentController)
        {
        }

        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.MVCable));
        }
    }

    public class UseCaseChangePropertyMVProtection : UseCaseChangeProperty
    {
        public UseCaseChangePropertyMVProtection(KernelController theParentController) : base(theParentController)
        {
        }

        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.MVProtection));
        }

        /// <summary>
        /// Changing the protection type or relay type unlocks the calculated solution and re-runs
        /// manual choice before the property itself is written.
        /// </summary>
        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            if (theElectricalPropertyToModify.Key == "EC.MVPRO.ATT.ProtectionMVTypeOf" || theElectricalPropertyToModify.Key == "EC.MVPRO.ATT.RelayMVType")
            {
                MVProtection mvProtection = ownerComponent as MVProtection;
                if (mvProtection != null)
                {
                    NetMVProtection theNetComponentForUseCaseTreatment = this.ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(mvProtection.Id) as NetMVProtection;
                    if (theNetComponentForUseCaseTreatment != null)
                    {
                        MVProtectionSizingResult mvProtectionSizingResult = theNetComponentForUseCaseTreatment.SizingResult;

                        if (mvProtectionSizingResult != null)
                        {
                            mvProtectionSizingResult.CalculatedSolutionLocked = false;
                        }

                        // The type is written only when it is the property changed and the display value is
                        // one of the allowed list values; the generic write at the end still happens regardless.
                        if (theElectricalPropertyToModify == mvProtection.ProtectionMVTypeOf && mvProtection.ProtectionMVTypeOf.ValueList.ContainsValue(theNewDisplayValueToSet.ToString()))
                        {
                            mvProtection.ProtectionMVTypeOf.WriteValue(theNewValueToSet);

                            // Switching to a relay resets the relay type to "Vip".
                            if (theNewValueToSet.ToString() == "Relay")
                            {
                                mvProtection.RelayMVType.Value = "Vip";
                            }
                        }

                        // Clearing the current solution forces the manual choice controller to
                        // pick a new one for the changed type.
                        theNetComponentForUseCaseTreatment.CurrentSolution = null;
                       
                        UseCaseSetManualChoiceController theUseCaseSetManualChoiceController = this.ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController) as UseCaseSetManualChoiceController;
                        theUseCaseSetManualChoiceController.LaunchUseCase(theNetComponentForUseCaseTreatment, null, false);
                    }
                }
            }

            // Runs for every key, including the two handled above, so the requested value is
            // always stored.
            this.SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);
            return true;
        }
    }

    public class UseCaseChangePropertyMotorStarterChoiceController : UseCaseChangeProperty
    {
        public UseCaseChangePropertyMotorStarterChoiceController(KernelController theParentController) : base(theParentController)
        {
        }

        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.MotorStarterChoiceController));
        }

        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Optional parameters are dropped and an empty array passed to the base treatment.
            return base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet, new object[] { });
        }
    }

    public class UseCaseChangePropertyConnection : UseCaseChangeProperty
    {
        public UseCaseChangePropertyConnection(KernelController theParentController) : base(theParentController)
        {
        }

        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Connection));
        }
    }

    public class UseCaseChangePropertyAsynchronousMotor : UseCaseChangePropertyAbstractLoad
    {
        public UseCaseChangePropertyAsynchronousMotor(KernelController theParentController) : base(theParentController)
        {
        }

        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return this.CheckElectricalComponentWithType(theComponent, typeof(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AsynchronousMotor));
        }

        protected override bool UseCaseTreatment(IHasElectricalProperty ownerComponent, ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet, string theNewDisplayValueToSet, params object[] optionalParameters)
        {
            // Optional parameters are dropped here too, so the base load treatment never sees
            // caller extras.
            return base.UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet, new object[] { });
        }



    }
}
