using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
    /// <summary>
    /// UseCaseCreateRcdManualChoiceController Class.
    /// </summary>
    public class UseCaseCreateRcdManualChoiceController : UseCaseCreateManualChoiceController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseCreateRcdManualChoiceController"/> class.
        /// </summary>
        /// <param name="theParentController">The parent controller.</param>
        public UseCaseCreateRcdManualChoiceController(KernelController theParentController)
            : base(theParentController)
        {
        }


        /// <summary>
        /// Call this method to obtain the initial Solution bound to the theElectricalNetworkComponent passed as parameter.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The the electrical network component.</param>
        /// <returns>The initial solution of the component.</returns>
        protected override Solution InitializeCurrentSolution(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            // A component that has never been sized has no Rcd result, so there is no initial
            // solution to present.
            if (((IHasRcdResult)theElectricalNetworkComponent).RcdSizingResult == null)
            {
                return null;
            }

            return ((IHasRcdResult)theElectricalNetworkComponent).RcdSizingResult.CurrentSolution;
        }

        /// <summary>
        /// Creates the manual choice controller.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The electrical network component.</param>
        /// <param name="theManualChoiceControllerSelectionListsSource">The manual choice controller selection lists source.</param>
        /// <returns>SelectorController.</returns>
        protected override PropertiesSelectorController CreateManualChoiceController(ElectricalNetworkComponent theElectricalNetworkComponent, ManualChoiceControllerSelectionListsSourceEnumeration theManualChoiceControllerSelectionListsSource)
        {
            // get the network Component type : Switch, CircuitBreaker or FuseCombinationUnit
            RcdLocation theRcdLocation;
            // IEC is the default standard; only a circuit breaker replaces it with the standard of
            // its switchgear, while switches and fuse units keep IEC for curve plotting.
            SwitchgearStandardTypeOf rcdHasCurvePlotterStandardTypeOf = SwitchgearStandardTypeOf.IEC;
            if (theElectricalNetworkComponent is NetCircuitBreaker)
            {
                theRcdLocation = RcdLocation.CircuitBreaker;
                // The cast assumes the electrical component of a NetCircuitBreaker is always a
                // Switchgear; anything else throws InvalidCastException.
                rcdHasCurvePlotterStandardTypeOf = ((NetCircuitBreaker)theElectricalNetworkComponent).ElectricalComponent.StandardTypeOfAsEnum;
            }
            else if (theElectricalNetworkComponent is NetSwitch)
            {
                theRcdLocation = RcdLocation.Switch;
            }
            else if (theElectricalNetworkComponent is NetFuseCombinationUnit)
            {
                theRcdLocation = RcdLocation.Fcu;
            }
            else
            {
                // Only circuit breakers, switches and fuse combination units can carry an Rcd; any
                // other component type is rejected.
                throw new NotSupportedException();
            }


            // Get the rated voltage of the component, or the default one when it is not defined
            double vr = theElectricalNetworkComponent.ElectricalComponent.Vr.Value;
            // A zero or negative rated voltage means the value is not yet set, so the default
            // feeder voltage is used instead, for example 0.0 becomes
            // LVNetworkFeeder.GetDefaultVr.
            if (vr <= 0.0)
            {
                vr = LVNetworkFeeder.GetDefaultVr;
            }


            // Create the good ManualChoiceController
            if (theManualChoiceControllerSelectionListsSource == ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase)
            {
                // A null solution collection makes the controller list equipment from the database
                // instead of from computed solutions.
                return new RcdManualChoiceController(null, vr, theRcdLocation, rcdHasCurvePlotterStandardTypeOf); // equipment selection from the database.
            }
            else
            {
                // Uses the computed solution list, which is still null when the component has no
                // Rcd result yet.
                return new RcdManualChoiceController(_solutionCollection, vr, theRcdLocation, rcdHasCurvePlotterStandardTypeOf);
            }
        }

        /// <summary>
        /// Initializes the solution collection.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The electrical network component.</param>
        /// <param name="theManualChoiceControllerSelectionListsSource">The manual choice controller selection lists source.</param>
        /// <returns>True.</returns>
        internal override bool InitializeSolutionCollection(ElectricalNetworkComponent theElectricalNetworkComponent, ManualChoiceControllerSelectionListsSourceEnumeration theManualChoiceControllerSelectionListsSource)
        {
            if (((IHasRcdResult)theElectricalNetworkComponent).RcdSizingResult == null)
            {
                // A missing sizing result is not an error: the collection stays null and the
                // controller is still created.
                return true;
            }

            _solutionCollection = ((IHasRcdResult)theElectricalNetworkComponent).RcdSizingResult.SolutionList;

            // Always succeeds, so UseCaseTreatment always goes on to create the controller.
            return true;
        }


        /// <summary>
        /// UseCaseTreatment Method.
        /// </summary>
        /// <param name="theElectricalNetworkComponent">The theElectricalNetworkComponent.</param>
        /// <param name="theManualChoiceControllerSelectionListsSource">The theManualChoiceControllerSelectionListsSource.</param>
        /// <returns>True if the solution collection has been initialized.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="theElectricalNetworkComponent"/> is null.</exception>
        protected override bool UseCaseTreatment(ElectricalNetworkComponent theElectricalNetworkComponent, ManualChoiceControllerSelectionListsSourceEnumeration theManualChoiceControllerSelectionListsSource)
        {
            // Check passed parameters.
            if (theElectricalNetworkComponent == null)
            {
                throw new ArgumentNullException("theElectricalNetworkComponent");
            }

            // Both fields are cleared first so that a failure or an early exit never leaves the
            // controller or solutions of a previously handled component.
            CreatedManualChoiceController = null;

            // Clear the _solutionCollection
            _solutionCollection = null;


            // Initialize the solution not available for the network component
            bool theInitializesolutionListForNetworkComponentIsOK = InitializeSolutionCollection(theElectricalNetworkComponent, theManualChoiceControllerSelectionListsSource);


            // If no errors occur in the initialization of the Network Component solution list, allow the ManualChoiceController creation.
            if (theInitializesolutionListForNetworkComponentIsOK == true)
            {
                // Create specific ManualChoiceController.
                CreatedManualChoiceController = (RcdManualChoiceController)CreateManualChoiceController(theElectricalNetworkComponent, theManualChoiceControllerSelectionListsSource);
                // The ordering rule is set before the wishes are applied, so the initial selection
                // follows the first value list that is not empty.
                if (CreatedManualChoiceController != null)
                {
                    // Choose the rule in which the list are getting order depending of the value.
                    CreatedManualChoiceController.SetChooseOrderListWithFirstNoneEmptyInValueList();

                    // Update Solution Wishes
                    theElectricalNetworkComponent.UpdateSolutionWishes();

                    // General solution wishes are refreshed first, then the Rcd-specific wishes
                    // that are applied to the controller.
                    if (theElectricalNetworkComponent is IHasRcdResult)
                    {
                        // Update Rcd Wishes
                        ((IHasRcdResult)theElectricalNetworkComponent).UpdateRcdWishes();

                        // Update ManualChoiceController With Solution Wishes
                        JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes.SolutionWishes theRcdWishes = ((IHasRcdResult)theElectricalNetworkComponent).RcdWishes;

                        // Without Rcd wishes the controller keeps its default selection.
                        if (theRcdWishes != null)
                        {
                            CreatedManualChoiceController.InitWithSolutionWishes(theRcdWishes, theElectricalNetworkComponent.ElectricalComponent);
                        }
                    }
                }
            }

            // The result reflects only the collection initialization, not whether a controller was
            // created.
            return theInitializesolutionListForNetworkComponentIsOK;
        }
    }
}
