namespace JaldeMex.Tests.CompositeApplication
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Xml.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View;
    using Xunit;

    /// <summary>
    /// The start page's Samples pane (034's StartPageViewModel2) reads the program's Application.Country as the country
    /// code of SyndicationUris.xml's localised versions: an International installation ("INT") offers the others, a
    /// country's installation the International one. The setting is the program's, from its built configuration.
    /// </summary>
    [Collection("RegulationArea")]
    public class StartPageSamplesTests
    {
        [Fact]
        public void TheSamplesPane_OffersTheOtherLocalisedVersionsThanTheProgramsOwn()
        {
            string country = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "JaldeMex.SRP.CompositeApplication.dll.config")).Root
                .Element("appSettings").Elements("add").Single(add => (string)add.Attribute("key") == "Application.Country").Attribute("value").Value;
            XElement uris = XElement.Load(ElectricalResourcesResources.ParametersDirectory + "SyndicationUris.xml");
            Assert.Contains(country, uris.Element("LocatizationVersion").Elements("Country").Select(c => (string)c.Attribute("countryCode")));

            NameValueCollection settings = ConfigurationManager.AppSettings;
            PropertyInfo readOnly = typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
            readOnly.SetValue(settings, false);
            settings["Application.Country"] = country;
            try
            {
                var viewModel = (StartPageViewModel2)RuntimeHelpers.GetUninitializedObject(typeof(StartPageViewModel2));
                var versions = (List<LocalizedVersion>)typeof(StartPageViewModel2).GetMethod("LoadVersions", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(viewModel, new object[] { uris });

                Assert.NotEmpty(versions);
                Assert.All(versions, version => Assert.NotEqual(country, version.Key));
            }
            finally
            {
                typeof(NameObjectCollectionBase).GetMethod("BaseRemove", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(settings, new object[] { "Application.Country" });
                readOnly.SetValue(settings, true);
            }
        }
    }
}
