namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools
{
    using System;
    using System.Configuration;
    using System.Web;
    using System.Web.Configuration;

    /// <summary>
    /// Module that sends a request larger than httpRuntime's maxRequestLength (in KB) to the site's
    /// error page instead of letting ASP.NET fail it.
    /// </summary>
    public abstract class MaxRequestLengthCatchModuleBase : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            context.BeginRequest += this.OnBeginRequest;
        }

        public void Dispose()
        {
        }

        protected abstract void RedirectToErrorPage(HttpContext context);

        private void OnBeginRequest(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
            HttpRuntimeSection runtime = (HttpRuntimeSection)ConfigurationManager.GetSection("system.web/httpRuntime");
            if (runtime != null && context.Request.ContentLength > runtime.MaxRequestLength * 1024L)
            {
                this.RedirectToErrorPage(context);
            }
        }
    }
}
