namespace JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases
{
    using System;
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// The UseCase to create a motor starter manual choice controller
    /// </summary>
    public class UseCaseCreateMotorStarterManualChoiceController : KernelUseCase
    {
        #region private fields

        /// <summary>
        /// Stores the created ManualChoiceController
        /// </summary>
        private MotorStarterChoiceController _createdPropertiesSelectorControllerProperty;

        /// <summary>
        /// Motor starter result wishes
        /// </summary>
        private MotorStarterSizingWishes _motorStarterResultingWishes;

        /// <summary>
        /// motor load block
        /// </summary>
        private MotorLoadBlock _motorLoadBlock;

        /// <summary>
        /// Status of precondition
        /// </summary>
        private bool _PreConditionCheckSuccess;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the UseCaseCreateMotorStarterManualChoiceController class.
        /// </summary>
        /// <param name="theParentController">The reference of the parent controller</param>
        public UseCaseCreateMotorStarterManualChoiceController(KernelController theParentController)
            : base(theParentController)
        {
            _createdPropertiesSelectorControllerProperty = null;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets the created controller or null if the controller is not created yet.
        /// The created controller can be different from null on the second run or the use case
        /// </summary>
        public MotorStarterChoiceController CreatedManualChoiceController
        {
            get { return this._createdPropertiesSelectorControllerProperty; }
        }

        /// <summary>
        /// Gets or sets resultant wishes
        /// </summary>
        public MotorStarterSizingWishes MotorStarterResultingWishes
        {
            get
            {
                return this._motorStarterResultingWishes;
            }

            set
            {
                this._motorStarterResultingWishes = value;
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Launch the Use Case Treatment
        /// </summary>
        /// <param name="launchParameters">Launch parameters</param>
        /// <returns>True if Precondition check success</returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // The first launch parameter must be the MotorLoadBlock passed by LaunchUseCase. Any
            // other type throws an InvalidCastException here.
            return UseCaseTreatment((MotorLoadBlock)launchParameters[0]);
        }

        /// <summary>
        /// Launch the Use Case Treatment
        /// </summary>
        /// <param name="motorLoadBlock">Function block where the new protective device will be plugged</param>
        /// <returns>True if Precondition check success</returns>
        protected virtual bool UseCaseTreatment(MotorLoadBlock motorLoadBlock)
        {
            // Check param/internal property in inherited members implementation.
            if (motorLoadBlock == null)
            {
                // A null block cannot yield starter wishes, so the call fails before any state is
                // reset.
                throw new ArgumentNullException("motorLoadBlock");
            }

            // Reset what to be reset
            this._createdPropertiesSelectorControllerProperty = null;

            // Compute the mstarter wishes
            bool isSuccessfull = true;
            // Any failure while building the wishes or the controller is reported as a false
            // result instead of an exception. The controller field is then null.
            try
            {
                // The wishes are rebuilt from the block at treatment time. This copy can differ
                // from MotorStarterResultingWishes if the block changed after precondition
                // checking.
                MotorStarterSizingWishes motorStarterWishes = MotorLoadBlock.CreateWishesFromFunctionalBlock(motorLoadBlock);

                this._createdPropertiesSelectorControllerProperty = new MotorStarterChoiceController(motorStarterWishes);
                // The new controller's electrical properties are filled in by the parent
                // controller before the controller is exposed through
                // CreatedManualChoiceController.
                ParentController.InitializeComponentElectricalPropertiesDelegate(this._createdPropertiesSelectorControllerProperty);
            }
            catch (Exception)
            {
                this._createdPropertiesSelectorControllerProperty = null;
                isSuccessfull = false;
            }

            return isSuccessfull;
        }

        #endregion

        #region use case launching method

        /// <summary>
        /// LaunchUseCase UseCase
        /// </summary>
        /// <param name="motorLoadBlock">MotorLoadBlock</param>
        /// <returns>Returns Boolean</returns>
        public bool LaunchUseCase(MotorLoadBlock motorLoadBlock)
        {
            if (motorLoadBlock == null)
            {
                throw new ArgumentNullException("motorLoadBlock");
            }

            // The block and the wishes are stored before the base launch, because
            // CheckPreconditions reads MotorStarterResultingWishes rather than the launch
            // parameters.
            this._motorLoadBlock = motorLoadBlock;
            // These wishes drive the database lookup in CheckPreconditions. If they are null, that
            // lookup is skipped.
            this.MotorStarterResultingWishes = MotorLoadBlock.CreateWishesFromFunctionalBlock(motorLoadBlock);
            // A motor not yet connected has no Vr: the lookup takes the launch voltage, as the wizard's screen does.
            if (this.MotorStarterResultingWishes != null && this.MotorStarterResultingWishes.Vr <= 0)
            {
                this.MotorStarterResultingWishes.Vr = this.MotorStarterResultingWishes.MotorStarterWizardLaunchVr;
            }

            // run the use case
            return base.LaunchUseCase(new object[] { motorLoadBlock });
        }
        #endregion use case launching method

        #region launch check overriding methods

        /// <summary>
        /// Check preconditions for use case
        /// </summary>
        /// <param name="launchParameters">Launch parameters</param>
        /// <returns>True if Precondition check success</returns>
        protected override bool CheckPreconditions(params object[] launchParameters)
        {
            bool isOk = false;
            // The base result is kept whether or not a starter matches the wishes.
            isOk = base.CheckPreconditions(launchParameters);

            if (this.MotorStarterResultingWishes != null)
            {
                var solutions = MotorStarterRuntimeDatabase.ReadMotorStarterFullDataFiltered(this.MotorStarterResultingWishes);
                // An empty filter result means no motor starter in the database satisfies the
                // motor's requirements.
                if (solutions.Count == 0)
                {
                    // This flag is read in CheckPostConditions once the treatment has run.
                    this._PreConditionCheckSuccess = false;

                    (launchParameters[0] as MotorLoadBlock).ResetMotorPmr();

                    IMessageLocalizer messageLocalizer = ElectricalEquipmentSizingResources.Instance.Dictionary;
                    // The message embeds the wishes' Vr value as its only parameter, formatted
                    // with ToString.
                    LocalizedMessage localizedMessage = new LocalizedMessage("Sizing.CircuitBreaker.Error.ErrorOnMotorStarterVoltageChanged_UpdateMessage", messageLocalizer, new StringParameter(this.MotorStarterResultingWishes.Vr.ToString()));
                    MessagesNotifier.Instance.Notify(MessageBehavior.ShowImmediately, localizedMessage);
                    // The launch goes on after the motor's power setting is reset and the user is
                    // notified, if the base preconditions passed. The selection controller is
                    // therefore still created when no starter matched.
                }
                else
                {
                    // The flag is only updated when wishes exist. With null wishes it keeps its
                    // value from an earlier run.
                    this._PreConditionCheckSuccess = true;
                }
            }

            return isOk;
        }

        /// <summary>
        /// Check postconditions for use case
        /// </summary>
        /// <param name="launchParameters">Launch parameters</param>
        /// <returns>True if the postconditions are fulfilled</returns>
        protected override bool CheckPostConditions(params object[] launchParameters)
        {
            bool isPostconditionCheckSuccess = base.CheckPostConditions(launchParameters);
            // This only acts after a run whose precondition found no matching starter and whose
            // treatment created a controller.
            if (this._createdPropertiesSelectorControllerProperty != null && this._PreConditionCheckSuccess == false)
            {
                this._createdPropertiesSelectorControllerProperty.Ir.IsLocked = true;
                this._createdPropertiesSelectorControllerProperty.Ir.IsLocked = false;
            }

            // The base postcondition result is returned regardless of the Ir handling above.
            return isPostconditionCheckSuccess;
        }
        #endregion
    }
}
