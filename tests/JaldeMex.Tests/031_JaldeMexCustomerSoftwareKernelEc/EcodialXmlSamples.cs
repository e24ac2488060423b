using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility;

namespace JaldeMex.Tests.Ecodial34Compatibility031
{
    /// <summary>
    /// Files of the older version, written by the tests: a busbar and a load circuit whose breaker the file
    /// leaves out, connected output (S) to input (E).
    /// </summary>
    internal static class Ecodial031Samples
    {
        internal static string Property(string code, string type, string value)
        {
            return "<Property Code=\"" + code + "\" Type=\"" + type + "\" Value=\"" + value + "\" MKSAUnit=\"none\" ShortLabel=\"" + code + "\" LongLabel=\"" + code + "\" />";
        }

        internal static string Component(string id, string type, string circuit, params string[] properties)
        {
            return "<Component ComponentId=\"" + id + "\" Type=\"" + type + "\" Name=\"" + id + "\">" + Property("IDCIRCUITS", "string", circuit.Split('_')[0])
                + Property("NOMCIRCUITS", "string", circuit.Split('_')[1]) + string.Concat(properties) + "</Component>";
        }

        internal static string Cable(string id, string circuit)
        {
            return Component(id, "CABLE", circuit, Property("CB_LONG", "double", "20"), Property("CB_TYPE", "string", "Multi"), Property("CB_METALPH", "string", "Copper"),
                Property("CB_METALPE", "string", "Copper"), Property("CB_TYPEPE", "string", "Multi"), Property("CB_ISOLANT", "string", "PVC"),
                Property("CB_TAMB", "double", "30"), Property("CB_AMES", "double", "0"));
        }

        internal static string Breaker(string id, string circuit)
        {
            return Component(id, "CB", circuit, Property("PR_DR", "string", "false"), Property("DJ_TELECOMMANDE", "string", "false"),
                Property("DJ_DDRINTEGRE", "string", ""), Property("DJ_DDRCLASSE", "string", ""));
        }

        internal static string Load(string id, string circuit)
        {
            return Component(id, "LOAD", circuit, Property("RC_IB", "double", "16"), Property("RC_POL", "string", "3P+N"),
                Property("RC_COS", "double", "0.8"), Property("RC_NBCIRCUITS", "short", "1"), Property("RC_ENV", "string", "DIV"));
        }

        internal static string Workshop(string extraComponents = "", string extraConnections = "")
        {
            string[] chain = { "B1", "C2", "L1" };
            return "<Network Name=\"Workshop\" Frequency=\"50\" GE_SMAX=\"240\" GE_NEUPLEINDEM=\"false\"><ListeComponents>"
                + Component("B1", "BUSBAR", "2_Board", Property("RC_POL", "string", "3P+N"))
                + Cable("C2", "3_Heater") + Load("L1", "3_Heater") + extraComponents
                + "</ListeComponents><ListeConnections>"
                + string.Concat(chain.Skip(1).Select((to, i) => "<Connection IdComponent1=\"" + chain[i] + "\" IdComponent2=\"" + to + "\" PinType1=\"S\" PinType2=\"E\" />"))
                + extraConnections + "</ListeConnections></Network>";
        }

        /// <summary>
        /// Runs the kernel's import use case on the file with this part's loader, as the converter
        /// program does.
        /// </summary>
        internal static UseCaseImportEcodialXmlFile Import(KernelController controller, string folder, string xml, out bool result)
        {
            string path = Path.Combine(folder, "workshop.xml");
            File.WriteAllText(path, xml);
            var import = (UseCaseImportEcodialXmlFile)controller.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseImportEcodialXmlFile);
            result = import.LaunchUseCase(path, Path.Combine(folder, "workshop.eac"), false, new EcodialXmlLoader(), "EuropeCenelec");
            return import;
        }
    }
}
