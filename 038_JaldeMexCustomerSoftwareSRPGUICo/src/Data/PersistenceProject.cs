/*
 * Keeps the open project's GUI project, kernel project, single-line diagram and app settings, and
 * moves them to and from a file or stream. A save has the kernel save use case write the kernel
 * project first, with the diagram attached to it beforehand. It then appends the app settings, the
 * GUI project and, for files, optionally an import result, each binary-serialized. A load reads
 * the kernel project, then the app settings, then the GUI project, so the write order must stay
 * matched to that. File saves go gzip-compressed into a ".tmp" sibling that then replaces the
 * target; loads accept gzip or raw bytes. State is shared through the static Session: the kernel
 * controller's current project, Session.CurrentGuiProject and the open-project user answers.
 */
namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.Data
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using ICSharpCode.SharpZipLib.GZip;
    using JaldeMex.CustomerSoftware.Kernel.Controller;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.Project;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
    using JaldeMex.CustomerSoftware.SRP.Diagram;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Components;

    /// <summary>
    /// Simple structure to store Project datas
    /// </summary>
    [Serializable]
    internal class PersistenceProject
    {
        /// <summary>
        /// Stores the IsCurrentProjectModified
        /// </summary>
        [NonSerialized]
        private bool _isCurrentProjectModified = false;

        /// <summary>
        /// Stores the current GUI Project
        /// </summary>
        private GuiProject _currentGuiProject;

        /// <summary>
        /// Stores the current Kernel Project
        /// </summary>
        private KernelProject _currentKernelProject;

        /// <summary>
        /// Stores the current Shematic
        /// </summary>
        private SingleLineDiagramData _currentShematic;

        /// <summary>
        /// Stores the current AppSettings
        /// </summary>
        private PersistenceProjectAppSettings _currentAppSettings;

        /// <summary>
        /// Gets or sets a value indicating whether Is the Current project Modified
        /// </summary>
        public bool IsCurrentProjectModified
        {
            // The backing flag is marked NonSerialized, so a deserialized instance starts at
            // false; both save methods reset it to false on success.
            get
            {
                return this._isCurrentProjectModified;
            }
            set
            {
                this._isCurrentProjectModified = value;
            }
        }

        /// <summary>
        /// Gets or sets the current GuiProject
        /// </summary>
        public GuiProject CurrentGuiProject
        {
            // LoadProjectFromStream and NewProject assign a new object here, so a reference taken
            // before those calls no longer matches this property afterwards.
            get
            {
                return this._currentGuiProject;
            }
            set
            {
                this._currentGuiProject = value;
            }
        }

        /// <summary>
        /// Gets or sets the current KarnelProject
        /// </summary>
        public KernelProject CurrentKernelProject
        {
            get
            {
                return this._currentKernelProject;
            }
            set
            {
                this._currentKernelProject = value;
            }
        }

        /// <summary>
        /// Gets or sets the current Schema
        /// </summary>
        public SingleLineDiagramData CurrentShematic
        {
            // The save methods attach this object to the kernel project's
            // PersistedSingleLineDiagram before the kernel save use case runs; on load it is taken
            // back from there or rebuilt.
            get
            {
                return this._currentShematic;
            }
            set
            {
                this._currentShematic = value;
            }
        }

        /// <summary>
        /// Saves the project.
        /// </summary>
        /// <param name="saveProjectPath"> path to the project's file.</param>
        /// <param name="saveAppSettings">Whether to save App settings.</param>
        /// <param name="saveGuiProject">Whether to save Gui Prooject settings.</param>
        /// <param name="saveShematic">Whether to save the Shematic.</param>
        /// <param name="saveImportResult">Whether to save the import result.</param>
        /// <param name="importResult">The import result.</param>
        /// <returns>true if the operation success false otherwise</returns>
        public bool SaveProject(string saveProjectPath, bool saveAppSettings, bool saveGuiProject, bool saveShematic, bool saveImportResult, IImportResult importResult)
        {
            ////Check params aren't empty
            if (string.IsNullOrEmpty(saveProjectPath))
            {
                // A null or empty path fails before the kernel project or any file is touched.
                return false;
            }

            // The file name without extension becomes the network's displayed name, e.g. a path
            // ending in Plant.prj gives Plant.
            string saveProjectName = Path.GetFileNameWithoutExtension(saveProjectPath);
            // All writing goes to this sibling file, so a failed or partial save leaves an
            // existing project file at the target path as it was.
            string tempProjectPath = saveProjectPath + ".tmp";

            try
            {
                // FileMode.Create truncates a .tmp file left over from an earlier attempt.
                using (FileStream fs = new FileStream(tempProjectPath, FileMode.Create, FileAccess.Write))
                {
                    using (GZipOutputStream gzOut = new GZipOutputStream(fs))
                    {
                        // SharpZipLib compression levels run from 0 to 9; 9 is the strongest and
                        // slowest.
                        gzOut.SetLevel(9);

                        // The name is set before the kernel save so the saved network carries the
                        // file name; it stays changed even if the save fails later.
                        Session.KernelController.CurrentProject.CurrentElectricalNetwork.Name.DisplayedValue = saveProjectName;

                        if (saveShematic)
                        {
                            // When saveShematic is false the kernel project keeps whatever diagram
                            // was attached to it before.
                            Session.KernelController.CurrentProject.PersistedSingleLineDiagram = this._currentShematic;
                        }

                        // The as-cast yields null if the returned use case is missing or of
                        // another type, which counts as a failed save.
                        UseCaseSaveProject saveProjectUseCase = Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject) as UseCaseSaveProject;
                        if (null == saveProjectUseCase)
                        {
                            // Returning from inside the using blocks still closes both streams,
                            // and the finally below deletes the partial .tmp file, so the target
                            // is not replaced.
                            return false;
                        }

                        // The kernel project goes first into the compressed stream;
                        // LoadProjectFromStream reads it first through the open use case.
                        if (saveProjectUseCase.LaunchUseCase(gzOut))
                        {
                          ////Set Current Kernel Project
                          this._currentKernelProject = Session.KernelController.CurrentProject;
                        }
                        else
                        {
                            return false;
                        }
                    
                        ////Save Project
                        bool serializationReturn = true;

                        // Each enabled block appends one object to the same compressed stream;
                        // LoadProjectFromStream expects app settings and then the GUI project
                        // right after the kernel data, and it does not read an import result.
                        if (saveAppSettings)
                        {
                            serializationReturn = BinSerializer.Save(this._currentAppSettings, gzOut);

                            if (!serializationReturn)
                            {
                                return false;
                            }
                        }

                        if (saveGuiProject)
                        {
                            serializationReturn = BinSerializer.Save(this._currentGuiProject, gzOut);

                            if (!serializationReturn)
                            {
                                return false;
                            }
                        }

                        // The import result is written only when requested and non-null, and
                        // always after the other parts.
                        if (saveImportResult && null != importResult)
                        {
                            serializationReturn = BinSerializer.Save(importResult, gzOut);                        
                            if (!serializationReturn)
                            {
                                return false;
                            }
                        }
                    }
                }

                // Both streams are closed at this point, so the gzip trailer is already in the
                // temp file. Replace is used only when the target exists, because File.Replace
                // needs an existing destination, while File.Move is used for a new path.
                if (File.Exists(saveProjectPath))
                {
                    // A null backup name means no backup copy of the old file is kept.
                    File.Replace(tempProjectPath, saveProjectPath, null);
                }
                else
                {
                    File.Move(tempProjectPath, saveProjectPath);
                }
            }
            finally
            {
                // After a successful Replace or Move the temp file is gone, so this only removes
                // it after an early return or an exception; exceptions are not caught here and
                // reach the caller.
                if (File.Exists(tempProjectPath))
                {
                    File.Delete(tempProjectPath);
                }
            }

            // Reached only when every step succeeded: clears the modified flag and records the
            // saved path in the GUI project, if there is one.
            this._isCurrentProjectModified = false;
            if (null != this._currentGuiProject)
            {
                this._currentGuiProject.ProjectFullPath = saveProjectPath;
            }

            return true;

        }

        /// <summary>
        /// Saves the project.
        /// </summary>
        /// <param name="saveProjectStream">The save project stream.</param>
        /// <returns>true if the operation success false otherwise</returns>
        public bool SaveProjectAsStream(Stream saveProjectStream)
        {
            // Unlike SaveProject, this writes uncompressed straight into the caller's stream. It
            // always attaches the diagram and always writes both app settings and GUI project. It
            // writes no import result and does not dispose the stream.
            if (saveProjectStream == null)
            {
                return false;
            }

            // The current diagram is attached even when it is null.
            Session.KernelController.CurrentProject.PersistedSingleLineDiagram = this._currentShematic;

            UseCaseSaveProject saveProjectUseCase = Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseSaveProject) as UseCaseSaveProject;
            if (null == saveProjectUseCase)
            {
                return false;
            }

            if (saveProjectUseCase.LaunchUseCase(saveProjectStream))
            {
                //Set Current Kernel Project
                this._currentKernelProject = Session.KernelController.CurrentProject;
            }
            else
            {
                return false;
            }

            ////Save Project
            bool serializationReturn = BinSerializer.Save(this._currentAppSettings, saveProjectStream);

            if (!serializationReturn)
            {
                return false;
            }

            serializationReturn = BinSerializer.Save(this._currentGuiProject, saveProjectStream);

            if (!serializationReturn)
            {
                return false;
            }
                        
            // Only the modified flag is cleared; ProjectFullPath and the network name are left
            // unchanged.
            this._isCurrentProjectModified = false;

            return true;
        }

        /// <summary>
        /// Loads the project.
        /// </summary>
        /// <param name="loadProjectPath">The load project path.</param>
        /// <returns>true if the operation success false otherwise</returns>
        public bool LoadProject(string loadProjectPath)
        {
            // Opening a missing or locked file throws, and this method has no catch, so the
            // exception reaches the caller.
            bool loadSuccessfull = true;
         
            using (FileStream fs = new FileStream(loadProjectPath, FileMode.Open, FileAccess.Read))
            {
                byte[] uncompressedData;

                // Gzip is tried first; data that is not gzip, such as a stream saved uncompressed
                // by SaveProjectAsStream into a file, raises GZipException and is read raw below.
                try
                {
                    using (GZipInputStream gzInput = new GZipInputStream(fs))
                    {
                        uncompressedData = ReadFully(gzInput);
                    }
                }
                catch (GZipException)
                {
                    // The file is opened again by path and read from its start instead of reusing
                    // fs.
                    using (FileStream fsUncompressed = new FileStream(loadProjectPath, FileMode.Open, FileAccess.Read))
                    {
                        // The buffer is sized to the whole file length.
                        uncompressedData = new byte[fsUncompressed.Length];
                        fsUncompressed.Position = 0; 
                        fsUncompressed.Read(uncompressedData, 0, (int)fsUncompressed.Length);
                    }
                }
              
                // The whole content sits in a seekable memory stream so LoadProjectFromStream can
                // read the kernel data, the settings and the GUI project in sequence.
                using (MemoryStream memoryStream = new MemoryStream(uncompressedData))
                {                  
                    loadSuccessfull = this.LoadProjectFromStream(memoryStream);
                }
            }

            if (loadSuccessfull)
            {
                // Set only on success; a successful LoadProjectFromStream always leaves a non-null
                // GUI project.
                this._currentGuiProject.ProjectFullPath = loadProjectPath;
            }
            return loadSuccessfull;
        }

        /// <summary>
        /// Loads the project from a stream.
        /// </summary>
        /// <param name="memoryStream">The memory stream.</param>
        /// <returns>
        /// true if the operation success false otherwise
        /// </returns>
        public bool LoadProjectFromStream(Stream memoryStream)
        {
            bool loadSuccessfull = true;

            // Without the open use case, nothing is read and the load fails.
            UseCaseOpenProject openProjectUseCase = Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseOpenProject) as UseCaseOpenProject;

            if (null == openProjectUseCase)
            {
                loadSuccessfull = false;
            }
            else
            {
                // The use case's return value is not checked; success is judged afterwards by
                // whether the kernel controller has a current project.
                openProjectUseCase.LaunchUseCase(memoryStream);

                // The user's answer during opening is copied to Session for later use.
                Session.UserAnswerOpenProject = openProjectUseCase.UserAnswer;
                Session.UserAnsweredOpenProject = openProjectUseCase.UserAnswered;                

                this._currentKernelProject = Session.KernelController.CurrentProject;
                if (null == this._currentKernelProject)
                {
                    loadSuccessfull = false;
                }
                else
                {

                    // Constructing the settings sets the static AppLoadedVersion to the dev
                    // version; a null loader result is replaced by a default instance, so missing
                    // settings do not fail the load.
                    this._currentAppSettings = new PersistenceProjectAppSettings();
                    this._currentAppSettings = BinSerializer.Load<PersistenceProjectAppSettings>(this._currentAppSettings, memoryStream);
                    if (null == this._currentAppSettings)
                    {
                        this._currentAppSettings = new PersistenceProjectAppSettings();
                    }
                    // At this point this call only makes sure the settings are non-null, which the
                    // lines above already ensure.
                    CheckVersionCompatibility();

                    // The persisted diagram is kept only if it is a SingleLineDiagramData; the
                    // as-cast gives null for any other type, which sends it to the rebuild branch
                    // below.
                    this._currentShematic = new SingleLineDiagramData();
                    // if Schema is persisted in the project then all is OK
                    if (null != this._currentKernelProject && this._currentKernelProject.PersistedSingleLineDiagram != null)
                    {
                        this._currentShematic = this._currentKernelProject.PersistedSingleLineDiagram as SingleLineDiagramData;
                    }
                    else
                    {
                        this._currentShematic = null;
                    }
                    // Schema not present in the project or is incorrect
                    // We have to generate the schema from electrical network
                    if (null != this._currentShematic)
                    {
                        // AutomaticGeneration is a static flag shared by all diagrams; false marks
                        // a persisted diagram, which is registered with the network further down.
                        SingleLineDiagramData.AutomaticGeneration = false;

                        this._currentShematic.CheckVersionCompatibility();

                    }
                    else
                    {
                        this._currentShematic = new SingleLineDiagramData();
                        // A missing or unusable diagram becomes an empty one with automatic
                        // generation on, set to the id of the network's main exploitation mode.
                        SingleLineDiagramData.AutomaticGeneration = true;
                        this._currentShematic.CurrentExploitationMode = this._currentKernelProject.CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id;
                    }
                    // Both converters are set in either branch and point to static methods of
                    // GUIController.
                    this._currentShematic.VisiblilityConverter = new ValueVisiblilityConverter(GUIController.IsClosedVisiblilityConverter);
                    this._currentShematic.IsApplicableVisiblilityConverter = new ValueVisiblilityConverter(GUIController.IsApplicableVisiblilityConverter);

                    //// Post deserialization task

                    if (null != this._currentShematic)
                    {
                        this._currentShematic.CheckVersionCompatibility();
                        this._currentShematic.AfterDeserialization();
                        // Only a persisted diagram is registered with the network here; a
                        // generated one skips this call.
                        if (!SingleLineDiagramData.AutomaticGeneration)
                        {
                            this._currentShematic.RegisterElectricalNetwork(this._currentKernelProject.CurrentElectricalNetwork, SingleLineDiagramData.AutomaticGeneration);
                        }

                        this._currentGuiProject = new GuiProject();

                        // Session receives the blank instance before the stored GUI project is
                        // read from the stream.
                        Session.CurrentGuiProject = this._currentGuiProject;
                        
                        // Reads the next object after the app settings from the same stream
                        // position.
                        this._currentGuiProject = BinSerializer.Load<GuiProject>(this._currentGuiProject, memoryStream);
                        
                        if (null != this._currentGuiProject)
                        {
                            this._currentGuiProject.CheckVersionCompatibility();
                        }
                        else
                        {
                            this._currentGuiProject = new GuiProject();
                        }

                        // Runs for both a loaded and a default GUI project.
                        this._currentGuiProject.InitProjectSettings();

                        this.CurrentKernelProject.CurrentElectricalNetwork.PatchSwicthboards();

                        CurrentShematic.UpdateLvSwitchboardAnnotation();
                    }
                    else
                    {
                        loadSuccessfull = false;
                    }
                }
            }
            return loadSuccessfull;
        }

        /// <summary>
        /// News the project.
        /// </summary>
        /// <returns> true if the operation success false otherwise</returns>
        public bool NewProject()
        {
            // Settings and the GUI project are reset first, with the default name taken from the
            // resources and a new reference Guid.
            this._currentAppSettings = new PersistenceProjectAppSettings();

            this._currentGuiProject = new GuiProject
            {
                ProjectFullPath = SeLocExtension.GetStringFromKey("SaveProject_SaveDefaultName", Session.GuiController.GuiResourceManager)
            };

            Session.CurrentGuiProject = this._currentGuiProject;

            ////New Project Guid
            this._currentGuiProject.ProjectReferenceGuid = Guid.NewGuid();

            ////Unregister ElectricalNetwork from the schematic before creating new network
            if (null != this._currentShematic &&
                null != this._currentKernelProject)
            {
                // Unregistered only when both exist, i.e. a project was open; this happens before
                // the kernel use case creates the new network.
                this._currentShematic.UnRegisterElectricalNetwork();
            }

            // The kernel project field is refreshed and renamed only when the use case exists.
            UseCaseNewProject theNewProjectUseCase = Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseNewProject) as UseCaseNewProject;
            if (null != theNewProjectUseCase)
            {
                theNewProjectUseCase.LaunchUseCase();

                //// Compute Current Kernel Project
                this._currentKernelProject = Session.KernelController.CurrentProject;
                // The main exploitation mode and the network get their default names from the
                // resources.
                this._currentKernelProject.CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Name.DisplayedValue = Resources.GuiControllerResource.DefaultMainExploitationName;
                this._currentKernelProject.CurrentElectricalNetwork.Name.DisplayedValue = SeLocExtension.GetStringFromKey("SaveProject_SaveDefaultName", Session.GuiController.GuiResourceManager);
            }

            // A fresh diagram is registered with the new network with automatic generation off and
            // set to the main exploitation mode.
            this._currentShematic = new SingleLineDiagramData();
            this._currentShematic.VisiblilityConverter = new ValueVisiblilityConverter(GUIController.IsClosedVisiblilityConverter);
            this._currentShematic.RegisterElectricalNetwork(this._currentKernelProject.CurrentElectricalNetwork, false);
            this._currentShematic.CurrentExploitationMode = this._currentKernelProject.CurrentElectricalNetwork.ExploitationModeDictionary.MainExploitationMode.Id;

            // Reports success whenever a kernel project is present.
            return !(null == this._currentKernelProject);
        }
        
        /// <summary>
        /// Checks the version compatibility.
        /// </summary>
        public void CheckVersionCompatibility()
        {
            // Only ensures settings exist; it does not compare versions.
            if (this._currentAppSettings == null)
            {
                this._currentAppSettings = new PersistenceProjectAppSettings();
            }
        }

        /// <summary>
        /// Reads the fully.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <returns>A byte Array</returns>
        private static byte[] ReadFully(Stream stream)
        {
            // A 32768-byte buffer is copied chunk by chunk until Read returns 0, and ToArray
            // returns exactly the bytes read; e.g. 70000 bytes arrive as reads of 32768, 32768 and
            // 4464, then 0.
            byte[] buffer = new byte[0x8000];
            using (MemoryStream ms = new MemoryStream())
            {
                while (true)
                {
                    int read = stream.Read(buffer, 0, buffer.Length);
                    if (read <= 0)
                    {
                        return ms.ToArray();
                    }

                    ms.Write(buffer, 0, read);
                }
            }
        }
    }
}
