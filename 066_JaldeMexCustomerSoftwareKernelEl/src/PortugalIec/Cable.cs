using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec
{
    /// <summary>
    /// Portugal IEC cable. Narrows the method of installation to the Portugal type so the layer,
    /// grouping factor and conduit properties can be saved and restored.
    /// </summary>
    [Serializable()]
    public class Cable : EuropeCenelec.Cable
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Protected internal empty constructor 
        /// </summary>
        protected internal Cable()
            : base()
        {
        }
        #endregion

        #region MEMBERS
        /// <summary>
        /// Hides the base property with a typed view. The cast throws if the base holds an
        /// installation object of another type, so the factory must create the Portugal method of
        /// installation for this cable.
        /// </summary>
        public new MethodOfInstallation.CableMethodOfInstallation MethodOfInstallation
        {
            get
            {
                return (MethodOfInstallation.CableMethodOfInstallation)base.MethodOfInstallation;
            }
        }
        #endregion

        /// <summary>
        /// Gets a <see cref="MethodOfInstallationWishes"/> object in order to save the modeled method of installation.
        /// </summary>
        public override Neutral.MethodOfInstallation.MethodOfInstallationWishes GetMethodOfInstallationWishesFromCable
        {
            get
            {
                // Builds a Portugal wishes object so the four Portugal-only fields below survive a
                // save and are restored by SetMethodOfInstallationWishesFromCable.
                MethodOfInstallationWishes methodOfInstallationWishes = new MethodOfInstallationWishes();
                methodOfInstallationWishes.AdditionalTouchingCircuitsNumberOfProperty = MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value;
                methodOfInstallationWishes.AmbientTemperatureAirProperty = MethodOfInstallation.AmbientTemperatureAir.Value;
                methodOfInstallationWishes.AmbientTemperatureGroundProperty = MethodOfInstallation.AmbientTemperatureGround.Value;
                methodOfInstallationWishes.ArrangementTouchingCircuitProperty = MethodOfInstallation.ArrangementTouchingCircuit.Value;
                methodOfInstallationWishes.DescriptionProperty = MethodOfInstallation.Description.Value;
                methodOfInstallationWishes.GroundThermalResistivityProperty = MethodOfInstallation.GroundThermalResistivity.Value;
                methodOfInstallationWishes.InstallationMethodNumber = MethodOfInstallation.InstallationMethodNumber.Value;
                methodOfInstallationWishes.InstallationProperty = MethodOfInstallation.InstallationSystem.Value;
                methodOfInstallationWishes.NumberOfTrays = MethodOfInstallation.NumberOfTrays.Value;
                methodOfInstallationWishes.ReferenceMethod = MethodOfInstallation.ReferenceMethod.Value;
                methodOfInstallationWishes.SituationProperty = MethodOfInstallation.Situation.Value;
                methodOfInstallationWishes.SubInstallationSystemProperty = MethodOfInstallation.SubInstallationSystem.Value;
                methodOfInstallationWishes.IsApplicable = MethodOfInstallation.IsApplicable;
                methodOfInstallationWishes.ConductorArrangementTrefoilOrFlatProperty = MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value;

                // Portugal-only fields. They must match the assignments in
                // SetMethodOfInstallationWishesFromCable, or a saved value is lost on restore.
                methodOfInstallationWishes.GroupingFactors = MethodOfInstallation.GroupingFactors.Value;
                methodOfInstallationWishes.NumberOfLayer = MethodOfInstallation.NumberOfLayer.Value;
                methodOfInstallationWishes.NumberOfHorizontalConduit = MethodOfInstallation.NumberOfHorizontalConduit.Value;
                methodOfInstallationWishes.NumberOfVerticalConduit = MethodOfInstallation.NumberOfVerticalConduit.Value;

                return methodOfInstallationWishes;
            }
        }

        /// <summary>
        /// Sets the method of installation properties from a <see cref="MethodOfInstallationWishes"/> object.
        /// </summary>
        public override void SetMethodOfInstallationWishesFromCable(Neutral.MethodOfInstallation.MethodOfInstallationWishes wishes)
        {
            // Wishes of any other type fail the cast, and the call then does nothing. Installation
            // data from another regulation area is ignored rather than partly applied.
            MethodOfInstallationWishes methodOfInstallationWishes = wishes as MethodOfInstallationWishes;
            if (methodOfInstallationWishes != null)
            {
                // Reference fields are copied only when non-null, so a missing value keeps the
                // current one. Situation goes first, then installation system, sub system, method
                // number, grouping factors and reference method, which follows the parent-to-child
                // order of the dependency tree.
                if (methodOfInstallationWishes.SituationProperty != null)
                {
                    MethodOfInstallation.Situation.Value = methodOfInstallationWishes.SituationProperty;
                }
                if (methodOfInstallationWishes.InstallationProperty != null)
                {
                    MethodOfInstallation.InstallationSystem.Value = methodOfInstallationWishes.InstallationProperty;
                }
                if (methodOfInstallationWishes.SubInstallationSystemProperty != null)
                {
                    MethodOfInstallation.SubInstallationSystem.Value = methodOfInstallationWishes.SubInstallationSystemProperty;
                }
                if (methodOfInstallationWishes.InstallationMethodNumber != null)
                {
                    MethodOfInstallation.InstallationMethodNumber.Value = methodOfInstallationWishes.InstallationMethodNumber;
                }
                if (methodOfInstallationWishes.GroupingFactors != null)
                {
                    MethodOfInstallation.GroupingFactors.Value = methodOfInstallationWishes.GroupingFactors;
                }
                if (methodOfInstallationWishes.ReferenceMethod != null)
                {
                    MethodOfInstallation.ReferenceMethod.Value = methodOfInstallationWishes.ReferenceMethod;
                }
                if (methodOfInstallationWishes.ConductorArrangementTrefoilOrFlatProperty != null)
                {
                    MethodOfInstallation.ConductorArrangementTrefoilOrFlat.Value = methodOfInstallationWishes.ConductorArrangementTrefoilOrFlatProperty;
                }
                // Integer fields have no null check, so the stored number always overwrites the
                // current value, 0 included.
                MethodOfInstallation.AdditionalTouchingCircuitsNumberOf.Value = methodOfInstallationWishes.AdditionalTouchingCircuitsNumberOfProperty;
                MethodOfInstallation.NumberOfLayer.Value = methodOfInstallationWishes.NumberOfLayer;
                MethodOfInstallation.NumberOfHorizontalConduit.Value = methodOfInstallationWishes.NumberOfHorizontalConduit;
                MethodOfInstallation.NumberOfVerticalConduit.Value = methodOfInstallationWishes.NumberOfVerticalConduit;

                if (methodOfInstallationWishes.ArrangementTouchingCircuitProperty != null)
                {
                    MethodOfInstallation.ArrangementTouchingCircuit.Value = methodOfInstallationWishes.ArrangementTouchingCircuitProperty;
                }
                MethodOfInstallation.NumberOfTrays.Value = methodOfInstallationWishes.NumberOfTrays;
                MethodOfInstallation.AmbientTemperatureAir.Value = methodOfInstallationWishes.AmbientTemperatureAirProperty;
                MethodOfInstallation.AmbientTemperatureGround.Value = methodOfInstallationWishes.AmbientTemperatureGroundProperty;
                // The touching-circuit arrangement is applied a second time here, after trays and
                // temperatures have been set.
                if (methodOfInstallationWishes.ArrangementTouchingCircuitProperty != null)
                {
                    MethodOfInstallation.ArrangementTouchingCircuit.Value = methodOfInstallationWishes.ArrangementTouchingCircuitProperty;
                }
                if (methodOfInstallationWishes.DescriptionProperty != null)
                {
                    MethodOfInstallation.Description.Value = methodOfInstallationWishes.DescriptionProperty;
                }
                MethodOfInstallation.GroundThermalResistivity.Value = methodOfInstallationWishes.GroundThermalResistivityProperty;
                // Applicability is restored last, after every value has been set.
                MethodOfInstallation.IsApplicable = methodOfInstallationWishes.IsApplicable;
            }
        }
    }
}
