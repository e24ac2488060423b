using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// This class aims to manage power transformer element insertion by the user.
    /// </summary>
    public class UseCaseChoicePowerTransformer : UseCaseChoiceElectricalComponent
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="theParentController">The use case's parent controller</param>
        public UseCaseChoicePowerTransformer(KernelController theParentController)
            : base(theParentController)
        {
        }
        #endregion Constructors


        #region Methods
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // The first launch parameter is expected to be a PowerTransformer. Any other type
            // gives null, and the Id access on the next line then throws.
            PowerTransformer powerTransformer = launchParameters[0] as PowerTransformer;

            var netPowerTransformer = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(powerTransformer.Id) as NetPowerTransformer;
            var retVal = UseCaseTreatment(netPowerTransformer);

            if (retVal)
            {
                // The use case is recorded for rollback only when treatment succeeded and tracking
                // is enabled. The parameters wrap the kernel component, not the network wrapper,
                // so a replay resolves the component again.
                if (ParentController.IsUseCaseRollBackTrackingEnabled)
                {
                    UseCaseChoiceElectricalComponentLaunchParameters useCaseParameters =
                    new UseCaseChoiceElectricalComponentLaunchParameters(powerTransformer);
                    ParentController.UseCaseTransactionList.Add(new UseCaseLaunch(this, useCaseParameters));
                }
            }
            return retVal;
        }

        protected virtual bool UseCaseTreatment(NetPowerTransformer netPowerTransformer)
        {
            var retVal = true;

            if (netPowerTransformer == null)
            {
                return false;
            }

            PowerTransformer powerTransformer = netPowerTransformer.ElectricalComponent;

            PowerTransformerSizingController sizingController = ElectricalEquipmentSizingFactory.Instance.CreatePowerTransformerSizingController();

            var demand = 0.0;
            //Get Highest demand
            var functionalBlock = netPowerTransformer.OwnerFunctionalBlock as ISynchronizedFunctionalBlock;
            if (functionalBlock != null
                && functionalBlock.ParentManager != null)
            {
                // The demand used for sizing is the largest CurrentMaxDemandWithKu over all
                // synchronized source blocks, so one transformer size covers the most loaded
                // source. If there is no synchronized group, the demand stays 0.0 and the sizing
                // controller decides how to treat it.
                foreach (SourceBlock sourceBlock in functionalBlock.ParentManager.SynchronizedFunctionalBlocks)
                {
                    //Vs parent synchro with ou without transformer we need to go on the transformer behind !!!
                    if (demand <sourceBlock.TransformerItem.CurrentMaxDemandWithKu)
                    {
                        demand = sourceBlock.TransformerItem.CurrentMaxDemandWithKu;
                    }
                }
            }

            var sizingResult = sizingController.Sizing(powerTransformer, demand);

            // Set the estimated solutions

            netPowerTransformer.SizingResult.SolutionList.Clear();
            netPowerTransformer.SizingResult.SizingMessageCollection.Clear();

            var context = default(string);
            if (functionalBlock != null && functionalBlock.ParentManager != null && functionalBlock.ParentManager.MainSynchronizedFunctionalBlock != null)
            {
                // When the transformer belongs to a synchronized group, messages and filters are
                // keyed on the group's main block, so every member of the group shares one message
                // context.
                context = functionalBlock.ParentManager.MainSynchronizedFunctionalBlock.Id.ToString();
            }
            else
            {
                context = netPowerTransformer.OwnerFunctionalBlock.Id.ToString();
            }

            var rootContext = new IComparable[] { context };
            SizingMessage sizingMessage = null;

            switch (sizingResult)
            {
                case PowerTransformerSizingResult.TransformerFoundButLesser:
                {
                    // The demand shown to the user is rounded here, but not in the PowerToLow
                    // message.
                    sizingMessage = new SizingMessage(netPowerTransformer.Id,
                        Guid.Empty,
                        "SRPController.UseCaseChoicePowerTransformer.Error.Power",
                        ParentController.MessagesLocalizer,
                        ElectricalPropertyBuilder.Build(sizingController.TransformerSolution.Sr, powerTransformer.Sr.Power10Ratio, powerTransformer.Sr.MksaUnit),
                        ElectricalPropertyBuilder.Build(Math.Round(netPowerTransformer.RealPowerDemandCalculatedFromIr.ApparentPower), powerTransformer.Sr.Power10Ratio, powerTransformer.Sr.MksaUnit));
                }
                break;
                case PowerTransformerSizingResult.TransformerLesserThanRequired:
                {
                    sizingMessage = new SizingMessage(netPowerTransformer.Id,
                        Guid.Empty,
                        "SRPController.UseCaseChoicePowerTransformer.Error.PowerToLow",
                        ParentController.MessagesLocalizer,
                        ElectricalPropertyBuilder.Build(sizingController.TransformerSolution.Sr, powerTransformer.Sr.Power10Ratio, powerTransformer.Sr.MksaUnit),
                        netPowerTransformer.Name,
                        ElectricalPropertyBuilder.Build(netPowerTransformer.RealPowerDemandCalculatedFromIr.ApparentPower, powerTransformer.Sr.Power10Ratio, powerTransformer.Sr.MksaUnit));
                }
                break;
                // When no catalogue size is big enough, the largest transformer is still proposed.
                // The user then gets the Error.Power message, or Warning.NoSolution if even that
                // fallback fails.
                case PowerTransformerSizingResult.NoSolutionFound:
                {
                    //In this case we need to use the biggest transformer
                    sizingResult = sizingController.GetBiggestTransformer(powerTransformer);
                    if (sizingResult == PowerTransformerSizingResult.Ok)
                    {
                        sizingMessage = new SizingMessage(netPowerTransformer.Id,
                            Guid.Empty,
                            "SRPController.UseCaseChoicePowerTransformer.Error.Power",
                            ParentController.MessagesLocalizer,
                            ElectricalPropertyBuilder.Build(sizingController.TransformerSolution.Sr, powerTransformer.Sr.Power10Ratio, powerTransformer.Sr.MksaUnit),
                            ElectricalPropertyBuilder.Build(Math.Round(netPowerTransformer.RealPowerDemandCalculatedFromIr.ApparentPower), powerTransformer.Sr.Power10Ratio, powerTransformer.Sr.MksaUnit)
                            );
                    }
                    else
                    {
                        sizingMessage = new SizingMessage(netPowerTransformer.Id,
                            Guid.Empty,
                            "SRPController.UseCaseChoicePowerTransformer.Warning.NoSolution",
                            ParentController.MessagesLocalizer);
                    }
                }
                break;
            }

            // The context must be set before the message is sent and filtered, because AddFilter
            // reads it back through GetContext.
            if (sizingMessage != null)
            {
                //Set context to allow user to remove filter.
                sizingMessage.SetContext(rootContext);

                //Calculated and Spread contexts are different children. So it is better to add specific filter.
                KernelUseCase.SendUseCaseMessage(sizingMessage);
                MessagesNotifier.Instance.MessageFiltering.AddFilter(sizingMessage.Identifier, sizingMessage.GetContext());
                netPowerTransformer.SizingResult.SizingMessageCollection.Add(sizingMessage);
            }

            // The filters for all three message identifiers are removed only on a clean Ok result
            // with no message. This lets a later, corrected sizing clear warnings that an earlier
            // run left in the same root context.
            if (sizingResult == PowerTransformerSizingResult.Ok && sizingMessage == null)
            {
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoicePowerTransformer.Error.Power", rootContext);
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoicePowerTransformer.Error.PowerToLow", rootContext);
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoicePowerTransformer.Warning.NoSolution", rootContext);
            }

            // Candidate solutions are copied into the result only when the controller produced a
            // list. CurrentSolution is assigned in every case, and may be null.
            if (sizingController.TransformerSolutions != null)
            {
                netPowerTransformer.SizingResult.SolutionList.AddRange(sizingController.TransformerSolutions.ToArray());
            }
            netPowerTransformer.CurrentSolution = sizingController.TransformerSolution;

            // A locked Sr value marks the chosen size as user-defined. Otherwise it is recorded as
            // an automatic choice.
            if (!powerTransformer.Sr.IsLocked)
            {
                netPowerTransformer.SizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.AutomaticChoice;
            }
            else
            {
                netPowerTransformer.SizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.DefinedByUser;
            }

            // This is always true once a network component exists, even when sizing produced a
            // warning or no solution.
            return retVal;
        }

        #endregion Methods


        #region Overridden methods
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return CheckElectricalComponentWithType(theComponent, typeof(PowerTransformer));
        }

        #endregion Overridden methods

    }
}
