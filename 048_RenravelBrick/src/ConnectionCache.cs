/*
 * Caches one IConnect per product code, product version and locale in a three-level dictionary,
 * creating it on first request. GetConnection asks GetLink for a cached entry first. On a miss it
 * makes sure a per-key folder exists under featurePath, gets a connection from ConnectFactory for
 * that folder and hands it to StoreLink, which adds whichever dictionary levels are missing. Later
 * calls with the same three keys get the same instance back and only log the reuse.
 */
using FlxDotNetClient;
using System;
using System.Collections.Generic;
using System.IO;
using JaldeMex.RenravelBrick;

internal sealed class ConnectionCache
{
    private readonly DirectoryInfo featurePath;
    /// <summary>
    /// Keyed by product code, then version, then locale. The inner keys use the default string
    /// comparer, so versions or locales that differ only in case get separate entries.
    /// </summary>
    private readonly Dictionary<Guid, Dictionary<string, Dictionary<string, IConnect>>> links = new Dictionary<Guid, Dictionary<string, Dictionary<string, IConnect>>>();


    /// <summary>
    /// Roots the cache under Constants.FncStoragePath, which is read once here.
    /// </summary>
    private ConnectionCache()
    {
        featurePath = new DirectoryInfo(Constants.FncStoragePath);
    }

    internal ConnectionCache(DirectoryInfo featurePath)
    {
        this.featurePath = featurePath;
    }

    /// <summary>
    /// Walks the three levels and returns null as soon as one is missing. A null version or locale
    /// makes TryGetValue throw ArgumentNullException.
    /// </summary>
    private IConnect GetLink(Guid productId, string productversion, string locale)
    {
        IConnect link = null;

        if (this.links.TryGetValue(productId, out Dictionary<string, Dictionary<string, IConnect>> productIdDict))
        {
            if (productIdDict.TryGetValue(productversion, out Dictionary<string, IConnect> productVersionDict))
            {
                productVersionDict.TryGetValue(locale, out link);
            }
        }

        return link;
    }
    internal IConnect GetConnection(Guid productId, string productversion, string locale)
    {
        IConnect link = this.GetLink(productId, productversion, locale);
        if (link == null)
        {
            DirectoryInfo di = new DirectoryInfo(Path.Combine(this.featurePath.FullName + @"\cf_" + productId.ToString("N").ToUpper() + @"_" + productversion + @"_" + locale));
            if (!di.Exists)
                Directory.CreateDirectory(di.FullName);

            // Only reached on a miss, so each distinct key triple asks the factory once.
            link = ConnectFactory.GetConnect(ConnectConstants.ServerAddress, di.FullName);
            this.StoreLink(link, productId, productversion, locale);
        }
        else
        {
            Logger.LogInfo("Already in dictionnary for product CAT : " + productId.ToString("N").ToUpper() + " with version " + productversion + " and locale " + locale);
            Logger.LogInfo("So the current link is reused");
        }

        return link;
    }

    private void StoreLink(IConnect link, Guid productId, string productversion, string locale)
    {
        if (links.TryGetValue(productId, out Dictionary<string, Dictionary<string, IConnect>> productIdDict))
        {
            Logger.LogInfo("Updating dictionnary for :" + productId.ToString("N").ToUpper());
            if (productIdDict.TryGetValue(productversion, out Dictionary<string, IConnect> productVersionDict))
            {
                Logger.LogInfo(" Product version already in the dictionary " + productversion);
                // Add throws if the locale key already exists. GetConnection calls this only after
                // GetLink found no entry for that locale.
                productVersionDict.Add(locale, link);

                Logger.LogInfo(StringTable.GetString9() + productId.ToString("N").ToUpper() + " with version " + productversion + StringTable.GetString10() + locale + StringTable.GetString11());
            }
            else
            {
                Logger.LogInfo(" Adding new version of product in the dictionnary :" + productversion);
                Dictionary<string, IConnect> localeDict = new Dictionary<string, IConnect>()
                {
                    { locale, link }
                };

                productIdDict.Add(productversion, localeDict);

                Logger.LogInfo("!!! Added to cf dictionary !!! : " + productId.ToString("N").ToUpper() + " with version " + productversion + " and locale " + locale);
            }
        }
        else
        {
            Logger.LogInfo("Creating new dictionnary for : " + productId.ToString("N").ToUpper());
            var localeDict = new Dictionary<string, IConnect>()
            {
                { locale, link }
            };
            var productVersionDict = new Dictionary<string, Dictionary<string, IConnect>>()
            {
                { productversion, localeDict}
            };

            links.Add(productId, productVersionDict);

            Logger.LogInfo("!!! Added to cf dictionary !!! : " + productId.ToString("N").ToUpper() + " with version " + productversion + " and locale " + locale);
        }
    }
}
