using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
	/// <summary>
	/// Base for use cases that choose a component for an owner; the only launch parameter is the
	/// owner component, cast from the first entry.
	/// </summary>
	public class UseCaseChoiceElectricalComponent : NetworkUseCase
    {
        protected UseCaseChoiceElectricalComponent(KernelController theParentController)
            : base(theParentController)
        {
        }

        protected override bool CheckPreconditions(params object[] launchParameters)
        {
            // Throws InvalidCastException if the first parameter is not an IHasElectricalProperty
            // and IndexOutOfRangeException if none is given.
            return CheckPreconditions((IHasElectricalProperty)launchParameters[0]);
        }

        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            return UseCaseTreatment((IHasElectricalProperty)launchParameters[0]);
        }

        /// <summary>
        /// Subclasses override this to treat the owner component; by default nothing is done and false is returned.
        /// </summary>
        protected virtual bool UseCaseTreatment(IHasElectricalProperty ownerComponent)
        {
            return false;
        }

        /// <summary>
        /// A null owner throws; a wrong component type sends a message and returns false instead of
        /// throwing.
        /// </summary>
        public virtual bool CheckPreconditions(IHasElectricalProperty ownerComponent)
        {
            if (ownerComponent == null)
            {
                throw new ArgumentNullException("ownerComponent");
            }
            TraceUseCase(TraceUseCaseMessageStep.PreconditionsStep,nameof(UseCaseChoiceElectricalComponent));
            bool result = true;

            if (!this.CheckComponentType(ownerComponent))
            {
                this.SendUseCaseMessage("SRPController.UseCasePreconditionsWrong", ElectricalPropertyBuilder.Build("the component {" + ownerComponent.GetType().ToString() + "} has not the right component type"),
                                                   ElectricalPropertyBuilder.Build(GetType().ToString()));
                result = false;
            }

            return result;
        }

        public bool LaunchUseCase(IHasElectricalProperty ownerComponent)
        {
            ElectricalComponent component = ownerComponent as ElectricalComponent;
            // After the launch, successful or not, an ElectricalComponent owner is marked as no
            // longer needing its solution computed.
            bool result = base.LaunchUseCase(ownerComponent);
            if (component != null)
            {
                component.SolutionNeedToBeComputed.Value = false;
            }

            return result;
        }

        public override bool IsRollBackable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Subclasses must override this; by default every component is rejected.
        /// </summary>
        protected virtual bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            return false;
        }

        protected bool CheckElectricalComponentWithType(IHasElectricalProperty theComponent, Type theType)
        {
            bool result = true;

            // Types are compared by simple name only, so a subclass never matches and same-named
            // types from different namespaces do.
            if (theComponent.GetType().Name != theType.Name)
            {
                result = false;
            }

            if (result == false)
            {
                this.SendUseCaseMessage("SRPController.UseCaseExceptionOccured", ElectricalPropertyBuilder.Build("the component {" + theComponent.GetType().ToString() + "} has not the right component type {" + theType.ToString() + "}"));
                return false;
            }

            return result;
        }


    }

    /// <summary>
    /// Wraps the owner component as the single-element parameter array expected by the choice use
    /// cases.
    /// </summary>
    public class UseCaseChoiceElectricalComponentLaunchParameters : KernelUseCaseLaunchParameters
    {
        private IHasElectricalProperty _ownerComponent;

        public UseCaseChoiceElectricalComponentLaunchParameters(IHasElectricalProperty ownerComponent)
        {
            _ownerComponent = ownerComponent;
        }

        public IHasElectricalProperty OwnerComponent
        {
            get { return _ownerComponent; }
            set { _ownerComponent = value; }
        }

        public override object[] ReadParametersAsObjectArray()
        {
            return new object[] { _ownerComponent};
        }
    }
}
