/*
 * Generates a report document by merging a culture-specific template with data resolved through a
 * TranslateTag, and delivers the result as an in-memory stream. The constructor stores the
 * project, template and switchboard inputs, then raises each busbar's Ks to the largest Ks among
 * its exploitation components, so the resolver works with those adjusted values. BuildReport finds
 * the template, falling back to a MissingTemplate.doc in the same folder. It merges, collects
 * merge or resolver errors into one logged message, and then either passes the stream to
 * BuildReportComplete or reports the failure through the ReportTableFailedToUpdate handler.
 */
using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    /// <summary>
    /// use to launch the generation of the report
    /// </summary>
    public class BuildReportThread : IdqsFoundations.DocumentGenerator.DocumentGenerator
    {
        public BuildReportThread(System.IO.DirectoryInfo templateDirectory, Kernel.Controller.KernelProject kernelProject, SRP.CompositeApplication.Infrastructure.Data.GuiProject guiProject, bool raiseException, string mainTemplate, List<Guid> functionalBlocksIdentifiers, EventHandler<EventArgs> ReportTableFailedToUpdate, System.Globalization.CultureInfo reportCulture, ReportType reportType, string reportName, List<NetLVSwitchboard> switchBoards)
            : base(reportCulture)
        {
            this.templateDirectory = templateDirectory;
            this.kernelProject = kernelProject;
            this.guiProject = guiProject;
            this.cultureInfo = reportCulture;
            this.raiseException = raiseException;
            this.mainTemplate = mainTemplate;
            this.functionalBlocksIdentifiers = functionalBlocksIdentifiers;
            this.ReportTableFailedToUpdate = ReportTableFailedToUpdate;
            this.reportType = reportType;
            this.reportName = reportName;
            this.switchBoards = switchBoards;
            // This changes the switchboard objects themselves, so the caller's switchboards also
            // carry the new busbar Ks values.
            this.updateKs(this.switchBoards);

            this.DataDelimiter = '.';
        }
        /// <summary>
        /// This method sets the Ks value of each busbar to the highest Ks of its exploitation components
        /// </summary>
        private void updateKs(List<NetLVSwitchboard> switchBoards)
        {
            double maxKShort;
            foreach (var switchboard in switchBoards)
            {
                foreach (var busbar in switchboard.Busbars)
                {
                    // Reset for each busbar. A busbar with no components, or with only negative Ks
                    // values, therefore ends with Ks 0. For components with Ks 0.6 and 0.8, the
                    // busbar gets 0.8.
                    maxKShort = 0;
                    // Each dictionary value is cast to ExploitationComponentWihtKs. A value of any
                    // other type throws InvalidCastException, and nothing in the constructor
                    // catches it.
                    foreach (ExploitationComponentWihtKs item in busbar.ExploitationElectricalComponentDictionary.Values)
                    {
                        if (maxKShort <= item.Ks.Value)
                        {
                            maxKShort = item.Ks.Value;
                        }
                    }
                    busbar.ElectricalComponent.Ks.Value = maxKShort;
                }
            }
        }

        public BuildComplete BuildReportComplete { get; set;}

        public void BuildReport()
        {
            try
            {

                Report.TranslateTag translate = new TranslateTag(Guid.Empty, this.kernelProject, this.guiProject, this.cultureInfo, templateDirectory.FullName, SRPReportGenerator.DiagramSnapshot,
                    null, Guid.Empty, this.raiseException, this.functionalBlocksIdentifiers, this.reportType, this.reportName, this.switchBoards, Guid.Empty);

                System.IO.FileInfo fullTemplateFile = null;
                // The path is built as template directory, then culture name, then template name.
                // For culture "fr-FR" and template "Main.doc", that is <dir>\fr-FR\Main.doc.
                fullTemplateFile = new System.IO.FileInfo(System.IO.Path.Combine(System.IO.Path.Combine(this.templateDirectory.FullName, this.cultureInfo.Name), this.mainTemplate));

                if (!fullTemplateFile.Exists)
                    fullTemplateFile = new System.IO.FileInfo(System.IO.Path.Combine(System.IO.Path.Combine(this.templateDirectory.FullName, this.cultureInfo.Name), "MissingTemplate.doc"));

                // This throws only when both the requested template and the fallback are absent.
                // The message names the requested template, not the fallback.
                if (fullTemplateFile == null || !fullTemplateFile.Exists)
                    throw new System.IO.FileNotFoundException(this.templateDirectory.FullName + "\\" + this.cultureInfo + "\\" + this.mainTemplate);


                // The report template holds a single element, which points at the chosen file by
                // name and directory.
                IdqsFoundations.DocumentGenerator.CustomReportTemplate template = new IdqsFoundations.DocumentGenerator.CustomReportTemplate(new IdqsFoundations.Internationalization.GlobalObject<string>(this.DocumentLanguage, "GeneralReport"));
                IdqsFoundations.DocumentGenerator.ReportElement one = new IdqsFoundations.DocumentGenerator.ReportElement(new IdqsFoundations.Internationalization.GlobalObject<string>(this.DocumentLanguage, fullTemplateFile.Name), new IdqsFoundations.DocumentGenerator.MutableGlobalFileInfo(fullTemplateFile.Name, new System.IO.DirectoryInfo(fullTemplateFile.DirectoryName)));
                template.Add(one);

                // The stream is not disposed here. It is handed to the completion callback as it
                // is.
                System.IO.MemoryStream stream = new System.IO.MemoryStream();

                System.Collections.ICollection exceptions = base.Merge(translate, template, stream, true);

                // Resolver exceptions are used only when the merge reported none, so the two lists
                // are never combined.
                if (exceptions.Count <= 0)
                    exceptions = translate.ResolverExceptionList;

                int exceptionCount = exceptions.Count;
                if (exceptions.Count > 0)
                {
                    string exceptionMessage = "";
                    // Entries that are not Exception add nothing to the message, but they are
                    // still counted in exceptionCount.
                    foreach (object exception in exceptions)
                    {
                        if (exception is Exception)
                        {
                            Exception currentException = exception as Exception;

                            if (exception is IdqsFoundations.DocumentGenerator.DocumentGeneratorException)
                            {
                                IdqsFoundations.DocumentGenerator.DocumentGeneratorException generatorException = exception as IdqsFoundations.DocumentGenerator.DocumentGeneratorException;
                                // Generator exceptions are wrapped as "message [...]", while other
                                // exceptions contribute their bare message.
                                exceptionMessage += "message [" + generatorException.Message + "]";
                            }
                            else
                            {
                                exceptionMessage += currentException.Message;
                            }
                            exceptionMessage += "\n\r";
                        }
                    }
                    // Collected errors are logged at Info level whether or not they are raised.
                    Kernel.Logging.Log4NetLogger.Info(this.GetType(), exceptionMessage);

                    // The exception thrown here is caught by the handler below. It reaches callers
                    // only through ReportTableFailedToUpdate, and BuildReportComplete is then
                    // skipped.
                    if (exceptionCount > 0 && this.raiseException)
                    {
                        throw new IdqsFoundations.DocumentGenerator.DocumentGeneratorException(exceptionMessage);
                    }
                }

                // When raiseException is false, the stream is delivered even if errors were
                // logged.
                if (this.BuildReportComplete != null)
                {
                    this.BuildReportComplete(stream);
                }
            }
            catch (Exception exception)
            {
                // Every exception is swallowed after logging, so BuildReport itself never throws.
                log.Error(exception, exception);
                if (this.ReportTableFailedToUpdate != null)
                {
                    // The handler is declared with EventArgs, so subscribers must cast to
                    // ReportTableFailedEventArgs to read ReportException.
                    ReportTableFailedEventArgs reportTableFailedEventArgs = new ReportTableFailedEventArgs();
                    reportTableFailedEventArgs.ReportException = exception;
                    this.ReportTableFailedToUpdate(this, reportTableFailedEventArgs);
                }
            }

        }


        /// <summary>
        /// One logger is shared by all instances and named after the declaring type.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        private System.IO.DirectoryInfo templateDirectory;
        private Kernel.Controller.KernelProject kernelProject;
        private SRP.CompositeApplication.Infrastructure.Data.GuiProject guiProject;
        private System.Globalization.CultureInfo cultureInfo;
        private bool raiseException;
        private string mainTemplate;
        private List<Guid> functionalBlocksIdentifiers;
        private ReportType reportType;
        private string reportName;
        private List<NetLVSwitchboard> switchBoards;
        /// <summary>
        /// This holds the failure callback supplied to the constructor and is invoked only from
        /// BuildReport's catch block.
        /// </summary>
        private event EventHandler<EventArgs> ReportTableFailedToUpdate;
    }
}
