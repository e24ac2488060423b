/*
 * Opens a saved project from a stream by reading a sequence of objects in a fixed order: a project
 * context, the project itself, an optional import result, saved manual-choice sizing results, and
 * optional solution wishes. The context is checked against the running application's regulation
 * area before the previous project is cleaned. The loaded project is checked against the
 * application version before anything else happens. After a successful load, the method
 * re-subscribes component delegates, runs the version-compatibility and power-demand steps, and
 * replays every saved manual choice through the manual-choice controller use cases from the parent
 * controller, so each component's current solution matches the saved selection. The two replay
 * methods share userAnswer and userAnswered, so the user is asked at most once per open whether to
 * continue past a bad entry. Any failure discards the current project, which ends up null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.Controller.ElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.Controller.ProjectUseCases;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.Project;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
using System.Configuration;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.Controller.ChoiceElecricalComponentUseCases;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using System.Windows.Forms;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using Cable = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>Manages the open project use case</summary>
    public class UseCaseOpenProject : KernelUseCase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Controller.UseCaseOpenProject"/> class.
        /// </summary>
        /// <param name='theParentController'>The parent of use case.</param>
        public UseCaseOpenProject(KernelController theParentController):base(theParentController)
        {
        }


        /// <summary>
        /// Backing field for LastOpenFileResut. Within this class only the property setter assigns
        /// it.
        /// </summary>
        private OpenFileResultEnumeration _lastOpenFileResut;
        /// <summary>
        /// Answer the user gave to the manual-choice confirm question asked by the replay methods.
        /// It is reset to false at the start of every open, so it only describes the latest open.
        /// </summary>
        private bool userAnswer;
        /// <summary>
        /// Set to true as soon as a replay method has asked the confirm question. While it is true,
        /// every later missing or failing entry in either replay method is skipped without asking
        /// again.
        /// </summary>
        private bool userAnswered;
        /// <summary>
        /// Tag keeping the file created version.
        /// </summary>
        private double FileCreatedVersion;

        /// <summary>
        /// Gets the user answer.
        /// </summary>
        public bool UserAnswer
        {
            // Only meaningful when UserAnswered is true; otherwise it still holds the false
            // written at the start of the open.
            get { return userAnswer; }
        }

        /// <summary>
        /// Gets if the user answered.
        /// </summary>
        public bool UserAnswered
        {
            // True only when a replay method asked the manual-choice question during the latest
            // open. The two prompts raised directly by UseCaseTreatment after a failed read do not
            // set it.
            get { return userAnswered; }
        }

        /// <summary>
        /// Messages Has been localized, but ErrorDetail must hold the original Exception.
        /// </summary>
        public string ErrorDetail
        {
            get
            {
                // Holds the last exception caught while reading manual-choice data from the
                // stream, formatted as "{message} {stack trace}". UseCaseTreatment does not reset
                // it, so a value from an earlier open remains until a new read failure overwrites
                // it.
                return errorDetail;
            }
            set
            {
                // Callers can use the setter to clear the detail between opens, because the open
                // itself never does.
                errorDetail = value;
            }
        }
        /// <summary>
        /// Starts as an empty string, so readers get a non-null value before any failure is
        /// recorded.
        /// </summary>
        private string errorDetail = "";

        /// <summary>
        /// Manages the descending Compatibility Message Enable.
        /// </summary>
        public static bool DescendingCompatibilityMessageEnable;

        /// <summary>
        /// Manages the regulation Area Message Enable.
        /// </summary>
        public static bool RegulationAreaMessageEnable;

        /// <summary>
        /// Gets or sets the last open file result.
        /// </summary>
        /// <value>The last open file result.</value>
        public OpenFileResultEnumeration LastOpenFileResut
        {
            // Plain pass-through to the backing field with no validation or side effects.
            get
            {
                return _lastOpenFileResut;
            }
            set
            {
                _lastOpenFileResut = value;
            }
        }
        /// <summary>
        /// Manages the use case treatment.
        /// </summary>
        /// <param name="launchParameters">The launch parameters.</param>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            // The first launch parameter must be a Stream. A missing parameter throws
            // IndexOutOfRangeException, and any other type throws InvalidCastException here.
            return UseCaseTreatment((Stream)launchParameters[0]);
        }
        /// <summary>
        /// Manages the use case treatment.
        /// </summary>
        /// <param name="stream">The project stream.</param>
        protected virtual bool UseCaseTreatment(Stream stream)
        {
            // Once this is false, every later loading step is skipped, and the cleanup block at
            // the end discards the project.
            bool success = true;
            // Stays true except when the file was written by a newer application version. In that
            // case only CurrentProject is nulled, and CleanCurrentProject is not called again.
            bool cleaningRequired = true;
            // Both flags are reset per open, so the replay methods can ask their question again in
            // this open.
            userAnswer = false;
            userAnswered = false;

            //delete previous copied item if it exists
            if (ParentController != null && ParentController.KernelClipboard != null)
            {
                // Clearing the clipboard first means nothing copied from the previous project
                // remains available once the new project is loaded.
                ParentController.KernelClipboard.Clear();
            }
            // The previous project's messages (its sizing warnings and errors) go with it.
            MessagesNotifier.Instance.ClearAll();

            // The context is the first object in the stream, and reading it leaves the stream at
            // the project data. Every later read depends on this position.
            KernelProjectContext projectContext = null;          
            // If the load yields null, both the regulation check and the version check below are
            // skipped, and the open goes on to read the project.
            projectContext = BinSerializer.Load(projectContext, stream);  

            // The regulation area stored in the file must equal the area configured in the running
            // application; otherwise the file is migrated or rejected.
            if (projectContext!=null && projectContext.RegulationAreaSetting != ElectricalResourcesResources.Instance.RegulationAreaSetting)
            {
                // Only files saved for "EuropeCenelec" are migrated, and only when the
                // "Project.Migration" app setting parses as true. bool.Parse throws if that
                // setting is missing or is not "true" or "false".
                if (projectContext.RegulationAreaSetting == "EuropeCenelec" && bool.Parse(ConfigurationManager.AppSettings["Project.Migration"]))
                {
                    // Migration rewrites the area in the context to the current one, so the check
                    // passes and loading continues normally.
                    projectContext.RegulationAreaSetting = ElectricalResourcesResources.Instance.RegulationAreaSetting;
                }
                else
                {
                    // If the dictionary has no display name for the file's area, the raw setting
                    // string is used in the message.
                    string regulationAreaName = projectContext.RegulationAreaSetting;
                    if (ElectricalResourcesResources.Instance.RegulationSoftwareVersionDictionary.ContainsKey(projectContext.RegulationAreaSetting))
                    {
                        regulationAreaName = ElectricalResourcesResources.Instance.RegulationSoftwareVersionDictionary[projectContext.RegulationAreaSetting];
                    }
                    // The static flag only controls whether the message is shown; the open is
                    // rejected either way.
                    if (RegulationAreaMessageEnable)
                    {
                        // The placeholders are: 0, the file's area name; 1, the application name;
                        // 2, the display name of the current area. The current area must be a key
                        // of the dictionary, or the indexer throws.
                        SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.REGULATIONAREA", MessageBehavior.SHOW_NOTIFY,
                            ElectricalPropertyBuilder.Build(regulationAreaName),//0
                            ElectricalPropertyBuilder.Build(ConfigurationManager.AppSettings["Application.Name"]),//1
                            ElectricalPropertyBuilder.Build(ElectricalResourcesResources.Instance.RegulationSoftwareVersionDictionary[ElectricalResourcesResources.Instance.RegulationAreaSetting])//2
                            );
                    }
                    // A rejected area stops the open before the project is read, and
                    // cleaningRequired stays true, so the existing project is cleaned at the end.
                    success = false;
                }
            }

            // Sets a static flag on the Cable type for every open: true when the file's
            // application version is 0.29 or lower, false otherwise, including when the context is
            // null. For example, 0.29 gives true and 0.3 gives false. Because it is static,
            // anything reading the flag during the later loads sees this file's value.
            if (projectContext != null && projectContext.UsedApplicationVersion <= 0.29)
            {
                Cable.MethodOfInstallationPrexists = true;
            }
            else
            {
                Cable.MethodOfInstallationPrexists = false;
            }

            // The project is only read when the context checks passed; otherwise the stream is
            // left just after the context.
            if (success)
            {
                // The previous project is cleaned before the new one is deserialized into
                // CurrentProject, so no state from the old project survives into the new one.
                ParentController.CleanCurrentProject();
                // Reads the project object that follows the context in the stream.
                ParentController.CurrentProject = BinSerializer.Load(ParentController.CurrentProject, stream);

                // The version check needs both objects. If either is null, the check is skipped,
                // and a null project is caught further down.
                if (projectContext != null && ParentController.CurrentProject != null)
                {
                    // Compares the application version recorded in the file with the loaded
                    // project's DevelopmentVersion. For example, a file marked 5.1 opened against
                    // 5.0 is rejected, while 5.0 against 5.0 passes.
                    double developmentVersion = ParentController.CurrentProject.DevelopmentVersion;
                    if (projectContext.UsedApplicationVersion > developmentVersion)
                    {
                        // For a newer-version file, the failure path only sets CurrentProject to
                        // null and does not call CleanCurrentProject.
                        cleaningRequired = false;
                        if (DescendingCompatibilityMessageEnable)
                        {
                            // Only placeholder 1, the application name, is filled; placeholders 0
                            // and 2 are empty.
                            SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.DIFFERENTVERSION", MessageBehavior.SHOW_NOTIFY,
                            ElectricalPropertyBuilder.Build(""),
                            ElectricalPropertyBuilder.Build(ConfigurationManager.AppSettings["Application.Name"]),
                            ElectricalPropertyBuilder.Build(""));
                        }
                        // Setting this skips all remaining reads, so nothing else is taken from
                        // the stream.
                        success = false;
                    }
                }
                if (success)
                {
                    IImportResult importResult = null;

                    // The import result is optional in the stream, so the position is saved before
                    // trying to read it.
                    long posStream = stream.Position;
                    importResult = BinSerializer.Load(importResult, stream);

                    // When no import result was read, the stream is rewound so the manual-choice
                    // data is read from where the import result would have started. Setting
                    // Position requires a seekable stream.
                    if (importResult == null)
                    {
                        //Stream to load project manual choice and wishes
                        stream.Position = posStream;
                    }

                    // Returning here skips the cleanup block; a null project needs no cleaning.
                    if (ParentController.CurrentProject == null)
                    {
                        return false;
                    }

                    // The database version recorded in the project's network context is taken
                    // here. It is passed to the later compatibility and power-demand steps, and
                    // stored in FileCreatedVersion for the cable-wish migration in
                    // UpdateTheNetworkManualChoiceSolutionWishes.
                    double loadedDatabaseVersion = ParentController.CurrentProject.NetworkContext.LoadedVersion;
                    FileCreatedVersion = loadedDatabaseVersion;

                    // Version compatibility runs before the project context is initialized, and
                    // both run before deserialized state is restored with the choice use cases.
                    ParentController.CurrentProject.ManageVersionCompatibility();
                    ParentController.CurrentProject.InitProjectContext();

                    // The four choice use cases are fetched from the parent controller and handed
                    // to RestoreAfterDeserialization. Each cast throws InvalidCastException if the
                    // parent registers a different type under that key.
                    UseCaseChoicePowerTransformer useCaseChoicePowerTransformer =
                        (UseCaseChoicePowerTransformer)ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoicePowerTransformer);
                    UseCaseChoiceSynchronousGenerator useCaseChoiceSynchronousGenerator =
                        (UseCaseChoiceSynchronousGenerator)ParentController.GetUseCase(KernelUseCaseTypeEnumeration .UseCaseChoiceSynchronousGenerator);
                    UseCaseChoiceCapacitor useCaseChoiceCapacitor =
                        (UseCaseChoiceCapacitor)ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoiceCapacitor);
                    UseCaseChoiceUps useCaseChoiceUps =
                        (UseCaseChoiceUps)ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseChoiceUps);

                    ParentController.CurrentProject.RestoreAfterDeserialization(useCaseChoicePowerTransformer, useCaseChoiceSynchronousGenerator,
                        useCaseChoiceCapacitor, useCaseChoiceUps);


                    // Delegates are re-attached to the distribution solution item, every
                    // functional block with its sub-items, every LV switchboard, every
                    // exploitation mode and every connection. This happens before the
                    // post-subscription compatibility step and the power-demand recalculation that
                    // follow.
                    ParentController.InitializeComponentElectricalPropertiesDelegate(ParentController.CurrentProject.CurrentElectricalNetwork.ElectricalDistributionSolutionItem);
                    //changing this iteration to manage all the elements by collecting
                    foreach (FunctionalBlock fb in ParentController.CurrentProject.CurrentElectricalNetwork.FunctionalBlocks.Values)
                    {
                        // Functional blocks use the variant that also covers their sub-items; the
                        // other collections use the single-component variant.
                        ParentController.InitializeFunctionalBlockAndSubItemsDelegates(fb);
                    }
                    foreach (NetLVSwitchboard swb in ParentController.CurrentProject.CurrentElectricalNetwork.LVSwitchboardDictionary.Values)
                    {
                        // LV switchboards in the network's switchboard dictionary get their
                        // electrical-property delegates re-attached.
                        ParentController.InitializeComponentElectricalPropertiesDelegate(swb);
                    }
                    foreach (ExploitationMode exploitationMode in
                        ParentController.CurrentProject.CurrentElectricalNetwork.ExploitationModeDictionary.Values)
                    {
                        // Exploitation modes are also subscribed, so changes to them reach the
                        // dependent properties.
                        ParentController.InitializeComponentElectricalPropertiesDelegate(exploitationMode);
                    }
                    foreach (Connection connection in ParentController.CurrentProject.CurrentElectricalNetwork.Connections.Values)
                    {
                        // Connections are the last collection subscribed before the version step
                        // that depends on subscribed components.
                        ParentController.InitializeComponentElectricalPropertiesDelegate(connection);
                    }

                    //added to initialize version 3.8 component (ups/gTC) fillings values after comp driven update
                    ParentController.CurrentProject.ManageVersionCompatibilityAfterComponentSubscritption(
                        loadedDatabaseVersion);
                    // Power demand is recalculated only after all delegates are in place. The Ku
                    // recalculation then also receives the loaded database version.
                    ParentController.CurrentProject.ReCalculatePowerDemand();
                    ParentController.CurrentProject.ReCalculatePowerDemandForKu(loadedDatabaseVersion); //V4.9 beta 3

                    //Load Manual choices results
                    bool success2 = false;
                    // Starts as an empty instance. If the read throws, the exception path below
                    // handles it, and this instance is not used.
                    NetworkManualChoiceSolution networkManualChoiceSolution = new NetworkManualChoiceSolution();
                    // An exception while reading the saved manual-choice results is caught, its
                    // message and stack trace are stored in errorDetail, and success2 is set to
                    // true, which here marks a failed read.
                    try
                    {
                        networkManualChoiceSolution = BinSerializer.Load(networkManualChoiceSolution, stream);
                    }
                    catch (Exception ex)
                    {
                        errorDetail = "{" + ex.Message + "} {" + ex.StackTrace + "}";
                        success2 = true;
                    }
                    if (success2)
                    {
                        // The user is asked whether to continue without the saved manual choices;
                        // declining fails the whole open. This prompt is asked directly and does
                        // not check or set userAnswered.
                        if (!SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.MANUALCHOICE", MessageBehavior.CONFIRM_NOTIFY).UserAnswer)
                        {
                            success = false;
                        }
                    }
                    else
                    {

                        // A null result or a null dictionary skips the replay. The wishes argument
                        // is null, so every saved result whose component exists in the network is
                        // replayed.
                        if (success && networkManualChoiceSolution != null && networkManualChoiceSolution.ManualChoiceComponentDictionary != null)
                        {
                            success = SetManualChoiceResultsWithOldSolutions(networkManualChoiceSolution, null);
                        }
                    }


                    bool success3 = false;
                    // Solution wishes are optional in the stream, like the import result, so the
                    // position is saved before the read.
                    NetworkManualChoiceSolutionWishes networkManualChoiceSolutionWishes = new NetworkManualChoiceSolutionWishes();
                    // If the read returns null, the stream is put back here so anything after the
                    // wishes is read from the same point.
                    long posWishes = stream.Position;
                    try
                    {
                        networkManualChoiceSolutionWishes = BinSerializer.Load(networkManualChoiceSolutionWishes, stream);
                        if (networkManualChoiceSolutionWishes == null)
                        {
                            //No wishes saved: what follows is read from where they would have been
                            stream.Position = posWishes;
                        }
                    }
                    catch (Exception ex)
                    {
                        errorDetail = "{" + ex.Message + "} {" + ex.StackTrace + "}";
                        success3 = true;
                    }
                    // A failed wishes read raises the same confirm question as a failed
                    // manual-choice read, and declining ends the open.
                    if (success3)
                    {
                        if (!SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.MANUALCHOICE", MessageBehavior.CONFIRM_NOTIFY).UserAnswer)
                        {
                            success = false;
                        }
                    }
                    else
                    {
                        // The wishes replay runs only if the open is still successful and the
                        // wishes dictionary was read. Because it runs after the results replay,
                        // wishes can overwrite solutions that the results replay set.
                        if (success && networkManualChoiceSolutionWishes != null && networkManualChoiceSolutionWishes.ManualChoiceSolutionWishesDictionaryProperty != null)
                        {
                            success = SetManualChoiceResults(networkManualChoiceSolutionWishes);
                        }
                    }

                    // Stays null unless the single-phase and TNC handling below runs; the null is
                    // checked before the messages are appended.
                    IList<LocalizedMessage> newResultMessages = null;
                    if (success)
                    {
                        //Link manual choices and solution wishes
                        foreach (ElectricalNetworkComponent electricalNetworkComponent in ParentController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.Values)
                        {
                            // NaN is used as the marker for "Sr was not locked". Only the three
                            // transformer and generator types below can replace it.
                            double loadedSrValue = double.NaN;
                            // A copy of Sr is taken before anything unlocks or rewrites it. It is
                            // passed to the warning message, so the message shows the value the
                            // file had.
                            ElectricalProperty srCopy = (ElectricalProperty)electricalNetworkComponent.ElectricalComponent.Sr.Clone();
                            // For an LV/LV transformer, a locked Sr is remembered and unlocked.
                            // Type is then written back with its own value, so the logic behind
                            // the Type setter runs again with the loaded value.
                            ElectricalEquipment.InternationalIec.LVLVPowerTransformer lvlvPowerTransformer = electricalNetworkComponent.ElectricalComponent as ElectricalEquipment.InternationalIec.LVLVPowerTransformer;
                            if (lvlvPowerTransformer != null)
                            {
                                if (lvlvPowerTransformer.Sr.IsLocked)
                                {
                                    loadedSrValue = lvlvPowerTransformer.Sr.Value;
                                    lvlvPowerTransformer.Sr.IsLocked = false;
                                }
                                lvlvPowerTransformer.Type.Value = lvlvPowerTransformer.Type.Value;
                            }

                            // Same pattern for a power transformer, but ConnectionInput is the
                            // property written back to itself.
                            ElectricalEquipment.InternationalIec.PowerTransformer powerTransformer = electricalNetworkComponent.ElectricalComponent as ElectricalEquipment.InternationalIec.PowerTransformer;

                            if (powerTransformer != null)
                            {
                                if (powerTransformer.Sr.IsLocked)
                                {
                                    loadedSrValue = powerTransformer.Sr.Value;
                                    powerTransformer.Sr.IsLocked = false;
                                }
                                powerTransformer.ConnectionInput.Value = powerTransformer.ConnectionInput.Value;
                            }

                            // For a synchronous generator, Sr is unlocked and re-initialized from
                            // the database instead of re-assigning another property.
                            ElectricalEquipment.InternationalIec.SynchronousGenerator synchronousGenerator = electricalNetworkComponent.ElectricalComponent as ElectricalEquipment.InternationalIec.SynchronousGenerator;
                            if (synchronousGenerator != null)
                            {
                                if (synchronousGenerator.Sr.IsLocked)
                                {
                                    loadedSrValue = synchronousGenerator.Sr.Value;
                                    synchronousGenerator.Sr.IsLocked = false;
                                }
                                try
                                {

                                    // An invalid-value exception is swallowed so the file still
                                    // opens; any other exception type propagates out of
                                    // UseCaseTreatment.
                                    synchronousGenerator.InitSrFromDatabase();

                                }
                                catch (InvalidPropertyValueException)
                                {
                                    //If(InvalidPropertyValueException) thrown, it ignores the value by doing nothing.
                                    //Ignoring a wrong sr value (coming for a wrong file, for example) is preferable
                                    //than preventing the opening of a file
                                }
                            }

                            // Only components whose Sr was locked in the file get their lock
                            // restored or a warning.
                            if (!double.IsNaN(loadedSrValue))
                            {
                                //Resist to others values changed in ManageVersionCompatibility
                                if (electricalNetworkComponent.ElectricalComponent.Sr.GetValueList().Contains(loadedSrValue))
                                {
                                    // The saved value is still valid. If compatibility processing
                                    // changed Sr, the saved value is written back; otherwise the
                                    // lock is simply restored. For example, with a saved value of
                                    // 630, an allowed list of {400, 630, 800} and a current value
                                    // of 400, 630 is written; with a current value of 630, Sr is
                                    // relocked.
                                    if (electricalNetworkComponent.ElectricalComponent.Sr.Value != loadedSrValue)
                                    {
                                        electricalNetworkComponent.ElectricalComponent.Sr.WriteValue(loadedSrValue);
                                    }
                                    else
                                    {
                                        electricalNetworkComponent.ElectricalComponent.Sr.IsLocked = true;
                                    }
                                }
                                else
                                {
                                    // The saved value is no longer in the allowed list, so the
                                    // lock is dropped. A warning-level sizing message tied to the
                                    // component's Id and name reports it, carrying the value
                                    // copied before any change.
                                    SizingMessage lockDeletedMessage = new SizingMessage(electricalNetworkComponent.Id, Guid.Empty,
                                        "CTRL.USECASE.OPENPROJECT.WARNING.SRUNLOCKED",
                                        ParentController.MessagesLocalizer, srCopy, electricalNetworkComponent.Name);
                                    lockDeletedMessage.Criticity = MessageCriticity.Warning;
                                    lockDeletedMessage.SetContext(electricalNetworkComponent.Id);
                                    SendUseCaseMessage(lockDeletedMessage, MessageBehavior.SHOW_ERROR);
                                }
                            }
                        }

                        // The returned messages are appended after the import messages below.
                        // Everything before this call can still fail and discard the project.
                        newResultMessages = ParentController.CurrentProject.ManageSinglePhaseAndTNCNetwork(ParentController, loadedDatabaseVersion);
                        /* ****Point of no return ****/
                        ParentController.CurrentProject.CurrentElectricalNetwork.RemoveGhostSwicthboards();
                    }

                    // Import messages replace the parent's converted-file message list with a new
                    // list. The messages below are then added to whatever list
                    // MessageOnConvertedFileLoad holds at that point.
                    if (success && importResult != null)
                    {
                        ParentController.MessageOnConvertedFileLoad = importResult.ResultMessages.ToList();
                    }
                    if (success && newResultMessages != null && newResultMessages.Count > 0)
                    {
                        foreach (LocalizedMessage message in newResultMessages)
                        {
                            ParentController.MessageOnConvertedFileLoad.Add(message);
                        }
                    }
                }

            }

            // Any failure discards the loaded project. Cleaning is skipped only for the
            // newer-version case, and CurrentProject is always left null.
            if (!success)
            {
                if (cleaningRequired)
                {
                    ParentController.CleanCurrentProject();
                }
                ParentController.CurrentProject = null;
            }

            // True only when every check passed and every replay either succeeded or was allowed
            // to continue by the user.
            return success;
        }




        /// <summary>
        /// Replays saved sizing results onto network components. Each entry runs in its own try
        /// block, with error notifying turned off. A component missing from the network, or any
        /// exception, raises the confirm question once per open; declining returns false
        /// immediately. Entries whose key also appears in the wishes are skipped, because the
        /// wishes replay handles them; UseCaseTreatment passes null, so none are skipped there.
        /// </summary>
        private bool SetManualChoiceResultsWithOldSolutions(NetworkManualChoiceSolution theNetworkManualChoiceSolution, NetworkManualChoiceSolutionWishes theNetworkManualChoiceSolutionWishes)
        {
            bool success = true;
            ElectricalNetwork network = ParentController.CurrentProject.CurrentElectricalNetwork;
            // Entries are keyed by the network component's Guid. The value is the saved sizing
            // result assigned to that component.
            foreach (KeyValuePair<Guid, ComponentSizingResult> kp in theNetworkManualChoiceSolution.ManualChoiceComponentDictionary)
            {
                try
                {
                    // [MIG_2.7.7.40] deactivate error notifying
                    AllowErrorNotifying = false;
                    // False whenever no wishes are supplied, so a null second argument replays
                    // every existing component.
                    bool contains = theNetworkManualChoiceSolutionWishes != null && theNetworkManualChoiceSolutionWishes.ManualChoiceSolutionWishesDictionaryProperty.ContainsKey(kp.Key);
                    if (network.ElectricalComponents.ContainsKey(kp.Key) && !contains)
                    {
                        ElectricalNetworkComponent component = network.ElectricalComponents[kp.Key];
                        // The saved result is assigned before patching, so PatchFixedSolution
                        // starts from the saved selection.
                        component.SizingResult = kp.Value;
                        // For circuit breakers, the first tripping curve's protection setting and
                        // the CurveLocked flag are captured first. PatchFixedSolution reselects
                        // the solution through the manual-choice use cases, so these values must
                        // be copied onto the resulting solution afterwards.
                        CircuitBreakerSolution cbSolution = component.SizingResult.CurrentSolution as CircuitBreakerSolution;
                        if (cbSolution != null)
                        {
                            CircuitBreakerSizingResult cbSizingResult = component.SizingResult as CircuitBreakerSizingResult;

                            ProtectionFunctionSetting protFuncOldValue = cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting;
                            bool curveLocked = cbSizingResult.CurveLocked;
                            PatchFixedSolution(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase, false);

                            SwitchgearSolution cbPatch = component.CurrentSolution as SwitchgearSolution;
                            // The old protection values are copied into the patched solution's
                            // first curve, and UpdateParameter applies them. If the current
                            // solution is not switchgear, the null access is handled by the catch
                            // below like any other failure.
                            cbPatch.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.CopyFrom(protFuncOldValue);
                            cbPatch.UpdateParameter();
                            (component.SizingResult as CircuitBreakerSizingResult).CurveLocked = curveLocked;

                        }
                    }
                    else if (!userAnswered)
                    {
                        // [MIG_2.7.7.40] reactivate error notifying
                        AllowErrorNotifying = true;
                        // Asked only once per open. After this, userAnswered stays true, and later
                        // bad entries are skipped without a prompt.
                        LocalizedMessage lm = SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.MANUALCHOICE", MessageBehavior.CONFIRM_NOTIFY);
                        userAnswered = true;
                        userAnswer = lm.UserAnswer;
                        if (!lm.UserAnswer)
                        {
                            success = false;
                            // Error notifying was switched back on just before the prompt, so
                            // returning here leaves it enabled.
                            return success; //break
                        }

                    }
                }
                catch (Exception)
                {
                    // Any exception in an entry ends up here. Once the user has already answered,
                    // the loop moves on to the next entry without asking.
                    if (!userAnswered)
                    {
                        // [MIG_2.7.7.40] reactivate error notifying
                        AllowErrorNotifying = true;
                        LocalizedMessage lm = SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.MANUALCHOICE", MessageBehavior.CONFIRM_NOTIFY);
                        userAnswered = true;
                        userAnswer = lm.UserAnswer;
                        if (!lm.UserAnswer)
                        {
                            success = false;
                            return success;  //break
                        }
                    }
                }
            }
            //Manual Choice Rcd
            foreach (KeyValuePair<Guid, RcdSizingResult> kp in theNetworkManualChoiceSolution.ManualRcdChoiceComponentDictionaryProperty)
            {
                // The Rcd loop follows the same per-entry pattern. The component is cast to
                // IHasRcdResult, and a component that does not implement it throws
                // InvalidCastException, which is handled by the catch.
                try
                {
                    // [MIG_2.7.7.40] deactivate error notifying
                    AllowErrorNotifying = false;
                    bool contains = theNetworkManualChoiceSolutionWishes != null && theNetworkManualChoiceSolutionWishes.ManualChoiceSolutionWishesDictionaryProperty.ContainsKey(kp.Key);
                    if (network.ElectricalComponents.ContainsKey(kp.Key) && !contains)
                    {
                        ElectricalNetworkComponent component = network.ElectricalComponents[kp.Key];

                        IHasRcdResult componentRcd = (IHasRcdResult)component;

                        // The saved Rcd result is assigned first. Its function setting and curve
                        // lock are captured before patching, because the Rcd patch replaces the
                        // current Rcd solution.
                        componentRcd.RcdSizingResult = kp.Value;
                        RcdSizingResult rcdComponentSizingResult = componentRcd.RcdSizingResult;
                        RcdFunctionSetting rcdFunctionSetting = componentRcd.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting;
                        bool curveLocked = rcdComponentSizingResult.CurveLocked;

                        // The Rcd variants of the manual-choice use cases are used for this patch.
                        PatchFixedSolution(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase, true);

                        // The saved Rcd function setting and curve lock are copied onto the
                        // solution produced by the patch.
                        componentRcd.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting.CopyFrom(rcdFunctionSetting);
                        componentRcd.RcdSizingResult.CurveLocked = curveLocked;
                    }
                    else if (!userAnswered)
                    {
                        // [MIG_2.7.7.40] reactivate error notifying
                        AllowErrorNotifying = true;
                        LocalizedMessage lm = SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.MANUALCHOICE", MessageBehavior.CONFIRM_NOTIFY);
                        userAnswered = true;
                        userAnswer = lm.UserAnswer;
                        if (!lm.UserAnswer)
                        {
                            success = false;
                            return success; //break
                        }

                    }
                }
                catch (Exception)
                {
                    if (!userAnswered)
                    {
                        // [MIG_2.7.7.40] reactivate error notifying
                        AllowErrorNotifying = true;
                        LocalizedMessage lm = SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.MANUALCHOICE", MessageBehavior.CONFIRM_NOTIFY);
                        userAnswered = true;
                        userAnswer = lm.UserAnswer;
                        if (!lm.UserAnswer)
                        {
                            success = false;
                            return success;  //break
                        }
                    }
                }
            }
            // Error notifying is turned back on here, since an entry that failed after the user
            // had answered can leave it off.
            AllowErrorNotifying = true;//put again at true at the end of the function.
            return success;
        }

        /// <summary>
        /// Replays saved solution wishes in three passes: general wishes per component, Rcd wishes,
        /// and cable installation-method wishes. Each entry has its own try block, the same
        /// ask-once confirm handling and the same early return when the user declines. Components
        /// whose electrical component is mutualised by a master are skipped silently in the general
        /// pass.
        /// </summary>
        private bool SetManualChoiceResults(NetworkManualChoiceSolutionWishes theNetworkManualChoiceSolution)
        {
            bool success = true;
            ElectricalNetwork network = ParentController.CurrentProject.CurrentElectricalNetwork;
            // The list of mutualised component Ids is computed once and compared against each
            // component's ElectricalComponent Id, not against the network key.
            List<Guid> componentIDsMutualisedByMasters = ParentController.FindMutuaLisedElectricalComponents();
            foreach (KeyValuePair<Guid, SolutionWishes> kp in theNetworkManualChoiceSolution.ManualChoiceSolutionWishesDictionaryProperty)
            {
                try
                {
                    // [MIG_2.7.7.40] deactivate error notifying
                    AllowErrorNotifying = false;
                    // A key with no component in the network triggers the confirm question, the
                    // same as an exception.
                    if (network.ElectricalComponents.ContainsKey(kp.Key))
                    {
                        // Mutualised components keep their current state, and no question is asked
                        // for them.
                        if (!componentIDsMutualisedByMasters.Contains(network.ElectricalComponents[kp.Key].ElectricalComponent.Id))
                        {
                            ElectricalNetworkComponent component = network.ElectricalComponents[kp.Key];
                            // Wishes are assigned before any patch, so the manual-choice use cases
                            // work from the saved wishes.
                            component.SolutionWishes = kp.Value;

                            CircuitBreakerSizingResult circuitBreakerSizingResult = component.SizingResult
                                as CircuitBreakerSizingResult;

                            //Patching of circuitBreaker solutionWishes which may have been changed

                            if (component is NetCircuitBreaker && circuitBreakerSizingResult != null)
                            {
                                // Maps an outdated range or designation in the breaker wishes to
                                // the current product before patching.
                                component = CheckIfProductIsModified(component);
                                // Finds the same breaker in synchronized functional blocks. The
                                // list decides whether the breaker is patched alone or together
                                // with its copies.
                                List<ElectricalNetworkComponent> sameProducts = ParentController.CurrentProject.CurrentElectricalNetwork.GetSameElectricalNetworkComponentInSynchronizedFunctionalBlock(component).ToList();
                                // No synchronized copies: the breaker is patched alone, then its
                                // protection settings and curve lock are restored.
                                if (sameProducts.Count == 0)
                                {
                                    CircuitBreakerSolutionWishes tmpSw = component.SolutionWishes as CircuitBreakerSolutionWishes;
                                    if (tmpSw != null)
                                    {
                                        ProtectionFunctionWishes protWishes = tmpSw.ProtectionSettings;
                                        bool curveLocked = tmpSw.CurveLocked;
                                        PatchFixedSolution(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase, false);

                                        SwitchgearSolution cbSolution = component.CurrentSolution as SwitchgearSolution;
                                        if (cbSolution != null)
                                        {
                                            if (protWishes != null)
                                            {
                                                SetProtectionFunctionSettings(cbSolution, protWishes); // set proctection properties
                                            }

                                            // Refreshes the displayed values after the protection
                                            // settings change, using the component's three-phase
                                            // current demand by exploitation mode.
                                            component.SizingResult.UpdateDisplayedValue(component.DisplayedResult, component.ElectricalComponent, component.BuildThreePhasesExploitationModeCurrentDemandDictionary(), component.PhaseConnection);
                                        }
                                        CircuitBreakerSizingResult cbSizingResult = component.SizingResult as CircuitBreakerSizingResult;
                                        if (cbSizingResult != null)
                                        {
                                            cbSizingResult.CurveLocked = curveLocked;
                                        }
                                    }
                                }
                                else
                                {
                                    // With synchronized copies, the breaker is patched only when
                                    // it appears in the list by Id. Each other copy then gets its
                                    // own saved wishes, its protection settings and its curve
                                    // lock, without a patch of its own.
                                    foreach (ElectricalNetworkComponent element in sameProducts)
                                    {
                                        if (component.Id == element.Id)
                                        {
                                            CircuitBreakerSolutionWishes tmpSw = component.SolutionWishes as CircuitBreakerSolutionWishes;
                                            if (tmpSw != null)
                                            {
                                                ProtectionFunctionWishes protWishes = tmpSw.ProtectionSettings;
                                                bool curveLocked = tmpSw.CurveLocked;
                                                PatchFixedSolution(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase, false);

                                                SwitchgearSolution cbSolution = component.CurrentSolution as SwitchgearSolution;
                                                if (cbSolution != null)
                                                {
                                                    if (protWishes != null)
                                                    {
                                                        SetProtectionFunctionSettings(cbSolution, protWishes); // set proctection properties
                                                    }

                                                    component.SizingResult.UpdateDisplayedValue(component.DisplayedResult, component.ElectricalComponent, component.BuildThreePhasesExploitationModeCurrentDemandDictionary(), component.PhaseConnection);
                                                }
                                                CircuitBreakerSizingResult cbSizingResult = component.SizingResult as CircuitBreakerSizingResult;
                                                if (cbSizingResult != null)
                                                {
                                                    cbSizingResult.CurveLocked = curveLocked;
                                                }
                                            }
                                        }
                                    }

                                    foreach (ElectricalNetworkComponent element in sameProducts)
                                    {
                                        if (component.Id != element.Id)
                                        {
                                            // Looks up the copy's own saved wishes by electrical
                                            // component Id. A null result leaves tmpSw null, and
                                            // that copy is skipped.
                                            element.SolutionWishes = GetSolutionWishesForAGivenComponent(theNetworkManualChoiceSolution, element.ElectricalComponent);

                                            CircuitBreakerSolutionWishes tmpSw = element.SolutionWishes as CircuitBreakerSolutionWishes;
                                            if (tmpSw != null)
                                            {
                                                ProtectionFunctionWishes protWishes = tmpSw.ProtectionSettings;
                                                bool curveLocked = tmpSw.CurveLocked;

                                                SwitchgearSolution cbSolution = element.CurrentSolution as SwitchgearSolution;
                                                if (cbSolution != null)
                                                {
                                                    if (protWishes != null)
                                                    {
                                                        SetProtectionFunctionSettings(cbSolution, protWishes); // set proctection properties
                                                    }

                                                    element.SizingResult.UpdateDisplayedValue(element.DisplayedResult, element.ElectricalComponent, element.BuildThreePhasesExploitationModeCurrentDemandDictionary(), element.PhaseConnection);
                                                }
                                                CircuitBreakerSizingResult cbSizingResult = element.SizingResult as CircuitBreakerSizingResult;
                                                if (cbSizingResult != null)
                                                {
                                                    cbSizingResult.CurveLocked = curveLocked;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            //Patching of fuseCombinationUnit solutionWishes which may have been changed

                            FuseCombinationUnitSizingResult fuseCombinationSizingResult = component.SizingResult
                                as FuseCombinationUnitSizingResult;
                            // Fuse combination units follow the breaker pattern without
                            // synchronized copies. Settings are applied only when both the
                            // solution and the saved protection wishes exist.
                            if (component is NetFuseCombinationUnit && fuseCombinationSizingResult != null)
                            {
                                FuseSolutionWishes tmpSw = component.SolutionWishes as FuseSolutionWishes;
                                if (tmpSw != null)
                                {
                                    ProtectionFunctionWishes protWishes = tmpSw.ProtectionSettings;
                                    bool curveLocked = tmpSw.CurveLocked;
                                    PatchFixedSolution(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase, false);

                                    SwitchgearSolution cbSolution = component.CurrentSolution as SwitchgearSolution;
                                    if (cbSolution != null && protWishes != null)
                                    {
                                        SetProtectionFunctionSettings(cbSolution, protWishes); // set proctection properties
                                    }

                                    FuseCombinationUnitSizingResult cbSizingResult = component.SizingResult as FuseCombinationUnitSizingResult;
                                    if (cbSizingResult != null)
                                    {
                                        cbSizingResult.CurveLocked = curveLocked;
                                    }
                                }
                            }

                            //Patching of switch solutionWishes which may have been changed

                            SwitchSizingResult switchSizingResult = component.SizingResult
                                as SwitchSizingResult;
                            // Switches with switch wishes first get their range and designation
                            // remapped from the devices file, then are patched.
                            if (component is NetSwitch && switchSizingResult != null && component.SolutionWishes is SwitchSolutionWishes)
                            {
                                ModifyOldSwitchRangeDesignation(component);
                                PatchFixedSolution(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase, false);
                            }

                            //Patching of UPS solutionWishes which may have been changed
                            if (component is NetUps)
                            {
                                // UPS wishes use the same remapping, which updates RangeName only;
                                // the designation remains unchanged.
                                if (component.SolutionWishes is UpsSolutionWishes)
                                {
                                    ModifyOldSwitchRangeDesignation(component);
                                    PatchFixedSolution(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase, false);
                                }
                            }

                            //Patching of Cable solutionWishes which may have been changed

                            if (component is NetCable)
                            {
                                // Cables with cable wishes are re-patched from the database with
                                // no extra settings to restore.
                                if (component.SolutionWishes is CableSolutionWishes)
                                {
                                    PatchFixedSolution(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase, false);
                                }
                            }

                            //Patching of Bts solutionWishes which may have been changed
                            if (component is NetBts || component is NetBtsDistribution || component is NetBtsLighting)
                            {
                                // All three busway component types with busway wishes are
                                // re-patched the same way.
                                if (component.SolutionWishes is BtsSolutionWishes)
                                {
                                    PatchFixedSolution(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase, false);
                                }
                            }

                            //Patching of MVCable solutionWishes which may have been changed

                            if (component is NetMVCable)
                            {
                                // MV cables with MV cable wishes are re-patched from the database.
                                if (component.SolutionWishes is MVCableSolutionWishes)
                                {
                                    PatchFixedSolution(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase, false);
                                }
                            }

                            //Patching of MVProtection solutionWishes which may have been changed
                            if (component is NetMVProtection)
                            {
                                //3.5 part
                                MVProtectionSolutionWishes tmpSw = component.SolutionWishes as MVProtectionSolutionWishes;
                                // MV protections are patched with the Unknown selection-list
                                // source rather than SelectionFromDatabase. The saved relay
                                // settings are restored only when the curve was locked, and the
                                // curve lock is copied to the sizing result either way.
                                if (tmpSw != null)
                                {
                                    MVProtectionFunctionWishes protWishes = tmpSw.MVProtectionSettings;
                                    bool curveLocked = tmpSw.CurveLocked;
                                    PatchFixedSolution(component, ManualChoiceControllerSelectionListsSourceEnumeration.Unknown, false);

                                    MVProtectionSolution mvProtectionSolution = component.CurrentSolution as MVProtectionSolution;
                                    if (mvProtectionSolution != null)
                                    {
                                        if (protWishes != null && tmpSw.CurveLocked)
                                        {
                                            SetMVProtectionFunctionSettings(mvProtectionSolution, protWishes); // set proctection properties
                                        }
                                    }
                                    MVProtectionSizingResult mvProtectionSizingResult = component.SizingResult as MVProtectionSizingResult;
                                    if (mvProtectionSizingResult != null)
                                    {
                                        mvProtectionSizingResult.CurveLocked = curveLocked;
                                    }
                                }
                            }
                            //Patching of surge arrester solutionWishes which may have been changed
                            if (component.SolutionWishes is SurgeArresterSolutionWishes)
                            {
                                PatchFixedSolution(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase, false);
                            }
                        }
                    }
                    else if (!userAnswered)
                    {
                        // [MIG_2.7.7.40] reactivate error notifying
                        AllowErrorNotifying = true;
                        // Same ask-once confirm handling as in the results replay.
                        LocalizedMessage lm = SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.MANUALCHOICE", MessageBehavior.CONFIRM_NOTIFY);
                        userAnswered = true;
                        userAnswer = lm.UserAnswer;
                        if (!lm.UserAnswer)
                        {
                            success = false;
                            return success; //break
                        }

                    }
                }
                catch (Exception)
                {
                    // In this catch, error notifying stays off when the user has already answered;
                    // it is turned back on at the end of the method.
                    if (!userAnswered)
                    {
                        AllowErrorNotifying = true;
                        LocalizedMessage lm = SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.MANUALCHOICE", MessageBehavior.CONFIRM_NOTIFY);
                        userAnswered = true;
                        userAnswer = lm.UserAnswer;
                        if (!lm.UserAnswer)
                        {
                            success = false;
                            return success;  //break
                        }
                    }
                }
            }
            //Manual Choice Rcd
            foreach (KeyValuePair<Guid, RcdSolutionWishes> kp in theNetworkManualChoiceSolution.RcdManualChoiceSolutionWishesDictionaryProperty)
            {
                // The Rcd wishes pass assigns the saved wishes, patches with the Rcd use cases,
                // and then restores the function setting and curve lock from the wishes.
                try
                {
                    // [MIG_2.7.7.40] deactivate error notifying
                    AllowErrorNotifying = false;
                    if (network.ElectricalComponents.ContainsKey(kp.Key))
                    {
                        ElectricalNetworkComponent component = network.ElectricalComponents[kp.Key];

                        IHasRcdResult componentRcd = (IHasRcdResult)component;
                        componentRcd.RcdWishes = kp.Value;

                        RcdFunctionSetting rcdFunctionSetting = componentRcd.RcdWishes.RcdFunctionSetting;
                        bool curveLocked = componentRcd.RcdWishes.CurveLocked;
                        PatchFixedSolution(component, ManualChoiceControllerSelectionListsSourceEnumeration.SelectionFromDatabase, true);
                        // The function setting is copied only when the patch produced a current
                        // Rcd solution. The curve lock is set in either case.
                        if (componentRcd.RcdSizingResult.CurrentSolution != null)
                        {
                            componentRcd.RcdSizingResult.CurrentSolution.RcdCurve.RcdFunctionSetting.CopyFrom(rcdFunctionSetting);
                        }
                        componentRcd.RcdSizingResult.CurveLocked = curveLocked;
                    }
                    else if (!userAnswered)
                    {
                        AllowErrorNotifying = true;
                        LocalizedMessage lm = SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.MANUALCHOICE", MessageBehavior.CONFIRM_NOTIFY);
                        userAnswered = true;
                        userAnswer = lm.UserAnswer;
                        if (!lm.UserAnswer)
                        {
                            success = false;
                            return success; //break
                        }

                    }
                }
                catch (Exception)
                {
                    if (!userAnswered)
                    {
                        AllowErrorNotifying = true;
                        LocalizedMessage lm = SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.MANUALCHOICE", MessageBehavior.CONFIRM_NOTIFY);
                        userAnswered = true;
                        userAnswer = lm.UserAnswer;
                        if (!lm.UserAnswer)
                        {
                            success = false;
                            return success;  //break
                        }
                    }
                }
            }
            //Manual Choice for MethodOfInstallationWishes
            foreach (KeyValuePair<Guid, MethodOfInstallationWishes> kp in theNetworkManualChoiceSolution.CableMethodOfInstallationDisctionaryProperty)
            {
                // The installation-method pass only touches cable components. Wishes for other
                // component types are ignored without a prompt.
                try
                {
                    AllowErrorNotifying = false;
                    if (network.ElectricalComponents.ContainsKey(kp.Key))
                    {
                        ElectricalNetworkComponent electricalComponent = network.ElectricalComponents[kp.Key];

                        MethodOfInstallationWishes methodOfInstallationWishes = kp.Value;

                        if (electricalComponent.ElectricalComponent is Cable)
                        {
                            Cable cable = electricalComponent.ElectricalComponent as Cable;
                            if (cable != null && methodOfInstallationWishes != null)
                            {
                                // Cables chosen by cable reference keep their installation method
                                // unchanged.
                                if (cable.ComponentChangeChoice.Value != WiringSystemChoice.ByCableReference.ToString())
                                {
                                    // Reference method "D" is replaced by "D1" for installation
                                    // methods "70" and "71", and by "D2" for "72" and "73". Other
                                    // methods and other reference methods are left as saved.
                                    if (methodOfInstallationWishes.InstallationMethodNumber == "70" || methodOfInstallationWishes.InstallationMethodNumber == "71")
                                    {
                                        if (methodOfInstallationWishes.ReferenceMethod == "D")
                                        {
                                            methodOfInstallationWishes.ReferenceMethod = "D1";
                                        }
                                    }
                                    else if (methodOfInstallationWishes.InstallationMethodNumber == "72" || methodOfInstallationWishes.InstallationMethodNumber == "73")
                                    {
                                        if (methodOfInstallationWishes.ReferenceMethod == "D")
                                        {
                                            methodOfInstallationWishes.ReferenceMethod = "D2";
                                        }
                                    }

                                    // The file's version compatibility rules are applied to the
                                    // wishes first, and only then are the wishes pushed into the
                                    // cable.
                                    UpdateTheNetworkManualChoiceSolutionWishes(methodOfInstallationWishes, cable);
                                    cable.SetMethodOfInstallationWishesFromCable(methodOfInstallationWishes);
                                }
                            }

                        }

                    }
                    else if (!userAnswered)
                    {
                        AllowErrorNotifying = true;
                        LocalizedMessage lm = SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.MANUALCHOICE", MessageBehavior.CONFIRM_NOTIFY);
                        userAnswered = true;
                        userAnswer = lm.UserAnswer;
                        if (!lm.UserAnswer)
                        {
                            success = false;
                            return success; //break
                        }
                    }
                }
                catch (Exception)
                {
                    if (!userAnswered)
                    {
                        AllowErrorNotifying = true;
                        // Only this catch resets the cursor to the arrow before showing the
                        // confirm question.
                        System.Windows.Forms.Cursor.Current = Cursors.Arrow;
                        LocalizedMessage lm = SendUseCaseMessage("CTRL.USECASE.OPENPROJECT.ERROR.MANUALCHOICE", MessageBehavior.CONFIRM_NOTIFY);
                        userAnswered = true;
                        userAnswer = lm.UserAnswer;
                        if (!lm.UserAnswer)
                        {
                            success = false;
                            return success;  //break
                        }
                    }
                }
            }

            // Error notifying is turned back on for the normal exit, after all three passes.
            AllowErrorNotifying = true;
            return success;
        }



        /// <summary>
        /// Relies on FileCreatedVersion, which UseCaseTreatment sets from the loaded database
        /// version before the replay runs. It applies the project's version compatibility and then
        /// the sub-installation-system description update to the cable wishes.
        /// </summary>
        private void UpdateTheNetworkManualChoiceSolutionWishes(MethodOfInstallationWishes cableWishes, ElectricalEquipment.Cable cable)
        {
            ParentController.CurrentProject.ManageVersionCompatibility(FileCreatedVersion, cableWishes, cable);
            ParentController.CurrentProject.UpdateSubInstallationSystemNewDescirptionManageVersionCompatibility(cableWishes, FileCreatedVersion);
        }

        /// <summary>
        /// if the current component is in the old list, then it is modified to be compatible 
        /// with the new command accessory
        /// </summary>
        private ElectricalNetworkComponent ModifyOldSwitchRangeDesignation(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            // Switch wishes supply both a range and a designation. UPS wishes supply only
            // RangeName, so the designation pass is skipped for them. Any other wishes give an
            // empty range, and nothing is changed.
            SwitchSolutionWishes switchWishes = theElectricalNetworkComponent.SolutionWishes as SwitchSolutionWishes;
            UpsSolutionWishes upsWishes = theElectricalNetworkComponent.SolutionWishes as UpsSolutionWishes;
            string range = switchWishes != null ? switchWishes.Range : upsWishes != null ? upsWishes.RangeName : "";
            string designation = switchWishes != null ? switchWishes.Designation : "";

            #region  patch for range
            string regulationAreaSetting = ElectricalResourcesResources.Instance.RegulationAreaSetting;
            // The mapping file is resolved relative to the executing assembly's folder, as
            // ..\param\<regulation area>\ModifiedDevices.xml, with backslashes swapped for the
            // platform separator. It is loaded on every call, and a missing file throws into the
            // caller's per-entry catch.
            string path = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), (@"..\param\" + regulationAreaSetting + @"\ModifiedDevices.xml").Replace('\\', Path.DirectorySeparatorChar));
            IEnumerable<XElement> deviceList = XElement.Load(path).Elements("Product");
            if (deviceList != null && !string.IsNullOrEmpty(range))
            {
                foreach (XElement item in deviceList)
                {
                    // The first Product whose OldProduct Range equals the current range wins, and
                    // the loop stops there even if that entry has no usable NewProduct Range.
                    if (item.Element("OldProduct") != null && item.Element("OldProduct").Element("Range") != null && !string.IsNullOrEmpty(item.Element("OldProduct").Element("Range").Value)
                     && item.Element("OldProduct").Element("Range").Value == range)
                    {
                        if (item.Element("NewProduct") != null && item.Element("NewProduct").Element("Range") != null && !string.IsNullOrEmpty(item.Element("NewProduct").Element("Range").Value))
                        {
                            if (switchWishes != null)
                                switchWishes.Range = item.Element("NewProduct").Element("Range").Value;
                            else if (upsWishes != null)
                                upsWishes.RangeName = item.Element("NewProduct").Element("Range").Value;
                        }
                        break;
                    }
                }
            }
            #endregion

            #region patch for Designation
            // Matches on the range captured before the first pass and on the designation. It also
            // requires the entry's NewProduct Range to equal the now-updated range. For example,
            // an entry mapping range A with designation d1 to range B with designation d2 first
            // sets the range to B, then sets the designation to d2.
            if (deviceList != null && !string.IsNullOrEmpty(designation))
            {
                foreach (XElement item in deviceList)
                {
                    if (item.Element("OldProduct") != null && item.Element("OldProduct").Element("Range") != null && !string.IsNullOrEmpty(item.Element("OldProduct").Element("Range").Value)
                     && item.Element("OldProduct").Element("Range").Value == range
                     && item.Element("OldProduct").Element("Designation") != null && !string.IsNullOrEmpty(item.Element("OldProduct").Element("Designation").Value)
                     && item.Element("OldProduct").Element("Designation").Value == designation)
                    {
                        if (item.Element("NewProduct") != null && item.Element("NewProduct").Element("Range") != null && !string.IsNullOrEmpty(item.Element("NewProduct").Element("Range").Value)
                            && item.Element("NewProduct").Element("Range").Value == switchWishes.Range
                            && item.Element("NewProduct").Element("Designation") != null && !string.IsNullOrEmpty(item.Element("NewProduct").Element("Designation").Value))
                        {
                            if (switchWishes != null)
                                switchWishes.Designation = item.Element("NewProduct").Element("Designation").Value;
                        }
                        break;
                    }
                }
            }
            #endregion

            return theElectricalNetworkComponent;
        }

        /// <summary>
        /// if the current component is in the old list, then it is modified to be compatible 
        /// with the new command accessory
        /// </summary>
        private ElectricalNetworkComponent CheckIfProductIsModified(ElectricalNetworkComponent theElectricalNetworkComponent)
        {
            // Does the same two-pass range and designation remapping as
            // ModifyOldSwitchRangeDesignation, for circuit-breaker wishes and
            // BreakDeviceDesignation.
            CircuitBreakerSolutionWishes circuitBreakersw = theElectricalNetworkComponent.SolutionWishes as CircuitBreakerSolutionWishes;
            string range = circuitBreakersw.Range;
            string designation = circuitBreakersw.BreakDeviceDesignation;

            #region  Check range
            string regulationAreaSetting = ElectricalResourcesResources.Instance.RegulationAreaSetting;
            // Uses ModifiedProductMapping.xml in the same per-regulation-area param folder. The
            // file is loaded on every call.
            string path = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), (@"..\param\" + regulationAreaSetting + @"\ModifiedProductMapping.xml").Replace('\\', Path.DirectorySeparatorChar));
            IEnumerable<XElement> deviceList = XElement.Load(path).Elements("Product");
            if (deviceList != null)
            {
                foreach (XElement item in deviceList)
                {
                    // Entries with an empty or missing old range never match, so an empty range on
                    // the wishes changes nothing.
                    if (item.Element("OldProduct") != null && item.Element("OldProduct").Element("Range") != null && !string.IsNullOrEmpty(item.Element("OldProduct").Element("Range").Value)
                     && item.Element("OldProduct").Element("Range").Value == range)
                    {
                        if (item.Element("NewProduct") != null && item.Element("NewProduct").Element("Range") != null && !string.IsNullOrEmpty(item.Element("NewProduct").Element("Range").Value))
                        {
                            (theElectricalNetworkComponent.SolutionWishes as CircuitBreakerSolutionWishes).Range = item.Element("NewProduct").Element("Range").Value;
                        }
                        break;
                    }
                }
            }
            #endregion

            #region Check Designation
            if (deviceList != null)
            {
                foreach (XElement item in deviceList)
                {
                    // The old range captured before the first pass is used for matching, while the
                    // new range is compared against the value the first pass may have just
                    // written.
                    if (item.Element("OldProduct") != null && item.Element("OldProduct").Element("Range") != null && !string.IsNullOrEmpty(item.Element("OldProduct").Element("Range").Value)
                     && item.Element("OldProduct").Element("Range").Value == range
                     && item.Element("OldProduct").Element("Designation") != null && !string.IsNullOrEmpty(item.Element("OldProduct").Element("Designation").Value)
                     && item.Element("OldProduct").Element("Designation").Value == designation)
                    {
                        if (item.Element("NewProduct") != null && item.Element("NewProduct").Element("Range") != null && !string.IsNullOrEmpty(item.Element("NewProduct").Element("Range").Value)
                            && item.Element("NewProduct").Element("Range").Value == (theElectricalNetworkComponent.SolutionWishes as CircuitBreakerSolutionWishes).Range
                            && item.Element("NewProduct").Element("Designation") != null && !string.IsNullOrEmpty(item.Element("NewProduct").Element("Designation").Value))
                        {
                            (theElectricalNetworkComponent.SolutionWishes as CircuitBreakerSolutionWishes).BreakDeviceDesignation = item.Element("NewProduct").Element("Designation").Value;
                        }
                        break;
                    }
                }
            }
            #endregion

            return theElectricalNetworkComponent;
        }

        /// <summary>
        /// Linear search by electrical component Id, not by network key. It returns the first
        /// matching wishes, or null when none match or the key is not in the network.
        /// </summary>
        private SolutionWishes GetSolutionWishesForAGivenComponent(NetworkManualChoiceSolutionWishes theNetworkManualChoiceSolution, ElectricalComponent component)
        {
            ElectricalNetwork network = ParentController.CurrentProject.CurrentElectricalNetwork;
            foreach (KeyValuePair<Guid, SolutionWishes> kp in theNetworkManualChoiceSolution.ManualChoiceSolutionWishesDictionaryProperty)
            {
                // The ContainsKey test comes first, so keys with no component in the network are
                // skipped rather than throwing.
                if (network.ElectricalComponents.ContainsKey(kp.Key) && network.ElectricalComponents[kp.Key].ElectricalComponent.Id == component.Id)
                {
                    return kp.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the saved thermal, magnetic and instantaneous settings into the first tripping
        /// curve only. In each group, the inhibit flag and module index are set and UpdateParameter
        /// is called before the thresholds and delays are written, so those values land on the
        /// updated parameters.
        /// </summary>
        private static void SetProtectionFunctionSettings(SwitchgearSolution cbSolution, ProtectionFunctionWishes protWishes)
        {
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.IsInhibited.Value = protWishes.IsInhibitedPropertyThermal;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.SelectedModuleIndex.Value = protWishes.SelectedModuleIndexPropertyThermal;
            cbSolution.UpdateParameter();

            // Each threshold and delay is written together with its initial value, so later edits
            // can be compared with the restored values.
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThreshold.Value = protWishes.ILongThresholdProperty;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.ILongThresholdInitialValue = protWishes.ILongThresholdPropertyInitialValue;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelay.Value = protWishes.TLongDelayProperty;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.ThermalSettings.TLongDelayInitialValue = protWishes.TLongDelayPropertyInitialValue;
            cbSolution.UpdateParameter();

            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IsInhibited.Value = protWishes.IsInhibitedPropertyMagnetic;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.SelectedModuleIndex.Value = protWishes.SelectedModuleIndexPropertyMagnetic;
            cbSolution.UpdateParameter();

            // The magnetic group writes I2T, the short threshold and the short delay before one
            // UpdateParameter call.
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.I2T.Value = protWishes.I2TProperty;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.I2TInitialValue = protWishes.I2TPropertyInitialValue;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThreshold.Value = protWishes.IShortThresholdProperty;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.IShortThresholdInitialValue = protWishes.IShortThresholdPropertyInitialValue;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelay.Value = protWishes.TShortDelayProperty;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.MagneticSettings.TShortDelayInitialValue = protWishes.TShortDelayPropertyInitialValue;
            cbSolution.UpdateParameter();

            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IsInhibited.Value = protWishes.IsInhibitedPropertyInstant;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.SelectedModuleIndex.Value = protWishes.SelectedModuleIndexPropertyInstant;
            cbSolution.UpdateParameter();

            // In the instantaneous group, the initial threshold value is written before the
            // threshold itself, unlike the other groups.
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThresholdInitialValue = protWishes.IInstantaneousThresholdPropertyInitialValue;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.IInstantaneousThreshold.Value = protWishes.IInstantaneousThresholdProperty;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelay.Value = protWishes.TInstantaneousDelayProperty;
            cbSolution.ANSI5051TrippingCurves[0].ProtectionFunctionSetting.InstantaneousSettings.TInstantaneousDelayInitialValue = protWishes.TInstantaneousDelayPropertyInitialValue;
            cbSolution.UpdateParameter();
        }

        /// <summary>
        /// Rebuilds the relay curve before restoring the fragments. A solution with VIP relay
        /// ratings takes its rating from the solution; otherwise the generic curve takes the
        /// rating, and its initial value, from the first saved fragment. The four fragment settings
        /// are then restored in order, so FragmentSettings must hold at least four entries.
        /// </summary>
        private static void SetMVProtectionFunctionSettings(MVProtectionSolution mvProtectionSolution, MVProtectionFunctionWishes protWishes)
        {
            if (mvProtectionSolution.VIPRelayRatings.Any())
            {
                CurveController.addVIPRelayCurveToSolution(mvProtectionSolution);
                mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting.RatingCurrentValue.Value = mvProtectionSolution.Rating;
                mvProtectionSolution.UpdateParameter();                                   
            }
            else
            {
                CurveController.addGenericRelayCurveToSolution(mvProtectionSolution);
                mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting.RatingCurrentValue.Value = protWishes.FragmentSettings[0].NewRating;
                mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting.InitialRatingCurrentValueProperty = protWishes.FragmentSettings[0].NewRating; 
                mvProtectionSolution.UpdateParameter();
            }
            // The fragments are restored after UpdateParameter, so the rating update runs first
            // and the saved fragment values are applied afterwards.
            NetMVProtection.RestoreMVFragmentSetting(mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting.FirstFragmentSettings, protWishes.FragmentSettings[0]);
            NetMVProtection.RestoreMVFragmentSetting(mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting.SecondFragmentSettings, protWishes.FragmentSettings[1]);
            NetMVProtection.RestoreMVFragmentSetting(mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting.ThirdFragmentSettings, protWishes.FragmentSettings[2]);
            NetMVProtection.RestoreMVFragmentSetting(mvProtectionSolution.RelayCurve.MVRelayProtectionFunctionSetting.FourthFragmentSettings, protWishes.FragmentSettings[3]);
        }

        /// <summary>
        /// Reselects a component's solution in two steps through the parent's use cases: create a
        /// manual-choice controller for the component, then set it back with both flags false. The
        /// Rcd variants are used when forRcd is true. Error notifying is turned off on both use
        /// cases before launching and restored only when an exception is rethrown, so after a
        /// successful call it remains off.
        /// </summary>
        private void PatchFixedSolution(ElectricalNetworkComponent theElectricalNetworkComponent, ManualChoiceControllerSelectionListsSourceEnumeration theManualChoiceControllerSelectionListsSource, bool forRcd)
        {
            // A null component does nothing and raises no error.
            if (theElectricalNetworkComponent != null)
            {
                UseCaseCreateManualChoiceController useCaseCreateManualChoiceController = null;
                if (forRcd)
                {
                    useCaseCreateManualChoiceController = (UseCaseCreateManualChoiceController)ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseRcdCreateManualChoiceController);
                }
                else
                {
                    useCaseCreateManualChoiceController = (UseCaseCreateManualChoiceController)ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseCreateManualChoiceController);
                }
                try
                {
                    useCaseCreateManualChoiceController.AllowErrorNotifying = false;
                    // The selection-list source is passed through unchanged; the MV protection
                    // case is the one caller that passes Unknown instead of SelectionFromDatabase.
                    useCaseCreateManualChoiceController.LaunchUseCase(theElectricalNetworkComponent, theManualChoiceControllerSelectionListsSource);
                }
                catch (Exception)
                {
                    useCaseCreateManualChoiceController.AllowErrorNotifying = true;
                    throw;
                }
                // The controller created by the first use case is handed to the set use case,
                // which applies it to the component.
                ManualChoiceController manualChoiceCtrl = useCaseCreateManualChoiceController.CreatedManualChoiceController;
                KernelUseCase useCaseSetManualChoice = null;
                if (forRcd)
                {
                    useCaseSetManualChoice = (UseCaseSetManualChoiceController)ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetRcdManualChoiceController);
                }
                else
                {
                    useCaseSetManualChoice = (UseCaseSetManualChoiceController)ParentController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSetManualChoiceController);
                }
                try
                {
                    // An exception from either step is rethrown, so the caller's per-entry catch
                    // decides whether to ask the user.
                    useCaseSetManualChoice.AllowErrorNotifying = false;
                    ((UseCaseSetManualChoiceController)useCaseSetManualChoice).LaunchUseCase(theElectricalNetworkComponent, manualChoiceCtrl, false, false);
                }
                catch (Exception)
                {
                    useCaseSetManualChoice.AllowErrorNotifying = true;
                    throw;
                }
            }
        }

        /// <summary>
        /// Launches the use case.
        /// </summary>
        /// <returns><c>true</c>, if use case was launched, <c>false</c> otherwise.</returns>
        /// <param name="stream">The project stream.</param>
        public bool LaunchUseCase(Stream stream)
        {
            // The stream becomes the single element of the launch parameter array, which
            // UseCaseTreatment casts back. The stream must be seekable and positioned at the
            // project context.
            return LaunchUseCase(new object[] { stream });
        }
    }
}
