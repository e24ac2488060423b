namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
	/// <summary>
	/// use case : User Selection of a Synchronous Generator
	/// </summary>
	public class UseCaseChoiceSynchronousGenerator : UseCaseChoiceElectricalComponent
	{
		/// <summary>
		/// initializes a new instance of the <see cref="UseCaseChoiceSynchronousGenerator"/> class.
		/// </summary>
		/// <param name="theParentController">the use case controller parent</param>
		public UseCaseChoiceSynchronousGenerator(KernelController theParentController)
			: base(theParentController)
		{
		}

		/// <summary>
		/// specifics for Synchronous Generator optiosn launches
		/// </summary>
		/// <param name="launchParameters">launch options</param>
		/// <returns>use case result</returns>
		protected override bool UseCaseTreatment(params object[] launchParameters)
		{
			// The first launch parameter must be a SynchronousGenerator present in the current
			// network; otherwise the lookup or the Sr access below throws.
			SynchronousGenerator theSynchronousGenerator = launchParameters[0] as SynchronousGenerator;
			NetSynchronousGenerator theNetSynchronousGenerator = ParentController.CurrentProject.CurrentElectricalNetwork.GetElectricalNetworkComponentWithElectricalComponent(theSynchronousGenerator.Id) as NetSynchronousGenerator;
			bool returnValue = this.UseCaseTreatment(theNetSynchronousGenerator);

			// This runs after the inner treatment has set AutomaticSizing, so a locked Sr
			// overrides it to ManualSizing and the user's fixed power is kept as the choice type.
			if (theNetSynchronousGenerator.ElectricalComponent.Sr.IsLocked == false)
			{
				theNetSynchronousGenerator.SizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.AutomaticSizing;
			}
			else
			{
				theNetSynchronousGenerator.SizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.ManualSizing;
			}
			return returnValue;
		}

		/// <summary>
		/// specifics for Synchronous Generator changes : default selection, assign solution info to the
		/// component&apos;s sizing result object then delegate treatment to the runtime database
		/// </summary>
		/// <param name="theNetSynchronousGenerator">element to treat</param>
		/// <returns>true if no errors are still detected, else false</returns>
		protected virtual bool UseCaseTreatment(NetSynchronousGenerator theNetSynchronousGenerator)
		{
			bool returnValue = true;

			SynchronousGenerator theSynchronousGenerator = theNetSynchronousGenerator.ElectricalComponent;
			IList<SynchronousGeneratorSolution> solutions = null;

			// definition of maximum of three phase power on network
			double? threePhasePowerMax = null;
			// The peak demand is only computed when the owner block takes part in a synchronized
			// group; otherwise threePhasePowerMax stays null and the database is queried with no
			// power bound.
			ISynchronizedFunctionalBlock synchronizedFunctionalBlock = theNetSynchronousGenerator.OwnerFunctionalBlock as ISynchronizedFunctionalBlock;

			// The lists are cleared first because the solutions are appended with AddRange further
			// down, and repeated launches would otherwise accumulate stale entries.
			theNetSynchronousGenerator.SizingResult.SolutionList.Clear();
			theNetSynchronousGenerator.SizingResult.SizingMessageCollection.Clear();

			if (synchronizedFunctionalBlock != null)
			{
				if (synchronizedFunctionalBlock.ParentManager != null)
				{
					foreach (SourceBlock sourceBlock in synchronizedFunctionalBlock.ParentManager.SynchronizedFunctionalBlocks)
					{
						double? currentTreePhasePower = null;
						// Three-phase apparent power is sqrt(3) × Vr × demand current; for
						// example, 400 V and 100 A give about 69282. The largest value over all
						// synchronized sources is kept, not their sum.
						currentTreePhasePower = (Math.Sqrt(3) * sourceBlock.SourceItem.ElectricalComponent.Vr.Value * sourceBlock.SourceItem.CurrentMaxDemandWithKu);

						if (threePhasePowerMax.HasValue)
						{
							// A null current power compares false, so a source without a value
							// never replaces an existing maximum; it can only become the first
							// value.
							if (!(currentTreePhasePower > threePhasePowerMax))
							{
								continue;
							}
						}

						threePhasePowerMax = currentTreePhasePower;
					}
				}
			}

			string masterId = null;

			// because of managed sub synchronized functional block
			if (synchronizedFunctionalBlock != null && synchronizedFunctionalBlock.ParentManager != null && synchronizedFunctionalBlock.ParentManager.MainSynchronizedFunctionalBlock != null)
			{
				masterId = synchronizedFunctionalBlock.ParentManager.MainSynchronizedFunctionalBlock.Id.ToString();
			}
			else
			{
				masterId = theNetSynchronousGenerator.OwnerFunctionalBlock.Id.ToString();
			}

			IComparable[] context = new IComparable[] { masterId };

			SizingMessage sizingMessage = null;

			// get all matching solutions
			solutions = new List<SynchronousGeneratorSolution>();
			// A locked Sr (typed in the grid) is the lower bound itself, so the solution shown is the typed generator.
			solutions = SynchronousGeneratorRuntimeDatabase.GetSynchronousGenerators(theSynchronousGenerator, theSynchronousGenerator.Sr.IsLocked ? null : threePhasePowerMax);
			if (solutions.Count > 0)
			{
				// message of power incompatibility
				if (theNetSynchronousGenerator.ElectricalComponent.Sr.IsLocked == false)
				{
					if (threePhasePowerMax.HasValue)
					{
						// In automatic mode the warning compares the first returned solution, not
						// the smallest, against the peak; this depends on the order the database
						// returns.
						if (solutions[0].Sr < (double)threePhasePowerMax)
						{
							sizingMessage = new SizingMessage(
								theNetSynchronousGenerator.Id,
								Guid.Empty,
								"SRPController.UseCaseChoiceSynchronousGenerator.Error.Power",
								ParentController.MessagesLocalizer,
								theNetSynchronousGenerator.ElectricalComponent.Sr,
								ElectricalPropertyBuilder.Build(Math.Round(theNetSynchronousGenerator.RealPowerDemandCalculatedFromIr.ApparentPower), theNetSynchronousGenerator.ElectricalComponent.Sr.Power10Ratio, theNetSynchronousGenerator.ElectricalComponent.Sr.MksaUnit));
						}
					}
				}
				else if (threePhasePowerMax.HasValue)
				{
					// In manual mode the user's locked Sr value itself is checked against the peak
					// demand.
					if (theNetSynchronousGenerator.ElectricalComponent.Sr.Value < (double)threePhasePowerMax)
					{
						sizingMessage = new SizingMessage(
							theNetSynchronousGenerator.Id,
							Guid.Empty,
							"SRPController.UseCaseChoiceSynchronousGenerator.Error.PowerToLow",
							ParentController.MessagesLocalizer,
							theNetSynchronousGenerator.ElectricalComponent.Sr,
							ElectricalPropertyBuilder.Build(Math.Round(theNetSynchronousGenerator.RealPowerDemandCalculatedFromIr.ApparentPower), theNetSynchronousGenerator.ElectricalComponent.Sr.Power10Ratio, theNetSynchronousGenerator.ElectricalComponent.Sr.MksaUnit));
					}
				}
			}
			else
			{
				// not find any solution, so find the biggest solution
				solutions = SynchronousGeneratorRuntimeDatabase.GetBiggestSynchronousGenerators(theSynchronousGenerator);

				// list for the component
				theNetSynchronousGenerator.SizingResult.SolutionList.AddRange(solutions.ToArray());

				// solution to return is the smallest
				theNetSynchronousGenerator.CurrentSolution = GetSolutionWithLowestSr(solutions);
				theNetSynchronousGenerator.SizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.AutomaticSizing;

				// in message component
				sizingMessage = new SizingMessage(
					theNetSynchronousGenerator.Id,
					Guid.Empty,
					"SRPController.UseCaseChoiceSynchronousGenerator.Error.Power",
					ParentController.MessagesLocalizer,
					theNetSynchronousGenerator.ElectricalComponent.Sr,
					ElectricalPropertyBuilder.Build(Math.Round(theNetSynchronousGenerator.RealPowerDemandCalculatedFromIr.ApparentPower), theNetSynchronousGenerator.ElectricalComponent.Sr.Power10Ratio, theNetSynchronousGenerator.ElectricalComponent.Sr.MksaUnit));
			}

			if (sizingMessage != null)
			{
				sizingMessage.SetContext(context);
				KernelUseCase.SendUseCaseMessage(sizingMessage);
				// The filter is registered under the same identifier and context that RemoveFilter
				// uses below, so a later clean pass can lift it.
				JaldeMex.CustomerSoftware.Kernel.Notifying.MessagesNotifier.Instance.MessageFiltering.AddFilter(sizingMessage.Identifier, sizingMessage.GetContext());

				theNetSynchronousGenerator.SizingResult.SizingMessageCollection.Add(sizingMessage);
			}
			if (sizingMessage == null)
			{
				// Both possible keys are removed because the earlier run may have raised either
				// one, depending on the lock state at that time.
				JaldeMex.CustomerSoftware.Kernel.Notifying.MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoiceSynchronousGenerator.Error.Power", context);
				JaldeMex.CustomerSoftware.Kernel.Notifying.MessagesNotifier.Instance.MessageFiltering.RemoveFilter("SRPController.UseCaseChoiceSynchronousGenerator.Error.PowerToLow", context);
			}

			// On the fallback path the solutions were already added above, so the list is reset
			// before they are added here.
			theNetSynchronousGenerator.SizingResult.SolutionList.Clear();
			theNetSynchronousGenerator.SizingResult.SolutionList.AddRange(solutions.ToArray());
			theNetSynchronousGenerator.CurrentSolution = GetSolutionWithLowestSr(solutions);
			theNetSynchronousGenerator.SizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.AutomaticSizing;

			return returnValue;
		}

		/// <summary>
		/// Check the component type is a synchronous generator
		/// </summary>
		/// <param name="theComponent">component to control</param>
		/// <returns>true if the component type is a synchronous generator</returns>
		protected override bool CheckComponentType(IHasElectricalProperty theComponent)
		{
			return this.CheckElectricalComponentWithType(theComponent, typeof(SynchronousGenerator));
		}

		/// <summary>
		/// get the smallest solution on the sr property
		/// </summary>
		/// <param name="solutions">list of solution</param>
		/// <returns>a smallest solution</returns>
		private static SynchronousGeneratorSolution GetSolutionWithLowestSr(IList<SynchronousGeneratorSolution> solutions)
		{
			// Min is evaluated again for each element, which is quadratic in the list size. An
			// empty list returns null.
			return solutions.Where(solution => solution.Sr == solutions.Min(sol => sol.Sr)).FirstOrDefault();
		}
	}
}
