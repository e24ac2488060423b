namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared
{
    using System;
    using System.Runtime.Serialization;

    using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;

    /// <summary>
    /// Represents a <see cref="JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared.Question"/> expecting a <see cref="JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement.Person"/>
    /// that is serializable.
    /// </summary>
    [Serializable]
    public class RequiredPersonQuestion : Question<Person>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RequiredPersonQuestion"/> class.
        /// </summary>
        /// <param name="id">Question identifier.</param>
        public RequiredPersonQuestion(string id)
            : base(id)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RequiredPersonQuestion"/> class.
        /// </summary>
        /// <param name="info">
        /// serialization info.
        /// </param>
        /// <param name="context">
        /// serialization context.
        /// </param>
        protected RequiredPersonQuestion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether to IsRequired.
        /// </summary>
        public override bool IsRequired
        {
            // The answer is always required, whatever a caller sets.
            get
            {
                return true;
            }

            // Assignments are ignored on purpose, so setting false never makes this question
            // optional.
            set
            {
            }
        }
    }
}
