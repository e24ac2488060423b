namespace JaldeMex.CustomerSoftware.Pace.QuestionForms {
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Event arguments usefull to store information about which questionForm was missing when trying to access one of its values
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Required classes")]
    public class MissingQuestionFormEventArgs : EventArgs {
        /// <summary>
        /// Initializes a new instance of the <see cref="MissingQuestionFormEventArgs"/> class.
        /// </summary>
        /// <param name="formId">The form id.</param>
        /// <param name="version">The version.</param>
        /// <param name="chapterId">The chapter id.</param>
        /// <param name="sectionId">The section id.</param>
        /// <param name="questionId">The question id.</param>
        /// <param name="valueId">The value id.</param>
        public MissingQuestionFormEventArgs(Guid formId, Version version, string chapterId, string sectionId, string questionId, string valueId) {
            // No argument is checked. Any id or the version may be null, and each value is fixed
            // once the object is built, because the setters are private.
            this.FormId = formId;
            this.Version = version;
            this.ChapterId = chapterId;
            this.SectionId = sectionId;
            this.QuestionId = questionId;
            this.ValueId = valueId;
        }

        /// <summary>
        /// Gets the form id.
        /// </summary>
        /// <value>The form id.</value>
        public Guid FormId { get; private set; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public Version Version { get; private set; }

        /// <summary>
        /// Gets the chapter id.
        /// </summary>
        /// <value>The chapter id.</value>
        public string ChapterId { get; private set; }

        /// <summary>
        /// Gets the section id.
        /// </summary>
        /// <value>The section id.</value>
        public string SectionId { get; private set; }

        /// <summary>
        /// Gets the question id.
        /// </summary>
        /// <value>The question id.</value>
        public string QuestionId { get; private set; }

        /// <summary>
        /// Gets the value id.
        /// </summary>
        /// <value>The value id.</value>
        public string ValueId { get; private set; }
    }
}
