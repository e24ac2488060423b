using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using Microsoft.Jet.OLEDB;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
  /// <summary>
  /// The Access (.mdb) catalogue database, reached through the ADO.NET provider registered in
  /// DbProviderFactories under the OLE DB invariant name, else through the Access stand-in
  /// (stubs/Microsoft.Jet.OLEDB). Queries use positional ? markers, bound in the order of their
  /// parameters.
  /// </summary>
  public class AccessDatabase : IDatabase
  {
    private const String ProviderInvariantName = "System.Data.OleDb";

    private DbProviderFactory factory;

    private DbConnection connection;

    private DbProviderFactory Factory
    {
      get { return this.factory ?? (this.factory = DbProviderFactories.TryGetFactory(ProviderInvariantName, out DbProviderFactory registered) ? registered : JetFactory.Instance); }
    }

    public Boolean IsOpened
    {
      get { return this.connection != null && this.connection.State == ConnectionState.Open; }
    }

    /// <summary>
    /// Opens the database file, closing any database opened before.
    /// </summary>
    public DatabaseInfo Open(String databaseFilename)
    {
      this.Close();
      this.factory = null;

      DbConnectionStringBuilder builder = this.Factory.CreateConnectionStringBuilder() ?? new DbConnectionStringBuilder();
      builder["Provider"] = "Microsoft.Jet.OLEDB.4.0";
      builder["Data Source"] = databaseFilename;
      builder["User Id"] = ElectricalResourcesResources.Instance.DatabaseUserID;
      builder["Jet OLEDB:Database Password"] = ElectricalResourcesResources.Instance.DatabasePassword;

      DbConnection newConnection = this.Factory.CreateConnection();
      newConnection.ConnectionString = builder.ConnectionString;
      newConnection.Open();
      this.connection = newConnection;

      return new DatabaseInfo(databaseFilename);
    }

    public void Close()
    {
      if (this.connection != null)
      {
        this.connection.Dispose();
        this.connection = null;
      }
    }

    public void Dispose()
    {
      this.Close();
    }

    /// <summary>
    /// The parameter is named "@" + name: queries that write its name in place of a ? marker
    /// ("Sr = @ratingParameter") then name no column, even where the name is a column's.
    /// </summary>
    public IDbDataParameter CreateDBDataParameter(String name, object value)
    {
      DbParameter parameter = this.Factory.CreateParameter();
      parameter.ParameterName = "@" + name;
      parameter.Value = value ?? DBNull.Value;
      return parameter;
    }

    public object ExecuteQueryToScalar(String query, List<IDbDataParameter> parameters)
    {
      using (DbCommand command = this.CreateCommand(query, parameters))
      {
        try
        {
          return command.ExecuteScalar();
        }
        finally
        {
          // A parameter belongs to one command at a time; freeing it lets callers reuse it.
          command.Parameters.Clear();
        }
      }
    }

    public DataTable ExecuteQueryToDataTable(String query, List<IDbDataParameter> parameters)
    {
      using (DbCommand command = this.CreateCommand(query, parameters))
      {
        try
        {
          DataTable table = new DataTable();
          table.Locale = System.Globalization.CultureInfo.InvariantCulture;
          using (DbDataReader reader = command.ExecuteReader())
          {
            table.Load(reader);
          }
          return table;
        }
        finally
        {
          command.Parameters.Clear();
        }
      }
    }

    public IDataReader ExecuteQueryToDataReader(String query, List<IDbDataParameter> parameters)
    {
      return this.CreateCommand(query, parameters).ExecuteReader();
    }

    private DbCommand CreateCommand(String query, List<IDbDataParameter> parameters)
    {
      if (!this.IsOpened)
      {
        throw new NoDatabaseOpenedRuntimeDataException("No database is opened");
      }

      DbCommand command = this.connection.CreateCommand();
      command.CommandText = query;
      foreach (IDbDataParameter parameter in parameters)
      {
        command.Parameters.Add(parameter);
      }
      return command;
    }
  }
}
