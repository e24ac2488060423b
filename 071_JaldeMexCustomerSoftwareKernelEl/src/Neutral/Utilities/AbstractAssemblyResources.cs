/*
 * Base for per-assembly resource holders: it locates the directory the assembly was loaded from,
 * picks a dictionary accessor for the subclass's regulation area, falling back through parent
 * areas and then to a neutral accessor, and looks up localized strings along a type's inheritance
 * chain. GetLocalizedValue reads through Dictionary, so a subclass has to assign it first, for
 * instance with the result of BuildDictionaryAccessorInstance.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Security;
using System.Security.Permissions;

using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities
{
	public abstract class AbstractAssemblyResources
	{
        public static string BinariesDirectory
		{
            get
			{
                Uri uri = new Uri(typeof(AbstractAssemblyResources).Assembly.CodeBase);
                FileInfo f = new FileInfo(uri.LocalPath);

                string currentDirectepry = f.Directory.FullName + Path.DirectorySeparatorChar;

                return currentDirectepry;
			}
		}

        protected abstract string RegulationArea {get;}

        private AbstractDictionaryAccessor dictionaryItem = null;

        public AbstractDictionaryAccessor Dictionary
        {
            get { return dictionaryItem; }
            protected set { dictionaryItem = value; }
        }

        public string GetLocalizedValue(Type type, string key, string suffixe)
        {
            string value = null;
            // Tries key + "." + type name + suffixe from the given type up to, but not including,
            // object, returning the first hit; key "Label" and suffixe ".Text" on Derived : Base
            // try "Label.Derived.Text" then "Label.Base.Text". With no hit it returns null.
            while (type != typeof(object))
            {
                string localType = type.Name;
                value = Dictionary.GetString(key + "." + type.Name + suffixe);
                if (value != null)
                    return value;

                type = type.BaseType;
                // A base type with the same simple name would produce the same key again, so the
                // walk stops there.
                if (localType == type.Name)
                    break;
            }
            return value;
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, Unrestricted = true)]
        protected AbstractDictionaryAccessor BuildDictionaryAccessorInstance(string dictionariesXml)
        {
            string assemblyName = string.Empty;
            string className = string.Empty;

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(dictionariesXml);

            string regulationAreaItem = this.RegulationArea;

            // Looks for a Dictionary entry with both Assembly and Class for the area; an entry
            // with an empty Assembly counts as missing, and the search moves to the parent area
            // until an area has no parent.
            while (string.IsNullOrEmpty(assemblyName))
            {
                XmlNode assemblyNameNode = xmlDocument.SelectSingleNode(@"//Dictionary[@RegulationArea='" + regulationAreaItem + @"']/@Assembly");
                XmlNode classeNameNode = xmlDocument.SelectSingleNode(@"//Dictionary[@RegulationArea='" + regulationAreaItem + @"']/@Class");

                if (assemblyNameNode != null && classeNameNode != null && !string.IsNullOrEmpty(assemblyNameNode.Value))
                {
                    assemblyName = assemblyNameNode.Value;
                    className = classeNameNode.Value;
                }
                else
                {
                    string parentRegulationArea = RegulationAreaManager.GetParentRegulationArea(regulationAreaItem);
                    if (string.IsNullOrEmpty(parentRegulationArea))
                        break;
                    regulationAreaItem = parentRegulationArea;
                }
            }

            // No area in the chain had an entry, so the neutral accessor is used; passing true
            // lets Activator use a non-public constructor.
            if (assemblyName.Length == 0)
                return (AbstractDictionaryAccessor)Activator.CreateInstance(typeof(NeutralDictionaryAccessor), true);

            Assembly assembly = Assembly.LoadFrom(BinariesDirectory + assemblyName + ".dll");
            return (AbstractDictionaryAccessor)Activator.CreateInstance(assembly.GetType(className), true);
        }
	}
}
