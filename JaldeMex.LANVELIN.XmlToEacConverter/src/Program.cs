namespace JaldeMex.LANVELIN.XmlToEacConverter
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// The converter that the XML-to-EAC wrapper (046) starts with -culture, -regulationArea, -xmlFile, -eacFile
    /// and -logPath: the kernel imports the XML file of the older version (031) and saves the project file. The
    /// first line of the log is the status that the wrapper reads (Ok, Warning or Error), the import's messages
    /// follow.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var arguments = args.Select(e => e.Split(new[] { '=' }, 2)).ToDictionary(e => e[0].TrimStart('-'), e => e.Length > 1 ? e[1] : string.Empty, StringComparer.OrdinalIgnoreCase);
            using (StreamWriter log = new StreamWriter(arguments["logPath"], false))
            {
                try
                {
                    Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo(arguments["culture"]);
                    var import = (UseCaseImportEcodialXmlFile)new KernelController().GetUseCase(KernelUseCaseTypeEnumeration.UseCaseImportEcodialXmlFile);
                    bool saved = import.LaunchUseCase(arguments["xmlFile"], arguments["eacFile"], true, new EcodialXmlLoader(), arguments["regulationArea"]);
                    log.WriteLine(saved ? import.ImportResult.ImportStatus.ToString() : ImportStatus.Error.ToString());
                    foreach (LocalizedMessage message in import.ImportResult.ResultMessages)
                    {
                        log.WriteLine(message.Text);
                    }
                }
                catch (Exception exception)
                {
                    log.WriteLine(ImportStatus.Error.ToString());
                    log.WriteLine(exception.Message);
                }
            }

            return 0;
        }
    }
}
