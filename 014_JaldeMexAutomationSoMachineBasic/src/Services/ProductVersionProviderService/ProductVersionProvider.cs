using System;
using System.Reflection;

namespace JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService
{
    /// <summary>
    /// Tells the version of the running product.
    /// </summary>
    public interface IProductVersionProvider
    {
        Version ProductVersion { get; }
    }

    /// <summary>
    /// The version of the program that runs (its entry assembly).
    /// </summary>
    public class ProductVersionProvider : IProductVersionProvider
    {
        public Version ProductVersion
        {
            get
            {
                Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(ProductVersionProvider).Assembly;
                return assembly.GetName().Version;
            }
        }
    }
}
