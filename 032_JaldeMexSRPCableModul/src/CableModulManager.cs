/*
 * Sizes electrical cables and computes voltage drop for a session-based module, and keeps each
 * working cable on disk between calls. Open checks that the database file exists, pushes the
 * session's database, regulation area and culture into the shared ElectricalResourcesResources
 * singleton and the current thread, then creates a cable and returns its id. Most later public
 * calls re-apply the session settings, reload the cable from its CABL_ and MOIW_ files, read or
 * change it, write it back, and return a module-side projection built by the private
 * get...FromCable methods. A static dictionary maps each cable id to its own lock object, so a
 * call only works with an id that Open returned and Close has not yet removed. ComputeCable sizes
 * the stored cable, while GetVoltageDropInputsDetails and ComputeVoltageDropForCable work on a
 * fresh cable that is never stored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.LoadTools;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Project;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Tools;
using ElectricalPropertyHelper = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities.ElectricalPropertyHelper;
using CableMethodOfInstallation = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation.CableMethodOfInstallation;
using MethodOfInstallationWishes = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation.MethodOfInstallationWishes;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Each instance tracks its own open or closed state, but the storage directory, the locker
    /// dictionary and the ElectricalResourcesResources singleton are shared by all instances in the
    /// process. Two managers therefore see each other's cable files and overwrite each other's
    /// database settings.
    /// </summary>
    [Serializable]
    public class CableModulManager : ICableModulManager
    {
        // cable Modul uses files to store Cables
        private static String _cableStorageDirectory = Path.Combine(Path.GetTempPath(), "CableStorage") + Path.DirectorySeparatorChar;

        /// <summary>
        /// Set by Open and cleared by Close. While it is true, a second Open returns Guid.Empty,
        /// and while it is false, Close returns false. No other method checks it, so the Get,
        /// Update and Compute calls work whether or not a session is open.
        /// </summary>
        private bool _isSessionOpen;

        // dictionnary to lock the in and out of files with the getCable/deleteCable methods. Each cable got its own File, allowing multiple threads to browse it.
        private static Dictionary<Guid, Object> fileDictionaryLockers = new Dictionary<System.Guid, System.Object>();
        /// <summary>
        /// Guards fileDictionaryLockers. getNewCableId holds it while it calls saveCable, which
        /// takes it again. That nested lock on the same thread is allowed because Monitor locks are
        /// reentrant.
        /// </summary>
        private static Object fileDictionaryLocker = new Object();

        // Fill all dbConfig properties by with SRC resources config properties
        private string _dbPassword;
        private string _dbUsername;
        private string _dbPath;

        /// <summary>
        /// Close clears the path, user name and password fields but keeps this value, and the
        /// singleton's RegulationAreaSetting is not reset there either.
        /// </summary>
        private string _regulationArea;

        // Key of the Neutral_Phase_Ratio_Enum_Value property in CableGlobalInputs.CablePropertyGlobalInputs
        private const string NeutralPhaseRatioEnumKey = "NeutralPhaseRatioEnumKey";

        /// <summary>
        /// File paths are built by plain concatenation, so the value must end with a directory
        /// separator. For example, if it is set to ".../Store" with no trailing separator, the
        /// files become ".../StoreCABL_&lt;id&gt;" beside that folder, while CreateDirectory still
        /// makes ".../Store". Changing the value while cables are stored leaves their files behind
        /// in the old location.
        /// </summary>
        public static String CableStorageDirectory
        {
            get { return _cableStorageDirectory; }
            set { _cableStorageDirectory = value; }
        }

        /// <summary>
        /// Starts a session. It validates the session info, applies it, marks the instance open,
        /// and returns the id of a new, already saved cable that the caller passes to every later
        /// call.
        /// </summary>
        public Guid Open(ISessionInfo sessionInfo)
        {
            // A second Open on the same instance creates no cable and changes no settings. The
            // caller gets Guid.Empty rather than an exception.
            if (_isSessionOpen)
            {
                return Guid.Empty;
            }

            if (sessionInfo == null)
            {
                throw new ArgumentNullException("databaseInfo", "databaseInfo can not be null");
            }

            if (sessionInfo.Path == null)
            {
                throw new ArgumentException("databaseInfo.Path can not be null");
            }

            // Only the file's existence is checked here. The user name and password are not
            // verified at this point.
            if (!File.Exists(sessionInfo.Path))
            {
                throw new FileNotFoundException("Database not found");
            }

            // This runs before the open flag is set. If the culture string is not a valid culture
            // name, the CultureInfo constructor throws and the session stays closed, but the
            // database fields and singleton settings may already have been changed.
            updateResourcesInstance(sessionInfo);

            _isSessionOpen = true;

            // A failure while creating or saving the cable propagates to the caller after
            // _isSessionOpen is already true.
            return getNewCableId();
        }

        /// <summary>
        /// Copies the session into the fields and into process-wide state. Every public entry point
        /// calls it first, so each call parses and formats numbers with the culture it passes in.
        /// For example, with "de-DE" a displayed "0,95" parses as 0.95.
        /// </summary>
        private void updateResourcesInstance(ISessionInfo sessionInfo)
        {
            _dbPath = sessionInfo.Path;
            _dbUsername = sessionInfo.UserName;
            _dbPassword = sessionInfo.Password;
            _regulationArea = sessionInfo.RegulationArea;

            var cultureInfo = new CultureInfo(sessionInfo.CultureInfoString);

            // Both cultures are set on the current thread only. Another thread that handles a
            // later call gets its culture only through its own call to this method.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo(sessionInfo.CultureInfoString);


            // ElectricalResourcesResources.Instance is a singleton, so these settings apply to
            // every manager in the process, and the last caller's values win.
            ElectricalResourcesResources.Instance.IsRegulationAreaSupported = true;
            ElectricalResourcesResources.Instance.RegulationAreaSetting = _regulationArea;
            ElectricalResourcesResources.Instance.DatabasePath = _dbPath;

            // A null user name or password leaves the singleton's previous value in place rather
            // than clearing it. Only Close sets them back to null.
            if (_dbUsername != null)
            {
                ElectricalResourcesResources.Instance.DatabaseUserID = _dbUsername;
            }

            if (_dbPassword != null)
            {
                ElectricalResourcesResources.Instance.DatabasePassword = _dbPassword;
            }
        }

        /// <summary>
        /// The new cable's id is registered in the locker dictionary before the save, because
        /// saveCable looks its locker up there. Dictionary.Add throws if the id is already
        /// registered.
        /// </summary>
        private Guid getNewCableId()
        {
            lock (fileDictionaryLocker)
            {
                Cable cable = ElectricalComponentFactory.Instance.CreateCable();
                Guid cableId = cable.Id;


                //stores it in a dictionary
                fileDictionaryLockers.Add(cableId, new Object());

                // saveCable takes fileDictionaryLocker again on this thread, which is allowed
                // because the lock is reentrant. Holding it across the write also keeps Close from
                // removing this id before the files exist.
                saveCable(cable);

                return cableId;
            }
        }

        /// <summary>
        /// Persists a cable as two files in CableStorageDirectory. CABL_&lt;id&gt; holds the cable
        /// graph and MOIW_&lt;id&gt; holds its method-of-installation wishes, which getCableWithId
        /// reattaches after loading. It returns the cable's id unchanged.
        /// </summary>
        private Guid saveCable(Cable cable)
        {
            Guid cableId = cable.Id;
            // Every read, write and delete of one cable's files is serialized on that cable's own
            // locker, so different cables can be handled in parallel. The indexer throws
            // KeyNotFoundException for an id that getNewCableId never registered or that Close
            // already removed. The locker is looked up under the dictionary's guard.
            Object cableLocker;
            lock (fileDictionaryLocker)
            {
                cableLocker = fileDictionaryLockers[cableId];
            }
            lock (cableLocker)
            {
                //Delete the old entry
                deleteCableWithId(cableId);

                //Regular save
                Directory.CreateDirectory(CableStorageDirectory);
                // FileMode.Create truncates an existing file, so together with the delete above
                // each save fully replaces the previous contents.
                Stream savefile = File.Open(CableStorageDirectory + @"CABL_" + cableId, FileMode.Create);
                // Only the cable file is written with the surrogate selector from
                // TypeSerializationSurrogate. The wishes file below uses a default formatter.
                BinaryFormatter binaryFormatter = new BinaryFormatter { SurrogateSelector = TypeSerializationSurrogate.CreateSelector() };

                binaryFormatter.Serialize(savefile, cable);
                savefile.Close();

                // The wishes are written to their own file, and getCableWithId deserializes them
                // separately and sets them back on the cable.
                var cableMethodOfInstallationWishes = cable.GetMethodOfInstallationWishesFromCable;

                savefile = File.Open(CableStorageDirectory + @"MOIW_" + cableId, FileMode.Create);
                binaryFormatter = new BinaryFormatter();

                binaryFormatter.Serialize(savefile, cableMethodOfInstallationWishes);
                savefile.Close();

                

                return cableId;
            }
        }

        /// <summary>
        /// Loads a cable from its two files under that cable's locker. Any error while opening or
        /// deserializing either file gives null, and every public caller turns that null into a
        /// null result. The locker lookup runs before the try, so an unknown or closed id throws
        /// KeyNotFoundException to the caller instead of returning null.
        /// </summary>
        private Cable getCableWithId(Guid cableGuid)
        {
            Object cableLocker;
            lock (fileDictionaryLocker)
            {
                cableLocker = fileDictionaryLockers[cableGuid];
            }
            lock (cableLocker)
            {
                Cable cable = null;
                // Opening Regular File
                Stream openfile = null;

                // Opening File Containing MOIW
                Stream openMOIWFile = null;
                // Both files are opened read-only with FileShare.Read. Because the cable is
                // assigned only after the wishes are restored, a missing or unreadable MOIW_ file
                // also ends in the catch below.
                try
                {
                    openfile =
                    File.Open(CableStorageDirectory + @"CABL_" + cableGuid, FileMode.Open, FileAccess.Read, FileShare.Read);
                    BinaryFormatter binaryFormatter = new BinaryFormatter();

                    cable = (Cable)binaryFormatter.Deserialize(openfile);

                    openMOIWFile =
                    File.Open(CableStorageDirectory + @"MOIW_" + cableGuid, FileMode.Open, FileAccess.Read, FileShare.Read);
                    binaryFormatter = new BinaryFormatter();

                    var cableMethodOfInstallationWishes =
                        (MethodOfInstallationWishes)binaryFormatter.Deserialize(openMOIWFile);
                    cable.SetMethodOfInstallationWishesFromCable(cableMethodOfInstallationWishes);

                }
                catch
                {
                    // Every exception is swallowed, including a failed cast, so a caller cannot
                    // tell a missing file from a corrupt one.
                    cable = null;
                }
                finally
                {
                    // Each stream is closed if it was opened, so a failure after the first file is
                    // opened does not leave that file open.
                    if (openfile != null)
                    {
                        openfile.Close();
                        
                    }
                    if (openMOIWFile != null)
                    {
                        openMOIWFile.Close();
                    }
                    
                }

                return cable;
            }
        }

        /// <summary>
        /// Removes both files of a cable and ignores any failure, including a file that is locked
        /// or already gone. It takes no lock itself: saveCable calls it under the cable's locker,
        /// and Close calls it under the dictionary lock.
        /// </summary>
        private void deleteCableWithId(Guid cableGuid)
        {
            // The first FileInfo points at the CABL_ file and the second at the MOIW_ file.
            var methodOfInstallationFileInfo = new System.IO.FileInfo(CableStorageDirectory + @"CABL_" + cableGuid);
            var methodOfInstallationWishesFileInfo = new System.IO.FileInfo(CableStorageDirectory + @"MOIW_" + cableGuid);

            try
            {
                if (methodOfInstallationFileInfo.Exists)
                {
                    methodOfInstallationFileInfo.Delete();
                }
                
                if (methodOfInstallationWishesFileInfo.Exists)
                {
                    methodOfInstallationWishesFileInfo.Delete();
                }    
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ends the session. It clears the credentials, deletes the given cable's files, drops its
        /// locker and resets the singleton's database settings. It returns false without doing
        /// anything if the session is not open. The id is not checked against the cable that Open
        /// created. Any id is accepted, and an unknown id only skips the removal.
        /// </summary>
        public bool Close(Guid cableGuid)
        {
            if (!_isSessionOpen)
            {
                return false;
            }

            // After this, any call that passes this cable id throws KeyNotFoundException from the
            // locker lookup.
            _isSessionOpen = false;

            _dbPath = null;
            _dbUsername = null;
            _dbPassword = null;

            // The files are deleted and the locker removed in one step under the dictionary lock,
            // so no new lookup can obtain this locker in between.
            lock (fileDictionaryLocker)
            {
                deleteCableWithId(cableGuid);

                //delete the entries in the dictionnaries. Prevent a leak in memory.
                if (fileDictionaryLockers.ContainsKey(cableGuid))
                {
                    fileDictionaryLockers.Remove(cableGuid);
                }
            }



            // This resets the process-wide singleton, so it also affects any other manager that
            // still has a session open.
            ElectricalResourcesResources.Instance.IsRegulationAreaSupported = true;
            ElectricalResourcesResources.Instance.DatabasePath = null;
            ElectricalResourcesResources.Instance.DatabaseUserID = null;
            ElectricalResourcesResources.Instance.DatabasePassword = null;

            return true;
        }

        /// <summary>
        /// Sets the displayed value of one method-of-installation user property, saves the cable,
        /// and returns the rebuilt projection. It returns null when the cable cannot be loaded.
        /// </summary>
        public IMethodOfInstallation UpdateMethodOfInstallationWithProperty(ISessionInfo sessionInfo,Guid cableGuid, string key, string newDisplayedProperty)
        {
            updateResourcesInstance(sessionInfo);

            Cable cable = getCableWithId(cableGuid);

            if (cable == null)
            {
                return null;
            }

            // Only the first property whose key matches is changed. If no key matches, the cable
            // is saved unchanged.
            foreach (var moiProperty in cable.MethodOfInstallation.UserProperties)
            {
                if (moiProperty.Key == key)
                {
                    // If the property rejects the new displayed value, the exception is swallowed
                    // and the loop stops. The cable is still saved and returned, so the caller
                    // sees the unchanged value.
                    try
                    {
                        moiProperty.DisplayedValue = newDisplayedProperty;
                        break;
                    }
                    catch
                    {
                        break;
                    }
                }
            }

            saveCable(cable);

            return getMethodOfInstallation(cable);
        }

        /// <summary>
        /// Unlike the method-of-installation update, every property in the cable's collection whose
        /// key matches gets the new value, and no exception is caught here. A setter failure
        /// propagates before the save.
        /// </summary>
        public ICableDetails UpdateCablePropertyOnChange(ISessionInfo sessionInfo, Guid cableGuid, string key, string newDisplayedProperty)
        {
            updateResourcesInstance(sessionInfo);

            Cable cable = getCableWithId(cableGuid);

            if (cable == null)
            {
                return null;
            }

            var propertyList =
                ElectricalPropertyHelper.GetElectricalPropertyCollection(
                    cable);

            foreach (var electricalProperty in propertyList.Where(x => x.Key == key))
            {
                electricalProperty.DisplayedValue = newDisplayedProperty;
            }

            saveCable(cable);

            return getCableDetails(cable);
        }

        /// <summary>
        /// Read-only for the caller, but it still rewrites both cable files through saveCable after
        /// loading. The same holds for the other Get methods below.
        /// </summary>
        public IMethodOfInstallation GetMethodOfInstallation(ISessionInfo sessionInfo, Guid cableGuid)
        {
            updateResourcesInstance(sessionInfo);

            Cable cable = getCableWithId(cableGuid);

            if (cable == null)
            {
                return null;
            }

            saveCable(cable);

            return getMethodOfInstallation(cable);
        }

        /// <summary>
        /// Get all method of installation parameters
        /// </summary>
        /// <returns>An IMethodOfInstallation</returns>
        private IMethodOfInstallation getMethodOfInstallation(Cable cable)
        {
            // Builds the module's view of the cable's method of installation. Each user property
            // is converted by ModuleElectricalPropertyCreator. If two properties share a key, the
            // later one replaces the earlier instead of throwing.
            MethodOfInstallation methodOfInstallation = new MethodOfInstallation();

            foreach (ElectricalProperty property in cable.MethodOfInstallation.UserProperties)
            {
                if (methodOfInstallation.MoiProperties.ContainsKey(property.Key))
                {
                    methodOfInstallation.MoiProperties[property.Key] =
                        ModuleElectricalPropertyCreator.CreateModuleElectricalProperty(
                            property);
                }
                else
                {
                    methodOfInstallation.MoiProperties.Add(property.Key,
                        ModuleElectricalPropertyCreator.CreateModuleElectricalProperty(
                            property));
                }
            }


            // These three fields take the displayed text, not the raw values.
            methodOfInstallation.Description = cable.MethodOfInstallation.Description.DisplayedValue;
            methodOfInstallation.InstallationMethodNumber = cable.MethodOfInstallation.InstallationMethodNumber.DisplayedValue;

            methodOfInstallation.ReferenceMethod = cable.MethodOfInstallation.ReferenceMethod.DisplayedValue;
            //Handle Picture 
            try
            {
                // The picture key joins four fields of the parser's row with underscores. For
                // example, the values a, b, c and d give "a_b_c_d".
                var parser = new MoiKeyParser(cable.MethodOfInstallation);

                var pictureKey =
                       parser.RowValue.Element("LiveConductorType").Value + "_" +
                       parser.RowValue.Element("ReferenceDrawingCable").Value + "_" +
                       parser.RowValue.Element("ReferenceDrawingBackground").Value + "_" +
                       parser.RowValue.Element("ReferenceDrawingConduit").Value;
                methodOfInstallation.PictureKey = pictureKey;
            }
            catch (Exception)
            {
                // Any failure while building the key, such as a missing row element whose Value is
                // then read through null, gives an empty key rather than an error.
                methodOfInstallation.PictureKey = "";
            }



            return methodOfInstallation;
        }

        /// <summary>
        /// Loads, re-saves and projects the global inputs. It returns null when the cable cannot be
        /// loaded.
        /// </summary>
        public ICableGlobalInputs GetCableGlobalInputs(ISessionInfo sessionInfo, Guid cableGuid)
        {
            updateResourcesInstance(sessionInfo);

            Cable cable = getCableWithId(cableGuid);

            if (cable == null)
            {
                return null;
            }

            saveCable(cable);

            return getCableGlobalInputs(cable);
        }


        private ICableGlobalInputs getCableGlobalInputs(Cable cable)
        {

            return getCableGlobalInputsFromCable(cable);
        }

        private CableGlobalInputs getCableGlobalInputsFromCable(Cable cable)
        {

            // The collection initializer calls Add for each of the five entries, so two cable
            // properties with the same key would throw ArgumentException. The neutral/phase ratio
            // entry always starts at OneNeutralOneGround and is not read from the cable.
            return new CableGlobalInputs
            {
                CableGlobalInputsProperties = {
                    { 
                        cable.SystemEarthingArrangement.Key,
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty(cable.SystemEarthingArrangement)},
                    {
                        NeutralPhaseRatioEnumKey,
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty(
                                NeutralPhaseRatioEnumKey,
                                NeutralPhaseRatioEnum.OneNeutralOneGround)
                    },
                    {
                        cable.CsaMaxRequested.Key,
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty(cable.CsaMaxRequested)
                    },
                    {
                        cable.KUser.Key,
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty(cable.KUser)
                    },
                    {
                        cable.DeltaUMax.Key,
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty(cable.DeltaUMax)
                    },                                                          
                }
            };

        }


        /// <summary>
        /// Copies each entry's current displayed value onto the cable property with the same key.
        /// Entries whose key matches no property in the cable's collection are ignored, and cable
        /// properties with no entry stay unchanged.
        /// </summary>
        private void applyCableGlobalInputsToCable(ICableGlobalInputs CableGlobalInputs, Cable cable)
        {
            var propertyList =
               ElectricalPropertyHelper.GetElectricalPropertyCollection(
                   cable);

            foreach (var electricalProperty in propertyList)
            {
                if (CableGlobalInputs.CableGlobalInputsProperties.ContainsKey(electricalProperty.Key))
                {
                    electricalProperty.DisplayedValue =
                        CableGlobalInputs.CableGlobalInputsProperties[electricalProperty.Key].CurrentDisplayedValue;
                }
            }
        }

        /// <summary>
        /// Loads, re-saves and projects the load details. It returns null when the cable cannot be
        /// loaded.
        /// </summary>
        public ICableLoadDetails GetCableLoadDetails(ISessionInfo sessionInfo, Guid cableGuid)
        {
            updateResourcesInstance(sessionInfo);

            Cable cable = getCableWithId(cableGuid);

            if (cable == null)
            {
                return null;
            }
            saveCable(cable);

            return getCableLoadDetails(cable);
        }


        private ICableLoadDetails getCableLoadDetails(Cable cable)
        {
            return getCableLoadDetailsFromCable(cable);
        }

        private CableLoadDetails getCableLoadDetailsFromCable(Cable cable)
        {
            // LoadDetailEnumKey and LoadPowerKey exist only in this projection and start at kW and
            // "0". ComputeCable reads them back by these exact strings. The Vr entry offers the
            // authorized voltages from GetAvailableVoltageAsString as its choices.
            return new CableLoadDetails
            {
                CableLoadDetailsProperties = {
                    { 
                        cable.Polarity.Key,
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty(cable.Polarity)},
                    {
                        "LoadDetailEnumKey", 
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty("LoadDetailEnumKey", LoadDetailEnum.kW)
                    },
                    {
                        "LoadPowerKey",
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty("LoadPowerKey","0")
                    },
                    {
                        cable.Vr.Key,
                        ModuleElectricalPropertyCreator.CreateModuleElectricalProperty(
                            cable.Vr.Key,
                            cable.Vr.DisplayedValue, 
                            cable.Vr.ShortLabel, 
                            GetAvailableVoltageAsString())
                    },
                    {
                        cable.CosPhiRated.Key,
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty(cable.CosPhiRated)
                    },
                    
                    
                }
            };
        }


        /// <summary>
        /// Same key-matching copy as for the global inputs. The load-only keys have no cable
        /// property, so they are applied only by ComputeCable reading them directly.
        /// </summary>
        private void applyCableLoadDetailsToCable(ICableLoadDetails CableLoadDetails, Cable cable)
        {

            var propertyList =
               ElectricalPropertyHelper.GetElectricalPropertyCollection(
                   cable);

            foreach (var electricalProperty in propertyList)
            {
                if (CableLoadDetails.CableLoadDetailsProperties.ContainsKey(electricalProperty.Key))
                {
                    electricalProperty.DisplayedValue =
                        CableLoadDetails.CableLoadDetailsProperties[electricalProperty.Key].CurrentDisplayedValue;
                }
            }
        }


        /// <summary>
        /// Loads, re-saves and projects the cable details. It returns null when the cable cannot be
        /// loaded.
        /// </summary>
        public ICableDetails GetCableDetails(ISessionInfo sessionInfo, Guid cableGuid)
        {
            updateResourcesInstance(sessionInfo);

            Cable cable = getCableWithId(cableGuid);

            if (cable == null)
            {
                return null;
            }

            saveCable(cable);

            return getCableDetails(cable);
        }


        private ICableDetails getCableDetails(Cable cable)
        {
            return getCableDetailsFromCable(cable);
        }


        private CableDetails getCableDetailsFromCable(Cable cable)
        {
            // Six entries are built with Add, so a duplicate key among these cable properties
            // would throw when the projection is built.
            return new CableDetails
            {
                CableDetailsProperties = {
                    { 
                        cable.PEConductorType.Key,
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty(cable.PEConductorType)},
                    {
                        cable.NeutralConductorCore.Key,
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty(cable.NeutralConductorCore)
                    },
                    {
                        cable.PhaseConductorCore.Key,
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty(cable.PhaseConductorCore)
                    },
                    {
                        cable.PEConductorCore.Key,
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty(cable.PEConductorCore)
                    },
                    {
                        cable.Insulation.Key,
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty(cable.Insulation)
                    },
                     {
                        cable.Length.Key,
                        ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty(cable.Length)
                    }
                }
            };
        }


        /// <summary>
        /// Same key-matching copy as the other apply methods, using the CableDetails dictionary.
        /// </summary>
        private void applyCableDetailsToCable(ICableDetails cableDetails, Cable cable)
        {
            var propertyList =
               ElectricalPropertyHelper.GetElectricalPropertyCollection(
                   cable);

            foreach (var electricalProperty in propertyList)
            {
                if (cableDetails.CableDetailsProperties.ContainsKey(electricalProperty.Key))
                {
                    electricalProperty.DisplayedValue =
                        cableDetails.CableDetailsProperties[electricalProperty.Key].CurrentDisplayedValue;
                }
            }
        }

        /// <summary>
        /// Applies the three input projections to the stored cable, computes the phase current from
        /// the load, sizes every solution, and maps each result to a module result. The changed
        /// cable is not written back, so the stored files keep their earlier values.
        /// </summary>
        public Collection<ICableSolutionResult> ComputeCable(ISessionInfo sessionInfo, Guid cableGuid, ICableDetails cableDetails, ICableGlobalInputs cableGlobalInputs, ICableLoadDetails cableLoadDetails, int frequency)
        {
            // A missing cable returns null. If sizing fails, the result is an empty collection
            // instead.
            var returnedResultCollection = new Collection<ICableSolutionResult>();
            updateResourcesInstance(sessionInfo);

            Cable cable = getCableWithId(cableGuid);

            if (cable == null)
            {
                return null;
            }

            //Apply CableGlobalInputs
            applyCableGlobalInputsToCable(cableGlobalInputs, cable);
            // The order matters only where two projections hold the same key. The later apply call
            // overwrites the earlier value.
            applyCableDetailsToCable(cableDetails, cable);
            applyCableLoadDetailsToCable(cableLoadDetails, cable);

            CableSizingController cableSizingController = ElectricalEquipmentSizingFactory.Instance.CreateCableSizingController();

            CableSizingWishes wishes = new CableSizingWishes();

            wishes.CableToSize = cable;
            // Ratings are scaled against 50 Hz. For example, 60 gives 1.2 and 50 gives 1.0.
            wishes.FrequencyRatio = frequency / 50d;
            wishes.CosPhi = cable.CosPhiRated.Value;
            wishes.Polarity = cable.PolarityAsEnum;
            // The cable's requested value must be the exact name of a NeutralPhaseRatioEnum
            // member, otherwise Enum.Parse throws out of this method. The ratio offered in the
            // global inputs is not read here, except through any cable property it was applied to.
            wishes.PhaseNeutralRatio = (NeutralPhaseRatioEnum)Enum.Parse(typeof(NeutralPhaseRatioEnum), cable.NeutralPhaseCsaRequested.Value);

            //Get A for ISize
            LoadDetailEnum loadDetailEnumKey = (LoadDetailEnum)Enum.Parse(typeof(LoadDetailEnum), cableLoadDetails.CableLoadDetailsProperties["LoadDetailEnumKey"].CurrentDisplayedValue);
            // Both the enum name and the number come from the load details and are parsed with the
            // culture set at the start of the call. A missing key throws KeyNotFoundException, and
            // bad text throws a parse exception, neither of which is caught here.
            Double powerOrCurrentValueKey = Double.Parse(cableLoadDetails.CableLoadDetailsProperties["LoadPowerKey"].CurrentDisplayedValue);

            //Transform the powerOrCurrentValue in Watt, since all it's used in the GetPhaseCurrent method with power in watt.
            if (loadDetailEnumKey == LoadDetailEnum.kVA ||
                loadDetailEnumKey == LoadDetailEnum.kW)
            {
                // The value is scaled from kilo units. For example, 12.5 kW becomes 12500 before
                // GetPhaseCurrent. A value in A is passed through unchanged.
                powerOrCurrentValueKey = powerOrCurrentValueKey * 1000;
            }
            // The voltage and cosPhi come from the cable after the load details were applied, so
            // an edited Vr or CosPhiRated entry takes effect here.
            var iSize = GetPhaseCurrent(loadDetailEnumKey, powerOrCurrentValueKey, cable.PolarityAsEnum, cable.Vr.Value, cable.CosPhiRated.Value);

            // The neutral current is the cable's stored Iz, while the phase current is the one
            // just computed from the load.
            wishes.ISizeNeutral = cable.Iz.Value;
            wishes.ISizePhase = iSize;

            if (cableSizingController.SizeAllSolution(wishes))
            {
                foreach (var cableSolutionResult in cableSizingController.CableResultCollection)
                {
                    var moduleCableSolutionResult = new CableSolutionResult();

                    // ActiveConductorResult is read here before the null check further down, so
                    // each sizing result is expected to carry it.
                    moduleCableSolutionResult.CSAReferenceString = cableSolutionResult.ActiveConductorResult.CSAReferenceString;

                    // A solution is marked ByVoltageDrop only if its active conductor was enlarged
                    // for voltage drop. Otherwise it is marked ByAmpacity.
                    if (!cableSolutionResult.ActiveConductorResult.IsIncreasedForVoltageDrop)
                    {
                        moduleCableSolutionResult.SizingConstraint = (CableSizingConstraint.ByAmpacity).ToString();
                    }
                    else
                    {
                        moduleCableSolutionResult.SizingConstraint = (CableSizingConstraint.ByVoltageDrop).ToString();
                    }


                    //Set Specifics ComputeCable
                    if (cableSolutionResult.ActiveConductorResult != null)
                        moduleCableSolutionResult.RatedCurrent = cableSolutionResult.ActiveConductorResult.RealIz;
                    if (cableSolutionResult.PhaseConductorResult != null)
                    {
                        moduleCableSolutionResult.CableSize = cableSolutionResult.PhaseConductorResult.ConductorCrossSection;
                        moduleCableSolutionResult.CableNumber = cableSolutionResult.PhaseConductorResult.NumberOfConductor;
                    }
                    if (cableSolutionResult.NeutralConductorResult != null)
                    {
                        moduleCableSolutionResult.NeutralCableSize = cableSolutionResult.NeutralConductorResult.ConductorCrossSection;
                        moduleCableSolutionResult.NeutralCableNumber = cableSolutionResult.NeutralConductorResult.NumberOfConductor;
                    }

                    if (cableSolutionResult.PEConductorResult != null)
                    {
                        moduleCableSolutionResult.PECableSize = cableSolutionResult.PEConductorResult.ConductorCrossSection;
                        moduleCableSolutionResult.PECableNumber = cableSolutionResult.PEConductorResult.NumberOfConductor;
                    }
                    // If a solution has both PE and PEN results, the PEN values are assigned last
                    // and overwrite the PE ones in the same fields.
                    if (cableSolutionResult.PENConductorResult != null)
                    {
                        moduleCableSolutionResult.PECableSize = cableSolutionResult.PENConductorResult.ConductorCrossSection;
                        moduleCableSolutionResult.PECableNumber = cableSolutionResult.PENConductorResult.NumberOfConductor;
                    }

                    // Set Max Results
                    moduleCableSolutionResult.F1TempFactor = cableSolutionResult.ActiveConductorResult.F1;
                    // These factors and their references are copied as they are from the active
                    // conductor result.
                    moduleCableSolutionResult.F1TempFactorReference = cableSolutionResult.ActiveConductorResult.F1Reference;
                    moduleCableSolutionResult.F2TouchingFactor = cableSolutionResult.ActiveConductorResult.F2TouchingConductors;
                    moduleCableSolutionResult.F2TouchingFactorReference = cableSolutionResult.ActiveConductorResult.F2TouchingConductorsReference;
                    moduleCableSolutionResult.F3SoilFactor = cableSolutionResult.ActiveConductorResult.F3SoilThermalResistivity;
                    moduleCableSolutionResult.F3SoilFactorReference = cableSolutionResult.ActiveConductorResult.F3SoilThermalResistivityReference;
                    moduleCableSolutionResult.OverallFactor = cableSolutionResult.ActiveConductorResult.F;
                    
                    // These fields describe the cable as set up for this call and are the same for
                    // every solution.
                    moduleCableSolutionResult.Insulation = cable.Insulation.DisplayedValue;
                    moduleCableSolutionResult.Length = cable.Length.Value;
                    moduleCableSolutionResult.LoadType = cable.Polarity.DisplayedValue;
                    moduleCableSolutionResult.Material = cable.PhaseConductorCore.DisplayedValue;
                    moduleCableSolutionResult.RatedVoltage = cable.Vr.Value;

                    // The check runs on the same wishes, whose CableToSize is this cable. The drop
                    // is then read from the cable and not from the checker, so each solution
                    // reports the cable's value after its own check.
                    var voltageDropChecker = new VoltageDropCheckerForSizing(wishes, cableSolutionResult.PhaseConductorResult);
                    voltageDropChecker.CheckVoltageDrop(wishes.ISizePhase);
                    moduleCableSolutionResult.VoltageDrop = cable.VoltageDrop;

                    returnedResultCollection.Add(moduleCableSolutionResult);
                }
            }

            return returnedResultCollection;
        }

        /// <summary>
        /// Returns the phase current. For A, the value is taken as the current itself. For kW and
        /// kVA, a power in watts is first turned into an ElectricalPower using cosPhi, and its
        /// apparent power is converted to current for the given polarity and voltage. Any other
        /// enum value gives 0.
        /// </summary>
        private double GetPhaseCurrent(LoadDetailEnum loadDetailEnum, double powerOrCurrentValue, PolarityEnumeration polarity, double voltage, double cosPhiRated)
        {
            ElectricalPower electricalPower = new ElectricalPower();
            LoadToolsMethods.GetPhaseNumber(polarity);
            double iSize = 0;

            // The first switch builds the power from either apparent or active input. The second
            // switch then uses the apparent power for both kW and kVA.
            switch (loadDetailEnum)
            {
                case LoadDetailEnum.kVA:
                    electricalPower = ElectricalPower.CalculatePowerWithApparentCosphi(powerOrCurrentValue, cosPhiRated);
                    break;
                case LoadDetailEnum.kW:
                    electricalPower = ElectricalPower.CalculatePowerWithActiveCosphi(powerOrCurrentValue, cosPhiRated);
                    break;
                case LoadDetailEnum.A:
                    iSize = powerOrCurrentValue;
                    break;
                default:
                    break;
            }

            switch (loadDetailEnum)
            {
                case LoadDetailEnum.kW:
                case LoadDetailEnum.kVA:
                    iSize = BasicCalculations.CurrentFromSV(polarity, electricalPower.ApparentPower, voltage);
                    break;
                default:
                    break;
            }
            return iSize;
        }

        #region CableVoltageDrop

        /// <summary>
        /// Builds the default input form for a standalone voltage-drop calculation from a fresh
        /// cable, which is neither registered nor saved.
        /// </summary>
        public IVoltageDropInputsDetails GetVoltageDropInputsDetails(ISessionInfo sessionInfo)
        {
            updateResourcesInstance(sessionInfo);

            Cable cable = ElectricalComponentFactory.Instance.CreateCable();

            return getVoltageDropInputsDetails(cable);
        }


        private VoltageDropInputsDetails getVoltageDropInputsDetails(Cable cable)
        {
            VoltageDropInputsDetails voltageDropInputsDetails = new VoltageDropInputsDetails();

            // Each entry is added with Add, so every key must be unique.
            // ComputeVoltageDropForCable reads these same key strings back, including the
            // "ConductorArragementKey" spelling.
            voltageDropInputsDetails.VoltageDropInputsDetailProperties.Add("LengthKey",
                ModuleElectricalPropertyCreator.CreateModuleElectricalProperty("LengthKey", "5"));

            voltageDropInputsDetails.VoltageDropInputsDetailProperties.Add("NumberOfConductorPerPhaseKey",
               ModuleElectricalPropertyCreator.CreateModuleElectricalProperty("NumberOfConductorPerPhaseKey", "1"));

            // The cross-section starts empty, and an empty string fails Double.Parse. The caller
            // must fill it in, or the computation throws ArgumentException with this key.
            voltageDropInputsDetails.VoltageDropInputsDetailProperties.Add("PhaseCsamm2Key",
               ModuleElectricalPropertyCreator.CreateModuleElectricalProperty("PhaseCsamm2Key", ""));

            // The cable's method of installation must be a CableMethodOfInstallation. Otherwise
            // the cast gives null and the next line throws.
            var cableMethodOfInstallation = cable.MethodOfInstallation as CableMethodOfInstallation;
            var conductorArrangementTrefoilOrFlat =
                cableMethodOfInstallation.ConductorArrangementTrefoilOrFlat;

            // The choices are the displayed texts for Trefoil and Flat, and Flat is the default.
            // ComputeVoltageDropForCable maps the chosen text back to the enum name.
            voltageDropInputsDetails.VoltageDropInputsDetailProperties.Add(
                "ConductorArragementKey",
                ModuleElectricalPropertyCreator.CreateModuleElectricalProperty(
                    "ConductorArragementKey",
                    conductorArrangementTrefoilOrFlat.GetDisplayedValueFromValue(
                        JaldeMex.CustomerSoftware
                        .Kernel.ElectricalResources.CableConductorArrangement.Flat.ToString()),
                    "CableConductorArrangement",
                    new List<string>
                    {
                        conductorArrangementTrefoilOrFlat
                        .GetDisplayedValueFromValue(JaldeMex.CustomerSoftware
                        .Kernel.ElectricalResources.CableConductorArrangement.Trefoil.ToString()),
                        conductorArrangementTrefoilOrFlat
                        .GetDisplayedValueFromValue(JaldeMex.CustomerSoftware
                        .Kernel.ElectricalResources.CableConductorArrangement.Flat.ToString())
                    }));

            // Only 50 and 60 are offered. The computation divides the chosen value by 50 to get
            // the frequency ratio.
            voltageDropInputsDetails.VoltageDropInputsDetailProperties.Add("FrequencyKey",
                ModuleElectricalPropertyCreator.CreateModuleElectricalProperty("FrequencyKey",
                50.ToString(), "Frequency",
                new List<string> { 50.ToString(), 60.ToString() }));


            // LoadDetailEnumKey defaults to kW and LoadPowerKey to "0", which gives a zero current
            // and so no load unless changed.
            voltageDropInputsDetails.VoltageDropInputsDetailProperties.Add("LoadDetailEnumKey", ModuleElectricalPropertyCreator.CreateModuleElectricalProperty("LoadDetailEnumKey", LoadDetailEnum.kW));
            voltageDropInputsDetails.VoltageDropInputsDetailProperties.Add("LoadPowerKey", ModuleElectricalPropertyCreator.CreateModuleElectricalProperty("LoadPowerKey", "0"));
            voltageDropInputsDetails.VoltageDropInputsDetailProperties.Add("LoadVoltageKey", ModuleElectricalPropertyCreator.CreateModuleElectricalProperty(
                                    "LoadVoltageKey",
                                    cable.Vr.DisplayedValue,

                                    cable.Vr.ShortLabel,
                                    GetAvailableVoltageAsString()));
            voltageDropInputsDetails.VoltageDropInputsDetailProperties.Add("CosPhiKey", ModuleElectricalPropertyCreator
                            .CreateModuleElectricalProperty("CosPhiKey", cable.CosPhiRated.DisplayedValue));

            voltageDropInputsDetails.VoltageDropInputsDetailProperties.Add("InsulationKey",
                        ModuleElectricalPropertyCreator.CreateModuleElectricalProperty(
                            cable.Insulation, "InsulationKey"));
            voltageDropInputsDetails.VoltageDropInputsDetailProperties.Add("PolarityKey",
                        ModuleElectricalPropertyCreator.CreateModuleElectricalProperty(
                            cable.Polarity, "PolarityKey"));
            voltageDropInputsDetails.VoltageDropInputsDetailProperties.Add("PhaseConductorCoreKey",
                        ModuleElectricalPropertyCreator.CreateModuleElectricalProperty(
                            cable.PhaseConductorCore, "PhaseConductorCoreKey"));
            voltageDropInputsDetails.VoltageDropInputsDetailProperties.Add("PhaseConductorTypeKey",
               ModuleElectricalPropertyCreator.CreateModuleElectricalProperty(
                   cable.LiveConductorType, "PhaseConductorTypeKey"));
            return voltageDropInputsDetails;
        }

        /// <summary>
        /// Lists the authorized rated voltages as text for the drop-down choices. The arguments
        /// passed to the lookup are fixed.
        /// </summary>
        public List<string> GetAvailableVoltageAsString()
        {

            var stringList = new List<string>();

            foreach (
                Double voltage in
                    TransformerSearch.ReadListAuthorizedVrOfTransformer(
                        true, 50))
            {
                var voltageAsDouble = (Double)voltage;
                // Formatting with the current culture matches the Double.Parse calls that read the
                // chosen voltage back in the same culture. For example, 0.4 is shown as "0,4"
                // under a culture that uses a comma.
                string voltageAsString = voltageAsDouble.ToString(CultureInfo.CurrentCulture);
                stringList.Add(voltageAsString);
            }

            return stringList;
        }
        #endregion


        /// <summary>
        /// Computes one voltage drop from the form built by GetVoltageDropInputsDetails. It turns
        /// each displayed text back into a value, sets the impedance data and cross-section on a
        /// fresh ConductorResult, computes the phase current from the load, and passes both to the
        /// drop calculation.
        /// </summary>
        public double ComputeVoltageDropForCable(ISessionInfo sessionInfo, IVoltageDropInputsDetails voltageDropInputsDetails)
        {
            updateResourcesInstance(sessionInfo);
            ConductorResult conductorResult = CableSolutionFactory.Instance.CreateConductorResult();
            var cable = ElectricalComponentFactory.Instance.CreateCable();
            // The key tracks which input is being read, so that the catch below can name it. A
            // failure in the impedance update is reported under the last key set before it,
            // PhaseConductorCoreKey.
            string key = "";
            try
            {
                key = "FrequencyKey";
                // For example, a frequency of 60 gives a ratio of 1.2, the same scaling that
                // ComputeCable uses.
                Double frequencyRatio = Double.Parse(voltageDropInputsDetails.VoltageDropInputsDetailProperties["FrequencyKey"].CurrentDisplayedValue) / 50d;
                key = "LengthKey";
                Double cableLength = Double.Parse(voltageDropInputsDetails.VoltageDropInputsDetailProperties["LengthKey"].CurrentDisplayedValue);
                key = "ConductorArragementKey";
                StringCollectionElectricalProperty conductorArrangementAsProperty =
                    (cable.MethodOfInstallation as CableMethodOfInstallation)
                        .ConductorArrangementTrefoilOrFlat;

                string conductorArrangementKey = "";
                string conductorArrangementValue =
                    voltageDropInputsDetails.VoltageDropInputsDetailProperties[
                       "ConductorArragementKey"].CurrentDisplayedValue;

                // Finds the enum member whose displayed text equals the chosen text. If none
                // matches, the key stays empty and that empty string is passed on to the impedance
                // update.
                foreach (var volatge in Enum.GetValues(typeof(CableConductorArrangement)))
                {
                    if (conductorArrangementAsProperty.GetDisplayedValueFromValue(volatge.ToString()) ==
                        conductorArrangementValue)
                    {
                        conductorArrangementKey = volatge.ToString();
                        break;
                    }
                }

                key = "PhaseConductorTypeKey";
                // Each displayed text is mapped back to its stored value through the property's
                // value list. If the list is not a Dictionary<string,string>, the lookup throws
                // and is reported under the current key.
                string liveConductorType =
                    GetValueFromDisplayed(
                        cable.LiveConductorType.GetValueList() as Dictionary<string, string>,
                        voltageDropInputsDetails.VoltageDropInputsDetailProperties[
                        "PhaseConductorTypeKey"].CurrentDisplayedValue);
                key = "InsulationKey";
                string insulation =
                    GetValueFromDisplayed(
                        cable.Insulation.GetValueList() as Dictionary<string, string>,
                        voltageDropInputsDetails.VoltageDropInputsDetailProperties[
                        "InsulationKey"].CurrentDisplayedValue);
                key = "PhaseConductorCoreKey";
                string phaseConductorCore =
                    GetValueFromDisplayed(
                        cable.PhaseConductorCore.GetValueList() as Dictionary<string, string>,
                        voltageDropInputsDetails.VoltageDropInputsDetailProperties[
                        "PhaseConductorCoreKey"].CurrentDisplayedValue);

                // The impedance data is set before the cross-section and the conductor count
                // below, which are assigned as separate properties.
                conductorResult.UpdateDataForImpedanceAndReactance(frequencyRatio, phaseConductorCore, cableLength,
                    liveConductorType, conductorArrangementKey, insulation);

                key = "PhaseCsamm2Key";
                conductorResult.NormativeConductorSection =
                    Double.Parse(voltageDropInputsDetails.VoltageDropInputsDetailProperties[
                       "PhaseCsamm2Key"].CurrentDisplayedValue);
                key = "NumberOfConductorPerPhaseKey";
                conductorResult.NumberOfConductor =
                    Int32.Parse(
                        voltageDropInputsDetails.VoltageDropInputsDetailProperties[
                        "NumberOfConductorPerPhaseKey"].CurrentDisplayedValue);
                key = "PolarityKey";
                // The displayed polarity is mapped back to its value, which must be the name of a
                // PolarityEnumeration member. An empty match from GetValueFromDisplayed fails
                // Enum.Parse and is reported as PolarityKey.
                var polarity =
                    (PolarityEnumeration)
                        Enum.Parse(typeof(PolarityEnumeration),
                            GetValueFromDisplayed(
                                cable.Polarity.GetValueList() as Dictionary<string, string>,
                                voltageDropInputsDetails.VoltageDropInputsDetailProperties[
                                "PolarityKey"].CurrentDisplayedValue));
                key = "CosPhiKey";
                double cosPhi =
                    Double.Parse(voltageDropInputsDetails.VoltageDropInputsDetailProperties[
                        "CosPhiKey"].CurrentDisplayedValue);
                key = "LoadPowerKey";
                double.Parse(voltageDropInputsDetails.VoltageDropInputsDetailProperties[
                      "LoadPowerKey"].CurrentDisplayedValue);
                key = "LoadVoltageKey";
                // The same parsed voltage is used both for the phase current and for the drop
                // calculation.
                double loadVoltageAsKv =
                    Double.Parse(voltageDropInputsDetails.VoltageDropInputsDetailProperties[
                        "LoadVoltageKey"].CurrentDisplayedValue);
                key = "LoadDetailEnumKey";
                var loadDetailEnum =
                   (LoadDetailEnum)Enum.Parse(typeof(LoadDetailEnum),
                        voltageDropInputsDetails.VoltageDropInputsDetailProperties[
                        "LoadDetailEnumKey"].CurrentDisplayedValue);

                key = "LoadPowerKey";
                // The power is scaled from kilo units in the same way as in ComputeCable. For
                // example, "3" kW becomes 3000 W.
                var powerOrCurrentValue = Double.Parse(voltageDropInputsDetails.VoltageDropInputsDetailProperties["LoadPowerKey"].CurrentDisplayedValue);

                //Transform the powerOrCurrentValue in Watt, since all it's used in the GetPhaseCurrent method with power in watt.
                if (loadDetailEnum == LoadDetailEnum.kVA || loadDetailEnum == LoadDetailEnum.kW)
                {
                    powerOrCurrentValue = powerOrCurrentValue * 1000.0;
                }

                var iSize = GetPhaseCurrent(loadDetailEnum, powerOrCurrentValue, polarity, loadVoltageAsKv, cosPhi);


                // The drop and the current both use the user's polarity, cosPhi and load voltage.
                double voltageDrop =
                    VoltageDropCheckerForSizing.CalculateVoltageDrop(conductorResult, polarity,
                        cosPhi, iSize,
                        loadVoltageAsKv);

                return voltageDrop;
            }
            catch
            {
                // Every failure, whether a missing key, bad text or a calculation error, becomes
                // an ArgumentException whose message is the key that was being processed. The
                // original exception is not attached.
                throw new System.ArgumentException(key);
            }
        }

        /// <summary>
        /// A reverse lookup that returns the key of the first entry whose value equals the
        /// displayed text, or an empty string if none does. If two keys share a displayed text, the
        /// first in enumeration order wins. A null dictionary throws on enumeration.
        /// </summary>
        private string GetValueFromDisplayed(Dictionary<string, string> propertyDictionary,
            string propertyDisplayedValue)
        {
            var returnedString = "";
            foreach (var pair in propertyDictionary)
            {
                if (pair.Value == propertyDisplayedValue)
                {
                    returnedString = pair.Key;
                    break;
                }
            }

            return returnedString;
        }

        /// <summary>
        /// Plain settable holder for the values that Open and updateResourcesInstance read.
        /// CultureInfoString must be a valid culture name, and Path must name an existing file for
        /// Open to succeed.
        /// </summary>
        public class CableModulSessionInfo : ISessionInfo, IDatabaseInfo
        {
            #region ISessionInfo Members

            public string Path { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public string RegulationArea { get; set; }
            public string CultureInfoString { get; set; }

            #endregion

        }
    }
}
