using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Tools
{
    /// <summary>
    /// Lazily loads the three method-of-installation drawing dictionaries and the background
    /// exception list, caching each in a static field until ClearDictionnaries resets them.
    /// </summary>
    public sealed class DictionnaryLoadingTool
    {
        #region Fields

        #region Attributes
        static ResourceDictionary cableDico;
        static ResourceDictionary conduitDico;
        static ResourceDictionary backgroundDico;
        /// <summary>
        /// Created eagerly so the getters below can merge into it when no WPF Application exists.
        /// </summary>
        static ResourceDictionary moiDico = new ResourceDictionary();
        static List<string> backgroundExceptionList;
        #endregion Attributes

        #endregion Fields

        #region Properties
        public static List<string> BackgroundExceptionList
        {
            get
            {
                // The list is loaded once and reloaded after ClearDictionnaries resets it.
                if (backgroundExceptionList == null)
                {
                    var fi = ParameterFilesManager.GetLocalizedHMIFile("BackgroundExceptions.xml");
                    XDocument xmlTree = XDocument.Load(fi.FullName);

                    // Each BackGroundException element must have a BackGroundName child, or Value
                    // throws on the null element.
                    backgroundExceptionList = xmlTree.Descendants("BackGroundException")
                        .Select(node => node.Element("BackGroundName").Value).ToList();

                }
                return DictionnaryLoadingTool.backgroundExceptionList;
            }

        }

        public static ResourceDictionary CableDico
        {
            get
            {
                if (cableDico == null)
                {
                    var dico = new ResourceDictionary();

                    // GetLocalizedHMIFile throws FileNotFoundException when the file is absent for
                    // the current regulation area. The field is assigned only after loading
                    // succeeds, so a later call tries again.
                    dico.Source = new System.Uri(ParameterFilesManager.GetLocalizedHMIFile("SE_WPF_MethodOfInstallationSchema_Cable_Dictionnary.xaml").FullName, System.UriKind.RelativeOrAbsolute);
                    cableDico = dico;
                    // Inside a running application the dictionary goes into application resources
                    // so keys resolve globally; otherwise, as in tests or tools, it is kept in
                    // moiDico.
                    if (Application.Current != null)
                    {
                        Application.Current.Resources.MergedDictionaries.Add(cableDico);
                    }
                    else
                    {
                        moiDico.MergedDictionaries.Add(cableDico);
                    }
                }
                return cableDico;
            }
        }

        public static ResourceDictionary ConduitDico
        {
            get
            {
                if (conduitDico == null)
                {
                    var dico = new ResourceDictionary();

                    dico.Source = new System.Uri(ParameterFilesManager.GetLocalizedHMIFile("SE_WPF_MethodOfInstallationSchema_Lead_Dictionnary.xaml").FullName, System.UriKind.RelativeOrAbsolute);
                    conduitDico = dico;
                    if (Application.Current != null)
                    {
                        Application.Current.Resources.MergedDictionaries.Add(conduitDico);
                    }
                    else
                    {
                        moiDico.MergedDictionaries.Add(conduitDico);
                    }
                }
                return conduitDico;
            }
        }

        public static ResourceDictionary BackgroundDico
        {
            get
            {
                if (backgroundDico == null)
                {
                    var dico = new ResourceDictionary();
                    dico.Source = new System.Uri(ParameterFilesManager.GetLocalizedHMIFile("SE_WPF_MethodOfInstallationSchema_Situation_Dictionnary.xaml").FullName, System.UriKind.RelativeOrAbsolute);
                    backgroundDico = dico;
                    if (Application.Current != null)
                    {
                        Application.Current.Resources.MergedDictionaries.Add(backgroundDico);
                    }
                    else
                    {
                        moiDico.MergedDictionaries.Add(backgroundDico);
                    }
                }
                return backgroundDico;
            }
        }

        /// <summary> 
        /// Gets the MOI Resource Dictionary to register to the page.
        /// </summary>
        /// <returns>The Resource Dictionary</returns>
        public static ResourceDictionary MOIResourceDictionary
        {
            get
            {

                // When an Application exists the dictionaries never reach moiDico, so its count
                // stays 0 and this block runs on every call; the getters then return cached fields
                // and moiDico is returned empty.
                if (null == moiDico || moiDico.MergedDictionaries.Count == 0)
                {
                    // Read only to trigger the lazy loading in each getter.
                    var cable = CableDico;
                    var conduit = ConduitDico;
                    var background = BackgroundDico;

                }
                return moiDico;
            }
        }

        #region Publics methods
        public static void ClearDictionnaries()
        {
            // Assumes Application.Current is set; without it this throws, and dictionaries held in
            // moiDico are never removed from it.
            Application.Current.Resources.MergedDictionaries.Remove(conduitDico);
            Application.Current.Resources.MergedDictionaries.Remove(cableDico);
            Application.Current.Resources.MergedDictionaries.Remove(backgroundDico);

            // Nulling the fields makes the next getter access reload from disk, picking up files
            // of a newly selected regulation area.
            cableDico = null;
            conduitDico = null;
            backgroundDico = null;
            backgroundExceptionList = null;
        }

        #endregion Publics methods


        #endregion Properties

        #region Constructors
        private DictionnaryLoadingTool()
        { }
        #endregion Constructors


    }
}
