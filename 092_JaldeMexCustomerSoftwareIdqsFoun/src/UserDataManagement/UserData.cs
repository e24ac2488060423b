using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Reflection;
using System.Threading;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement
{
    /// <summary>
    /// UserData management.
    /// </summary>
    public sealed class UserData
    {
        /// <summary>
        /// Folder name of the shared UserData
        /// </summary>
        private const string commonFolderName = "Common";

        /// <summary>
        /// Extension of the data stored in normal way
        /// </summary>
        private const string keyExtension = ".usd";

        /// <summary>
        /// Extension of the data stored in secured way
        /// </summary>
        private const string securedKeyExtension = ".susd";

        /// <summary>
        /// UserData identifier type
        /// </summary>
        private UserDataAccessType type;

        /// <summary>
        /// UserData type value
        /// </summary>
        public UserDataAccessType Type
        {
            get { return this.type; }
        }

        /// <summary>
        /// UserData folder path
        /// </summary>
        private DirectoryInfo directory;

        /// <summary>
        /// UserData folder path
        /// </summary>
        public DirectoryInfo Directory
        {
            get { return this.directory; }
        }


        #region constructors



        /// <summary>
        /// Retrieves UserData associated to the special folder.
        /// </summary>
        /// <param name="specialFolder">Special folder.</param>
        public UserData(Environment.SpecialFolder specialFolder)
        {
            this.type = UserDataAccessType.Public;
            this.directory = DefineDirectory(Environment.GetFolderPath(specialFolder), commonFolderName);
        }

        /// <summary>
        /// Retrieves UserData associated to the folder name (identifies application).
        /// </summary>
        /// <param name="specialFolder">Special folder.</param>
        /// <param name="key">Folder name (identifies application).</param>
        public UserData(Environment.SpecialFolder specialFolder, string key)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            ValidatePathFormat(key, true);

            this.type = UserDataAccessType.Private;
            this.directory = DefineDirectory(Environment.GetFolderPath(specialFolder), key);
        }


        /// <summary>
        /// Retrieves UserData associated to the folder path, creating the folder if missing.
        /// </summary>
        /// <param name="folderPath">Folder path.</param>
        /// <param name="type">UserData type.</param>
        private UserData(string folderPath, UserDataAccessType type)
        {
            if (String.IsNullOrEmpty(folderPath))
                throw new ArgumentNullException("folderPath");
            this.type = type;
            DirectoryInfo folder = new DirectoryInfo(folderPath);
            if (!folder.Exists)
            {
                folder.Create();
                folder.Refresh();
            }
            this.directory = folder;
        }

        #endregion constructors


        #region methods


        /// <summary>
        /// Returns true if the sub folder identified by the key exists, false otherwise.
        /// </summary>
        /// <param name="key">Sub folder.</param>
        public bool Contains(string key)
        {
            //folder is validated as a path
            ValidatePathFormat(key, true);

            string folderPath = Path.Combine(this.Directory.FullName, key);
            DirectoryInfo folder = new DirectoryInfo(folderPath);
            return folder.Exists;
        }


        /// <summary>
        /// Returns a boolean reporting the existence of the key.
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>True if the key identifies an existing data. False otherwise.</returns>
        /// <exception cref="System.ArgumentNullException">key</exception>
        /// <exception cref="System.FormatException">If key contains invalid characters</exception>
        public bool ContainsKey(string key)
        {
            //wildcards not allowed really here, but searched in the normal name,
            //because those keys are never stored this way
            ValidateKeyFormat(key, false);

            return this.ContainsKeyNormal(key) || this.ContainsKeySecured(key);
        }


        /// <summary>
        /// Retrieves the SUB UserData for the folder specified.
        /// </summary>
        /// <param name="key">Folder.</param>
        /// <exception cref="System.ArgumentNullException">key</exception>
        /// <exception cref="System.FormatException">If key contains invalid characters</exception>
        public UserData CreateSubUserData(string key)
        {
            if (String.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");

            string folderPath = Path.Combine(this.Directory.FullName, key);
            return new UserData(folderPath, this.Type);
        }


        /// <summary>
        /// Gets a list with the key names for all stored data.
        /// </summary>
        /// <returns>key names for all stored data</returns>
        /// <exception cref="JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement.UserDataException">Exceptions that explains internal details</exception>
        /// <exception cref="System.ArgumentNullException">key</exception>
        /// <exception cref="System.FormatException">If key contains invalid characters</exception>
        public IList<string> GetKeys()
        {
            return GetKeys("*");
        }


        /// <summary>
        /// Gets a list with the key names for the associated key, selected with the provided operator
        /// </summary>
        /// <param name="key">The key string used to filter</param>
        /// <param name="searchOperator">A SearchOperator value</param>
        /// <returns>key names for all stored data following the search criteria</returns>
        /// <exception cref="JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement.UserDataException">Exceptions that explains internal details</exception>
        /// <exception cref="System.ArgumentNullException">key</exception>
        /// <exception cref="System.FormatException">If key contains invalid characters</exception>
        public IList<string> GetKeys(string key, SearchOperator searchOperator)
        {
            string searchString;

            switch (searchOperator)
            {
                case SearchOperator.Contains:
                    searchString = String.Format(CultureInfo.InvariantCulture, "*{0}*", key);
                    break;

                case SearchOperator.Equals:
                    searchString = key;
                    break;

                case SearchOperator.StartsWith:
                    searchString = String.Format(CultureInfo.InvariantCulture, "{0}*", key);
                    break;

                case SearchOperator.EndsWith:
                    searchString = String.Format(CultureInfo.InvariantCulture, "*{0}", key);
                    break;

                case SearchOperator.Wildcards:
                    searchString = key;
                    break;

                default:
                    throw new NotSupportedException();
            }

            return GetKeys(searchString);
        }


        /// <summary>
        /// Gets a list with the key names of the current path, selecting them using wild cards
        /// </summary>
        /// <param name="key">The key string used to filter</param>
        /// <returns>key names for all stored data following the search criteria</returns>
        /// <exception cref="JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement.UserDataException">Exceptions that explains internal details</exception>
        /// <exception cref="System.ArgumentNullException">key</exception>
        /// <exception cref="System.FormatException">If key contains invalid characters</exception>
        public IList<string> GetKeys(string key)
        {
            ValidateKeyFormat(key, true);

            IList<string> keys = new List<string>();

            FileInfo[] files = this.Directory.GetFiles(String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, UserData.keyExtension));
            foreach (FileInfo file in files)
            {
                string filePath = file.Name.Remove(file.Name.Length - UserData.keyExtension.Length);
                if (!keys.Contains(filePath))
                    keys.Add(filePath);
            }

            files = this.Directory.GetFiles(String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, UserData.securedKeyExtension));
            foreach (FileInfo file in files)
            {
                string filePath = file.Name.Remove(file.Name.Length - UserData.securedKeyExtension.Length);
                if (!keys.Contains(filePath))
                    keys.Add(filePath);
            }

            return keys;
        }


        /// <summary>
        /// Retrieves all SUB UserData.
        /// </summary>
        public IList<UserData> GetUserData()
        {
            IList<UserData> userDatas = new List<UserData>();

            DirectoryInfo[] directories = this.Directory.GetDirectories();
            foreach (DirectoryInfo directory in directories)
            {
                UserData data = new UserData(directory.FullName, Type);
                userDatas.Add(data);
            }
            return userDatas;
        }


        /// <summary>
        /// Retrieves the SUB UserData for the folder specified.
        /// </summary>
        /// <param name="key">Folder.</param>
        /// <exception cref="System.ArgumentNullException">key</exception>
        /// <exception cref="System.FormatException">If key contains invalid characters</exception>
        public UserData GetUserData(string key)
        {
            string folderPath = Path.Combine(this.Directory.FullName, key);

            DirectoryInfo directory = new DirectoryInfo(folderPath);
            if (directory.Exists)
            {
                return new UserData(directory.FullName, Type);
            }
            return null;
        }


        /// <summary>
        /// Gets a list with the SUB UserData for the associated key, selected with the provided operator
        /// </summary>
        /// <param name="baseFolder">The folder in which perform the search</param>
        /// <param name="key">The key string used to filter</param>
        /// <param name="searchOperator">A SearchOperator value</param>
        /// <returns>list with he SUB UserData for the associated key, selected with the provided operator</returns>
        /// <exception cref="System.ArgumentNullException">key</exception>
        /// <exception cref="System.FormatException">If key contains invalid characters</exception>
        public IList<UserData> GetUserData(string baseFolder, string key, SearchOperator searchOperator)
        {
            string searchString;

            switch (searchOperator)
            {
                case SearchOperator.Contains:
                    searchString = String.Format(CultureInfo.InvariantCulture, "*{0}*", key);
                    break;

                case SearchOperator.Equals:
                    searchString = key;
                    break;

                case SearchOperator.StartsWith:
                    searchString = String.Format(CultureInfo.InvariantCulture, "{0}*", key);
                    break;

                case SearchOperator.EndsWith:
                    searchString = String.Format(CultureInfo.InvariantCulture, "*{0}", key);
                    break;

                case SearchOperator.Wildcards:
                    searchString = key;
                    break;

                default:
                    throw new NotSupportedException();
            }

            return GetUserData(baseFolder, searchString);
        }

        /// <summary>
        /// Retrieves the SUB UserData from the folder specified, following the search criteria.
        /// </summary>
        /// <param name="baseFolder">The folder name into which search.</param>
        /// <param name="key">The search criteria <see cref="System.IO.DirectoryInfo.GetDirectories(string)"/>.</param>
        /// <exception cref="System.ArgumentNullException">key</exception>
        /// <exception cref="System.FormatException">If key contains invalid characters</exception>
        public IList<UserData> GetUserData(string baseFolder, string key)
        {
            string baseFolderPath = Path.Combine(this.Directory.FullName, baseFolder);
            DirectoryInfo baseDirectory = new DirectoryInfo(baseFolderPath);
            if (!baseDirectory.Exists)
                return null;

            ValidateKeyFormat(key, true);

            IList<UserData> userDatas = new List<UserData>();
            DirectoryInfo[] directories = baseDirectory.GetDirectories(key);
            foreach (DirectoryInfo directory in directories)
            {
                UserData data = new UserData(directory.FullName, Type);
                userDatas.Add(data);
            }
            return userDatas;
        }


        /// <summary>
        /// Removes the UserData and UserModuleData associated to the key specified.
        /// </summary>
        /// <param name="key">UserData key.</param>
        public bool Remove(string key)
        {
            ValidateKeyFormat(key, false);
            bool removed = false;

            string mutexName = "MUTEX" + key;
            Mutex storingInstance = null;
            bool mutexMissing = false;
            bool createdNew = false;

            try
            {
                storingInstance = Mutex.OpenExisting(mutexName);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                mutexMissing = true;
            }

            if (mutexMissing)
            {
                storingInstance = new Mutex(true, mutexName, out createdNew);
            }

            if (!createdNew)
            {
                storingInstance.WaitOne();
            }

            try
            {
                string fullDataPath = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, keyExtension));
                if (File.Exists(fullDataPath))
                {
                    File.Delete(fullDataPath);
                    removed = true;
                }

                string fullDataPathSec = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, securedKeyExtension));
                if (File.Exists(fullDataPathSec))
                {
                    File.Delete(fullDataPathSec);
                    removed = true;
                }
            }
            finally
            {
                storingInstance.ReleaseMutex();
                storingInstance.Close();
            }
            return removed;
        }


        /// <summary>
        /// Store the file into the UserData. If the file is stored in normal way (non secure),
        /// the file is identified by its name
        /// </summary>
        /// <param name="file">File to store.</param>
        /// <param name="overwrite">Overwrite if files exists.</param>
        /// <returns>True if success.</returns>
        /// <exception cref="System.ArgumentNullException">file</exception>
        /// <exception cref="System.IO.FileNotFoundException">If file not exist</exception>
        public bool StoreFile(FileSystemInfo file, bool overwrite)
        {
            return StoreFile(file, false, overwrite);
        }


        /// <summary>
        /// Store the file into the UserData. If the file is stored in normal way (non secure),
        /// the file is identified by its name
        /// </summary>
        /// <param name="file">File to store.</param>
        /// <param name="secured">True if you want to store file in Secured way.</param>
        /// <param name="overwrite">Overwrite if files exists.</param>
        /// <returns>True if success.</returns>
        /// <exception cref="System.ArgumentNullException">file</exception>
        /// <exception cref="System.IO.FileNotFoundException">If file not exist</exception>
        public bool StoreFile(FileSystemInfo file, bool secured, bool overwrite)
        {
            if (file == null)
                throw new ArgumentNullException("file");

            file.Refresh();
            if (!file.Exists)
                throw new FileNotFoundException(
                    String.Format(CultureInfo.InvariantCulture, "File to store {0} not found", file.FullName));

            if (!overwrite && ContainsKey(file.Name))
                return false;


            string mutexName = "MUTEX" + file.Name;
            Mutex storingInstance = null;
            bool mutexMissing = false;
            bool createdNew = false;

            try
            {
                storingInstance = Mutex.OpenExisting(mutexName);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                mutexMissing = true;
            }

            if (mutexMissing)
            {
                storingInstance = new Mutex(true, mutexName, out createdNew);
            }

            if (!createdNew)
            {
                storingInstance.WaitOne();
            }

            try
            {
                string fullDataPath = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", file.Name, UserData.keyExtension));
                File.Copy(file.FullName, fullDataPath, overwrite);
                string fullDataPathSec = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", file.Name, securedKeyExtension));
                if (!secured && File.Exists(fullDataPathSec))
                    File.Delete(fullDataPathSec);

                if (secured)
                {
                    //crittography
                    if (EncryptionManagement.EncryptFile(fullDataPath, fullDataPathSec))
                    {
                        File.Delete(fullDataPath);
                    }
                    else
                    {
                        throw new UserDataException(String.Format(CultureInfo.InvariantCulture, "Problem while encrypting {0}", fullDataPath));
                    }
                }
            }
            finally
            {
                storingInstance.ReleaseMutex();
                storingInstance.Close();
            }

            return true;
        }


        /// <summary>
        /// Retrieves the file. If the file is stored in normal way (non secure),
        /// the file is stored with the name of the key, otherwise file name is restored.
        /// </summary>
        /// <param name="key">The key file data</param>
        /// <returns>The file</returns>
        /// <exception cref="System.ArgumentNullException">file</exception>
        /// <exception cref="JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement.UserDataException">Exceptions that explains internal details</exception>
        public FileInfo RetrieveFile(string key)
        {
            if (String.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");

            if (!ContainsKeyNormal(key) && !ContainsKeySecured(key))
                throw new KeyNotFoundException(
                    String.Format(CultureInfo.InvariantCulture, "Key {0} no present in the repository {1}", key, Directory.FullName));

            string mutexName = "MUTEX" + key;
            Mutex storingInstance = null;
            bool mutexMissing = false;
            bool createdNew = false;

            try
            {
                storingInstance = Mutex.OpenExisting(mutexName);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                mutexMissing = true;
            }

            if (mutexMissing)
            {
                storingInstance = new Mutex(true, mutexName, out createdNew);
            }

            if (!createdNew)
            {
                storingInstance.WaitOne();
            }

            try
            {
                if (ContainsKeyNormal(key))
                {
                    string fullDataPath = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, UserData.keyExtension));
                    string tmpFolderPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    DirectoryInfo tmpFolder = new DirectoryInfo(tmpFolderPath);
                    if (!tmpFolder.Exists)
                        tmpFolder.Create();
                    string tempFolderFile = Path.Combine(tmpFolderPath, key);

                    File.Copy(fullDataPath, tempFolderFile);

                    return new FileInfo(tempFolderFile);
                }

                string fullDataPathSec = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, securedKeyExtension));
                string fullDataPathTmp = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, ".temp"));
                if (EncryptionManagement.DecryptFile(fullDataPathSec, fullDataPathTmp))
                {
                    string tmpFolderPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    DirectoryInfo tmpFolder = new DirectoryInfo(tmpFolderPath);
                    if (!tmpFolder.Exists)
                        tmpFolder.Create();
                    string tempFolderFile = Path.Combine(tmpFolderPath, key);

                    File.Copy(fullDataPathTmp, tempFolderFile);
                    File.Delete(fullDataPathTmp);

                    return new FileInfo(tempFolderFile);
                }

                throw new UserDataException(String.Format(CultureInfo.InvariantCulture, "Problem while decrypting {0}", fullDataPathSec));
            }
            finally
            {
                storingInstance.ReleaseMutex();
                storingInstance.Close();
            }
        }


        /// <summary>
        /// Store UserData. If the data is stored in normal way (non secure),
        /// the id is considered the key name and data stored can be retrieved using file relative methods
        /// </summary>
        /// <typeparam name="T">Data type.</typeparam>
        /// <param name="data">UserData to store.</param>
        /// <param name="overwrite">Overwrite if data exists.</param>
        /// <returns>True if success.</returns>
        /// <exception cref="System.ArgumentNullException">If key or data are null</exception>
        /// <exception cref="JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement.UserDataException">Exceptions that explains internal details</exception>
        public bool Store<T>(string key, T data, bool overwrite)
        {
            return this.Store<T>(key, data, false, overwrite);
           
        }

        /// <summary>
        /// Store UserData. If the data is stored in normal way (non secure),
        /// the id is considered the key name and data stored can be retrieved using file relative methods
        /// </summary>
        /// <typeparam name="T">Data type.</typeparam>
        /// <param name="data">UserData to store.</param>
        /// <param name="secured">True if you want to store data in Secured way.</param>
        /// <param name="overwrite">Overwrite if data exists.</param>
        /// <returns>True if success.</returns>
        /// <exception cref="System.ArgumentNullException">If key or data are null</exception>
        /// <exception cref="JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement.UserDataException">Exceptions that explains internal details</exception>
        public bool Store<T>(string key, T data, bool secured, bool overwrite)
        {
            if (String.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");

            if (data == null)
                throw new ArgumentNullException("data");

            if (!data.GetType().IsSerializable)
                throw new UserDataException(String.Format(CultureInfo.InvariantCulture, "The data to store with key {0} are not serializable", key));


            //key
            ValidateKeyFormat(key, false);

            if (ContainsKey(key) && !overwrite)
                return false;

            Remove(key);

            string mutexName = "MUTEX" + key;
            Mutex storingInstance = null;
            bool mutexMissing = false;
            bool createdNew = false;

            try
            {
                storingInstance = Mutex.OpenExisting(mutexName);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                mutexMissing = true;
            }

            if (mutexMissing)
            {
                storingInstance = new Mutex(true, mutexName, out createdNew);
            }

            if (!createdNew)
            {
                storingInstance.WaitOne();
            }
            
            try
            {
                //serialization
                string fullDataPath = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, UserData.keyExtension));
                Stream stream = File.Open(fullDataPath, FileMode.Create);
                using (stream)
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter =
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    bFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                    bFormatter.Serialize(stream, data);
                    stream.Close();
                }

                if (secured)
                {
                    string fullDataPathSec = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, securedKeyExtension));
                    //crittography
                    if (EncryptionManagement.EncryptFile(fullDataPath, fullDataPathSec))
                    {
                        File.Delete(fullDataPath);
                    }
                    else
                    {
                        throw new UserDataException(String.Format(CultureInfo.InvariantCulture, "Problem while encrypting {0}", fullDataPath));
                    }
                }
            }
            finally
            {
                storingInstance.ReleaseMutex();
                storingInstance.Close();
            }

           
            return true;
        }


        /// <summary>
        /// Retrieves the UserData associated to the key specified.
        /// </summary>
        /// <typeparam name="T">UserData type.</typeparam>
        /// <param name="key">UserData key.</param>
        /// <returns>UserData.</returns>
        /// <exception cref="System.ArgumentNullException">key can not be null</exception>
        /// <exception cref="System.FormatException">If key contains invalid characters</exception>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException">The key has not been found in the repository</exception>
        /// <exception cref="JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement.UserDataException">Exceptions that explains internal details</exception>
        public T Retrieve<T>(string key)
        {
            if (String.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");

            ValidateKeyFormat(key, false);

            if (!ContainsKeyNormal(key) && !ContainsKeySecured(key))
                throw new KeyNotFoundException(
                    String.Format(CultureInfo.InvariantCulture, "Key {0} no present in the repository {1}", key, Directory.FullName));

            if (ContainsKeyNormal(key) && ContainsKeySecured(key))
                throw new UserDataException(
                   String.Format(CultureInfo.InvariantCulture, "Problem with the key {0} stored twice in normal and secured mode", key));

            string mutexName = "MUTEX" + key;
            Mutex storingInstance = null;
            bool mutexMissing = false;
            bool createdNew = false;

            try
            {
                storingInstance = Mutex.OpenExisting(mutexName);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                mutexMissing = true;
            }

            if (mutexMissing)
            {
                storingInstance = new Mutex(true, mutexName, out createdNew);
            }

            if (!createdNew)
            {
                storingInstance.WaitOne();
            }


            try
            {
                //deserialization
                if (ContainsKeyNormal(key))
                {
                    string fullDataPath = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, UserData.keyExtension));
                    Stream stream = File.Open(fullDataPath, FileMode.Open);
                    using (stream)
                    {
                        try
                        {
                            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                            bFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                            bFormatter.Binder = new DeserializationBinder();
                            T retVal = (T)bFormatter.Deserialize(stream);
                            stream.Close();
                            return retVal;
                        }
                        catch
                        {
                            return default(T);
                        }
                    }
                }

                string fullDataPathSec = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, securedKeyExtension));
                string fullDataPathTmp = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, ".temp"));

                if (EncryptionManagement.DecryptFile(fullDataPathSec, fullDataPathTmp))
                {
                    Stream stream = File.Open(fullDataPathTmp, FileMode.Open);
                    using (stream)
                    {
                        try
                        {
                            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                            bFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                            bFormatter.Binder = new DeserializationBinder();
                            T retVal = (T)bFormatter.Deserialize(stream);
                            stream.Close();

                            File.Delete(fullDataPathTmp);
                            return retVal;
                        }
                        catch
                        {
                            return default(T);
                        }
                    }
                }
                throw new UserDataException(String.Format(CultureInfo.InvariantCulture, "Problem while decrypting {0}", fullDataPathSec));
            }
            finally
            {
                storingInstance.ReleaseMutex();
                storingInstance.Close();
            }
        }


        /// <summary>
        /// Retrieves the UserData shared by the applications of the company.
        /// </summary>
        /// <param name="local">True for the user folders, false for the machine folders.</param>
        /// <param name="browsable">True for a folder browsable by the user.</param>
        /// <returns>The shared UserData.</returns>
        public static UserData GetSharedData(bool local, bool browsable)
        {
            if (!local && browsable)
            {
                string publicFolder = Environment.GetEnvironmentVariable("public");
                if (String.IsNullOrEmpty(publicFolder))
                    throw new NotImplementedException("Impossible to create a such UserData for this computer OS version");

                return new UserData(Path.Combine(publicFolder, Path.Combine(GetAssemblyCompanyAttribute(), commonFolderName)), UserDataAccessType.Public);
            }

            return new UserData(GetSpecialFolder(local, browsable));
        }


        /// <summary>
        /// Retrieves the UserData of the application, optionally for the version specified.
        /// </summary>
        /// <param name="local">True for the user folders, false for the machine folders.</param>
        /// <param name="browsable">True for a folder browsable by the user.</param>
        /// <param name="version">Application version, null for the version independent data.</param>
        /// <returns>The application UserData.</returns>
        public static UserData GetApplicationData(bool local, bool browsable, Version version)
        {
            string folderName;
            if (version != null)
                folderName = Path.Combine(GetAssemblyProductAttribute(), version.ToString());
            else
                folderName = GetAssemblyProductAttribute();

            if (!local && browsable)
            {
                string publicFolder = Environment.GetEnvironmentVariable("public");
                if (String.IsNullOrEmpty(publicFolder))
                    throw new NotImplementedException("Impossible to create a such UserData for this computer OS version");

                return new UserData(Path.Combine(publicFolder, Path.Combine(GetAssemblyCompanyAttribute(), folderName)), UserDataAccessType.Private);
            }

            return new UserData(GetSpecialFolder(local, browsable), folderName);
        }


        /// <summary>
        /// Retrieves the UserData of the application, optionally for the current version.
        /// </summary>
        /// <param name="local">True for the user folders, false for the machine folders.</param>
        /// <param name="browsable">True for a folder browsable by the user.</param>
        /// <param name="version">True for the data of the current application version.</param>
        /// <returns>The application UserData.</returns>
        public static UserData GetApplicationData(bool local, bool browsable, bool version)
        {
            if (version)
                return GetApplicationData(local, browsable, new Version(GetAssemblyVersionAttribute()));

            return GetApplicationData(local, browsable, (Version)null);
        }


        /// <summary>
        /// Gets the versions of the application having local UserData.
        /// </summary>
        /// <returns>The versions found.</returns>
        public static IList<Version> GetApplicationDataVersions()
        {
            List<Version> versions = new List<Version>();

            string folderPath = Path.Combine(Environment.GetFolderPath(GetSpecialFolder(true, false)), Path.Combine(GetAssemblyCompanyAttribute(), GetAssemblyProductAttribute()));
            DirectoryInfo folder = new DirectoryInfo(folderPath);
            if (folder.Exists)
            {
                foreach (DirectoryInfo versionFolder in folder.GetDirectories())
                {
                    try
                    {
                        Version version = new Version(versionFolder.Name);
                        versions.Add(version);
                    }
                    catch (ArgumentException)
                    {
                        //not a version folder
                    }
                    catch (FormatException)
                    {
                        //not a version folder
                    }
                }
            }
            return versions;
        }


        #endregion methods


        #region properties


        /// <summary>
        /// Gets UserData associated.
        /// </summary>
        /// <param name="key">The key associated to UserData.</param>
        public UserData this[string key]
        {
            get
            {
                return GetUserData(key);
            }
        }
        #endregion properties


        #region private methods


        /// <summary>
        /// Gets the company of the entry assembly.
        /// </summary>
        private static string GetAssemblyCompanyAttribute()
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            if (assembly == null)
                assembly = Assembly.GetExecutingAssembly();

            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true);
            if (attributes != null && attributes.Length > 0)
                return ((AssemblyCompanyAttribute)attributes[0]).Company;

            throw new UserDataException("Attribute AssemblyCompany not found");
        }


        /// <summary>
        /// Gets the product of the entry assembly.
        /// </summary>
        private static string GetAssemblyProductAttribute()
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            if (assembly == null)
                assembly = Assembly.GetExecutingAssembly();

            object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), true);
            if (attributes != null && attributes.Length > 0)
                return ((AssemblyProductAttribute)attributes[0]).Product;

            throw new UserDataException("Attribute AssemblyProduct not found");
        }


        /// <summary>
        /// Gets the version of the entry assembly.
        /// </summary>
        private static string GetAssemblyVersionAttribute()
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            if (assembly == null)
                assembly = Assembly.GetExecutingAssembly();

            Version version = assembly.GetName().Version;
            if (version == null)
                throw new UserDataException("Attribute AssemblyVersion not found");

            return version.ToString();
        }


        /// <summary>
        /// Gets the company folder for the key, creating it if missing.
        /// </summary>
        /// <param name="baseFolder">Base folder path.</param>
        /// <param name="key">Folder name.</param>
        private static DirectoryInfo DefineDirectory(string baseFolder, string key)
        {
            string company = GetAssemblyCompanyAttribute();
            string folderPath = Path.Combine(baseFolder, Path.Combine(company, key));
            DirectoryInfo folder = new DirectoryInfo(folderPath);
            if (!folder.Exists)
            {
                folder.Create();
                folder.Refresh();
            }
            return folder;
        }


        /// <summary>
        /// Gets the special folder for the requested scope.
        /// </summary>
        /// <param name="local">True for the user folders, false for the machine folders.</param>
        /// <param name="browsable">True for a folder browsable by the user.</param>
        private static Environment.SpecialFolder GetSpecialFolder(bool local, bool browsable)
        {
            if (local)
            {
                if (browsable)
                    return Environment.SpecialFolder.Personal;

                return Environment.SpecialFolder.LocalApplicationData;
            }

            if (browsable)
                throw new NotImplementedException("Not implemented for Not local and browsable");

            return Environment.SpecialFolder.CommonApplicationData;
        }


        /// <summary>
        /// Returns true if the key is stored in normal way.
        /// </summary>
        private bool ContainsKeyNormal(string key)
        {
            string fullDataPath = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, keyExtension));
            return File.Exists(fullDataPath);
        }


        /// <summary>
        /// Returns true if the key is stored in secured way.
        /// </summary>
        private bool ContainsKeySecured(string key)
        {
            string fullDataPathSec = Path.Combine(this.Directory.FullName, String.Format(CultureInfo.InvariantCulture, "{0}{1}", key, securedKeyExtension));
            return File.Exists(fullDataPathSec);
        }


        /// <summary>
        /// Checks that the path contains no invalid character.
        /// </summary>
        /// <param name="path">Path to check.</param>
        /// <param name="acceptFolderSeparator">True if the directory separator is allowed.</param>
        /// <exception cref="System.FormatException">If path contains invalid characters</exception>
        private static void ValidatePathFormat(string path, bool acceptFolderSeparator)
        {
            char[] invalidChars = Path.GetInvalidFileNameChars();
            foreach (char invalidChar in invalidChars)
            {
                if (acceptFolderSeparator && invalidChar == Path.DirectorySeparatorChar)
                    continue;

                if (path.Contains(invalidChar.ToString(CultureInfo.InvariantCulture)))
                    throw new FormatException(String.Format(CultureInfo.InvariantCulture, "Path {0} contains invalid character", path));
            }
        }


        /// <summary>
        /// Checks that the key contains no invalid character.
        /// </summary>
        /// <param name="key">Key to check.</param>
        /// <param name="acceptWildCards">True if wild cards are allowed.</param>
        /// <exception cref="System.FormatException">If key contains invalid characters</exception>
        private static void ValidateKeyFormat(string key, bool acceptWildCards)
        {
            char[] invalidChars = Path.GetInvalidFileNameChars();
            foreach (char invalidChar in invalidChars)
            {
                if (key.Contains(invalidChar.ToString(CultureInfo.InvariantCulture)))
                {
                    if (invalidChar == Path.DirectorySeparatorChar)
                        throw new FormatException(String.Format(CultureInfo.InvariantCulture, "Key {0} contains directory separator char", key));

                    if (!acceptWildCards)
                        throw new FormatException(String.Format(CultureInfo.InvariantCulture, "Key {0} contains invalid character", key));
                }
            }
        }

        #endregion private methods


    }



}
