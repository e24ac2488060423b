using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.PhaseConnection;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.Controller {
    /// <summary>
    /// Launch parameters of the change property use case
    /// </summary>
    public class UseCaseChangePropertyLockedLaunchParameters : KernelUseCaseLaunchParameters {
        private ElectricalProperty _electricalPropertyToModify;
        private bool _lockValue;

        /// <summary>
        /// Gets or sets the electrical property to modify
        /// </summary>
        /// <value>The electrical property to modify.</value>
        public ElectricalProperty ElectricalPropertyToModify {
            get { return _electricalPropertyToModify; }
            set { _electricalPropertyToModify = value; }
        }

        /// <summary>
        /// Gets or sets the lock. True to lock the value; othewise, False to unlock then value.
        /// </summary>
        /// <value>The value.</value>
        public bool LockValue {
            get { return _lockValue; }
            set { _lockValue = value; }
        }

        /// <summary>
        /// Read launch parameters forming a tableau object [] object used to reinject it.
        /// </summary>
        /// <returns></returns>
        public override object[] ReadParametersAsObjectArray() {
            // The order here must match the casts in
            // UseCaseChangePropertyAutomaticallyLocked.UseCaseTreatment: index 0 is the property,
            // index 1 the lock flag.
            return new object[] { _electricalPropertyToModify, _lockValue };
        }
    }

    /// <summary>
    /// Use case Change the lock property of an electrical property
    /// </summary>
    public class UseCaseChangePropertyAutomaticallyLocked : NetworkUseCase {

        /// <summary>
        /// Use case Change the lock property of an electrical property
        /// </summary>
        /// <param name="theParentController"></param>
        public UseCaseChangePropertyAutomaticallyLocked(KernelController theParentController)
            : base(theParentController) { }

        /// <summary>
        /// Changes the lock that have been verified of the electrical resource attribut fils and propagate transmission.
        /// </summary>
        /// <param name="launchParameters"></param>
        /// <returns></returns>
        protected override bool UseCaseTreatment(params object[] launchParameters) {
            // Unpacks the array built by LaunchUseCase or ReadParametersAsObjectArray; a different
            // order or element type throws InvalidCastException here.
            return UseCaseTreatment((ElectricalProperty)launchParameters[0], (bool)launchParameters[1]);
        }
        /// <summary>
        /// Use case treatment
        /// </summary>
        /// <param name="theElectricalPropertyToModify">the electrical property to lock</param>
        /// <param name="lockValue">True to lock the value; otherwise, False to unlock then value.</param>
        /// <returns></returns>
        protected virtual bool UseCaseTreatment(ElectricalProperty theElectricalPropertyToModify, bool lockValue) {
            // A null property is rejected before tracing, since the trace step reads its Key.
            if (theElectricalPropertyToModify == null) {
                throw new ArgumentNullException("theElectricalPropertyToModify");
            }

            TraceUseCase(TraceUseCaseMessageStep.TreatmentStep, theElectricalPropertyToModify.Key);
            // Only the automatic lock flag changes; the property value itself is left untouched,
            // and the method always reports success.
            theElectricalPropertyToModify.IsAutomaticallyLockedBySetDisplayValue = lockValue;
            return true;
        }

        /// <summary>
        /// LaunchUseCases this instance with the specified parameters.
        /// </summary>
        public bool LaunchUseCase(ElectricalProperty theElectricalPropertyToModify, bool lockValue) {
            // Wraps the typed arguments in the same order the array overload expects, so callers
            // cannot swap them.
            return base.LaunchUseCase(new object[] { theElectricalPropertyToModify, lockValue });
        }
    }
}
