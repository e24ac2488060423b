using System;
using System.Collections.Generic;
using System.Data;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
  /// <summary>
  /// A catalogue database that RuntimeDatabaseManager opens and queries.
  /// </summary>
  public interface IDatabase : IDisposable
  {
    Boolean IsOpened { get; }

    DatabaseInfo Open(String databaseFilename);

    void Close();

    IDbDataParameter CreateDBDataParameter(String name, object value);

    object ExecuteQueryToScalar(String query, List<IDbDataParameter> parameters);

    DataTable ExecuteQueryToDataTable(String query, List<IDbDataParameter> parameters);

    IDataReader ExecuteQueryToDataReader(String query, List<IDbDataParameter> parameters);
  }
}
