using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using JaldeMex.CustomerSoftware.PACE.CSProxyManagement;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared
{
    /// <summary>
    /// Proxy setting class represents proxy setting question that will be always required.
    /// </summary>
    [Serializable]
    internal class RequiredProxySettingsQuestion : Question<ProxySettings>
    {
        /// <summary>
        /// Initializes a proxy setting question identifier.
        /// </summary>
        /// <param name="id">instance id</param>
        public RequiredProxySettingsQuestion(string id) : base(id) { }
        /// <summary>
        /// Initializes a new instance of the RequiredProxySettingsQuestion class with serialized data.
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        protected RequiredProxySettingsQuestion(SerializationInfo info, StreamingContext context) : base(info, context) { }
        /// <summary>
        /// Gets a value that indicates that this question is always required.
        /// </summary>
        public override bool IsRequired
        {
            // This always returns true, so the validator always counts a visible proxy question as
            // required.
            get { return true; }
            // Assignments are ignored without an error, so setting IsRequired to false has no
            // effect.
            set { } // can not be set
        }
    }
}
