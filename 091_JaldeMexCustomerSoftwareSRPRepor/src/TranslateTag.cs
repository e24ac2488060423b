using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Drawing;
using log4net;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;

namespace JaldeMex.CustomerSoftware.SRP.Report
{
    public partial class TranslateTag : IDataReferenceResolver
    {
        #region Variables

        private const string TEMPLATEFILE = "TEMPLATEFILE";
        private const string NEWCIRCUIT = "NewCircuit=";
        /// <summary>
        /// NEWCIRCUIT, NEWCOMPONENT and ENUMTEST include a trailing '=', so they match a tag
        /// together with its value separator. NEWRCD has no '=' and is matched as a bare name.
        /// </summary>
        private const string NEWCOMPONENT = "NewComponent=";
        private const string NEWRCD = "NewRCD";
        private const string ENUMTEST = "ENUMTEST=";
        /// <summary>
        /// Upper bounds for diagram size. The width limit is larger than the height limit.
        /// </summary>
        private const int MaxDiagramWidth = 600;
        private const int MaxDiagramHeight = 350;

        /// <summary>
        /// Each entry in these type lists ends with a semicolon, including the last one. A new type
        /// name must keep its trailing separator so the format stays the same for every entry. A
        /// plain String.Split(';') over any of these lists also yields a final empty entry.
        /// </summary>
        const string FeederCircuits = "CBCableSwitchInterconnexionBlockType;CBBtsSwitchInterconnexionBlockType;CBCableInterconnexionBlockType;CBBtsInterconnexionBlockType;CBInterconnexionBlockType;SwitchInterconnexionBlockType;CBCableCBInterconnexionBlockType;CBBtsCBInterconnexionBlockType;CBCableBtsInterconnexionBlockType;CBLvlvTransformerCBCableInterconnexionBlockType;FuseCableSwitchInterconnexionBlockType;FuseBtsSwitchInterconnexionBlockType;FuseCableInterconnexionBlockType;FuseBtsInterconnexionBlockType;FuseInterconnexionBlockType;CBCableFuseInterconnexionBlockType;FuseCableCBInterconnexionBlockType;FuseCableFuseInterconnexionBlockType;CBBtsFuseInterconnexionBlockType;FuseBtsCBInterconnexionBlockType;FuseBtsFuseInterconnexionBlockType;FuseCableBtsInterconnexionBlockType;FuseLvlvTransformerCBCableInterconnexionBlockType;CBLvlvTransformerFuseCableInterconnexionBlockType;FuseLvlvTransformerFuseCableInterconnexionBlockType;";
        /// <summary>
        /// Same format as FeederCircuits: semicolon-terminated type names, one per entry.
        /// </summary>
        const string LVTransformerCircuits = "CBCableLvlvTransformerInterconnexionBlockType;CBBtsLvlvTransformerInterconnexionBlockType;CBCableLvlvTransformerSwitchInterconnexionBlockType;CBBtsLvlvTransformerSwitchInterconnexionBlockType;CBCableSwitchLvlvTransformerInterconnexionBlockType;CBBtsSwitchLvlvTransformerInterconnexionBlockType;CBCableLvlvTransformerCBInterconnexionBlockType;CBBtsLvlvTransformerCBInterconnexionBlockType;FuseCableLvlvTransformerInterconnexionBlockType;FuseBtsLvlvTransformerInterconnexionBlockType;FuseCableLvlvTransformerSwitchInterconnexionBlockType;FuseBtsLvlvTransformerSwitchInterconnexionBlockType;FuseCableSwitchLvlvTransformerInterconnexionBlockType;FuseBtsSwitchLvlvTransformerInterconnexionBlockType;FuseCableLvlvTransformerCBInterconnexionBlockType;FuseBtsLvlvTransformerCBInterconnexionBlockType;CBCableLvlvTransformerFuseInterconnexionBlockType;CBBtsLvlvTransformerFuseInterconnexionBlockType;FuseCableLvlvTransformerFuseInterconnexionBlockType;";
        /// <summary>
        /// Same semicolon-terminated format. The names fall into two families, those starting with
        /// MTSourceCB and those starting with MTSourceMVProtectionMVCable, each with Source and
        /// Substation block variants.
        /// </summary>
        const string MTSource = "MTSourceCBMvlvTransformerCableCBSourceBlockType;MTSourceCBMvlvTransformerBtsCBSourceBlockType;MTSourceCBMvlvTransformerCableFuseSourceBlockType;MTSourceCBMvlvTransformerBtsFuseSourceBlockType;MTSourceCBMvlvTransformerBtsCBBtsCBSubstationBlockType;MTSourceCBMvlvTransformerBtsCBBtsFuseSubstationBlockType;MTSourceCBMvlvTransformerBtsCBCableCBSubstationBlockType;MTSourceCBMvlvTransformerBtsCBCableFuseSubstationBlockType;MTSourceCBMvlvTransformerBtsFuseBtsCBSubstationBlockType;MTSourceCBMvlvTransformerBtsFuseBtsFuseSubstationBlockType;MTSourceCBMvlvTransformerBtsFuseCableCBSubstationBlockType;MTSourceCBMvlvTransformerBtsFuseCableFuseSubstationBlockType;MTSourceCBMvlvTransformerCableCBBtsCBSubstationBlockType;MTSourceCBMvlvTransformerCableCBBtsFuseSubstationBlockType;MTSourceCBMvlvTransformerCableCBCableCBSubstationBlockType;MTSourceCBMvlvTransformerCableCBCableFuseSubstationBlockType;MTSourceCBMvlvTransformerCableFuseBtsCBSubstationBlockType;MTSourceCBMvlvTransformerCableFuseBtsFuseSubstationBlockType;MTSourceCBMvlvTransformerCableFuseCableCBSubstationBlockType;MTSourceCBMvlvTransformerCableFuseCableFuseSubstationBlockType;MTSourceCBMvlvTransformerBtsCBBtsSwitchSubstationBlockType;MTSourceCBMvlvTransformerBtsCBCableSwitchSubstationBlockType;MTSourceCBMvlvTransformerBtsFuseBtsSwitchSubstationBlockType;MTSourceCBMvlvTransformerBtsFuseCableSwitchSubstationBlockType;MTSourceCBMvlvTransformerCableCBBtsSwitchSubstationBlockType;MTSourceCBMvlvTransformerCableCBCableSwitchSubstationBlockType;MTSourceCBMvlvTransformerCableFuseBtsSwitchSubstationBlockType;MTSourceCBMvlvTransformerCableFuseCableSwitchSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsCBSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsFuseSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableCBSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableFuseSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsCBSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsFuseSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableCBSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableFuseSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsCBSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsFuseSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableCBCableCBSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableCBCableFuseSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsCBSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsFuseSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableCBSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableFuseSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsCBBtsSwitchSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsCBCableSwitchSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsFuseBtsSwitchSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsFuseCableSwitchSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableCBBtsSwitchSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableCBCableSwitchSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableFuseBtsSwitchSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableFuseCableSwitchSubstationBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableCBSourceBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsCBSourceBlockType;MTSourceMVProtectionMVCableMvlvTransformerCableFuseSourceBlockType;MTSourceMVProtectionMVCableMvlvTransformerBtsFuseSourceBlockType;";
        /// <summary>
        /// Same semicolon-terminated format as the lists above.
        /// </summary>
        const string NetSurgeArrest = "CBSurgeArresterBlockType;FuseSurgeArresterBlockType;";

        private bool raiseException;
        private bool exceptionOccuredWhileResolving;
        private Guid functionalBlockIdentifier;
        private List<System.Exception> _resolverExceptionList;
        private object currentContent;
        private Image diagramSnapshot;
        private Image protectionCurveSnapshot;
        private Guid currentExploitationMode;
        private List<Guid> functionalBlocks;
        private ReportType reportType;
        private string reportName;
        private readonly KernelProject project;
        private readonly GuiProject guiProject;
        private CultureInfo culture;
        private string templateDirectoryPath;
        private List<object> emptyList = new List<object>();
        private List<string> missingFiles = new List<string>();
        /// <summary>
        /// -1 means no missing file is current yet. The first valid index into missingFiles is 0.
        /// </summary>
        private int currentMissingFile = -1;
        /// <summary>
        /// The constructor overwrites this list with its switchBoards argument, which is not
        /// null-checked. After construction the field holds whatever the caller passed, possibly
        /// null.
        /// </summary>
        private List<NetLVSwitchboard> switchBoards = new List<NetLVSwitchboard>();
        /// <summary>
        /// -1 means no exploitation mode entry is current yet.
        /// </summary>
        private int currentExploitationModeDictionaryIndex = -1;
        private IList<NetCableSorted> reportNetCableSortedList;
        private ReportElementList<ReportFunctionalBlock> reportFunctionalBlockList = new ReportElementList<ReportFunctionalBlock>();
        private ReportElementList<ReportElectricalNetworkComponent> reportElectricalNetworkComponentBlockList = new ReportElementList<ReportElectricalNetworkComponent>();
        private Dictionary<Guid, List<BusbarFeeder>> reportNetBusbarFeederList = new Dictionary<Guid, List<BusbarFeeder>>();
        /// <summary>
        /// The outer key is a string and the inner dictionary maps each summary entry to an
        /// accumulated double value. MV cables are kept apart in mvcableSummaryList.
        /// </summary>
        private Dictionary<string, Dictionary<TranslateTag.CableSummary, double>> cableSummaryList = new Dictionary<string, Dictionary<TranslateTag.CableSummary, double>>();
        private Dictionary<string, Dictionary<TranslateTag.MVCableSummary, double>> mvcableSummaryList = new Dictionary<string, Dictionary<TranslateTag.MVCableSummary, double>>();
        /// <summary>
        /// The current-type strings start empty rather than null, so they can be compared before
        /// any tag has set them.
        /// </summary>
        private string currentGlobalListComponentType = "";
        private string currentComponentType = "";
        private string currentGlobalComponentType = "";
        private string currentFunctionalBlockType = "";
        private string currentGlobalListFunctionalBlockType = "";
        private string currentSettingType = "";
        private string currentReportType = "";
        private string currentMVProtectionType = "";
        private string currentFeederType = "";
        private string currentUpFeederType = string.Empty;
        /// <summary>
        /// These four maps are readonly, so the dictionary instances are never replaced. Resetting
        /// them between uses must happen through Clear or Remove, not reassignment.
        /// </summary>
        private readonly IDictionary<Guid, List<Guid>> _downstreamCircuitBreakerExploitationDictionary = new Dictionary<Guid, List<Guid>>();
        private readonly IDictionary<Guid, List<Guid>> _upstreamCircuitBreakerExploitationDictionary = new Dictionary<Guid, List<Guid>>();
        private readonly IDictionary<Guid, List<Guid>> _downstreamRcdExploitationDictionary = new Dictionary<Guid, List<Guid>>();
        private readonly IDictionary<Guid, List<Guid>> _upstreamRcdExploitationDictionary = new Dictionary<Guid, List<Guid>>();

        /// <summary>
        /// The fields from here to currentComponentId have no initializer, and the constructor body
        /// assigns only currentComponentId among them. The rest stay at their default (null) until
        /// other code fills them.
        /// </summary>
        private Dictionary<string, Dictionary<int, NetworkItem>> listElectricalNetworkComponent;
        private Dictionary<string, Dictionary<int, ProtectionCouple>> listProtectionCoupleForDiscrimination;
        private Dictionary<string, Dictionary<int, RcdCouple>> listRcdCoupleForDiscrimination;
        private Dictionary<int, ExploitationMode> exploitationModeDictionnaryForDiscrimination;
        private Dictionary<int, ExploitationMode> exploitationModeDictionnaryForRcdDiscrimination;
        private Dictionary<int, ExploitationMode> exploitationModeDictionnary;
        private Dictionary<Guid, RcdDisplayResult> globalRcdList;
        private Dictionary<Guid, ModularContactorDisplayResult> globalModularContactorList;
        private Dictionary<Guid, ContactorDisplayResult> globalContactorList;
        private Dictionary<Guid, ThermalRelayDisplayResult> globalThermalRelayList;
        private Dictionary<Guid, SoftStarterDisplayResult> globalSoftStarterList;
        private Dictionary<Guid, NetCable> globalNetCableList;
        private Guid currentComponentId;

        #endregion        

        #region Constructor
        /// <summary>
        /// Captures everything one report run needs. Only project and culture are checked for null.
        /// guiProject, functionalBlocks, switchBoards, the two snapshots, templateDirectoryPath and
        /// reportName are stored as given. Guid arguments may be Guid.Empty.
        /// </summary>
        public TranslateTag(Guid functionalBlockIdentifier, KernelProject project, GuiProject guiProject, CultureInfo culture, string templateDirectoryPath, Image diagramSnapshot, Image protectionCurveSnapshot, Guid currentExploitationMode, bool raiseException, List<Guid> functionalBlocks, ReportType reportType, string reportName, List<NetLVSwitchboard> switchBoards, Guid currentComponentId)
        {
            // The checks run before any field is assigned, so a failing call leaves no partly
            // set-up object behind.
            if (project == null) throw new ArgumentNullException("project");
            if (culture == null) throw new ArgumentNullException("culture");
            // The exception list is created first through the ResolverExceptionList property, so
            // it already exists if any later step records a resolver failure.
            this.ResolverExceptionList = new List<System.Exception>();
            // raiseException is stored for later use during resolution. The constructor itself
            // throws only the two ArgumentNullExceptions above.
            this.raiseException = raiseException;
            this.culture = culture;
            this.project = project;
            this.guiProject = guiProject;
            this.functionalBlocks = functionalBlocks;
            this.reportType = reportType;
            this.reportName = reportName;
            // This replaces the list created by the field initializer. The caller's list is stored
            // as the same reference, not copied, so later changes by either side are shared.
            this.switchBoards = switchBoards;
            this.diagramSnapshot = diagramSnapshot;
            this.protectionCurveSnapshot = protectionCurveSnapshot;
            this.currentExploitationMode = currentExploitationMode;
            this.functionalBlockIdentifier = functionalBlockIdentifier;
            this.templateDirectoryPath = templateDirectoryPath;
            this.currentComponentId = currentComponentId;
            // This runs last, after every field above has been assigned, so any of those values it
            // reads are already in place. Moving it earlier would expose it to unset fields.
            this.initializeReportElementLists();
        }
        #endregion
    }
}
