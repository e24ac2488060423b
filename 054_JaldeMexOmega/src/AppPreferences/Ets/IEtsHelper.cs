/*
 * Abstraction for querying ETS installations by version: whether one is installed, its app ids,
 * app names and app versions, plus a settable ProgramData path.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using System;
using JaldeMex.Omega.Ets;

namespace JaldeMex.Omega.AppPreferences.Ets
{
    public interface IEtsHelper
    {
        string ProgramData { get; set; }
        bool EtsInstalled(EtsVersionEnum etsVersion);
        List<string> GetEtsApps(EtsVersionEnum etsVersion);
        string EtsAppIdToName(string appId);
        Version GetEtsAppVersion(EtsVersionEnum etsVersion, string id);
    }
}
