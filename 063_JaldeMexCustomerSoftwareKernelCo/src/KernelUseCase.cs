using System;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// representation of an action of user in the software.
    /// </summary>
    public abstract class KernelUseCase
    {
        #region ATTRIBUTES
        /// <summary>
        /// register if Controller manage or not the ErrorNotifier
        /// </summary>
        private bool mutualisationAvaiable;

        /// <summary>
        /// Controller that "own" this use case
        /// </summary>
        private KernelController _parentController;

        /// <summary>
        /// type of use case,
        /// </summary>
        private KernelUseCaseTypeEnumeration _kernelUseCaseType;

        private bool _changeToolTipErrorToIgnorablePopupError;
        #endregion ATTRIBUTES

        #region PROPERTIES
        /// <summary>
        /// register if a UseCase is allowed to notify Errors (to control non impacted sub use case)
        /// </summary>
        public bool AllowErrorNotifying
        {
            get { return allowErrorNotifying; }
            set { allowErrorNotifying = value; }
        }

        /// <summary>
        /// register if Controller manage or not the ErrorNotifier
        /// </summary>
        protected bool MutualisationAvaiable => mutualisationAvaiable;

        /// <summary>
        /// Gets the Controller that "own" this use case
        /// </summary>
        /// <value>The parent controller.</value>
        internal KernelController ParentController => _parentController;

        /// <summary>
        /// type of use case,
        /// </summary>
        public KernelUseCaseTypeEnumeration KernelUseCaseType
        {
            get { return _kernelUseCaseType; }
            set { _kernelUseCaseType = value; }
        }

        /// <summary>
        /// message received during use case execution
        /// </summary>
        public System.Collections.ObjectModel.Collection<LocalizedMessage> MessageCollectionReceivedDuringUseCaseExecution => messageCollectionReceivedDuringUseCaseExecutionProperty;

        /// <summary>
        /// indicates whether the use case can be rolled back
        /// </summary>
        public virtual bool IsRollBackable => false;

        #endregion PROPERTIES

        #region ATTRIBUTES

        private readonly System.Collections.ObjectModel.Collection<LocalizedMessage> messageCollectionReceivedDuringUseCaseExecutionProperty = new System.Collections.ObjectModel.Collection<LocalizedMessage>();
        private bool allowErrorNotifying = true;

        #endregion ATTRIBUTES

        /// <summary>
        /// The private parameterless constructor forces every subclass through the constructor that
        /// subscribes to the notifier and sets the parent controller.
        /// </summary>
        private KernelUseCase()
        {
        }

        /// <summary>
        /// handler called when MessagesAdded event is raised
        /// </summary>
        /// <param name="sender">class which raised the event</param>
        /// <param name="e">arguments passed when event is raised</param>
        void Instance_MessagesAdded(object sender, MessageEventArgs e)
        {
            // Every message of each MessagesAdded event is recorded.
            foreach (LocalizedMessage message in e.Messages)
            {
                messageCollectionReceivedDuringUseCaseExecutionProperty.Add(message);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KernelUseCase"/> class.
        /// </summary>
        protected KernelUseCase(KernelController theParentController)
        {
            mutualisationAvaiable = true;
            // The use case type comes from the concrete class name: a subclass whose name matches
            // an enumeration member gets that member, any other subclass gets Unknown.
            if (Enum.IsDefined(typeof(KernelUseCaseTypeEnumeration), GetType().Name))
            {
                _kernelUseCaseType = (KernelUseCaseTypeEnumeration)Enum.Parse(typeof(KernelUseCaseTypeEnumeration), GetType().Name);
            }
            else
            {
                _kernelUseCaseType = KernelUseCaseTypeEnumeration.Unknown;
            }
            _parentController = theParentController;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="KernelUseCase"/> class.
        /// </summary>
        ~KernelUseCase()
        {
            // Detaches the handler in case a launch left it attached.
            MessagesNotifier.Instance.MessagesAdded -= Instance_MessagesAdded;
            MessageCollectionReceivedDuringUseCaseExecution.Clear();
            _parentController = null;
        }

        /// <summary>
        /// preconditions and starts use case execution, need to be overriden for each UC
        /// </summary>
        /// <returns>true if not error occurred while starting the use case</returns>
        protected virtual bool Start(string theMessage)
        {
            // With no parent controller the start is treated as successful; otherwise the
            // controller's answer decides whether the use case runs.
            bool startError = true;
            if (_parentController != null)
            {
                startError = _parentController.UseCaseStarted(this);
            }
            TraceUseCase(TraceUseCaseMessageStep.StartStep, theMessage);
            return startError;
        }

        /// <summary>
        /// Finish use case after execution.
        /// </summary>
        /// <param name="executionWasOk">if set to <c>true</c> [execution was ok].</param>
        protected virtual void Finish(bool executionWasOk, string theMessage)
        {
            TraceUseCase(TraceUseCaseMessageStep.FinishStep, theMessage);
            if (_parentController != null)
            {
                _parentController.UseCaseFinished(this);
            }
        }

        /// <summary>
        /// Exceptions occured.
        /// </summary>
        protected virtual void ExceptionOccured(string theMessage)
        {
            TraceUseCase(TraceUseCaseMessageStep.ExecutionError, theMessage);
            // This parses the text built in LaunchUseCase, "Exception [ <message>] in [<stack>]",
            // and keeps the first piece. For "Exception [ Bad value] in [at X]" it yields "Bad
            // value".
            var delimiters = new[] { "Exception [ ", "] in [" };
            // If the message itself is empty the first piece is the stack trace, and a null
            // message makes Split throw.
            var exceptionMessage = (theMessage.Split(delimiters, StringSplitOptions.RemoveEmptyEntries))[0];
            SendUseCaseMessage("SRPController.UseCaseExceptionMessage", ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(exceptionMessage));
        }

        /// <summary>
        /// checks preconditions.
        /// </summary>
        protected virtual bool CheckPreconditions(params object[] launchParameters)
        {
            TraceUseCase(TraceUseCaseMessageStep.PreconditionsStep, "NoPreCondition");
            return true;
        }

        /// <summary>
        /// the workings of the use case when preconditions are met
        /// </summary>
        protected virtual bool UseCaseTreatment(params object[] launchParameters)
        {
            TraceUseCase(TraceUseCaseMessageStep.TreatmentStep, "NoPreCondition");
            return true;
        }

        /// <summary>
        /// check postconditions
        /// </summary>
        /// <returns></returns>
        protected virtual bool CheckPostConditions(params object[] launchParameters)
        {
            TraceUseCase(TraceUseCaseMessageStep.PostConditionsStep, "NoPreCondition");
            return true;
        }

        /// <summary>
        /// launches use case
        /// </summary>
        /// <returns></returns>
        internal virtual bool LaunchUseCase(params object[] launchParameters)
        {
            // Messages from a previous launch are cleared so the collection only reflects this
            // execution.
            messageCollectionReceivedDuringUseCaseExecutionProperty.Clear();
            MessagesNotifier.Instance.MessagesAdded += Instance_MessagesAdded;
            bool executionStatusOk = false;
            // Start is passed null as the trace message.
            executionStatusOk = Start(null);
            // When Start fails nothing else runs, Finish is not called and false is returned.
            if (executionStatusOk)
            {
                try
                {
                    // While this flag is set, tooltip errors sent through SendUnicUseCaseMessage
                    // are shown as ignorable popups instead.
                    _changeToolTipErrorToIgnorablePopupError = true;
                    executionStatusOk = CheckPreconditions(launchParameters);
                    // Each stage runs only if the previous one returned true; the first false is
                    // what LaunchUseCase returns.
                    if (executionStatusOk)
                    {
                        executionStatusOk = UseCaseTreatment(launchParameters);
                        if (executionStatusOk)
                        {
                            executionStatusOk = CheckPostConditions(launchParameters);
                        }
                    }
                }
                catch(ElectricalDataApi.Exceptions.CurveDataNotFoundException exception)
                {
                    SendUseCaseMessage("SRPController.CurveNotFoundException", ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(exception.Message));
                    // The curve error is reported to the user and then rethrown; the general
                    // handler below does not run for it.
                    throw;
                }
                catch (Exception ex)
                {
                    // This format is what ExceptionOccured splits on, so the two must change
                    // together.
                    string exceptionMessage = "Exception [ " + ex.Message + "] in [" + ex.StackTrace + "]";
                    ExceptionOccured(exceptionMessage);
                    throw;
                }
                finally
                {
                    // The flag is reset even when an exception escapes, so later messages keep
                    // their requested behavior.
                    _changeToolTipErrorToIgnorablePopupError = false;
                    // While component display events are suspended Finish is skipped, so the
                    // parent controller is not told the use case ended.
                    if (!ElectricalEquipment.ElectricalProperties.SuspendElectricalPropertyDisplayEvent.SuspendComponentDisplayEvent)
                    {
                        Finish(executionStatusOk, null);
                    }
                    MessagesNotifier.Instance.MessagesAdded -= Instance_MessagesAdded;
                }
            }
            else
            {
                MessagesNotifier.Instance.MessagesAdded -= Instance_MessagesAdded;
            }
            return executionStatusOk;
        }

        /// <summary>
        /// send trace in log file and eventually in console.
        /// </summary>
        /// <param name="theTraceUseCaseMessageStep">the step of the use case</param>
        /// <param name="theMessage">the message to trace</param>
        protected virtual void TraceUseCase(TraceUseCaseMessageStep theTraceUseCaseMessageStep, string theMessage)
        {
            string step = GetType().Name + "->" + theTraceUseCaseMessageStep.ToString();

            switch (theTraceUseCaseMessageStep)
            {
                case TraceUseCaseMessageStep.StartStep:
                    break;
                case TraceUseCaseMessageStep.PreconditionsStep:
                    break;
                case TraceUseCaseMessageStep.TreatmentStep:
                    break;
                case TraceUseCaseMessageStep.PostConditionsStep:
                    break;
                case TraceUseCaseMessageStep.FinishStep:
                    break;
                case TraceUseCaseMessageStep.PreconditionsError:
                    break;
                case TraceUseCaseMessageStep.ExecutionError:
                    break;
                case TraceUseCaseMessageStep.PostConditionsError:
                    break;
            }
        }

        protected enum TraceUseCaseMessageStep
        {
            /// <summary>
            /// use case start step.
            /// </summary>
            StartStep = 0,

            /// <summary>
            /// use case preconditions step.
            /// </summary>
            PreconditionsStep,

            /// <summary>
            /// use case treatment step.
            /// </summary>
            TreatmentStep,

            /// <summary>
            /// use case post conditions step.
            /// </summary>
            PostConditionsStep,

            /// <summary>
            /// use case finish step.
            /// </summary>
            FinishStep,

            /// <summary>
            /// use case preconditions error.
            /// </summary>
            PreconditionsError,

            /// <summary>
            /// use case execution error.
            /// </summary>
            ExecutionError,

            /// <summary>
            /// use case post conditions error.
            /// </summary>
            PostConditionsError
        }
        /// <summary>
        /// Returns the parameters from the given index to the end, or null when the array is null
        /// or has no element at or after that index. For 6 parameters and index 4 it returns the
        /// last 2.
        /// </summary>
        protected static object[] ExtractOptionalParameters(int firstOptionalParameterIndex,
                                                                   params object[] launchParameters)
        {
            object[] optionalParameters = null;
            if ((launchParameters != null) && (launchParameters.Length > firstOptionalParameterIndex))
            {
                optionalParameters = new object[launchParameters.Length - firstOptionalParameterIndex];
                for (int parameterIndex = firstOptionalParameterIndex; parameterIndex < launchParameters.Length;
                     parameterIndex++)
                {
                    optionalParameters[parameterIndex - firstOptionalParameterIndex] =
                        launchParameters[parameterIndex];
                }
            }

            return optionalParameters;
        }

        /// <summary>
        /// Send the user an information
        /// </summary>
        /// <param name="netElectricalComponentId">id of the component concerned by the message</param>
        /// <param name="alone">remove the same messages already notified</param>
        /// <param name="messageId">message id &lt;= 50 char</param>
        /// <param name="theMessageBehavior">message presentation mode</param>
        /// <param name="parameters">parameters for the message</param>
        public LocalizedMessage SendUnicUseCaseMessage(Guid netElectricalComponentId, bool alone, string messageId, MessageBehavior theMessageBehavior, params INotifyingParameter[] parameters)
        {
            // A tooltip error cannot be tied to a control during launch, so it becomes an
            // ignorable popup; only this behavior is rewritten.
            if (_changeToolTipErrorToIgnorablePopupError && theMessageBehavior == MessageBehavior.ToolTipError)
            {
                theMessageBehavior = MessageBehavior.IgnorablePopupError;
            }
            // ParentController must not be null here, unlike in Start and Finish.
            LocalizedMessage tmpMessage = new LocalizedMessage(netElectricalComponentId, messageId, ParentController.MessagesLocalizer, parameters);

            // With alone set, earlier messages equal to this one are removed first so the user
            // sees only one copy.
            if (alone)
            {
                MessagesNotifier.Instance.RemoveSpecificMessages(theMessageBehavior, tmpMessage);
            }

            // The message is still built and returned when notifying is disabled, so callers can
            // use it without it being shown.
            if (AllowErrorNotifying)
            {
                MessagesNotifier.Instance.Notify(theMessageBehavior, tmpMessage);
            }
            return tmpMessage;
        }

        /// <summary>
        /// Send the user an information
        /// </summary>
        /// <param name="netElectricalComponentId">id of the component concerned by the message</param>
        /// <param name="messageId">message id &lt;= 50 char</param>
        /// <param name="theMessageBehavior">message presentation mode</param>
        /// <param name="parameters">parameters for the message</param>
        public LocalizedMessage SendUseCaseMessage(Guid netElectricalComponentId, string messageId, MessageBehavior theMessageBehavior, params INotifyingParameter[] parameters)
        {
            return SendUnicUseCaseMessage(netElectricalComponentId, false, messageId, theMessageBehavior, parameters);
        }

        /// <summary>
        /// Send the user an information
        /// </summary>
        /// <param name="messageId">message id &lt;= 50 char</param>
        /// <param name="parameters">parameters for the message</param>
        public LocalizedMessage SendUseCaseMessage(string messageId, params INotifyingParameter[] parameters)
        {
            // Without a component id the message is attached to Guid.Empty and shown as an
            // ignorable popup.
            return SendUseCaseMessage(Guid.Empty, messageId, MessageBehavior.IgnorablePopupError, parameters);
        }

        /// <summary>
        /// Send the user an information
        /// </summary>
        /// <param name="messageId">message id &lt;= 50 char</param>
        /// <param name="messageBehavior">message presentation mode</param>
        /// <param name="parameters">parameters for the message</param>
        public LocalizedMessage SendUseCaseMessage(string messageId, MessageBehavior messageBehavior,
                                                   params INotifyingParameter[] parameters)
        {
            return SendUseCaseMessage(Guid.Empty, messageId, messageBehavior, parameters);
        }

        /// <summary>
        /// Send the user an information
        /// </summary>
        /// <param name="message"></param>
        public static LocalizedMessage SendUseCaseMessage(LocalizedMessage message)
        {
            SendUseCaseMessage(message, MessageBehavior.IgnorablePopupError);
            return message;
        }

        /// <summary>
        /// Send the user an information
        /// </summary>
        /// <param name="message"></param>
        /// <param name="theMessageBehavior"></param>
        public static LocalizedMessage SendUseCaseMessage(LocalizedMessage message,
                                                          MessageBehavior theMessageBehavior)
        {
            MessagesNotifier.Instance.Notify(theMessageBehavior, message);
            return message;
        }

        /// <summary>
        /// Send the user an information
        /// </summary>
        /// <param name="theMessageBehavior"></param>
        /// <param name="messages"></param>
        public static void SendUseCaseMessages(MessageBehavior theMessageBehavior,
                                               System.Collections.Generic.List<LocalizedMessage> messages)
        {
            SendUnicUseCaseMessages(false, theMessageBehavior, messages);
        }

        /// <summary>
        /// Send the user an information
        /// </summary>
        /// <param name="alone"></param>
        /// <param name="theMessageBehavior"></param>
        /// <param name="messages"></param>
        public static void SendUnicUseCaseMessages(bool alone, MessageBehavior theMessageBehavior, System.Collections.Generic.List<LocalizedMessage> messages)
        {
            // Duplicates are removed one by one, but all messages are then notified in a single
            // call.
            if (alone)
            {
                foreach (LocalizedMessage message in messages)
                {
                    MessagesNotifier.Instance.RemoveSpecificMessages(theMessageBehavior, message);
                }
            }
            MessagesNotifier.Instance.Notify(theMessageBehavior, messages);
        }

        /// <summary>
        /// send usercase bad input message to user 
        /// </summary>
        /// <param name="inputError">error string</param>
        /// <returns>message</returns>
        public LocalizedMessage SendUseCaseWrongInputMessage(string inputError)
        {
            // The parameter is the raw error text, wrapped as a property so the localized template
            // can show it.
            var message  = new LocalizedMessage("Message.UseCaseValueOutOfRangeMessage",
                             ParentController.MessagesLocalizer,
                             ElectricalEquipment.ElectricalProperties.ElectricalPropertyBuilder.Build(inputError))
            { /*
            *  UseCaseValueOutOfRangeMessage is impossible to trap by the UI 
            *   thus this use case has changed as follow:
            *    use case message criticity is changed to error
            */
                Criticity = MessageCriticity.Error
            };
            MessagesNotifier.Instance.Notify(MessageBehavior.PopupError, message);
            return message;
        }
    }

    /// <summary>
    /// Holds only the identifier given at construction.
    /// </summary>
    public class UserQuestionAction
    {
        public Guid Id { get; set; }
        public UserQuestionAction(Guid identifier) => Id = identifier;
    }
}
