/*
 * Produces fake update notifications for test products and simulates downloading them.
 * GetTestUpdates picks a fixed set of update names from the product code and version, builds one
 * BrickUpdate per name and wraps each in a MultiPlatformUpdate that shares one static connection
 * object. The constructor derives title, dates, severity, package type, size and ID from the
 * product code and update name, and the explicit interface properties hand these values back.
 * Download reports Begin and twenty Progress steps paced by a registry-tuned delay, then writes a
 * file of DownloadSize filler bytes and reports End, or reports Exception on cancel or file
 * failure. Dispose releases the shared connection and the last file stream.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Threading;
using FlxDotNetClient;
using Microsoft.Win32;
using JaldeMex.RenravelBrick;

internal sealed class BrickUpdate : INotificationUpdate, INotification, IDisposable
{
   #region Fields

   /// <summary>
   /// Static, so every instance shares it: each GetTestUpdates call replaces it, and disposing any
   /// one instance disposes it and sets it to null for all of them.
   /// </summary>
   private static RenravelConnect m_RenravelConnect;

   /// <summary>
   /// Field initializers run before the constructor body, so any readonly value below that the
   /// constructor does not reassign keeps this default; for example a signed update keeps the
   /// download size of 123456789 bytes.
   /// </summary>
   private readonly string m_AdditionalInfoURL = StringTable.GetString62();
   private readonly DateTime m_AvailabilityDate = new DateTime(2015, 6, 1);
   private readonly string m_Description = StringTable.GetString63();
   private readonly DateTime m_ExpirationDate = new DateTime(2050, 1, 1);
   private bool m_Hidden;
   /// <summary>
   /// Shared counter read and incremented once per construction, even for products that replace it
   /// with a fixed base, so IDs of unknown products depend on how many updates were built earlier
   /// in the process.
   /// </summary>
   private static int m_IdBase = 100;
   private readonly int m_IdNumber;
   private Guid m_ProductCode;
   private readonly string m_ProductDisplayName = StringTable.GetString64();
   private readonly string m_ProductName = StringTable.GetString65();
   private readonly string m_ProductVersion = StringTable.GetString66();
   /// <summary>
   /// Holds the file opened by the last Download; it is closed after writing but kept here until
   /// Dispose.
   /// </summary>
   private FileStream m_Stream;
   private readonly SecurityType m_SecurityType = SecurityType.NotSigned;
   private readonly NotificationSeverity m_Severity = NotificationSeverity.Mandatory;
   private readonly string m_Title = StringTable.GetString67();
   private readonly string m_AdditionalInstallInstructions = StringTable.GetString68();
   private readonly bool m_AuthorizationRequired;
   private readonly string m_CalloutURL = StringTable.GetString69();
   private readonly bool m_DownloadPaused;
   /// <summary>
   /// Byte count that Download both reports as the total and writes to disk.
   /// </summary>
   private readonly long m_DownloadSize = 123456789L;
   private readonly string m_DownloadURL = StringTable.GetString70();
   private readonly bool m_ElevationRequired;
   private readonly string m_LocalDirectory = StringTable.GetString71();
   private readonly NotificationPackageType m_PackageType = NotificationPackageType.Msi;
   private readonly string m_SecondaryURL = StringTable.GetString72();
   private object m_UserData;

   #endregion Fields

   #region Constructors

   /// <summary>
   /// Three known product codes get fixed names and fixed ID bases; any other code gets "Unknown
   /// Product" and the counter value as its base. Version and update name are compared ignoring
   /// case here, unlike the case-sensitive checks in GetTestUpdates.
   /// </summary>
   public BrickUpdate(Guid productCode, string productVersion, string updateName)
   {
      int testUpdateSequenceNumber = m_IdBase++;

      if (productCode == Constants.ProductCodeFLM)
      {
         m_ProductName = StringTable.GetString73();
         testUpdateSequenceNumber = 99900;
      }
      else if (productCode == Constants.ProductCodeGuiUnitTestProduct1)
      {
         m_ProductName = StringTable.GetString74();
         testUpdateSequenceNumber = 99910;
      }
      else if (productCode == Constants.ProductCodeUnitTestProduct1)
      {
         m_ProductName = Constants.ProductNameUnitTestProduct1;
         testUpdateSequenceNumber = 99920;
      }
      else
      {
         m_ProductName = "Unknown Product";
      }

      // Only the FLM product with the table version and this exact update name gets the
      // hand-written values; any other FLM update name falls to the generated branch below.
      if (productCode == Constants.ProductCodeFLM &&
         productVersion.Equals(StringTable.GetString59(), StringComparison.InvariantCultureIgnoreCase) &&
         updateName.Equals(StringTable.GetString60(), StringComparison.InvariantCultureIgnoreCase))
      {
         m_ProductCode = productCode;
         m_ProductVersion = productVersion;
         m_ProductDisplayName = m_ProductName + " " + productVersion;
         m_Title = StringTable.GetString77();
         m_Description = StringTable.GetString79();
         m_AdditionalInstallInstructions = StringTable.GetString78();
         m_DownloadSize = 27384L;
         m_AvailabilityDate = new DateTime(2015, 7, 1);
         m_SecurityType = SecurityType.NotSigned;
         m_Severity = NotificationSeverity.SigneriCritical;
         m_PackageType = NotificationPackageType.Msi;
         m_IdNumber = testUpdateSequenceNumber;
      }
      else
      {
         m_ProductCode = productCode;
         m_ProductVersion = productVersion;
         m_ProductDisplayName = m_ProductName + ' ' + productVersion;
         string testUpdatePrefix = m_ProductName + " Test Update " + updateName;
         m_Title = testUpdatePrefix + " Title";
         m_AdditionalInstallInstructions = testUpdatePrefix + " Additional Install Instructions Go Here";
         m_AdditionalInfoURL = "http://Announcements.JaldeMex.com/" + testUpdatePrefix + " Additional Info URL";
         m_Description = testUpdatePrefix + " Description";
         // A substring match, so any name containing this table string becomes a signed, critical
         // EXE update that keeps the default download size and uses the bare sequence number as
         // its ID.
         if (updateName.Contains(StringTable.GetString48()))
         {
            m_AvailabilityDate = new DateTime(2015, 1, 1);
            m_SecurityType = SecurityType.Signed;
            m_Severity = NotificationSeverity.SigneriCritical;
            m_PackageType = NotificationPackageType.EXE;
            m_IdNumber = testUpdateSequenceNumber;
         }
         else
         {
            int testUpdateDay;
            // A name that does not parse leaves the day at 0, and the DateTime constructor then
            // throws ArgumentOutOfRangeException, as it does for a day above 31; generated names
            // must therefore be day numbers from 1 to 31.
            int.TryParse(updateName, out testUpdateDay);
            m_AvailabilityDate = new DateTime(2015, 5, testUpdateDay);
            m_SecurityType = SecurityType.NotSigned;
            m_Severity = NotificationSeverity.Mandatory;
            m_PackageType = NotificationPackageType.Msi;
            // Size grows with the day: day 12 gives 12 * 1024 * 111 = 1,363,968 bytes.
            m_DownloadSize = (int)(testUpdateDay * 1024 * 111);

            // The ID adds the day to the base: unit test product 1 with day 12 yields 99932, which
            // the ID property returns as text.
            m_IdNumber = testUpdateSequenceNumber + testUpdateDay;
         }
      }
   }

   #endregion Constructors

   #region Methods

   /// <summary>
   /// Accepts exactly three product and version pairs: four updates for each unit test product at
   /// ProductVersion_1_0, and two for FLM at its table version, with versions compared
   /// case-sensitively. Unit test product 1 at a version matching neither ProductVersion_1_0 nor
   /// one table string throws InvalidProductVersionException; every other unmatched combination
   /// throws InvalidProductCodeException. Each call creates a new shared connection, and all
   /// returned wrappers receive that same connection and a registry-based server location.
   /// </summary>
   internal static Collection<IRenravelUpdate> GetTestUpdates(Guid productCode, string productVersion)
   {
      m_RenravelConnect = new RenravelConnect();
      NotificationServer notificationServerLocation = NotificationServer.FromRegistry;
      var updateCollection = new Collection<IRenravelUpdate>();

      if (productCode == Constants.ProductCodeUnitTestProduct1 &&
         productVersion.Equals(Constants.ProductVersion_1_0, StringComparison.InvariantCulture))
      {
         // This name makes the constructor take its signed EXE branch, since the name contains its
         // own table string.
         BrickUpdate testUpdate = new BrickUpdate(productCode, productVersion, StringTable.GetString48());
         updateCollection.Add(new MultiPlatformUpdate(testUpdate, m_RenravelConnect, notificationServerLocation));

         testUpdate = new BrickUpdate(productCode, productVersion, StringTable.GetString49());
         updateCollection.Add(new MultiPlatformUpdate(testUpdate, m_RenravelConnect, notificationServerLocation));

         testUpdate = new BrickUpdate(productCode, productVersion, StringTable.GetString50());
         updateCollection.Add(new MultiPlatformUpdate(testUpdate, m_RenravelConnect, notificationServerLocation));

         testUpdate = new BrickUpdate(productCode, productVersion, StringTable.GetString51());
         updateCollection.Add(new MultiPlatformUpdate(testUpdate, m_RenravelConnect, notificationServerLocation));

      }
      else if (productCode == Constants.ProductCodeUnitTestProduct1 &&
          !productVersion.Equals(StringTable.GetString52(), StringComparison.InvariantCulture))
      {
         throw new InvalidProductVersionException("productVersion: " + productVersion + " is invalid.");
      }
      else if (productCode == Constants.ProductCodeGuiUnitTestProduct1 &&
         productVersion.Equals(Constants.ProductVersion_1_0, StringComparison.InvariantCulture))
      {
         BrickUpdate testUpdate = new BrickUpdate(productCode, productVersion, StringTable.GetString55());
         updateCollection.Add(new MultiPlatformUpdate(testUpdate, m_RenravelConnect, notificationServerLocation));

         testUpdate = new BrickUpdate(productCode, productVersion, StringTable.GetString56());
         updateCollection.Add(new MultiPlatformUpdate(testUpdate, m_RenravelConnect, notificationServerLocation));

         testUpdate = new BrickUpdate(productCode, productVersion, StringTable.GetString57());
         updateCollection.Add(new MultiPlatformUpdate(testUpdate, m_RenravelConnect, notificationServerLocation));

         testUpdate = new BrickUpdate(productCode, productVersion, StringTable.GetString58());
         updateCollection.Add(new MultiPlatformUpdate(testUpdate, m_RenravelConnect, notificationServerLocation));
      }
      else if (productCode == Constants.ProductCodeFLM &&
         productVersion.Equals(StringTable.GetString59(), StringComparison.InvariantCulture))
      {
         // This name together with the FLM version selects the constructor's hand-written branch.
         BrickUpdate testUpdate = new BrickUpdate(productCode, productVersion, StringTable.GetString60());
         updateCollection.Add(new MultiPlatformUpdate(testUpdate, m_RenravelConnect, notificationServerLocation));

         testUpdate = new BrickUpdate(productCode, productVersion, StringTable.GetString49());
         updateCollection.Add(new MultiPlatformUpdate(testUpdate, m_RenravelConnect, notificationServerLocation));
      }
      else
      {
         throw new InvalidProductCodeException(StringTable.GetString61() + productCode.ToString() + " is invalid.");
      }

      // This delay gives the callout thread time to create the AddList for the notification testing.
      // Otherwise the notification tests do not have a chance to test the CreateAddList method.
      Thread.Sleep(200);

      // No path returns an empty collection, because every accepted branch adds at least two
      // updates and every unmatched input throws.
      return updateCollection;
   }

   string INotification.AdditionalInfoURL
   {
      get
      {
         return m_AdditionalInfoURL;
      }
   }

   /// <summary>
   /// ToShortDateString formats with the current culture, so this text differs between machines
   /// with different locales.
   /// </summary>
   string INotification.AvailabilityDate
   {
      get
      {
         return m_AvailabilityDate.ToShortDateString();
      }
   }

   string INotification.Category
   {
      get
      {
         return "Test";
      }
   }

   string INotification.CompanyLogo
   {
      get
      {
         return "\\\\fileserver\\shares\\applications$\\renravel\\TestData\\ProductLogos\\CompanyLogo.png";
      }
   }

   string INotification.Description
   {
      get
      {
         return m_Description;
      }
   }

   string INotification.ExpirationDate
   {
      get
      {
         return m_ExpirationDate.ToShortDateString();
      }
   }

   bool INotification.Hidden
   {
      get
      {
         return m_Hidden;
      }
      set
      {
         m_Hidden = value;
      }
   }

   string INotification.ID
   {
      get
      {
         return m_IdNumber.ToString(CultureInfo.InvariantCulture);
      }
   }

   uint INotification.Index
   {
      get
      {
         throw new NotImplementedException();
      }
   }

   /// <summary>
   /// Guid.ToString gives the default hyphenated form, placed between two table strings.
   /// </summary>
   string INotification.ProductCode
   {
      get
      {
         return StringTable.GetString88() + m_ProductCode.ToString() + StringTable.GetString89();
      }
   }

   string INotification.ProductDisplayName
   {
      get
      {
         return m_ProductDisplayName;
      }
   }

   string INotification.ProductLogo
   {
      get
      {
         return "\\\\fileserver\\shares\\applications$\\renravel\\TestData\\ProductLogos\\ProductLogo.png";
      }
   }

   string INotification.ProductName
   {
      get
      {
         return m_ProductName;
      }
   }

   string INotification.ProductVersion
   {
      get
      {
         return m_ProductVersion;
      }
   }

   string INotification.PublicKey
   {
      get
      {
         throw new NotImplementedException();
      }
   }

   /// <summary>
   /// Returns the enum member name, for example NotSigned or Signed.
   /// </summary>
   string INotification.SecurityType
   {
      get
      {
         return m_SecurityType.ToString();
      }
   }

   /// <summary>
   /// Only the status is logged; count is not used.
   /// </summary>
   void INotification.SendStatusMessage(NotificationStatusType status, uint count)
   {
      Logger.LogInfo("INotification.SendStatusMessage - RenravelClient called the SendStatusMessage callback with " +
         status.ToString());
   }

   NotificationSeverity INotification.Severity
   {
      get
      {
         return m_Severity;
      }
   }

   string INotification.Title
   {
      get
      {
         return m_Title;
      }
   }

   string INotificationUpdate.AdditionalInstallInstructions
   {
      get
      {
         return m_AdditionalInstallInstructions;
      }
   }

   string INotificationUpdate.AuthenticationFailureMessage
   {
      get
      {
         throw new NotImplementedException();
      }
   }

   string INotificationUpdate.AuthenticationInformationURL
   {
      get
      {
         throw new NotImplementedException();
      }
   }

   string INotificationUpdate.AuthenticationQuestion
   {
      get
      {
         throw new NotImplementedException();
      }
   }

   bool INotificationUpdate.AuthorizationRequired
   {
      get
      {
         return m_AuthorizationRequired;
      }
   }

   string INotificationUpdate.CalloutURL
   {
      get
      {
         return m_CalloutURL;
      }
   }

   string INotificationUpdate.CommandLine
   {
      get
      {
         throw new NotImplementedException();
      }
   }

   string INotificationUpdate.DataLocation
   {
      get
      {
         throw new NotImplementedException();
      }
   }

   /// <summary>
   /// No network request is made and comm is not used; the file is produced locally. Statuses come
   /// in the order Begin, up to twenty Progress, then End; a cancel or a failure to create the file
   /// reports Exception instead of End, while a write failure reports Exception and then End. With
   /// a null delegate nothing is reported and the progress loop with its delays is skipped, but the
   /// file is still written.
   /// </summary>
   void INotificationUpdate.Download(string directory, string fileName,
      UpdateStatusDelegate statusDelegate, IComm comm)
   {
      long totalDownloadSize = m_DownloadSize;

      if (string.IsNullOrEmpty(fileName))
      {
         // The name defaults to the URL's last segment, for example "setup.msi" from a URL ending
         // in "/setup.msi"; a URL with no slash, or one ending in a slash, gets the fixed fallback
         // name.
         int lastIndex = m_DownloadURL.LastIndexOf("/", StringComparison.InvariantCultureIgnoreCase);
         if ((lastIndex >= 0) && (m_DownloadURL.Length > (lastIndex + 1)))
         {
            fileName = m_DownloadURL.Substring(lastIndex + 1);
         }
         else
         {
            fileName = "bogusname.msi";
         }
      }

      if (statusDelegate != null)
      {
         statusDelegate(NotificationUpdateStage.Begin,
            0, totalDownloadSize, this, null);
      }

      // We add a small delay here so that the progress bar test will pass.
      Thread.Sleep(50);

      // Seeded from the low 16 bits of the clock ticks, so only 65,536 distinct seeds are
      // possible.
      Random randomizer = new Random((int)(DateTime.Now.Ticks & 0x000000000000ffff));
      string notificationTickDuration = GetNotificationTick();
      double intValue;
      // A value that fails to parse under the current culture has one table string swapped for
      // another, in whichever direction applies, and is parsed once more; if that parse also
      // fails, intValue stays 0.
      if (!double.TryParse(notificationTickDuration, out intValue))
      {
         if (notificationTickDuration.Contains(StringTable.GetString93())) 
         {
            notificationTickDuration = notificationTickDuration.Replace(StringTable.GetString93(), StringTable.GetString94());
         }
         else if (notificationTickDuration.Contains(StringTable.GetString94()))
         {
            notificationTickDuration = notificationTickDuration.Replace(StringTable.GetString94(), StringTable.GetString93());
         }
         double.TryParse(notificationTickDuration, out intValue);
      }
      // The registry tick divides the per-step delay range in milliseconds: a tick of 0.5 gives
      // delays of 20 to 179, a tick of 10 gives 1 to 8, and a tick of 100 is clamped to 1 to 1,
      // since Random.Next excludes the upper bound.
      int shortestTestSleepTime = ((int)(10.0 / intValue));
      if (shortestTestSleepTime < 1)
      {
         shortestTestSleepTime = 1;
      }
      int longestTestSleepTime = ((int)(90.0 / intValue));
      if (longestTestSleepTime < 2)
      {
         longestTestSleepTime = 2;
      }

      int i;
      for (i = 0; i < 20 && statusDelegate != null; i++)
      {
         // Progress uses long arithmetic and reaches the full size on the last step: with
         // 1,363,968 bytes, step one reports 68,198 and step twenty reports 1,363,968.
         long downloadProgress = ((i + 1) * totalDownloadSize) / 20;

         NotificationUpdateStatus result =
            statusDelegate(NotificationUpdateStage.Progress, downloadProgress,
               totalDownloadSize, this, null);
         // On cancel, the Exception stage is reported at the current progress and the method throws
         // before any file is created.
         if (result == NotificationUpdateStatus.Cancel)
         {
            statusDelegate(NotificationUpdateStage.Exception,
               downloadProgress, totalDownloadSize, this, null);
            throw new DownloadCancelledException(StringTable.GetString95());
         }
         // Limit the random variations of the test so that it is more deterministic.
         Thread.Sleep(randomizer.Next(shortestTestSleepTime, longestTestSleepTime));
      }

      // Directory.CreateDirectory also creates any missing parent folders.
      if (!Directory.Exists(directory))
      {
         Logger.LogInfo("INotificationUpdate.Download - Creating test directory: " + directory + StringTable.GetString97());
         Directory.CreateDirectory(directory);
      }

      m_Stream = null;
      IOException exception = null;
      int retryConstant;
      // Only IOException is retried, up to 100 attempts 500 ms apart, about 50 seconds in all; any
      // other exception from the FileStream constructor leaves the method at once. FileMode.Create
      // truncates an existing file of the same name.
      for (retryConstant = 0; retryConstant < 100; retryConstant++)
      {  // FileShare.Read allows other processes to copy files to the directory, but not write to it.
         try
         {
            m_Stream = new FileStream(Path.Combine(directory, fileName), FileMode.Create,
                FileAccess.Write, FileShare.Read);
         }
         catch (IOException uae)
         {
            Logger.LogError("INotificationUpdate.Download - Ignoring exception in Try: " + uae.Message);
            exception = uae;
            Thread.Sleep(500);
            continue;
         }
         break;
      }

      // Every attempt failed: the Exception stage is reported with the last IOException and End is not sent.
      if (m_Stream == null)
      {
         if (statusDelegate != null)
         {
            statusDelegate(NotificationUpdateStage.Exception,
               0, totalDownloadSize, this, exception);
         }
         return;
      }

      try
      {
         // Writes DownloadSize bytes of one filler value, one byte per call, so the file length
         // equals the reported total.
         for (long j = 0; j < m_DownloadSize; j++)
         {
            m_Stream.WriteByte(0x0041);
         }
         m_Stream.Close();
      }
      catch (Exception e)
      {
         // Any failure while writing or closing is reported as the Exception stage with zero
         // progress, and the End stage below is still sent afterwards.
         Console.WriteLine("Download method exception " + e.Message);
         statusDelegate(NotificationUpdateStage.Exception,
            0, totalDownloadSize, this, e);
      }

      if (statusDelegate != null)
      {
         statusDelegate(NotificationUpdateStage.End,
            0, totalDownloadSize, this, null);
      }
   }

   /// <summary>
   /// Reads the tick from the 32-bit registry view of HKEY_LOCAL_MACHINE, so a 64-bit process sees
   /// the same redirected value a 32-bit one would. A missing key or value returns the table
   /// default unchanged, and any stored value type is turned into text with ToString.
   /// </summary>
   private string GetNotificationTick()
   {
      string notificationTickDuration = StringTable.GetString55(); //Default value if the registry is not pointing to a valid value.
      using (RegistryKey localRegistry = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
      {
         using (RegistryKey appKey = localRegistry.OpenSubKey(StringTable.GetString100(), false))
         {
            if (appKey != null)
            {
               notificationTickDuration =
                  appKey.GetValue(StringTable.GetString101(),
                     notificationTickDuration).ToString();
            }
         }
      }

      return notificationTickDuration;
   }

   /// <summary>
   /// The overloads without comm pass null, and DownloadAndExecute only downloads: nothing is run
   /// after the file is written.
   /// </summary>
   void INotificationUpdate.Download(string directory, string fileName,
      UpdateStatusDelegate statusDelegate)
   {
      ((INotificationUpdate)this).Download(directory, fileName, statusDelegate, null);
   }

   void INotificationUpdate.DownloadAndExecute(string directory, string fileName,
      UpdateStatusDelegate statusDelegate, IComm comm)
   {
      ((INotificationUpdate)this).Download(directory, fileName, statusDelegate, comm);
   }

   /// <summary>
   /// Goes through the four-argument DownloadAndExecute, which in turn calls the four-argument
   /// Download.
   /// </summary>
   void INotificationUpdate.DownloadAndExecute(string directory, string fileName,
      UpdateStatusDelegate statusDelegate)
   {
      ((INotificationUpdate)this).DownloadAndExecute(directory, fileName, statusDelegate, null);
   }

   bool INotificationUpdate.DownloadPaused
   {
      get
      {
         return m_DownloadPaused;
      }
   }

   long INotificationUpdate.DownloadSize
   {
      get
      {
         return m_DownloadSize;
      }
   }

   string INotificationUpdate.DownloadURL
   {
      get
      {
         return m_DownloadURL;
      }
   }

   bool INotificationUpdate.ElevationRequired
   {
      get
      {
         return m_ElevationRequired;
      }
   }

   string INotificationUpdate.LocalDirectory
   {
      get
      {
         return m_LocalDirectory;
      }
   }

   NotificationPackageType INotificationUpdate.PackageType
   {
      get
      {
         return m_PackageType;
      }
   }

   NotificationDownloadType INotificationUpdate.DownloadType
   {
      get
      {
         return NotificationDownloadType.IIS;
      }
   }

   void INotificationUpdate.ResumeDownload(UpdateStatusDelegate statusDelegate, IComm comm)
   {
      throw new NotImplementedException();
   }

   void INotificationUpdate.ResumeDownload(UpdateStatusDelegate statusDelegate)
   {
      throw new NotImplementedException();
   }

   string INotificationUpdate.SecondaryURL
   {
      get
      {
         return m_SecondaryURL;
      }
   }

   object INotificationUpdate.UserData
   {
      get
      {
         return m_UserData;
      }
      set
      {
         m_UserData = value;
      }
   }

   /// <summary>
   /// Disposing one instance releases the static connection that every instance shares, so it stays
   /// null until GetTestUpdates runs again, and it also releases this instance's last file stream.
   /// </summary>
   public void Dispose()
   {
      Dispose(true);
      GC.SuppressFinalize(this);
   }
   /// <summary>
   /// A false argument does nothing; the class declares no finalizer, so only the public Dispose
   /// calls this, always with true.
   /// </summary>
   protected void Dispose(bool disposing)
   {
      if (disposing)
      { 
         if(m_RenravelConnect != null)
         {
            m_RenravelConnect.Dispose();
            m_RenravelConnect = null;
         }

         if (m_Stream != null)
         {
            m_Stream.Dispose();
            m_Stream = null;
         }

      }
   }
   #endregion Methods

   /// <summary>
   /// Thrown only by unit tests.
   /// </summary>
   [Serializable]
   public sealed class DownloadCancelledException : Exception
   {
      #region Constructors

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="message">The exception message</param>
      public DownloadCancelledException(string message)
        : base(message)
      {
      }

      #endregion Constructors
   }
}
