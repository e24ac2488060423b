namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools
{
    using System;
    using System.Globalization;
    using System.Net.Mail;
    using System.Web;

    /// <summary>
    /// Base of the pages that show their error message in a window: a jQuery UI dialog where the page
    /// loads jQuery UI, else the browser's alert.
    /// </summary>
    public abstract class JQueryPageBase : StandardPageBase
    {
        protected string errorMessage;

        protected abstract string ErrorWindowTitleResource { get; }

        /// <summary>
        /// Tells whether the text is one plain email address.
        /// </summary>
        protected static bool IsValidMail(string email)
        {
            try
            {
                return new MailAddress(email).Address == email;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        protected void ShowErrorMessage()
        {
            string script = string.Format(
                CultureInfo.InvariantCulture,
                "(function(t,m){{if(window.jQuery&&jQuery.fn.dialog){{jQuery('<div/>').text(m).dialog({{title:t,modal:true}});}}else{{alert(t+'\\n'+m);}}}})('{0}','{1}');",
                HttpUtility.JavaScriptStringEncode(this.ErrorWindowTitleResource),
                HttpUtility.JavaScriptStringEncode(this.errorMessage));
            this.ClientScript.RegisterStartupScript(this.GetType(), "ErrorMessage", script, true);
        }
    }
}
