/*
 * Builds report documents by merging culture-specific .doc templates with electrical network data,
 * and can save a result with a JPEG diagram next to it. The synchronous Build overloads all lead
 * to one method. That method finds the template under a culture subfolder, runs a TranslateTag
 * resolver through the inherited Merge, and gathers the resolver's errors. SplitReport divides the
 * network's functional blocks into report items and stores each item's block ids in a dictionary.
 * InitBuilder must run before BuildReportAsync, which looks up those ids, starts a worker thread
 * per request and hands back the result through an event. The diagram snapshot is static, so every
 * instance shares it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using log4net;
using System.Drawing;
using System.Drawing.Imaging;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.SRP.Report.Properties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    /// <summary>
    /// Generator for the SRP reports. It keeps the template folder, the project and templates from
    /// the latest InitBuilder or Build call, the block partition from the latest SplitReport and
    /// the most recently started worker thread; each new call overwrites these.
    /// </summary>
    public class SRPReportGenerator :
        IdqsFoundations.DocumentGenerator.DocumentGenerator,
        IDisposable
    {
        private DirectoryInfo templateDirectory;
        /// <summary>
        /// Sibling folder of the template folder whose name ends in "Fake", or the template folder
        /// itself when there is not exactly one such existing folder.
        /// </summary>
        private DirectoryInfo fakeTemplateDirectory;

        private KernelProject kernelProject;
        private GuiProject guiProject;

        private CultureInfo cultureInfo;
        private bool raiseException;

        private string mainTemplate;
        private string cascadingTemplate;
        private string discriminationTemplate;
        private string cableTemplate;

        /// <summary>
        /// Set only by InitBuilder; while it is false, BuildReportAsync returns without doing
        /// anything.
        /// </summary>
        bool isInitialized;
        /// <summary>
        /// Holds only the most recently started worker thread, so CancelCurrentReportGeneration
        /// cannot reach an earlier one.
        /// </summary>
        Thread buildReportThread;

        /// <summary>
        /// Replaced on each call of the ten-argument Build; after a merge it still holds that
        /// resolver's exception list.
        /// </summary>
        internal TranslateTag resolver;

        /// <summary>
        /// Maps each ReportItem id from the latest SplitReport call to the functional block ids
        /// that report covers; BuildReportAsync reads its block lists from here, so ids from an
        /// earlier SplitReport call are no longer found.
        /// </summary>
        private Dictionary<Guid, List<Guid>> reports;

        /// <summary>
        /// Handed to every BuildReportThread this generator creates.
        /// </summary>
        public event EventHandler<EventArgs> ReportTableFailedToUpdate;
        /// <summary>
        /// Raised by BuildReportComplete with the stream a worker built.
        /// </summary>
        public event EventHandler<ReportGeneratorEventArgs> ReportGenerationComplete;


        public SRPReportGenerator(CultureInfo reportCulture)
            : base(reportCulture)
        {
            DataDelimiter = '.';

            // The folder comes from the shared ElectricalResourcesResources setting; creating the
            // DirectoryInfo does not check that it exists, which happens at the end.
            templateDirectory = new DirectoryInfo(ElectricalResourcesResources.Instance.ReportTemplatesDirectory);
            cultureInfo = reportCulture;

            if (templateDirectory!=null && templateDirectory.Parent!=null && templateDirectory.Parent!=templateDirectory)
            {
                // Searches only the parent's immediate subfolders for names ending in "Fake"; zero
                // or several matches leave the field null here.
                DirectoryInfo[] fakeTemplateDirectories = templateDirectory.Parent.GetDirectories("*Fake", SearchOption.TopDirectoryOnly);
                if (fakeTemplateDirectories.Length ==1 && fakeTemplateDirectories[0]!=null && fakeTemplateDirectories[0].Exists)
                {
                    fakeTemplateDirectory = fakeTemplateDirectories[0];
                }
            }

            // After this fallback fakeTemplateDirectory is never null once construction succeeds.
            if (fakeTemplateDirectory == null)
            { 
                fakeTemplateDirectory = templateDirectory;
            }

            // The existence check comes last, so a missing template folder throws only after the
            // fake-folder search; the exception message is the configured path.
            if (!templateDirectory.Exists)
            {
                throw new DirectoryNotFoundException(ElectricalResourcesResources.Instance.ReportTemplatesDirectory);
            }
        }

        /// <summary>
        /// Static, so it is shared by every instance and every worker thread; any Build call or
        /// InitBuilder overwrites the snapshot that the next SaveReport writes.
        /// </summary>
        static System.Drawing.Image diagramSnapshot;

        public static System.Drawing.Image DiagramSnapshot
        {
            get { return SRPReportGenerator.diagramSnapshot; }
            set { SRPReportGenerator.diagramSnapshot = value; }
        }

        /// <summary>
        /// Enregistre le rapport en fonction du dossier passé en paramètre
        /// </summary>
        /// <param name="path">Chemin du Rapport avec le fichier.</param>
        /// <param name="memoryStreamReport">Mémoire stream du Rapport à enregistrer.</param>
        public static void SaveReport(string path, MemoryStream memoryStreamReport)
        {
            // A null stream writes neither the report nor the image.
            if (memoryStreamReport == null)
            {
                return;
            }
            // File.Create overwrites an existing file at path, and WriteTo copies the whole stream
            // whatever its current Position.
            FileStream fs = File.Create(path);
            memoryStreamReport.WriteTo(fs);
            fs.Flush();
            fs.Close();
            FileInfo reportFileInfo = new FileInfo(path);
            // With no snapshot, only the report file is written.
            if (reportFileInfo.Exists && DiagramSnapshot != null)
            {
                // The image goes in the same folder, named after the report with every ".doc"
                // removed and ".jpg" added: "Report.doc" gives "Report.jpg", and "Report.docx"
                // would give "Reportx.jpg".
                DiagramSnapshot.Save(reportFileInfo.Directory + "\\" + reportFileInfo.Name.Replace(".doc", "") + ".jpg", ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// log4net logger named after this class.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Build new design

        /// <summary>
        /// Renders the fixed FunctionalBlockNonPreviewable.doc template for a block that cannot be
        /// previewed. The snapshot is cleared, and merge errors are only logged, never thrown.
        /// </summary>
        public virtual MemoryStream PreviewNotAvaiable(CultureInfo cultureInfo, KernelProject kernelProject, GuiProject guiProject, Guid currentComponentId)
        {
            DiagramSnapshot = null;
            return Build("FunctionalBlockNonPreviewable.doc", cultureInfo, kernelProject, guiProject, false, currentComponentId);
        }


        /// <summary>
        /// Builds a report not tied to one functional block by passing Guid.Empty as the block id.
        /// </summary>
        public virtual MemoryStream Build(string mainTemplate, CultureInfo cultureInfo, KernelProject kernelProject, GuiProject guiProject, bool raiseException, Guid currentComponentId)
        {
            DiagramSnapshot = null;
            return this.Build(mainTemplate, cultureInfo, kernelProject, guiProject, Guid.Empty, raiseException, currentComponentId);
        }

        /// <summary>
        /// Builds without diagram or protection-curve images and with Guid.Empty as the
        /// exploitation mode. Clearing DiagramSnapshot first keeps an earlier build's image out of
        /// a later SaveReport.
        /// </summary>
        public virtual MemoryStream Build(string mainTemplate, CultureInfo cultureInfo, KernelProject kernelProject, GuiProject guiProject, Guid functionalBlockIdentifier, bool raiseException, Guid currentComponentId)
        {
            DiagramSnapshot = null;
            return this.Build(mainTemplate, cultureInfo, kernelProject, guiProject, functionalBlockIdentifier, null, null, Guid.Empty, raiseException, currentComponentId);
        }

        /// <summary>
        /// Does the actual build: it prepares a resolver, picks the culture's template or a
        /// placeholder, merges into a new MemoryStream, then logs and optionally throws the
        /// collected errors.
        /// </summary>
        public virtual MemoryStream Build(string mainTemplate, CultureInfo cultureInfo, KernelProject kernelProject, GuiProject guiProject, Guid functionalBlockIdentifier, System.Drawing.Image diagramSnapshot, System.Drawing.Image protectionCurveSnapshot, Guid currentExploitationModeId, bool raiseException, Guid currentComponentId)
        {
            // Because this sets the static snapshot, a SaveReport after this build writes this
            // diagram, or no image when null is passed.
            DiagramSnapshot = diagramSnapshot;

            this.kernelProject = kernelProject;
            // The resolver fills template tags for a full report over every LV switchboard of the
            // current network. kernelProject and its CurrentElectricalNetwork must not be null, or
            // this line throws.
            resolver = new TranslateTag(functionalBlockIdentifier, kernelProject, guiProject, cultureInfo, templateDirectory.FullName, diagramSnapshot, protectionCurveSnapshot, currentExploitationModeId, raiseException, null, ReportType.Full, "", kernelProject.CurrentElectricalNetwork.LVSwitchboardDictionary.Values.ToList(),currentComponentId);

            FileInfo culturalizedMainTemplateFileInfo = null;

            // The path is the template folder, then the culture name, then the template name: for
            // culture fr-FR and template Main.doc it is <templates>\fr-FR\Main.doc.
            culturalizedMainTemplateFileInfo = new FileInfo((Path.Combine((Path.Combine(templateDirectory.FullName, cultureInfo.Name)), mainTemplate)));
            if (!culturalizedMainTemplateFileInfo.Exists)
            {
                // A missing template is replaced by MissingTemplate.doc from the same culture
                // folder, so the caller gets a placeholder document instead of an exception.
                culturalizedMainTemplateFileInfo = new FileInfo((Path.Combine((Path.Combine(templateDirectory.FullName, cultureInfo.Name)), "MissingTemplate.doc")));
            }
            // This throws only when the placeholder is missing too, and the message names the
            // originally requested template.
            if (culturalizedMainTemplateFileInfo == null || !culturalizedMainTemplateFileInfo.Exists)
                throw new FileNotFoundException(templateDirectory.FullName + "\\" + cultureInfo + "\\" + mainTemplate);

            // A one-element template whose single element is the chosen .doc file.
            CustomReportTemplate template = new CustomReportTemplate(new GlobalObject<string>(DocumentLanguage, "GeneralReport"));

            ReportElement culturalizedMainTemplate = new ReportElement(new GlobalObject<string>(DocumentLanguage, culturalizedMainTemplateFileInfo.Name), new MutableGlobalFileInfo(culturalizedMainTemplateFileInfo.Name, new DirectoryInfo(culturalizedMainTemplateFileInfo.DirectoryName)));
            template.Add(culturalizedMainTemplate);

            MemoryStream stream = new MemoryStream();
            // Merge writes the document into stream and returns its errors; when it returns none,
            // the errors the resolver collected itself are used instead.
            ICollection resolverExceptionList = Merge(resolver, template, stream, true);
            if (resolverExceptionList.Count <= 0)
                resolverExceptionList = resolver.ResolverExceptionList;

            int nbExceptions = resolverExceptionList.Count;

            if (resolverExceptionList.Count > 0)
            {
                string resolverExceptionMessage = "";
                // Entries that are not exceptions are skipped. DocumentGeneratorException messages
                // are wrapped as "message [...]", other messages are appended as they are, and
                // each ends with "\n\r". A generator error A followed by another error B gives
                // "message [A]\n\rB\n\r".
                foreach (object msg in resolverExceptionList)
                {
                    Exception ex = msg as Exception;
                    if (ex != null)
                    {
                        DocumentGeneratorException ex2 = msg as DocumentGeneratorException;
                        if (ex2 != null)
                        {
                            resolverExceptionMessage += "message [" + ex2.Message + "]";
                        }
                        else
                        {
                            resolverExceptionMessage = resolverExceptionMessage + ex.Message;
                        }
                        resolverExceptionMessage = resolverExceptionMessage + "\n\r";
                    }
                }
                // Every collected error is logged at Info level, whether or not it is then thrown.
                Log4NetLogger.Info(GetType(), resolverExceptionMessage);
                if (nbExceptions > 0)
                {
                    // Without raiseException, the stream is returned despite the errors. With it,
                    // the caller gets the joined messages and not the stream.
                    if (raiseException)
                    {
                        throw new DocumentGeneratorException(resolverExceptionMessage);
                    }
                }
            }
            //返回正常的Memory流
            return stream;
        }

        /// <summary>
        /// Releases nothing here; a subclass overrides it, and disposing is false when the
        /// finalizer calls it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {

        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after Dispose(true) keeps the finalizer from running
            // Dispose(false) later.
            GC.SuppressFinalize(this);
        }

        ~SRPReportGenerator()
        {
            Dispose(false);
        }

        /// <summary>
        /// Decides whether a block's preview can be shown by checking each of its components
        /// against the network calculation results. The first component that fails returns false.
        /// </summary>
        public static bool IsFunctionalBlockCanBePreviewed(KernelProject kernelProject, Guid blockIdentifier)
        {
            // A block id not in the network, a null block or a block with no components all count
            // as previewable.
            if (kernelProject.CurrentElectricalNetwork.FunctionalBlocks.ContainsKey(blockIdentifier))
            {
                FunctionalBlock fb = kernelProject.CurrentElectricalNetwork.FunctionalBlocks[blockIdentifier];
                if (fb != null)
                {
                    foreach (ElectricalNetworkComponent enc in fb.ElectricalComponents.Values)
                    {
                        bool isElectricalComponentOk = false;
                        bool canElectricalComponentBeNull = false;
                        // Switchboard, distribution and locked-handle components need a
                        // calculation entry with an offer, and a transformer needs only an entry.
                        // Simple distribution and load group components need an entry with an
                        // offer unless their choice is an incompatible device. Junction and
                        // connection boxes need the same unless their choice is the wiring box.
                        switch (enc.ElectricalNetworkComponentType)
                        {
                            case ElectricalNetworkComponentTypeEnumeration.SwitchboardElectricalNetworkComponentType:
                            case ElectricalNetworkComponentTypeEnumeration.DistributionElectricalNetworkComponentType:
                            case ElectricalNetworkComponentTypeEnumeration.LockedRotaryHandle:
                                isElectricalComponentOk = true;
                                canElectricalComponentBeNull = true;
                                break;
                            case ElectricalNetworkComponentTypeEnumeration.SimpleDistributionElectricalNetworkComponentType:
                            case ElectricalNetworkComponentTypeEnumeration.LoadGroupElectricalNetworkComponentType:
                                isElectricalComponentOk = canElectricalComponentBeNull = (enc.ElectricalComponent.ComponentChangeChoice.Value.ToString() != SwitchgearChoice.Switchgear_IncompatibleDevice.ToString());
                                break;
                            case ElectricalNetworkComponentTypeEnumeration.TransformerCPLVElectricalNetworkComponentType:
                                isElectricalComponentOk = true;
                                canElectricalComponentBeNull = false;
                                break;
                            case ElectricalNetworkComponentTypeEnumeration.JunctionBoxElectricalNetworkComponentType:
                            case ElectricalNetworkComponentTypeEnumeration.ConnectionBoxElectricalNetworkComponentType:
                                isElectricalComponentOk = canElectricalComponentBeNull = (enc.ElectricalComponent.ComponentChangeChoice.Value.ToString() != WiringSystemChoice.Wiring_Box.ToString());
                                break;
                        }
                        // For a component marked OK, a missing calculation controller or a missing
                        // entry fails the block. Otherwise the offer flag matters only when
                        // canElectricalComponentBeNull is true.
                        if (isElectricalComponentOk)
                        {
                            if (kernelProject.NetworkCalculationController == null || (!kernelProject.NetworkCalculationController.NetworkComponentCalculationDictionary.ContainsKey(enc.Id)))
                            {
                                return false;
                            }
                            else if (!canElectricalComponentBeNull || (kernelProject.NetworkCalculationController.NetworkComponentCalculationDictionary[enc.Id].OfferFound) == true)
                                continue;
                            else
                                return false;
                        }


                        // Other components (unlisted types, incompatible devices, wiring boxes)
                        // pass only when a calculation controller exists and either their choice
                        // is not the wiring box or they have a calculation entry. A wiring-box
                        // junction box with an entry passes whatever its offer.
                        if (kernelProject.NetworkCalculationController != null)
                            if (!(enc.ElectricalComponent.ComponentChangeChoice.Value == WiringSystemChoice.Wiring_Box.ToString())
                                    || kernelProject.NetworkCalculationController.NetworkComponentCalculationDictionary.ContainsKey(enc.Id))
                                continue;

                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Divides the current network's functional blocks into report items and replaces reports
        /// with each item's block ids. Items come in order: full, main, switchboard or busbar
        /// parts, an optional BTS item and an optional item for blocks in no other part.
        /// processedGuid tracks which blocks a part already covers.
        /// </summary>
        public List<ReportItem> SplitReport(KernelProject kernelProject, int maxFunctionalBlocsPerReport)
        {
            // Zero means the default limit of 40 blocks per part.
            if (maxFunctionalBlocsPerReport == 0)
            {
                maxFunctionalBlocsPerReport = 40;
            }

            int totalCost = kernelProject.CurrentElectricalNetwork.FunctionalBlocks.Count;

            List<Guid> processedGuid = new List<Guid>();

            reports = new Dictionary<Guid, List<Guid>>();

            List<ReportItem> reportItemsList = new List<ReportItem>();

            #region Create Full report item
            ReportItem reportItemFull = new ReportItem();
            reportItemFull.Type = ReportType.Full;
            reportItemFull.Id = Guid.NewGuid();
            reportItemFull.Name = Resources.Full_Report;
            reportItemFull.SwitchBoards = kernelProject.CurrentElectricalNetwork.LVSwitchboardDictionary.Values.ToList();

            // The full report is disabled when the network has more blocks than the limit, for
            // example 41 blocks with the default of 40. The main report below stays enabled, and
            // both list every block.
            if (totalCost > maxFunctionalBlocsPerReport)
                reportItemFull.IsEnabled = false;

            reports.Add(reportItemFull.Id, kernelProject.CurrentElectricalNetwork.FunctionalBlocks.Keys.ToList());

            reportItemsList.Add(reportItemFull);
            #endregion

            #region Create Main report item
            ReportItem reportItemMain = new ReportItem();
            reportItemMain.Type = ReportType.Main;
            reportItemMain.Id = Guid.NewGuid();
            reportItemMain.Name = Resources.Main_Report;
            reportItemMain.SwitchBoards = kernelProject.CurrentElectricalNetwork.LVSwitchboardDictionary.Values.ToList();
            reports.Add(reportItemMain.Id, kernelProject.CurrentElectricalNetwork.FunctionalBlocks.Keys.ToList());

            reportItemsList.Add(reportItemMain);
            #endregion

            #region Create Individual switchboard reports
            // The limit is compared with the number of components enclosed in the switchboard, not
            // with blocks, so 30 components spread over 10 blocks still make one report.
            foreach (NetLVSwitchboard lvSwitchboard in kernelProject.CurrentElectricalNetwork.LVSwitchboardDictionary.Values)
            {
                // A switchboard with no more enclosed components than the limit gets one report
                // with each component's owner block, once.
                if (lvSwitchboard.EnclosedComponentDictionary.Count <= maxFunctionalBlocsPerReport)
                {
                    ReportItem reportItemSwitchboard = new ReportItem();
                    reportItemSwitchboard.Id = Guid.NewGuid();
                    reportItemSwitchboard.Name = lvSwitchboard.Name.DisplayedValue;
                    reportItemSwitchboard.Type = ReportType.Part;
                    reportItemSwitchboard.SwitchBoards.Add(lvSwitchboard);

                    List<Guid> asscociatedFunctionalBlocks = new List<Guid>();

                    foreach (Kernel.ElectricalResources.IIdentifiable comp in lvSwitchboard.EnclosedComponentDictionary.Values)
                    {
                        // The cast needs each enclosed component to be an
                        // ElectricalNetworkComponent; several components of one block add that
                        // block's id once.
                        FunctionalBlock fb = ((ElectricalNetworkComponent)comp).OwnerFunctionalBlock;
                        if (!asscociatedFunctionalBlocks.Contains(fb.Id))
                            asscociatedFunctionalBlocks.Add(fb.Id);
                        if (!processedGuid.Contains(fb.Id))
                            processedGuid.Add(fb.Id);
                    }

                    reports.Add(reportItemSwitchboard.Id, asscociatedFunctionalBlocks);
                    reportItemsList.Add(reportItemSwitchboard);
                }
                else
                {
                    // Larger switchboards are split per busbar. A switchboard with no busbars
                    // yields no part here, which leaves its blocks for the BTS or final item.
                    List<NetBusbar> nbList = lvSwitchboard.Busbars;
                    if (nbList.Count > 0)
                    {
                        foreach (NetBusbar nb in nbList)
                        {

                            // blockList always starts with one empty chunk, so a busbar that feeds
                            // nothing still yields one part holding its upstream blocks and its
                            // own block.
                            List<List<Guid>> blockList = new List<List<Guid>>();
                            blockList.Add(new List<Guid>());

                            List<Guid> upstreamBlocks = new List<Guid>();
                            int currentList = 0;
                            // Each fed block first checks whether the current chunk is
                            // full and opens a new one, so the fed blocks are cut into chunks of
                            // at most maxFunctionalBlocsPerReport. With a limit of 40 and 95
                            // fed blocks, the chunks hold 40, 40 and 15 blocks.
                            foreach (Terminal terminal in nb.AllTerminals.Values)
                            {
                                // Terminals are tested in order: input with an owner on the far
                                // side, then a coupler on the far side on any terminal type, then
                                // output. A coupler behind an output terminal therefore goes
                                // upstream, not into a chunk.
                                if (terminal.ConnectedConnection != null)
                                {
                                    // Blocks behind input terminals and coupler blocks go into
                                    // upstreamBlocks, not into a chunk. Every chunk report of this
                                    // busbar repeats them so each part keeps its supply side.
                                    if (terminal.Type == TerminalType.Input && terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerComponent != null)
                                    {
                                        Guid id = terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock.Id;
                                        upstreamBlocks.Add(id);
                                        if (!processedGuid.Contains(id))
                                            processedGuid.Add(id);
                                    }
                                    else if (terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerComponent != null
                                        && terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock is CouplerBlock)
                                    {
                                        Guid id = terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock.Id;
                                        upstreamBlocks.Add(id);
                                        if (!processedGuid.Contains(id))
                                            processedGuid.Add(id);
                                    }
                                    else if (terminal.Type == TerminalType.Output && terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerComponent != null && blockList[currentList].Count <= maxFunctionalBlocsPerReport)
                                    {
                                        if (blockList[currentList].Count >= maxFunctionalBlocsPerReport)
                                        {
                                            currentList++;
                                            blockList.Add(new List<Guid>());
                                        }
                                        Guid id = terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock.Id;
                                        blockList[currentList].Add(id);
                                        if (!processedGuid.Contains(id))
                                            processedGuid.Add(id);
                                    }
                                }
                            }
                            // ss numbers the parts from 1 when the busbar was split into several
                            // chunks.
                            int ss = 0;
                            foreach (List<Guid> listBlock in blockList)
                            {
                                ReportItem reportItemCascading = new ReportItem();
                                reportItemCascading.Id = Guid.NewGuid();
                                reportItemCascading.SwitchBoards.Add(lvSwitchboard);
                                // With switchboard SB and busbar BB, a split busbar gives "SB - BB
                                // (1)", "SB - BB (2)" and so on. One chunk on a switchboard with
                                // several busbars gives "SB - BB", and one chunk on the only
                                // busbar gives just "SB".
                                if (currentList > 0)
                                {
                                    reportItemCascading.Name = lvSwitchboard.Name.DisplayedValue + " - " + nb.Name.DisplayedValue + " (" + (++ss) + ")";
                                }
                                else if (nbList.Count > 1)
                                {
                                    reportItemCascading.Name = lvSwitchboard.Name.DisplayedValue + " - " + nb.Name.DisplayedValue;
                                }
                                else
                                {
                                    reportItemCascading.Name = lvSwitchboard.Name.DisplayedValue;
                                }
                                reportItemCascading.Type = ReportType.Part;

                                List<Guid> associatedFunctionalBlocksCascading = new List<Guid>();
                                associatedFunctionalBlocksCascading.AddRange(upstreamBlocks);
                                associatedFunctionalBlocksCascading.AddRange(listBlock);
                                // Each part also carries the busbar's own block, so that block
                                // appears in every chunk of the busbar.
                                associatedFunctionalBlocksCascading.Add(nb.OwnerFunctionalBlock.Id);

                                if (!processedGuid.Contains(nb.OwnerFunctionalBlock.Id))
                                    processedGuid.Add(nb.OwnerFunctionalBlock.Id);

                                reports.Add(reportItemCascading.Id, associatedFunctionalBlocksCascading);
                                reportItemsList.Add(reportItemCascading);
                            }
                        }
                    }

                }
            }
            #endregion

            #region Create BTS Blocs report item
            // The BTS item gets no switchboards and is only kept if at least one block qualifies.
            ReportItem reportBts = new ReportItem();
            reportBts.Id = Guid.NewGuid();
            reportBts.Name = Resources.BTSDistributionBlocksReportName;
            reportBts.Type = ReportType.Part;

            List<Guid> btsGuidList = new List<Guid>();
            // Only blocks not yet in any report, and only distribution, load group or divide
            // blocks, start a BTS entry. Their neighbours across every connected terminal are
            // added even if already reported elsewhere, each once.
            foreach (Guid fbId in kernelProject.CurrentElectricalNetwork.FunctionalBlocks.Keys)
            {
                if (!processedGuid.Contains(fbId))
                {
                    FunctionalBlock fb = kernelProject.CurrentElectricalNetwork.FunctionalBlocks[fbId];
                    if (fb is DistributionBlock ||
                        fb.BlockType == FunctionalBlockTypeEnumeration.BlockTypeLoadGroup ||
                        fb.BlockType == FunctionalBlockTypeEnumeration.BlockTypeDivideBlock)
                    {
                        btsGuidList.Add(fbId);
                        processedGuid.Add(fbId);

                        foreach (Terminal ecTerminal in fb.AllTerminals.Values)
                        {
                            if (ecTerminal.ConnectedConnection != null)
                            {
                                Terminal downTerminal = ecTerminal.ConnectedConnection.FindOppositeTerminal(ecTerminal);
                                if (downTerminal != null)
                                {
                                    Guid id = downTerminal.OwnerFunctionalBlock.Id;
                                    if (!btsGuidList.Contains(id))
                                        btsGuidList.Add(id);
                                    // Neighbours are marked processed here. A neighbour that is
                                    // itself a distribution block met later in the loop is then
                                    // skipped as a starting point, so its own neighbours are not
                                    // collected.
                                    if (!processedGuid.Contains(id))
                                        processedGuid.Add(id);
                                }
                            }
                        }
                    }
                }
            }
            if (btsGuidList != null && btsGuidList.Count > 0)
            {
                reports.Add(reportBts.Id, btsGuidList);
                reportItemsList.Add(reportBts);
            }
            #endregion

            #region Create Disconnected Blockss report item
            // Every add to processedGuid is guarded against duplicates, so a count below the
            // network's block count means some block is in no part; all such blocks go into this
            // final item.
            if (processedGuid.Count < totalCost)
            {
                ReportItem reportDisconnected = new ReportItem();
                reportDisconnected.Id = Guid.NewGuid();
                reportDisconnected.Name = Resources.DisconnectedBlocksReportName;
                reportDisconnected.Type = ReportType.Part;

                List<Guid> disconnectedGuidList = new List<Guid>();
                foreach (Guid fbId in kernelProject.CurrentElectricalNetwork.FunctionalBlocks.Keys)
                {
                    if (!processedGuid.Contains(fbId))
                    {
                        disconnectedGuidList.Add(fbId);
                    }
                }
                reports.Add(reportDisconnected.Id, disconnectedGuidList);
                reportItemsList.Add(reportDisconnected);
            }
            #endregion

            // The item ids are the keys BuildReportAsync expects; they stay valid only until the
            // next SplitReport call.
            return reportItemsList;
        }

        #endregion 

        #region build report asynchronous

        /// <summary>
        /// Stores the templates and project context for later BuildReportAsync calls and marks the
        /// builder ready. It does not fill reports, so SplitReport must still have produced the ids
        /// used.
        /// </summary>
        public void InitBuilder(string mainTemplate, string cascadingTemplate, string discriminationTemplate, string cablesTemplate,
                                CultureInfo cultureInfo, KernelProject kernelProject, GuiProject guiProject,
                                System.Drawing.Image diagramSnapshot, bool raiseException)
        {
            this.kernelProject = kernelProject;
            this.guiProject = guiProject;
            // This also overwrites the static snapshot that SaveReport uses.
            DiagramSnapshot = diagramSnapshot;
            this.cultureInfo = cultureInfo;
            this.mainTemplate = mainTemplate;
            this.cascadingTemplate = cascadingTemplate;
            this.discriminationTemplate = discriminationTemplate;
            this.cableTemplate = cablesTemplate;
            this.raiseException = raiseException;

            isInitialized = true;
        }

        /// <summary>
        /// Aborts only the thread started by the latest BuildReportAsync call; Thread.Abort raises
        /// a ThreadAbortException inside that build.
        /// </summary>
        public void CancelCurrentReportGeneration()
        {
            if (buildReportThread != null)
            {
                buildReportThread.Abort();
            }
        }

        /// <summary>
        /// Starts a worker thread that builds the document for one report item: reportname picks
        /// the template and reportId picks the block ids stored by SplitReport. It returns at once,
        /// and the stream arrives through ReportGenerationComplete.
        /// </summary>
        public void BuildReportAsync(string reportname, Guid reportId, ReportType reportType, string reportTypeName, List<NetLVSwitchboard> switchBoards)
        {

            // Without a prior InitBuilder call, nothing starts and no event is raised.
            if (!isInitialized)
            {
                return;
            }

            BuildReportThread bp = null;

            // Exact, case-sensitive names select the cascading, discrimination or cable template;
            // any other name, null included, uses the main template.
            if(reportname == "CascadingReport")
            {
                // this.reports[reportId] throws KeyNotFoundException for an id not from the latest
                // SplitReport call. ReportTableFailedToUpdate is passed as the delegate it holds
                // now, so handlers added after this call are not seen by this build.
                bp = new BuildReportThread(templateDirectory, kernelProject, guiProject, raiseException,
                cascadingTemplate, this.reports[reportId], ReportTableFailedToUpdate, cultureInfo, reportType, reportTypeName, switchBoards);
            bp.BuildReportComplete = new BuildComplete(BuildReportComplete);
            buildReportThread = new Thread(new ThreadStart(bp.BuildReport));
            }
            else if (reportname == "DiscriminationReport")
            {
                bp = new BuildReportThread(templateDirectory, kernelProject, guiProject, raiseException,
                                    discriminationTemplate, this.reports[reportId], ReportTableFailedToUpdate, cultureInfo, reportType, reportTypeName, switchBoards);
                bp.BuildReportComplete = new BuildComplete(BuildReportComplete);
                buildReportThread = new Thread(new ThreadStart(bp.BuildReport));
            }
            else if (reportname == "CableReport")
            {
                bp = new BuildReportThread(templateDirectory, kernelProject, guiProject, raiseException,
                                    cableTemplate, this.reports[reportId], ReportTableFailedToUpdate, cultureInfo, reportType, reportTypeName, switchBoards);
                bp.BuildReportComplete = new BuildComplete(BuildReportComplete);
                buildReportThread = new Thread(new ThreadStart(bp.BuildReport));
            }
            else
            {
                bp = new BuildReportThread(templateDirectory, kernelProject, guiProject, raiseException,
                                    mainTemplate, this.reports[reportId], ReportTableFailedToUpdate, cultureInfo, reportType, reportTypeName, switchBoards);
                bp.BuildReportComplete = new BuildComplete(BuildReportComplete);
                buildReportThread = new Thread(new ThreadStart(bp.BuildReport));
            }
            
            // The worker formats and translates with the report culture instead of the caller's
            // culture.
            buildReportThread.CurrentCulture = cultureInfo;
            buildReportThread.CurrentUICulture = cultureInfo;

            //This is needed for clipboard to work
            buildReportThread.SetApartmentState(ApartmentState.STA);
            // Each call replaces buildReportThread with a new thread; builds started earlier keep
            // running.
            buildReportThread.Start();
        }

        /// <summary>
        /// Callback given to each BuildReportThread. Handlers run on whatever thread invokes it,
        /// and with no subscriber the stream is simply dropped.
        /// </summary>
        void BuildReportComplete(MemoryStream memoryStream)
        {
            if (ReportGenerationComplete != null)
            {
                ReportGeneratorEventArgs args = new ReportGeneratorEventArgs();
                args.ReportStream = memoryStream;
                ReportGenerationComplete(this, args);
            }
        }
        #endregion
    }
}
