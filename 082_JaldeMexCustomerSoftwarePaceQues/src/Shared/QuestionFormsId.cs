namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared
{
    /// <summary>
    /// This structure defines IDs of basic objects used widely in longer form questionnaires.
    /// </summary>
    public static class QuestionFormsId
    {
        /// <summary>
        /// <see cref="Chapter"/> ID for front page.
        /// </summary>
        public static readonly string FrontPageChapterId = "CHP_CS_FRONTPAGE";

        /// <summary>
        /// <see cref="Chapter"/> ID for project.
        /// </summary>
        public static readonly string ProjectChapterId = "CHP_CS_PROJECT";

        /// <summary>
        /// <see cref="Chapter"/> ID for sponsor.
        /// </summary>
        public static readonly string CompanyChapterId = "CHP_CS_COMPANY";

        /// <summary>
        /// <see cref="Chapter"/> ID for comments.
        /// </summary>
        public static readonly string CommentsChapterId = "CHP_CS_COMMENTS";

        /// <summary>
        /// <see cref="Chapter"/> ID for user.
        /// </summary>
        public static readonly string UserChapterId = "CHP_CS_USER";

        /// <summary>
        /// <see cref="Chapter"/> ID for Program.
        /// </summary>
        public static readonly string ProgramChapterId = "CHP_CS_IMPROV_PROGRAM";

        /// <summary>
        /// <see cref="Chapter"/> ID for System Network.
        /// </summary>
        public static readonly string NetworkChapterId = "CHP_CS_NETWORK";

        /// <summary>
        /// <see cref="Subsection"/> ID for user.
        /// </summary>
        public static readonly string UserSectionId = "SCT_CS_USER";

        /// <summary>
        /// <see cref="Subsection"/> ID for document.
        /// </summary>
        public static readonly string DocumentSectionId = "SCT_CS_DOCPROPERTY";

        /// <summary>
        /// <see cref="Subsection"/> ID for project.
        /// </summary>
        public static readonly string ProjectSectionId = "SCT_CS_PROJECT";

        /// <summary>
        /// <see cref="Subsection"/> ID for sponsor.
        /// </summary>
        public static readonly string CompanySectionId = "SCT_CS_COMPANY";

        /// <summary>
        /// <see cref="Subsection"/> ID for comments.
        /// </summary>
        public static readonly string CommentsSectionId = "SCT_CS_COMMENTS";

        /// <summary>
        /// ID of the section that contains statistics.
        /// </summary>
        public static readonly string StatisticsSectionId = "SCT_CS_STATS";

        /// <summary>
        /// ID of the section that contains Improvement Program.
        /// </summary>
        public static readonly string ProgramSectionId = "SCT_CS_IMPRO_PROGRAM";

        /// <summary>
        /// <see cref="Subsection"/> ID for proxy.
        /// </summary>
        public static readonly string ProxySectionId = "SCT_CS_PROXY";

        /// <summary>
        /// <see cref="Question"/> ID for user.
        /// </summary>
        public static readonly string UserFieldId = "FD_CS_USER";

        /// <summary>
        /// <see cref="Question"/> ID for user.
        /// </summary>
        public static readonly string UserCompanyLogoFieldId = "FD_CS_USER_COMPANYLOGO";

        /// <summary>
        /// <see cref="Question"/> ID for the project name.
        /// </summary>
        public static readonly string ProjectNameFieldId = "FD_CS_PROJECTNAME";

        /// <summary>
        /// <see cref="Question"/> ID for company.
        /// </summary>
        public static readonly string CompanyFieldId = "FD_CS_COMPANY";
        
        /// <summary>
        /// <see cref="Question"/> ID for the document title.
        /// </summary>
        public static readonly string DocumentTitleFieldId = "FD_CS_DOCUMENT_TITLE";

        /// <summary>
        /// <see cref="Question"/> ID for the user comments.
        /// </summary>
        public static readonly string CommentsFieldId = "FD_CS_COMMENT_COMMENTS";

        /// <summary>
        /// <see cref="Question"/> ID for program.
        /// </summary>
        public static readonly string ProgramFieldId = "FD_CS_PROGRAM";

        /// <summary>
        /// <see cref="Question"/> ID for user.
        /// </summary>
        public static readonly string ProxyFieldId = "FD_CS_PROXY";
    }
}
