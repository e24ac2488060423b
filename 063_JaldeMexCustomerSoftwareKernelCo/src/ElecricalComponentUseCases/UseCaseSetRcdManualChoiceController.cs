using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;

namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
   /// <summary>
   /// Define the behavior to set a Solution on a Component embedded Rcd.
   /// </summary>
   public class UseCaseSetRcdManualChoiceController : UseCaseSetManualChoiceController
   {
       /// <summary>
       /// Initializes a new instance of the <see cref="UseCaseSetRcdManualChoiceController"/> class.
       /// </summary>
       /// <param name="theParentController">The parent controller.</param>
       public UseCaseSetRcdManualChoiceController(KernelController theParentController)
           : base(theParentController)
       {
       }

       #region Protected Methods

       /// <summary>
       /// Sizings the result has been changed.
       /// </summary>
       /// <param name="theElectricalNetworkComponent">The electrical network component.</param>
       protected override void SizingResultHasBeenChanged(ElectricalNetworkComponent theElectricalNetworkComponent)
       {
           (theElectricalNetworkComponent as IHasRcdResult).UpdateRcdDisplayedValue();
       }

       /// <summary>
       /// Creates the sizing result.
       /// </summary>
       /// <param name="theElectricalNetworkComponent">The electrical network component.</param>
       /// <returns>A new RcdSizingResult.</returns>
       internal override ComponentSizingResult CreateSizingResult(ElectricalNetworkComponent theElectricalNetworkComponent)
       {
           // Returns an empty result of the Rcd kind, so the base controller can later cast it to
           // RcdSizingResult in FixSizingResult and RestoreComputedSolution without failing.
           return new RcdSizingResult();
       }

       /// <summary>
       /// Finds the sizing result.
       /// </summary>
       /// <param name="theElectricalNetworkComponent">The electrical network component.</param>
       /// <returns>ComponentSizingResult.</returns>
       protected override ComponentSizingResult FindSizingResult(ElectricalNetworkComponent theElectricalNetworkComponent)
       {
           // The as-cast yields null for a component that does not implement IHasRcdResult, and
           // the member access then throws, so callers must pass only Rcd-capable components.
           return (theElectricalNetworkComponent as IHasRcdResult).RcdSizingResult;
       }

       /// <summary>
       /// Fixes the sizing result.
       /// </summary>
       /// <param name="theElectricalNetworkComponent">The electrical network component.</param>
       /// <param name="theComponentSizingResult">The sizing result.</param>
       protected override void FixSizingResult(ElectricalNetworkComponent theElectricalNetworkComponent, ComponentSizingResult theComponentSizingResult)
       {
           (theElectricalNetworkComponent as IHasRcdResult).RcdSizingResult = (RcdSizingResult)theComponentSizingResult;

           // Clearing the result (null) raises no sizing-change notification of its own, so the
           // displayed Rcd value is refreshed here to avoid showing a stale choice.
           if (theComponentSizingResult == null)
           {
               (theElectricalNetworkComponent as IHasRcdResult).UpdateRcdDisplayedValue();
           }
       }

       /// <summary>
       /// Gets the fixable properties.
       /// </summary>
       /// <param name="networkComponent">The network component.</param>
       /// <returns>The List of ElectricalProperty.</returns>
       protected override System.Collections.Generic.List<ElectricalProperty> GetFixableProperties(ElectricalNetworkComponent networkComponent)
       {
           System.Collections.Generic.List<ElectricalProperty> electricalProperties;
           // Both conditions are required: the network component must carry an Rcd result and its
           // electrical component must own the Rcd, otherwise the generic property list of the
           // base is used.
           if ((networkComponent is IHasRcdResult) && networkComponent.ElectricalComponent is IRcdOwner)
           {
               // Only the Rcd's own properties can be fixed or freed here, so that locking a
               // manual Rcd choice leaves the host device properties untouched.
               electricalProperties = ((IRcdOwner)networkComponent.ElectricalComponent).ObtainRcdElectricalPropertiesList();
           }
           else
           {
               electricalProperties = base.GetFixableProperties(networkComponent);
           }

           // Never null unless the owner or the base returns null; callers iterate the list
           // directly.
           return electricalProperties;
       }

       /// <summary>
       /// Applies the selected solution to component.
       /// </summary>
       /// <param name="theManualChoiceController">The manual choice controller.</param>
       /// <param name="networkComponent">The network component.</param>
       protected override void ApplySelectedSolutionToComponent(ManualChoiceController theManualChoiceController, ElectricalNetworkComponent networkComponent)
       {
           IHasRcdResult networkComponentHasRcdResult = networkComponent as IHasRcdResult;
           // The selectivity controller may be absent on a project that has no selectivity study,
           // and a component without an Rcd result has no Rcd selectivity to drop.
           if (networkComponentHasRcdResult != null && ParentController.CurrentProject.NetworkSelectivityController != null)
           {
               // Any Rcd selectivity computed earlier no longer matches the newly chosen Rcd, so
               // it is removed rather than left to contradict the new solution.
               ParentController.CurrentProject.NetworkSelectivityController.RemoveRcdSelectivityOfComponent(networkComponentHasRcdResult);
           }
       }

       /// <summary>
       /// If a Solution has a Curve create it.
       /// </summary>
       /// <param name="theSolution">The solution.</param>
       /// <param name="sizingResult">The theSizingResult containing the ErrorOccursOnThisComponent Dictionary.</param>
       protected override void UpdateSolutionCurves(Solution theSolution, ComponentSizingResult sizingResult)
       {
           RcdSolution rcdSolution = theSolution as RcdSolution;
           // Only Rcd solutions that carry a curve have settings to initialize; other solutions
           // are left as they are.
           if (rcdSolution != null && rcdSolution.RcdCurve != null)
           {
               // The function setting is initialized before its sensitivity and time-delay
               // settings, which are reached through it.
               ParentController.InitializeComponentElectricalPropertiesDelegate(rcdSolution.RcdCurve.RcdFunctionSetting);
               ParentController.InitializeComponentElectricalPropertiesDelegate(rcdSolution.RcdCurve.RcdFunctionSetting.SensitivitySettings);
               ParentController.InitializeComponentElectricalPropertiesDelegate(rcdSolution.RcdCurve.RcdFunctionSetting.TempoSettings);
           }
       }

       /// <summary>
       /// Restores the computed solution.
       /// </summary>
       /// <param name="theElectricalNetworkComponentTofix">The electrical network component tofix.</param>
       /// <param name="theElectricalNetworkComponent">The electrical network component.</param>
       protected override void RestoreComputedSolution(ElectricalNetworkComponent theElectricalNetworkComponentTofix, ElectricalNetworkComponent theElectricalNetworkComponent)
       {
           // Only a component owned by a source block can share its choice with synchronized
           // blocks.
           SourceBlock theSourceBlockOwner = theElectricalNetworkComponentTofix.OwnerFunctionalBlock as SourceBlock;

           // With more than one synchronized block, every copy of the component is reset together
           // so that the blocks stay identical; with one block or a non-source owner only the
           // given component is reset.
           if (theSourceBlockOwner != null && theSourceBlockOwner.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
           {
               foreach (ElectricalNetworkComponent nextElectricalNetworkComponent in ParentController.CurrentProject.CurrentElectricalNetwork.GetSameElectricalNetworkComponentInSynchronizedFunctionalBlock(theElectricalNetworkComponentTofix))
               {
                   RcdSizingResult rcdSizingResult = (RcdSizingResult)FindSizingResult(nextElectricalNetworkComponent);
                   // Copies that were never sized have no result or current solution and are
                   // skipped, so the loop tolerates partially sized blocks.
                   if (rcdSizingResult != null && rcdSizingResult.CurrentSolution != null)
                   {
                       // The first solution in the list is treated as the computed one, so
                       // SolutionList must hold at least one entry whenever CurrentSolution is
                       // set.
                       rcdSizingResult.CurrentSolution = (RcdSolution)rcdSizingResult.SolutionList[0];
                       // Properties are freed before the curve is reset, so the reset values are
                       // not held by a manual lock.
                       FixOrFreeComponentProperties(nextElectricalNetworkComponent, false);
                       rcdSizingResult.CurrentSolution.ResetCurveParameter();
                       // The curve lock is cleared both on the function setting and on the result,
                       // and the choice type is set to Unlocked, so the component is sized
                       // automatically again.
                       rcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting.IsLocked.Value = false;
                       rcdSizingResult.CurveLocked = false;
                       rcdSizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.Unlocked;
                   }
               }
           }
           else
           {
               // Unlike the synchronized branch, this path does not check for a missing result or
               // an empty list, so it expects a sized component with at least one solution.
               RcdSizingResult rcdSizingResult = (RcdSizingResult)FindSizingResult(theElectricalNetworkComponent);
               rcdSizingResult.CurrentSolution = (RcdSolution)rcdSizingResult.SolutionList[0];
               FixOrFreeComponentProperties(theElectricalNetworkComponent, false);
               rcdSizingResult.CurrentSolution.ResetCurveParameter();
               rcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting.IsLocked.Value = false;
               rcdSizingResult.CurveLocked = false;
               rcdSizingResult.SolutionChoiceType = SolutionChoiceTypeEnumeration.Unlocked;
           }
       }

       #endregion
   }
}
