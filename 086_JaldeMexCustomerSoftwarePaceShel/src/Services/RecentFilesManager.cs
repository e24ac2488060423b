/*
 * Keeps a most-recent-first list of file paths, capped at a maximum count, and stores it as an XML
 * list of full paths in a user data directory. One lazily created instance is reached through
 * Instance. The observable collection is mirrored by a dictionary from full path to index, which
 * Add, Remove and MoveFirst use to find entries, so UpdateFilesDictionary has to run after each
 * change to keep both in step. Changes that save copy the list and write it on a background
 * worker, with writes serialized by a static lock. Load rebuilds the list from disk with change
 * notification detached and then raises a single reset.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.Serialization;

using JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Services
{
   public class RecentFilesManager : INotifyPropertyChanged
   {
      /// <summary>
      /// Combined with the current directory to form the path of the stored list; Load and the save
      /// worker both read the name through Instance rather than through this object.
      /// </summary>
      private const string defaultFileName = "RecentFiles.xml";
      /// <summary>
      /// Static lock held by every save worker, so overlapping workers write the file one at a
      /// time.
      /// </summary>
      private static object locker = new object();

      private DirectoryInfo currentDirectory;
      private string fileName;
      private int maximumOfFiles;
      private readonly ObservableCollection<FileSystemInfo> files;
      private static RecentFilesManager instance;
      /// <summary>
      /// Maps each full path to its position in files; it is rebuilt in full by
      /// UpdateFilesDictionary and is only correct after that call follows a change.
      /// </summary>
      private readonly IDictionary<string, int> filesDictionary;
      /// <summary>
      /// Copy of files taken by the latest Save; each worker writes the copy current when it runs,
      /// so the last write holds the latest list.
      /// </summary>
      private List<FileSystemInfo> filesToSave;

      public DirectoryInfo CurrentDirectory
      {
         get
         {
            return currentDirectory;
         }
         set
         {
            currentDirectory = value;
         }
      }

      public string FileName
      {
         get
         {
            return fileName;
         }
         set
         {
            fileName = value;
         }
      }

      public int MaximumOfFiles
      {
         get 
         {
            return maximumOfFiles; 
         }
         set 
         {
            // Lowering the limit drops entries from the end, which holds the oldest, then rebuilds
            // the index and saves. Example: with 10 entries, setting 7 removes indices 9, 8 and 7.
            // Raising the limit changes no entries and does not save.
            if (maximumOfFiles != value)
            {
               maximumOfFiles = value;
               this.OnPropertyChanged(new PropertyChangedEventArgs("MaximumOfFiles"));
               if (files.Count > maximumOfFiles)
               {
                  while (files.Count > maximumOfFiles)
                  {
                     files.RemoveAt(files.Count - 1);
                  }
                  this.UpdateFilesDictionary();
                  Save();
               }
            }
         }
      }

      public static RecentFilesManager Instance
      {
         get
         {
            // The instance is created on first access, without taking the lock.
            if (instance == null)
            {
               instance = new RecentFilesManager();
            }
            return instance;
         }
      }

      public ICollection<FileSystemInfo> Files
      {
         get { return files; }
      }

      #region ctor
      private RecentFilesManager()
      {
         fileName = defaultFileName;
         UserData userData = UserData.GetApplicationData(true, false, true);
         currentDirectory = userData.Directory;
         maximumOfFiles = 10;
         files = new ObservableCollection<FileSystemInfo>();
         // Every change to the collection rebuilds the index and raises PropertyChanged for Files.
         files.CollectionChanged += new NotifyCollectionChangedEventHandler(files_CollectionChanged);
         this.filesDictionary = new Dictionary<string, int>();
      }
      
      /// <summary>
      /// Files the collection changed.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The e.</param>
      void files_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         this.UpdateFilesDictionary();
         if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs("Files"));
      }

      /// <summary>
      /// Builds an instance from another instance's directory, file name and limit plus a given
      /// list, and builds the index for that list at once.
      /// </summary>
      private RecentFilesManager(RecentFilesManager recentFilesManager, List<FileSystemInfo> files)
      {
         CurrentDirectory = recentFilesManager.CurrentDirectory;
         FileName = recentFilesManager.FileName;
         MaximumOfFiles = recentFilesManager.MaximumOfFiles;
         this.files = new ObservableCollection<FileSystemInfo>(files);
         this.files.CollectionChanged += new NotifyCollectionChangedEventHandler(files_CollectionChanged);
         this.filesDictionary = new Dictionary<string, int>();
         this.UpdateFilesDictionary();
      }
      #endregion

      /// <summary>
      /// Loads this instance.
      /// </summary>
      public void Load()
      {
         FileInfo fileInfo = new FileInfo(Path.Combine(currentDirectory.FullName, RecentFilesManager.Instance.FileName));

         if (fileInfo.Exists)
         {
            // Deserialize runs before Clear, so an IO, argument or XML failure caught below leaves
            // the current list unchanged.
            try
            {
               List<String> filesToDeserialize = new List<String>();
               try
               {
                  XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<string>));
                  // DTDs are rejected and no resolver is set, so the reader fetches no external
                  // references while parsing.
                  XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                  using (TextReader reader = new StreamReader(fileInfo.FullName))
                  using (XmlReader xmlReader = XmlReader.Create(reader, readerSettings))
                  {
                     // The as cast yields null if the stored root is not a string list; that case
                     // leaves the list empty after the Clear below.
                     filesToDeserialize = xmlSerializer.Deserialize(xmlReader) as List<string>;
                  }
               }
               catch (System.Runtime.Serialization.SerializationException)
               {
               }

               // The handler is detached so that clearing and re-adding do not rebuild the index
               // and raise Files once per item; a single Reset is sent after the handler is
               // attached again.
               files.CollectionChanged -= new NotifyCollectionChangedEventHandler(files_CollectionChanged);

               files.Clear();

               if (filesToDeserialize != null)
               {
                  foreach (string file in filesToDeserialize)
                  {
                     // Paths already listed are skipped; FileInfo has no equality of its own, so
                     // entries are compared by full path.
                     FileInfo item = new FileInfo(file);
                     if (!files.Any(listed => listed.FullName == item.FullName))
                     {
                        files.Add(item);
                     }
                  }

                  // The index is rebuilt here directly because the detached handler would not do
                  // it.
                  this.UpdateFilesDictionary();
               }

               files.CollectionChanged += new NotifyCollectionChangedEventHandler(files_CollectionChanged);

               // Called directly to raise Files once for the whole reload; it rebuilds the index a
               // second time.
               this.files_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            catch (IOException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (System.InvalidOperationException)
            {
            }
         }
      }

      /// <summary>
      /// Moves the first.
      /// </summary>
      /// <param name="index">The index.</param>
      public void MoveFirst(int index)
      {
         // Move brings the entry at index to the front and shifts the earlier ones down by one,
         // and its change event rebuilds the index. Example: A, B, C with index 2 becomes C, A, B.
         this.files.Move(index, 0);
         
         this.Save();
      }

      /// <summary>
      /// Adds the specified file.
      /// </summary>
      /// <param name="item">The item.</param>
      public void Add(FileSystemInfo item)
      {
         // Existing the file item
         if (filesDictionary.Keys.Contains(item.FullName))
         {
            // A known path is moved to the front rather than added twice. MoveFirst saves, and the
            // save at the end of Add starts a second worker.
            this.MoveFirst(filesDictionary[item.FullName]);
         }
         // Creating a new file item
         else
         {
            // At capacity, the last and oldest entries are dropped before inserting. Example: with a
            // limit of 10 and 10 entries, index 9 is removed and the list stays at 10.
            while (files.Count > 0 && files.Count >= MaximumOfFiles)
            {
               // The Count > 0 test ends the loop once the list is empty, so with a limit of zero
               // or less the new item is still inserted and the list holds one entry.
               files.RemoveAt(files.Count - 1);
            }

            files.Insert(0, item);
         }
         
         this.UpdateFilesDictionary();
         this.Save();
      }

      /// <summary>
      /// Removes the specified file.
      /// </summary>
      /// <param name="item">The item to remove.</param>
      public void Remove(FileSystemInfo item)
      {
         // Existing the file item
         if (filesDictionary.Keys.Contains(item.FullName))
         {
            // The dictionary value is the entry's position, so the entry is removed by index.
            files.RemoveAt(filesDictionary[item.FullName]);
            this.UpdateFilesDictionary();
            this.Save();
         }
      }

      /// <summary>
      /// Clears this instance.
      /// </summary>
      public void Clear()
      {
         // No save follows, so the stored file keeps the previous list until the next change that
         // saves.
         files.Clear();
         this.UpdateFilesDictionary();
      }

      /// <summary>
      /// Saves this instance.
      /// </summary>
      private void Save()
      {
         // A new worker is made for each save and disposed in its completion handler.
         BackgroundWorker saveWorker = new BackgroundWorker();
         saveWorker.DoWork += new DoWorkEventHandler(saveWorker_DoWork);
         saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.saveWorker_RunWorkerCompleted);
         // The copy is taken on the calling thread before the worker starts, so the worker never
         // enumerates the live collection, which may change in the meantime.
         filesToSave = new List<FileSystemInfo>(files);
         saveWorker.RunWorkerAsync();
      }

      void saveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         var bw = sender as BackgroundWorker;
         if (bw != null)
         {
            bw.Dispose();
         }
      }

      /// <summary>
      /// Saves the file.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs" /> instance containing the event data.</param>
      void saveWorker_DoWork(object sender, DoWorkEventArgs e)
      {
         // Workers started by quick successive saves all write the same file, so the lock keeps
         // their writes from interleaving.
         lock (locker)
         {
            try
            {
               FileInfo fileInfo = new FileInfo(Path.Combine(currentDirectory.FullName, RecentFilesManager.Instance.FileName));

               // The directory is created on the first save if it does not exist yet.
               if (!currentDirectory.Exists)
                  currentDirectory.Create();

               List<string> filesToSerialize = new List<string>();
               foreach (FileSystemInfo file in filesToSave)
               {
                  filesToSerialize.Add(file.FullName);
               }

               XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<string>));
               // False overwrites the file instead of appending, so each write holds the whole
               // list.
               using (TextWriter writer = new StreamWriter(fileInfo.FullName, false))
               {
                  xmlSerializer.Serialize(writer, filesToSerialize);
               }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
               // Avoid failure
            }
            catch (ArgumentException)
            {
            }
            catch (System.Security.SecurityException)
            {
            }
         }
      }

      /// <summary>
      /// Updates the files dictionary.
      /// </summary>
      private void UpdateFilesDictionary()
      {
         this.filesDictionary.Clear();

         // The counter advances only when a key is added, so a path that appears twice keeps the
         // index of its first occurrence.
         int i = 0;
         foreach (FileSystemInfo fileInfo in files)
         {
            if (!filesDictionary.ContainsKey(fileInfo.FullName))
            {
               filesDictionary.Add(fileInfo.FullName, i++);
            }
         }
      }

      #region INotifyPropertyChanged Members

      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged(PropertyChangedEventArgs e)
      {
         // A null argument is rejected before any subscriber is called.
         if (e == null)
         {
            throw new ArgumentNullException("e");
         }

         if (PropertyChanged != null)
            PropertyChanged(this, e);
      }

      #endregion
   }
}
