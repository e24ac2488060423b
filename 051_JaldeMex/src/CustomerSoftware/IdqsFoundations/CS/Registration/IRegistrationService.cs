/*
 * Declares the web side of registration: three settable endpoint URIs, the post data for the
 * registration request, a unique id, and builders that combine a key with the endpoints into full
 * validation or version-update URIs.
 */
using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration
{
    public interface IRegistrationService
    {
        Uri RegistrationWebsitePost
        {
            get;
            set;
        }

        Uri RegistrationWebsiteGet
        {
            get;
            set;
        }

        Uri KeyValidationWebsiteGet
        {
            get;
            set;
        }

        byte[] GetPostData();

        /// <summary>
        /// The false flag makes any use a compiler warning rather than an error, so existing
        /// callers still build.
        /// </summary>
        [Obsolete("Post data are now initialized from common repository", false)]
        byte[] InitializePostData(string name, string firstName, string code, string email, string firm, string address, string country, string city, string postalCode, string business, string size);

        string BuildUniqueId();

        Uri BuildCompleteKeyValidationWebsiteGet(bool validate, string key);

        Uri BuildCompleteKeyVersionUpdateWebsiteGet(string key);

    }
}
