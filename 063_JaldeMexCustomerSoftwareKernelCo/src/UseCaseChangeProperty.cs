using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// representation of an action of user in the software.
    /// </summary>
    public abstract class UseCaseChangeProperty : NetworkUseCase
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UseCaseChangeProperty"/> class.
        /// </summary>
        protected UseCaseChangeProperty(KernelController theParentController) : base(theParentController)
        {
        }

        #endregion constructor

        #region methods

        /// <summary>
        /// checks preconditions.
        /// </summary>
        /// <returns></returns>
        protected override bool CheckPreconditions(params object[] launchParameters)
        {
            // Launch parameters are positional: owner component, property, new value, display
            // value, then optional extras from index 4. A shorter array throws
            // IndexOutOfRangeException, and wrong types throw InvalidCastException.
            return CheckPreconditions((IHasElectricalProperty) launchParameters[0],
                                      (ElectricalProperty) launchParameters[1],
                                      launchParameters[2],
                                      (string) launchParameters[3],
                                      ExtractOptionalParameters(4, launchParameters));
        }


        /// <summary>
        /// the workings of the use case when preconditions are met
        /// </summary>
        /// <returns></returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // The treatment goes through the error handling wrapper so known exceptions become
            // user messages instead of escaping LaunchUseCase.
            return HandleErrorAndCallUseCaseTreatment((IHasElectricalProperty) launchParameters[0],
                                                      (ElectricalProperty) launchParameters[1],
                                                      launchParameters[2],
                                                      (string) launchParameters[3],
                                                      ExtractOptionalParameters(4, launchParameters));
        }

        /// <summary>
        /// the workings of the use case when preconditions are met
        /// </summary>
        /// <returns></returns>
        protected bool HandleErrorAndCallUseCaseTreatment(IHasElectricalProperty ownerComponent,
                                                          ElectricalProperty theElectricalPropertyToModify,
                                                          object theNewValueToSet, string theNewDisplayValueToSet,
                                                          params object[] optionalParameters)
        {
            if (ownerComponent == null)
            {
                throw new System.ArgumentNullException("ownerComponent");
            }

            if (theElectricalPropertyToModify == null)
            {
                throw new System.ArgumentNullException("theElectricalPropertyToModify");
            }

            bool usecaseOk = true;
            TraceUseCase(TraceUseCaseMessageStep.TreatmentStep, theElectricalPropertyToModify.Key);
            // The component type is checked again here because this method can also be called
            // directly, not only after CheckPreconditions.
            if (CheckComponentType(ownerComponent) == false)
            {
                SendUseCaseMessage("SRPController.UseCasePreconditionsWrong",
                                   ElectricalPropertyBuilder.Build("the component {" +
                                                                   ownerComponent.GetType().
                                                                       ToString() +
                                                                   "} has not the right component type")
                                   , ElectricalPropertyBuilder.Build(GetType().ToString()),
                                   ElectricalPropertyBuilder.Build(
                                       theElectricalPropertyToModify.Key));
                usecaseOk = false;
                // Raising PropertyChanged on a rejected change lets bound views restore the value
                // that is still stored.
                theElectricalPropertyToModify.DispatchPropertyChanged();
            }
            else
            {
                try
                {
                    // Only a property mapped to the owner's Name member gets the empty and
                    // duplicate checks. Both raise the same exception and so the same change-name
                    // error message.
                    if (theElectricalPropertyToModify.OwnerObjectPropertyName == "Name")
                    {
                        // A null display value throws NullReferenceException here, which none of
                        // the catches below handle.
                        if (theNewDisplayValueToSet.Trim().Length == 0)
                        {
                            throw new InvalidPropertyValueException();
                        }

                        // The new name is checked against the whole current network, unless it is
                        // the component's current name.
                        if (!string.Equals(theNewDisplayValueToSet, theElectricalPropertyToModify.DisplayedValue) &&
                            ParentController.CurrentProject.CurrentElectricalNetwork.NameExistsInNetwork(theNewDisplayValueToSet))
                        {
                            throw new InvalidPropertyValueException();
                        }
                    }

                    // On success the result of the treatment overload is returned directly and
                    // usecaseOk is not used.
                    return UseCaseTreatment(ownerComponent, theElectricalPropertyToModify, theNewValueToSet,
                                            theNewDisplayValueToSet, optionalParameters);
                }
                catch (UpdatePowerException exception)
                {
                    SendUpdatePowerExceptionMessage(theElectricalPropertyToModify, exception);
                    usecaseOk = false;
                }
                catch ( System.ArgumentOutOfRangeException exception )
                {
                    SendUseCaseWrongInputMessage(exception.Message);
                    usecaseOk = false;
                }
                catch (System.ArgumentException exception)
                {
                    SendUseCaseWrongInputMessage(exception.Message);
                    usecaseOk = false;
                }
                catch (InvalidPropertyValueException)
                {
                    // Any other exception goes past these handlers up to LaunchUseCase, which
                    // reports and rethrows it.
                    var localizedMessage = new LocalizedMessage("CTRL.USECASE.NETWORK.CHANGEPROPERTY.ERROR.CHANGECOMPONENTNAME", ParentController.MessagesLocalizer)
                    {
                        Criticity = MessageCriticity.Error
                    };
                    MessagesNotifier.Instance.Notify(MessageBehavior.PopupError, localizedMessage);
                    usecaseOk = false;
                }
            }
            return usecaseOk;
        }

        /// <summary>
        /// check post conditions
        /// </summary>
        /// <returns></returns>
        protected override bool CheckPostConditions(params object[] launchParameters)
        {
            // Post-conditions get the same positional parameters as preconditions and treatment.
            return CheckPostConditions((IHasElectricalProperty) launchParameters[0],
                                       (ElectricalProperty) launchParameters[1],
                                       launchParameters[2],
                                       (string) launchParameters[3],
                                       ExtractOptionalParameters(4, launchParameters));
        }

        /// <summary>
        /// checks preconditions.
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckPreconditions(IHasElectricalProperty ownerComponent,
                                               ElectricalProperty theElectricalPropertyToModify,
                                               object theNewValueToSet, string theNewDisplayValueToSet,
                                               params object[] optionalParameters)
        {
            if (ownerComponent == null)
            {
                throw new System.ArgumentNullException("ownerComponent");
            }

            if (theElectricalPropertyToModify == null)
            {
                throw new System.ArgumentNullException("theElectricalPropertyToModify");
            }

            // The property key is the trace message, so traces show which property the change was
            // aimed at.
            TraceUseCase(TraceUseCaseMessageStep.PreconditionsStep, theElectricalPropertyToModify.Key);
            bool checkPreconditionStatus = true;
            //check component match with KernelUseCaseComponentTypeAttribute
            if (CheckComponentType(ownerComponent) == false)
            {
                SendUseCaseMessage("SRPController.UseCasePreconditionsWrong",
                                   ElectricalPropertyBuilder.Build("the component {" +
                                                                   ownerComponent.GetType().
                                                                       ToString() +
                                                                   "} has not the right component type")
                                   , ElectricalPropertyBuilder.Build(GetType().ToString()),
                                   ElectricalPropertyBuilder.Build(
                                       theElectricalPropertyToModify.Key));
                checkPreconditionStatus = false;
                theElectricalPropertyToModify.DispatchPropertyChanged();
            }
            return checkPreconditionStatus;
        }

        /// <summary>
        /// the workings of the use case when preconditions are met
        /// </summary>
        /// <returns></returns>
        protected virtual bool UseCaseTreatment(IHasElectricalProperty ownerComponent,
                                                ElectricalProperty theElectricalPropertyToModify,
                                                object theNewValueToSet, string theNewDisplayValueToSet,
                                                params object[] optionalParameters)
        {
            SetThePropertyValue(theElectricalPropertyToModify, theNewValueToSet);
            return true;
        }

        /// <summary>
        /// check postconditions
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckPostConditions(IHasElectricalProperty ownerComponent,
                                                ElectricalProperty theElectricalPropertyToModify,
                                                object theNewValueToSet, string theNewDisplayValueToSet,
                                                params object[] optionalParameters)
        {
            if (ownerComponent == null)
            {
                throw new System.ArgumentNullException("ownerComponent");
            }

            if (theElectricalPropertyToModify == null)
            {
                throw new System.ArgumentNullException("theElectricalPropertyToModify");
            }

            // This step is traced as PostConditionsStep.
            TraceUseCase(TraceUseCaseMessageStep.PostConditionsStep, theElectricalPropertyToModify.Key);
            bool checkPostConditionsStatus = true;
            if (CheckComponentType(ownerComponent) == false)
            {
                SendUseCaseMessage("SRPController.UseCasePreconditionsWrong",
                                   ElectricalPropertyBuilder.Build("the component {" +
                                                                   ownerComponent.GetType().
                                                                       ToString() +
                                                                   "} has not the right component type")
                                   , ElectricalPropertyBuilder.Build(GetType().ToString()),
                                   ElectricalPropertyBuilder.Build(
                                       theElectricalPropertyToModify.Key));
                checkPostConditionsStatus = false;
                theElectricalPropertyToModify.DispatchPropertyChanged();
            }
            return checkPostConditionsStatus;
        }

        /// <summary>
        /// launches use case
        /// </summary>
        /// <returns></returns>
        public bool LaunchUseCase(IHasElectricalProperty ownerComponent,
                                  ElectricalProperty theElectricalPropertyToModify,
                                  object theNewValueToSet, string theNewDisplayValueToSet,
                                  params object[] optionalLaunchParameters)
        {
            // The optional parameters are passed as one array in fifth position, not spread, so
            // ExtractOptionalParameters(4, …) returns a single-element array holding that array.
            return base.LaunchUseCase(ownerComponent, theElectricalPropertyToModify, theNewValueToSet, theNewDisplayValueToSet,
                                      optionalLaunchParameters);
        }

        /// <summary>
        /// inform user of the updatePowerException + debug
        /// </summary>
        /// <param name="theElectricalPropertyToModify"></param>
        /// <param name="updatePowerException"></param>
        private void SendUpdatePowerExceptionMessage(ElectricalProperty theElectricalPropertyToModify,
                                                     UpdatePowerException updatePowerException)
        {
            // The message shows the edited property, the property that failed to update, and that
            // property's minimum and maximum in its unit and power-of-ten scale.
            var localizedMessage = new LocalizedMessage(
                "Message.UpdatePowerExceptionMessage",
                ParentController.MessagesLocalizer,
                ElectricalPropertyBuilder.Build(
                    theElectricalPropertyToModify.ShortLabel),
                ElectricalPropertyBuilder.Build(
                    updatePowerException.ElectricalProperty.ShortLabel),
                ElectricalPropertyBuilder.Build(
                    updatePowerException.ElectricalProperty.Minimum,
                    updatePowerException.ElectricalProperty.Power10Ratio,
                    updatePowerException.ElectricalProperty.MksaUnit
                ),
                ElectricalPropertyBuilder.Build(
                    updatePowerException.ElectricalProperty.Maximum,
                    updatePowerException.ElectricalProperty.Power10Ratio,
                    updatePowerException.ElectricalProperty.MksaUnit)
                );
            MessagesNotifier.Instance.Notify(MessageBehavior.PopupError, localizedMessage);
        }

        /// <summary>
        /// Sets the property value.
        /// We declare that we are in the changeProperty delegate invocation to prevent SendErrorMessageWithValue when exception is rise
        /// </summary>
        /// <param name="theElectricalPropertyToModify">The electrical property to modify.</param>
        /// <param name="theNewValueToSet">The new value to set.</param>
        protected void SetThePropertyValue( ElectricalProperty theElectricalPropertyToModify, object theNewValueToSet )
        {
            // This flag is set before the write so that an exception from WriteValue does not also
            // trigger the property's own error message with value.
            theElectricalPropertyToModify.ChangePropertyDelegateHasBeenCalled = true;

            // The rollback entry is recorded before the write, so a write that throws still leaves
            // its entry in the transaction list.
            if ( ParentController.IsUseCaseRollBackTrackingEnabled == true )
            {
                UseCaseChangePropertyLaunchParameters ucLaunchParameters = new UseCaseChangePropertyLaunchParameters();
                ucLaunchParameters.OwnerComponent = theElectricalPropertyToModify.OwnerObject;
                ucLaunchParameters.ElectricalPropertyToModify = theElectricalPropertyToModify;
                // The value captured is the current one read before WriteValue, so replaying this
                // entry restores what the property held.
                ucLaunchParameters.NewValueToSet = theElectricalPropertyToModify.ReadValue();
                ucLaunchParameters.NewDisplayValueToSet = theElectricalPropertyToModify.DisplayedValue;

                ParentController.UseCaseTransactionList.Add( new UseCaseLaunch( this, ucLaunchParameters ) );
            }

            try
            {
                theElectricalPropertyToModify.WriteValue( theNewValueToSet );
            }
            catch 
            {
                throw;
            }
        }

        /// <summary>
        /// Handles the argument out of range exception.
        /// </summary>
        /// <param name="theElectricalPropertyToModify">The electrical property to modify.</param>
        /// <param name="theArgumentOutOfRangeException">The argument out of range exception.</param>
        protected virtual void HandleArgumentOutOfRangeException(ElectricalProperty theElectricalPropertyToModify,
                                                                 System.ArgumentOutOfRangeException
                                                                     theArgumentOutOfRangeException)
        {
            SendUseCaseMessage("Message.UseCaseValueOutOfRangeMessage",
                               ElectricalPropertyBuilder.Build(
                                   theArgumentOutOfRangeException.Message));
        }

        /// <summary>
        /// checks correspondance between KernelUseCaseComponentTypeAttribute and component.
        /// </summary>
        /// <param name="theComponent">The the component.</param>
        /// <returns></returns>
        protected virtual bool CheckComponentType(IHasElectricalProperty theComponent)
        {
            // The base accepts no component, so every change is rejected unless a subclass
            // overrides this check.
            return false;
        }

        /// <summary>
        /// checks correspondance with KernelUseCaseComponentTypeAttribute and a type.
        /// </summary>
        /// <param name="theComponent">The the component.</param>
        /// <param name="theType">The the type.</param>
        /// <returns></returns>
        protected bool CheckComponentWithType(IHasElectricalProperty theComponent, System.Type theType)
        {
            bool isCheckOk = true;
            // Only simple type names are compared: same-named types from different namespaces
            // match, and subclasses do not.
            if (theComponent.GetType().Name != theType.Name)
            {
                SendUseCaseMessage("SRPController.UseCaseExceptionOccured",
                                   ElectricalPropertyBuilder.Build("the component {" +
                                                                   theComponent.GetType().
                                                                       ToString() +
                                                                   "} has not the right component type {" +
                                                                   theType.
                                                                       ToString() + "}"));
                isCheckOk = false;
            }
            else
            {
                isCheckOk = true;
            }
            return isCheckOk;
        }

        /// <summary>
        /// checks correspondance with KernelUseCaseComponentTypeAttribute and a type.
        /// </summary>
        /// <param name="theComponent">The the component.</param>
        /// <param name="theType">The the type.</param>
        /// <returns></returns>
        protected bool CheckElectricalComponentWithType(IHasElectricalProperty theComponent, System.Type theType)
        {
            bool isCheckOk = true;

            // For an exploitation network component the wrapped electrical component's type is
            // checked, not the wrapper's.
            var exploitationComponent = theComponent as ElectricalTopology.ExploitationElectricalNetworkComponent;
            if (exploitationComponent != null)
            {
                if (exploitationComponent.OwnerObject.ElectricalComponent.GetType().Name != theType.Name)
                {
                    isCheckOk = false;
                }
            }
            else if (theComponent.GetType().Name != theType.Name)
            {
                isCheckOk = false;
            }

            if (isCheckOk == false)
            {
                SendUseCaseMessage("SRPController.UseCaseExceptionOccured",
                                   ElectricalPropertyBuilder.Build("the component {" +
                                                                   theComponent.GetType().
                                                                       ToString() +
                                                                   "} has not the right component type {" +
                                                                   theType.
                                                                       ToString() + "}"));
                isCheckOk = false;
            }
            else
            {
                isCheckOk = true;
            }
            return isCheckOk;
        }

        #endregion methods

        /// <summary>
        /// Property changes can be rolled back; the values are recorded in SetThePropertyValue when
        /// tracking is enabled.
        /// </summary>
        public override bool IsRollBackable => true;
    }
}
