/*
 * Abstraction for checking, by product name, whether a product is installed and which version it
 * has.
 */
using System;

namespace JaldeMex.AppPreferences
{
    public interface IRegistryHelper
    {
        Version GetInstalledProductVersion(string productName);
        bool IsProductInstalled(string productName);
    }
}
