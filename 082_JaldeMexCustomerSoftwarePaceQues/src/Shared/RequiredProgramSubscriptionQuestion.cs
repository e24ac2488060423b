namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared {
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Question that requires a ProgramSubscription
    /// </summary>
    [Serializable]
    internal class RequiredProgramSubscriptionQuestion : Question<ProgramSubscription> {
        /// <summary>
        /// Initializes a new instance of the <see cref="RequiredProgramSubscriptionQuestion"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        public RequiredProgramSubscriptionQuestion(string id)
            : base(id) {
        }

        #region Serialization
        /// <summary>
        /// Initializes a new instance of the <see cref="RequiredProgramSubscriptionQuestion"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected RequiredProgramSubscriptionQuestion(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
        #endregion

        /// <summary>
        /// Gets a <see cref="T:System.Boolean"/> indicating that the quesiton require an answer to be validated or
        /// sets the indicating that the quesiton require an answer to be validated.
        /// </summary>
        /// <value></value>
        /// <returns>True if the question required or false if if not.
        /// </returns>
        public override bool IsRequired {
            // Always reports the question as required, whatever value was last assigned.
            get {
                return true;
            }

            // Assignments are ignored, so the question can never be made optional. Setting false
            // leaves IsRequired returning true.
            set {
            }
        }
    }
}
