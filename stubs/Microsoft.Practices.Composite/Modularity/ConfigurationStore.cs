// Stand-in for the Composite Application Library's ConfigurationStore (not served): reads the
// module list of the application's configuration file:
//   <modules>
//     <module assemblyFile="X.dll" moduleType="Ns.XModule, X" moduleName="X" startupLoaded="true">
//       <dependencies><dependency moduleName="Y" /></dependencies>
//     </module>
//   </modules>
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Practices.Composite.Modularity
{
    public class ConfigurationStore
    {
        private readonly string configurationFile;

        public ConfigurationStore()
            : this(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath)
        {
        }

        public ConfigurationStore(string configurationFile)
        {
            this.configurationFile = configurationFile;
        }

        public IList<ModuleInfo> GetModules()
        {
            if (!File.Exists(configurationFile))
            {
                return new List<ModuleInfo>();
            }
            return XDocument.Load(configurationFile).Root.Elements("modules").Elements("module")
                .Select(m => new ModuleInfo(
                    (string)m.Attribute("assemblyFile"),
                    (string)m.Attribute("moduleType"),
                    (string)m.Attribute("moduleName"),
                    (bool?)m.Attribute("startupLoaded") ?? true,
                    m.Elements("dependencies").Elements("dependency").Select(d => (string)d.Attribute("moduleName")).ToArray()))
                .ToList();
        }
    }
}
