namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;

    /// <summary>
    /// Class for use case step event arguments.
    /// </summary>
    public class UseCaseStepEventArg : EventArgs
    {
        #region fields

        /// <summary>
        /// the current use case.
        /// </summary>
        private KernelUseCase useCase;

        /// <summary>
        /// the current started use case.
        /// </summary>
        private int currentStartedUseCase;

        #endregion

        /// <summary>
        /// Initializes a new instance of the UseCaseStepEventArg class.
        /// </summary>
        /// <param name="useCase">use case.</param>
        /// <param name="currentStartedUseCase">current started use cases.</param>
        public UseCaseStepEventArg(KernelUseCase useCase, int currentStartedUseCase)
        {
            // Both values are fixed at construction; the class offers only getters.
            this.useCase = useCase;
            this.currentStartedUseCase = currentStartedUseCase;
        }

        #region accessors

        /// <summary>
        /// Gets the use case.
        /// </summary>
        public KernelUseCase UseCase
        {
            get { return this.useCase; }
        }

        /// <summary>
        /// Gets the current started use case.
        /// </summary>
        public int CurrentStartedUseCase
        {
            get { return this.currentStartedUseCase; }
        }

        #endregion
    }
}
