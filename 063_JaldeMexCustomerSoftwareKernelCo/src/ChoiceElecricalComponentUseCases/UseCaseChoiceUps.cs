using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using UpsSizingResult = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.UpsSizingResult;


namespace JaldeMex.CustomerSoftware.Kernel.Controller.ChoiceElecricalComponentUseCases
{	
	/// <summary>
	/// <para>
    /// The choice of UPS protection covering device is the use case expressing the user's request to have the UPS protection covering component sized automatically in the electrical distribution network,
    /// or to have a UPS protection covering component manually set by the user in the electrical distribution network.
	/// </para>
	///
	/// <para>
    /// Launch context: user clicks the different choice alternatives in the elements list detail view.
	/// </para>
	/// 
	/// <para>
	/// Expected Precondition: an electrical network is opened.
	/// </para>
	/// 
	/// <para>
	/// outputs:
	/// <list type="bullet">
	/// <item>
	/// if electrical distribution is sizable (see <see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponent.IsSizable"/>): the correct sizing is performed (see <see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponent.SizingResult"/>), 
	/// then <see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponent.CurrentSolution"/> contains the sizing calculation solution (if one was found).
	/// </item>
	/// <item>
	/// if electrical distribution is not sizable: there are not sizing results and no solution available (<see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.ElectricalNetworkComponent.CurrentSolution"/> is null).
	/// </item>
	/// </list>
	/// </para>
	/// </summary>
    public class UseCaseChoiceUps : UseCaseChoiceElectricalComponent
    {
        #region Constructors
        public UseCaseChoiceUps(KernelController theParentController)
            : base(theParentController)
        {
        }
        #endregion Constructors

        #region Methods
        #region Protected
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            bool succeed = true;
            Ups ups = launchParameters[0] as Ups;
            NetUps netUps = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(ups.Id) as NetUps;
            // If the current element is Manual then we must non-recalculate this one
            if (netUps.DisplayedResult.IsManualOrAlternateChoice && netUps.CurrentSolution != null)
            {
                // A manual or alternate choice that already has a solution must not be overwritten
                // by the new sizing result.
                succeed = false;
            }
            // Do we have a second parameter?
            if (launchParameters.Count() >= 2)
            {
                // A second parameter takes precedence over the manual-choice check above. It is
                // converted with the invariant culture, so strings such as "True" parse the same
                // on every locale.
                succeed = Convert.ToBoolean(launchParameters[1], CultureInfo.InvariantCulture);
            }

            // The result drives rollback tracking. The overload called here always returns true,
            // so tracking depends only on the controller flag.
            bool performRoolback = UseCaseTreatment(netUps, succeed);

            // As LinkToUpstreamIsRecommended invariant and other changes can be done by use-case, lets track this element sizing change.
            if (performRoolback && ParentController.IsUseCaseRollBackTrackingEnabled)
            {
                UseCaseChoiceElectricalComponentLaunchParameters parameters = new UseCaseChoiceElectricalComponentLaunchParameters(ups);
                // The launch is recorded with the UPS alone, so replaying it takes the
                // single-parameter path.
                ParentController.UseCaseTransactionList.Add(new UseCaseLaunch(this, parameters));
            }

            return performRoolback;
        }

        /// <summary>
        /// Sizes the UPS from an estimate of the downstream apparent power and stores the outcome
        /// on netUps. The flag only decides whether a found solution replaces CurrentSolution; the
        /// returned value is always true.
        /// </summary>
        protected virtual bool UseCaseTreatment(NetUps netUps, bool resetSolutions)
        {
            bool succeed = true;
            Ups ups = netUps.ElectricalComponent;

            // Sizing
            UpsSizingController upsSizingController = ElectricalEquipmentSizingFactory.Instance.CreateUpsSizingController();

            UpsBlock theOwnerFunctionalBlock = netUps.OwnerFunctionalBlock as UpsBlock;

            string id = theOwnerFunctionalBlock.Id.ToString();
            IComparable[] arguments = new IComparable[] { id };

            SizingMessage message = null;
            // This value is passed to the sizing wishes as the network frequency filter text,
            // formatted with the UI culture.
            int phase = netUps.OwnerElectricalNetwork.ElectricalDistributionSolutionItem.Frequency.Value;

            double upstreamDemand;

            ElectricalNetworkComponent upStream = ElectricalNetwork.GetOppositeComponent(netUps.AllTerminals
                                                                .GetFirstConnectedTerminal(TerminalType.Input));

            // With no connected upstream component there is no distribution to measure, so the UPS
            // is sized for a demand of 0.
            if (upStream == null)
            {
                upstreamDemand = 0;
            }
            else if (Propagate.GetFirstDownstreamDistribution(upStream) != null && Propagate.GetFirstDownstreamDistribution(upStream).ElectricalNetworkComponentDictionary.Count > 0)
            {
                ElectricalNetworkComponent downstreamDistribution = Propagate.GetFirstDownstreamDistribution(upStream).ElectricalNetworkComponentDictionary.First().Value;
                Dictionary<Connection, ElectricalNetworkComponent> componentList = ElectricalNetwork.GetDownstreamElectricalOutputComponentList(downstreamDistribution);
                double maxDemand1 = 0;

                foreach (KeyValuePair<Connection, ElectricalNetworkComponent> component in componentList)
                {
                    // Keeps the largest apparent power among the downstream outputs. With no
                    // outputs the maximum stays 0.
                    maxDemand1 = (component.Value.RealPowerDemandCalculatedFromIr.ApparentPower > maxDemand1) ? component.Value.RealPowerDemandCalculatedFromIr.ApparentPower : maxDemand1;
                }

                // En cas de redondance on double la plus grande puissance
                if (componentList.Count > 1)
                {
                    // With more than one output the largest load is doubled for redundancy. For
                    // example, outputs of 40 and 25 give 2 × 40 = 80.
                    maxDemand1 = 2 * maxDemand1;
                }

                // The total demand of the downstream distribution is a floor: if it is 100, the
                // doubled 80 gives way to 100.
                maxDemand1 = (downstreamDistribution.RealPowerDemandCalculatedFromIr.ApparentPower > maxDemand1) ? downstreamDistribution.RealPowerDemandCalculatedFromIr.ApparentPower : maxDemand1;
                upstreamDemand = maxDemand1;
            }
            else
            {
                upstreamDemand = 0;
            }

            UpsSizingWishes upsSizingWishes = new UpsSizingWishes()
            {
                UpsComponent = ups,
                NetworkFrequencyFilter = phase.ToString(CultureInfo.CurrentUICulture),
                OutVoltage = ups.UROutPropagated.Value,
                SDim = upstreamDemand,
                Redundancy = ups.Redundancy.Value,
                R1SEA = ups.R1SystemEarthingArrangement.Value,
                R2SEA = ups.R2SystemEarthingArrangement.Value,
                RoutSEA = ups.ROutSystemEarthingArrangement.Value,
                R1Voltage = ups.UR1Propagated.Value,
                R2Voltage = ups.UR2Propagated.Value,
                IsTransfoRequested = ups.IsTransformerRequested.Value
            };

            UpsSizingResult upsSizingResult = upsSizingController.Sizing(upsSizingWishes);

            // Only cleared if alternative solutions are not displayed
            if (!netUps.DisplayedResult.IsManualOrAlternateChoice)
            {
                // Earlier results are dropped only for automatic choices, so a manual or alternate
                // selection keeps the list the user picks from. New solutions below are appended
                // either way.
                netUps.SizingResult.SolutionList.Clear();
                netUps.SizingResult.SizingMessageCollection.Clear();
                netUps.DisplayedResult.SetNoResults();
            }

            // Manage response
            switch (upsSizingResult)
            {
                case UpsSizingResult.Ok:
                    {
                        netUps.SizingResult.SolutionList.AddRange(upsSizingController.UpsSolutions.ToArray());
                        if (resetSolutions)
                        {
                            // The chosen solution is replaced only when the caller asked for a
                            // reset, and is the automatic choice again. Otherwise a manual choice is
                            // kept, and only the solution list is refreshed.
                            netUps.CurrentSolution = upsSizingController.UpsSolution;
                            netUps.SizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.Autosize;
                        }

                        break;
                    }
                case UpsSizingResult.NoSolutionFound:
                    {
                        // The earlier filter for this warning is removed before the new message is
                        // raised, so the filter added below is not duplicated.
                        MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoiceUPS.Warning.NoSolution", arguments);
                        netUps.CurrentSolution = null;
                        message = new SizingMessage(netUps.Id, Guid.Empty, "SRPController.UseCaseChoiceUPS.Warning.NoSolution", ParentController.MessagesLocalizer, new INotifyingParameter[0]);

                        // The controller's current solution is kept as a manual choice even when
                        // no sizing solution was found.
                        netUps.CurrentSolution = upsSizingController.UpsSolution;
                        netUps.SizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.Manual;
                        break;
                    }
            }

            // Trigger message
            if (message != null)
            {
                message.SetContext(arguments);
                UseCaseChoiceUps.SendUseCaseMessage(message, MessageBehavior.ErrorMessage);

                // Add message to be notified during session restoration
                MessagesNotifier.Instance.MessageFiltering.AddFilter(message.Identifier, message.GetContext());
                netUps.SizingResult.SizingMessageCollection.Add(message);
            }
            else
            {
                // Any stale no-solution filter for this block is cleared once sizing raises no
                // warning.
                MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoiceUPS.Warning.NoSolution", arguments);
            }

            return succeed;
        }
        #endregion Protected

        #region Private
        protected override bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            // Operating-mode UPS components are excluded, even though they would otherwise pass
            // the Ups type check below.
            if (theComponent.GetType() == typeof(ExploitationNetUps))
            {
                return false;
            }

            return CheckElectricalComponentWithType(theComponent, typeof(Ups));
        }
    } //class
} //namespace
#endregion Private
#endregion Methods
