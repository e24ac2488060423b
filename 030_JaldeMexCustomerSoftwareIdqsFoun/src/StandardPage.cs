using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    /// <summary>
    /// Base page reading the IdSpec version parameter.
    /// </summary>
    public abstract class StandardPage : StandardPageBase
    {
        /// <summary>
        /// Page parameter name for IdSpec version.
        /// </summary>
        public const string ParameterIdSpecVersion = "idversion";

        /// <summary>
        /// Page parameter for IdSpec version.
        /// </summary>
        protected string idSpecVersionParameter;

        /// <summary>
        /// Read the page parameters.
        /// </summary>
        protected override void InitializePageParameters()
        {
            // The base parameters are read first so that the shared parameters are already set
            // when this page reads its own.
            base.InitializePageParameters();
            // This is null when the query string has no "idversion" entry. Pages that pass it on
            // in a link then emit an empty value.
            idSpecVersionParameter = Request.QueryString[ParameterIdSpecVersion];
        }
    }
}
