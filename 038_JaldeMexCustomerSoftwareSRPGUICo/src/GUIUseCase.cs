namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// This is GUI Use Case's Base Class.
    /// </summary>
    public abstract class GUIUseCase : IDisposable
    {
        /// <summary>
        /// This represents the parent GUIController this Use Case belongs to
        /// </summary>
        private GUIController _ParentController = null;

        /// <summary>
        /// Gets the parent controller of the use case.
        /// </summary>
        /// <value>The parent controller.</value>
        protected GUIController ParentController
        {
            get
            {
                return this._ParentController;
            }
        }

        /// <summary>
        /// Prevents a default instance of the GUIUseCase class from being created.
        /// </summary>
        private GUIUseCase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GUIUseCase"/> class.
        /// </summary>
        /// <param name="theParentController">The parent controller.</param>
        protected GUIUseCase(GUIController theParentController)
        {
            this._ParentController = theParentController;
        }

        /// <summary>
        /// Starts a Use Case.
        /// </summary>
        /// <param name="theMessage">The message to trace.</param>
        protected virtual void Start(string theMessage)
        {
            if (this._ParentController != null)
            {
                this._ParentController.UseCaseStarted(this);
            }

            this.TraceUseCase(TraceUseCaseMessageStep.StartStep, theMessage);
        }

        /// <summary>
        /// Finishes the specified message.
        /// </summary>
        /// <param name="theMessage">The message.</param>
        protected virtual void Finish(string theMessage)
        {
            //// Trace
            this.TraceUseCase(TraceUseCaseMessageStep.FinishStep, theMessage);

            //// Notify the parent controller that the use case finished
            if (this._ParentController != null)
            {
                this._ParentController.UseCaseFinished(this);
            }
        }

        /// <summary>
        /// Exceptions the occured.
        /// </summary>
        /// <param name="theMessage">The message.</param>
        protected virtual void ExceptionOccured(string theMessage)
        {
            //// Trace
            this.TraceUseCase(TraceUseCaseMessageStep.ExecutionError, theMessage);
        }

        /// <summary>
        /// Checks the pre conditions.
        /// </summary>
        /// <param name="LaunchParameters">The launch parameters.</param>
        /// <returns>a bool</returns>
        protected virtual bool CheckPreConditions(params object[] LaunchParameters)
        {
            //// Trace
            this.TraceUseCase(TraceUseCaseMessageStep.PreconditionsStep, "NoPreCondition");
            return true;
        }

        /// <summary>
        /// Uses the case treatment.
        /// </summary>
        /// <param name="LaunchParameters">The launch parameters.</param>
        /// <returns>a bool</returns>
        protected virtual bool UseCaseTreatment(params object[] LaunchParameters)
        {
            //// Trace
            this.TraceUseCase(TraceUseCaseMessageStep.TreatmentStep, "NoPreCondition");
            return true;
        }

        /// <summary>
        /// Checks the post conditions.
        /// </summary>
        /// <param name="LaunchParameters">The launch parameters.</param>
        /// <returns>a bool</returns>
        protected virtual bool CheckPostConditions(params object[] LaunchParameters)
        {
            //// Trace
            this.TraceUseCase(TraceUseCaseMessageStep.PostConditionsStep, "NoPreCondition");
            return true;
        }

        /// <summary>
        /// Launches the use case.
        /// </summary>
        /// <param name="thePreConditionUseCaseDelegate">The pre condition use case delegate.</param>
        /// <param name="theExecuteUseCaseDelegateToCall">The execute use case delegate to call.</param>
        /// <param name="thePostConditionUseCaseDelegate">The post condition use case delegate.</param>
        /// <param name="LaunchParameters">The launch parameters.</param>
        /// <returns>a bool</returns>
        protected virtual bool LaunchUseCase(CheckPreConditionsDelegate thePreConditionUseCaseDelegate, UseCaseTreatmentDelegate theExecuteUseCaseDelegateToCall, CheckPostConditionsDelegate thePostConditionUseCaseDelegate, params object[] LaunchParameters)
        {
            bool returnValue = false;

            string exceptionMessage = null;

            returnValue = thePreConditionUseCaseDelegate != null ? thePreConditionUseCaseDelegate(LaunchParameters) : this.CheckPreConditions(LaunchParameters);

            if (!returnValue)
            {
                return false;
            }

            ////Start Use Case 
            this.Start(null);

            try
            {
                //// Execute the use case
                returnValue = theExecuteUseCaseDelegateToCall != null ? theExecuteUseCaseDelegateToCall(LaunchParameters) : this.UseCaseTreatment(LaunchParameters);

                if (returnValue)
                {
                    returnValue = thePostConditionUseCaseDelegate != null ? thePostConditionUseCaseDelegate(LaunchParameters) : this.CheckPostConditions(LaunchParameters);
                }
            }
            catch (Exception returnException)
            {
                //// Add a trace
                exceptionMessage = "Exception [ " + returnException.Message + "] in [" + returnException.StackTrace + "]";
                this.ExceptionOccured(exceptionMessage);
                returnValue = false;
            }
            finally
            {
                ////Finish Use Case 
                this.Finish(null);
            }

            return returnValue;
        }

        /// <summary>
        /// Traces the use case.
        /// </summary>
        /// <param name="theTraceUseCaseMessageStep">The trace use case message step.</param>
        /// <param name="theMessage">The message.</param>
        protected virtual void TraceUseCase(TraceUseCaseMessageStep theTraceUseCaseMessageStep, string theMessage)
        {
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

        /// <summary>
        /// Builds the use case localized exception message.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>The localized message of the exception.</returns>
        public LocalizedMessage BuildUseCaseLocalizedExceptionMessage(string messageId, params INotifyingParameter[] parameters)
        {
            return new LocalizedMessage(messageId, this.ParentController.ExceptionsMessagesLocalizer, parameters);
        }

        #region IDisposable Members

        /// <summary>
        /// Frees unmanaged resources and performs other cleanup operations before the GUIUseCase object is reclaimed by garbage collection.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the GUIUseCase and
        /// optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">If <c>true</c>, release both managed and unmanged resources.
        /// If <c>false</c> just release the unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
        }

        #endregion

        #region Type Definition

        /// <summary>
        /// Steps of a use case trace
        /// </summary>
        protected enum TraceUseCaseMessageStep
        {
            /// <summary>
            /// when use Case StartsChecking.
            /// </summary>
            StartStep,

            /// <summary>
            /// when PreConditions are Checked.
            /// </summary>
            PreconditionsStep,

            /// <summary>
            /// when Treatment's Begins.
            /// </summary>
            TreatmentStep,

            /// <summary>
            /// when PostConditions are Checked.
            /// </summary>
            PostConditionsStep,

            /// <summary>
            /// when UseCase Finishes.
            /// </summary>
            FinishStep,

            /// <summary>
            /// if Preconditions check failed.
            /// </summary>
            PreconditionsError,

            /// <summary>
            /// if an execution failed.
            /// </summary>
            ExecutionError,

            /// <summary>
            /// if PostConditon check failed.
            /// </summary>
            PostConditionsError
        }

        #endregion

        #region Delegates Type Definitions

        /// <summary>
        /// Delegate to call a use case pre condition checker
        /// </summary>
        /// <param name="CallParameters">Arguments passed to the UseCase</param>
        /// <returns>True on pre condition ok</returns>
        protected delegate bool CheckPreConditionsDelegate(object[] CallParameters);

        /// <summary>
        /// Delegate to call a use case post condition checker
        /// </summary>
        /// <param name="CallParameters">Arguments passed to the UseCase</param>
        /// <returns>True of post condition ok</returns>
        protected delegate bool CheckPostConditionsDelegate(object[] CallParameters);

        /// <summary>
        /// Delegate to call a use case
        /// </summary>
        /// <param name="CallParameters">Arguments passed to the UseCase</param>
        /// <returns>True on UseCase execution OK</returns>
        protected delegate bool UseCaseTreatmentDelegate(object[] CallParameters);

        #endregion
    }
}
