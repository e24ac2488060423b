/*
 * Keeps one process-wide Access database open for the kernel and exposes the shared static cache
 * managers. The database file comes from the regulation area setting, falling back through parent
 * areas, or from a fixed path when areas are not supported. When the regulation area changes, the
 * handler closes the database, clears every cache and reopens it, and DatabaseOpened is raised
 * after each successful open. Query methods check their arguments, reopen the database if it was
 * closed, and pass the call to the IDatabase.
 */
using System;
using System.Collections.Generic;
using System.Data;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
  /// <summary>
  /// Class that encapsulates the database used in the SolutionBuilder
  /// </summary>
  public class RuntimeDatabaseManager : IDisposable
  {
    #region Fields

    /// <summary>
    /// Built during type initialization, so the first use of any static member also opens the
    /// database through the private constructor.
    /// </summary>
    private static readonly RuntimeDatabaseManager kernelManagerItem = new RuntimeDatabaseManager();

    /// <summary>
    /// Owned by this instance; it is closed and disposed only by Dispose(true), while Close and the
    /// switch methods close it and keep it for reopening.
    /// </summary>
    private readonly IDatabase database;

    //Database Object Caching
    private static readonly DataCacheManager databaseDataCatchManagerProperty = new DataCacheManager("Cache database request SRP", 100, 30, false);
    private static readonly ObjectCachManager objectCatchManagerProperty = new ObjectCachManager("Cache object SRP", 100, 100, false);
    private static readonly SolutionCacheManager solutionCachingManagerProperty = new SolutionCacheManager("Solution caching", 30, 100, false);
    private static readonly XDocumentCacheManager xDocumentCachingManagerProperty = new XDocumentCacheManager("XDocument caching", 10, 100, true);
    private static readonly XmlNodeCacheManager xmlNodeCachingManagerProperty = new XmlNodeCacheManager("XmlNode caching", 10, 3000, true);
    private static readonly XmlDocumentCacheManager xmlDocumentCachingManagerProperty = new XmlDocumentCacheManager("XmlDocument caching", 10, 100, true);

    private Boolean disposed;
    #endregion

    #region Table and column names

    /// <summary>
    /// Column names for query text; the capacitor and contactor tables use the same VoltageMin and
    /// VoltageMax column names.
    /// </summary>
    public const String CAPACITOR_CAPACITORBATTERYID = "CapacitorBatteryId";
    public const String CAPACITOR_RANGE = "Range";
    public const String CAPACITOR_FREQUENCY = "Frequency";
    public const String CAPACITOR_VOLTAGE_MIN = "VoltageMin";
    public const String CAPACITOR_VOLTAGE_MAX = "VoltageMax";
    public const String CAPACITOR_BATTERY_TYPE = "BatteryType";
    public const String CAPACITOR_ACCORD = "Accord";
    public const String CAPACITOR_QR_DECOMPOSED = "QrDecomposed";
    public const String CAPACITOR_STEP = "Step";
    public const String CAPACITOR_COMPENSATION_TYPE = "CompensationType";
    public const String CAPACITOR_SEPARATED_ENCLOSURE = "SeparatedEnclosure";
    public const String CAPACITOR_COMM_REF_WITHOUT_CB = "CommRefWithoutCB";
    public const String CAPACITOR_COMM_REF_WITH_CB = "CommRefWithCB";

    public const String CONTACTOR_TABLE = "Contactor";
    public const String CONTACTOR_CONTACTORID = "ContactorId";
    public const String CONTACTOR_DESIGNATION = "Designation";
    public const String CONTACTOR_CATEGORY = "Category";
    public const String CONTACTOR_RATING = "Rating";
    public const String CONTACTOR_VOLTAGEMIN = "VoltageMin";
    public const String CONTACTOR_VOLTAGEMAX = "VoltageMax";
    public const String CONTACTOR_INTERRUPTEDPOLES = "InterruptedPoles";

    #endregion

    #region Events

    /// <summary>
    /// The constructor's first Open runs before any handler can be attached, so subscribers only
    /// see later reopens from an area change or a switch method.
    /// </summary>
    public event EventHandler DatabaseOpened;

    #endregion

    #region Singleton

    /// <summary>
    /// Gets the kernel manager singleton.
    /// </summary>
    public static RuntimeDatabaseManager KernelManager { get { return kernelManagerItem; } }

    public static DataCacheManager DatabaseDataCatchManager { get { return databaseDataCatchManagerProperty; } }
    public static ObjectCachManager ObjectDataCatchManager { get { return objectCatchManagerProperty; } }
    public static SolutionCacheManager SolutionCachingManager { get { return solutionCachingManagerProperty; } }

    public static XDocumentCacheManager XDocumentCachingManager { get { return xDocumentCachingManagerProperty; } }
    public static XmlNodeCacheManager XmlNodeCachingManager { get { return xmlNodeCachingManagerProperty; } }
    public static XmlDocumentCacheManager XmlDocumentCachingManager { get { return xmlDocumentCachingManagerProperty; } }

    #endregion

    #region Properties

    public DatabaseInfo DatabaseInfo { get; private set; }

    #endregion

    #region Contructor
    /// <summary>
    /// Constructs a new instance.
    /// </summary>
    private RuntimeDatabaseManager()
    {
      // Open runs before the handler is attached, so the first open cannot be interrupted by an
      // area change raised through this handler.
      this.database = new AccessDatabase();

      this.Open();

      // Subscribe to regulation area setting change
      ElectricalResourcesResources.Instance.RegulationAreaChanged -= new EventHandler(this.Settings_RegulationAreaChanged);
      // Removing first leaves exactly one subscription, because delegates for the same instance
      // and method compare equal.
      ElectricalResourcesResources.Instance.RegulationAreaChanged += new EventHandler(this.Settings_RegulationAreaChanged);
    }
    #endregion

    #region IDisposable Methods
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The event unsubscription runs for either value of disposing, but the database and
    /// DatabaseInfo are released only when disposing is true; the disposed flag makes later calls
    /// do nothing.
    /// </summary>
    private void Dispose(Boolean disposing)
    {
      if (!this.disposed)
      {
        // Unsubscribe to regulation area setting change
        ElectricalResourcesResources.Instance.RegulationAreaChanged -= new EventHandler(this.Settings_RegulationAreaChanged);
        if (disposing)
        {
          this.DatabaseInfo = null;
          this.database.Close();
          this.database.Dispose();
        }
      }
      this.disposed = true;
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Switches only the database-request and solution caches; the object and XML caches keep their
    /// own CacheEnabled setting.
    /// </summary>
    public static void ChangeCachingState(Boolean newState)
    {
      databaseDataCatchManagerProperty.CacheEnabled = newState;
      solutionCachingManagerProperty.CacheEnabled = newState;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Closes the database.
    /// </summary>
    private void Close()
    {
      // DatabaseInfo is cleared after closing, so it stays null until the next Open sets it again.
      this.database.Close();
      this.DatabaseInfo = null;
    }

    /// <summary>
    /// Opens the database.
    /// </summary>
    private void Open()
    {
      String databaseFilename;
      // With regulation areas the file is found per area; otherwise the configured path is used as
      // it stands.
      if (ElectricalResourcesResources.Instance.IsRegulationAreaSupported)
      {
        databaseFilename = GetDatabaseFilename(ElectricalResourcesResources.Instance.RegulationAreaSetting);
      }
      else
      {
        databaseFilename = ElectricalResourcesResources.Instance.DatabasePath;
      }

      //open the database
      this.DatabaseInfo = this.database.Open(databaseFilename);

      // Raise event
      if (this.DatabaseOpened != null)
      {
        this.DatabaseOpened(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Looks for the file in the area's folder and, if it is missing, calls itself with the parent
    /// area. For example, if area A has no file but its parent B does, the path under B is
    /// returned. The search ends with FileNotFoundException when the parent chain reaches null.
    /// </summary>
    private static String GetDatabaseFilename(String regulationArea)
    {
      // Each level of the search indents the log once, and the finally block unindents it, so
      // nesting stays balanced even when the search throws.
      Logger.Indent();
      String databaseFilename = null;
      try
      {
      if (regulationArea == null)
      {
        throw new System.IO.FileNotFoundException("Unable to locate the database");
      }
      else
      {
        // Backslashes in the configured directory become the platform separator before the area
        // folder and file name are appended.
        databaseFilename = System.IO.Path.Combine((AbstractAssemblyResources.BinariesDirectory + Properties.Settings.Default.DatabaseFilePath).Replace('\\', System.IO.Path.DirectorySeparatorChar), System.IO.Path.Combine(regulationArea, Properties.Settings.Default.DatabaseFileName));
        if (!System.IO.File.Exists(databaseFilename))
        {
          databaseFilename = GetDatabaseFilename(RegulationAreaManager.GetParentRegulationArea(regulationArea));
        }
      }
      }
      finally
      {
        Logger.Unindent();
      }
      return databaseFilename;
    }

    /// <summary>
    /// Points the manager at the database under the fixed INTERNATIONALIEC folder. If that file is
    /// missing, the current database is already closed when the exception is thrown, so the next
    /// query reopens the regulation-area database through Open.
    /// </summary>
    public void SwitchToIntDbForTest()
    {
      if (this.database != null)
      {
        this.database.Close();
      }

      // This path is not passed through the backslash replacement used in GetDatabaseFilename.
      String databaseFilename = System.IO.Path.Combine(AbstractAssemblyResources.BinariesDirectory + Properties.Settings.Default.DatabaseFilePath, System.IO.Path.Combine("INTERNATIONALIEC", Properties.Settings.Default.DatabaseFileName));

      if (System.IO.File.Exists(databaseFilename))
      {
        //open the database
        this.DatabaseInfo = this.database.Open(databaseFilename);

        // Raise event
        if (this.DatabaseOpened != null)
        {
          this.DatabaseOpened(this, EventArgs.Empty);
        }
      }
      else
      {
        throw new System.IO.FileNotFoundException("Unable to locate the database");
      }
    }

    /// <summary>
    /// Switches back to the database of the current regulation area.
    /// </summary>
    public void SwitchToTstDb()
    {
      // DatabaseInfo is not cleared here; Open replaces it and raises DatabaseOpened.
      if (this.database != null)
      {
        this.database.Close();
      }

      //open the database
      this.Open();
    }
    #endregion
    #region Event Handlers

    /// <summary>
    /// Raised when the regulation area setting changes.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Settings_RegulationAreaChanged(Object sender, EventArgs e)
    {
      //close the database
      this.Close();

      // Results read from the old area's database must not be served for the new area
      BaseCacheManager.ClearAllCacheManager(true);

      // Reopen the database
      this.Open();
    }

    #endregion
    #region Query

    /// <summary>
    /// The parameter is built by the open IDatabase implementation, so it matches the provider that
    /// runs the queries.
    /// </summary>
    public IDbDataParameter CreateDBDataParameter(String name, object value)
    {
      return database.CreateDBDataParameter(name, value);
    }

    /// <summary>
    /// An empty query is rejected as well as a null one, while an empty parameter list is accepted
    /// for queries with no parameters.
    /// </summary>
    public object ExecuteQueryToScalar(String query, List<IDbDataParameter> parameters)
    {
      if (String.IsNullOrEmpty(query))
      {
        throw new ArgumentNullException("query");
      }
      if (parameters == null)
      {
        throw new ArgumentNullException("parameters");
      }
      // Reopens lazily, which also covers a switch method that closed the database and then failed
      // to open another one.
      if (!this.database.IsOpened)
      {
        this.Open();
      }
      return this.database.ExecuteQueryToScalar(query, parameters);
    }

    /// <summary>
    /// Executes a query and returns its result as a table.
    /// </summary>
    /// <param name="query">The query to execute.</param>
    /// <param name="parameters">The parameters of the query.</param>
    /// <returns>The table containing the requested information.</returns>
    public DataTable ExecuteQueryToDataTable(String query, List<IDbDataParameter> parameters)
    {
      if (String.IsNullOrEmpty(query))
      {
        throw new ArgumentNullException("query");
      }
      if (parameters == null)
      {
        throw new ArgumentNullException("parameters");
      }
      if (!this.database.IsOpened)
      {
        this.Open();
      }
      // The table is built by the IDatabase; this method only adds the argument checks and the
      // reopen.
      return this.database.ExecuteQueryToDataTable(query, parameters);
    }

    /// <summary>
    /// Same checks and reopen as the other query methods; the reader is handed straight to the
    /// caller.
    /// </summary>
    public IDataReader ExecuteQueryToDataReader(String query, List<IDbDataParameter> parameters)
    {
      if (String.IsNullOrEmpty(query))
      {
        throw new ArgumentNullException("query");
      }
      if (parameters == null)
      {
        throw new ArgumentNullException("parameters");
      }
      if (!this.database.IsOpened)
      {
        this.Open();
      }
      return this.database.ExecuteQueryToDataReader(query, parameters);
    }

    #endregion
  }
}
