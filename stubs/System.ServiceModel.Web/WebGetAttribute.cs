// Stand-in for System.ServiceModel.Web.WebGetAttribute of the .NET Framework: marks an operation as
// answering HTTP GET on its UriTemplate. Only the members that this tree uses.
using System;

namespace System.ServiceModel.Web
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class WebGetAttribute : Attribute
    {
        public string UriTemplate { get; set; }
    }
}
