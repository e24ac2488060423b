// Stand-in for a Jet OLE DB connection: opens the "Data Source" of an OLE DB connection string. A file
// that is an SQLite database is opened as it is; any other file is read as the SQL script of the
// catalogue and run into a database in memory. Text columns of the script's tables compare without
// case, as Jet's do. The Jet functions and operators that SQLite lacks are added to the connection.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using Microsoft.Data.Sqlite;

namespace Microsoft.Jet.OLEDB
{
  public sealed class JetConnection : DbConnection
  {
    private SqliteConnection sqlite;

    public override string ConnectionString { get; set; }

    public override string Database { get { return string.Empty; } }

    public override string DataSource { get { return new DbConnectionStringBuilder { ConnectionString = this.ConnectionString }["Data Source"] as string; } }

    public override string ServerVersion { get { return "4.0"; } }

    public override ConnectionState State { get { return this.sqlite == null ? ConnectionState.Closed : this.sqlite.State; } }

    /// <summary>The columns of each table: a bare name in a query is a column of its tables before it is a parameter.</summary>
    internal Dictionary<string, HashSet<string>> Tables { get; private set; }

    internal SqliteConnection Sqlite { get { return this.sqlite; } }

    public override void Open()
    {
      string file = this.DataSource;
      if (!File.Exists(file))
      {
        throw new FileNotFoundException("Could not find file '" + file + "'.", file);
      }

      byte[] head = new byte[16];
      using (FileStream stream = File.OpenRead(file))
      {
        stream.Read(head, 0, head.Length);
      }

      SqliteConnection connection;
      if (Encoding.ASCII.GetString(head) == "SQLite format 3\0")
      {
        connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Mode = SqliteOpenMode.ReadOnly }.ToString());
        connection.Open();
      }
      else
      {
        connection = new SqliteConnection("Data Source=:memory:");
        connection.Open();
        string script = Regex.Replace(File.ReadAllText(file), @"\bTEXT\b(?=\s*[,)])", "TEXT COLLATE NOCASE", RegexOptions.IgnoreCase);
        using (SqliteCommand command = connection.CreateCommand())
        {
          command.CommandText = script;
          command.ExecuteNonQuery();
        }
      }

      AddJetFunctions(connection);
      this.Tables = ReadTables(connection);
      this.sqlite = connection;
    }

    public override void Close()
    {
      if (this.sqlite != null)
      {
        this.sqlite.Dispose();
        this.sqlite = null;
      }
    }

    public override void ChangeDatabase(string databaseName)
    {
      throw new NotSupportedException();
    }

    protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
    {
      throw new NotSupportedException();
    }

    protected override DbCommand CreateDbCommand()
    {
      return new JetCommand { Connection = this };
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.Close();
      }
      base.Dispose(disposing);
    }

    private static Dictionary<string, HashSet<string>> ReadTables(SqliteConnection connection)
    {
      Dictionary<string, HashSet<string>> tables = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
      using (SqliteCommand command = connection.CreateCommand())
      {
        command.CommandText = "SELECT m.name, p.name FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type IN ('table', 'view')";
        using (SqliteDataReader reader = command.ExecuteReader())
        {
          while (reader.Read())
          {
            HashSet<string> columns;
            if (!tables.TryGetValue(reader.GetString(0), out columns))
            {
              tables.Add(reader.GetString(0), columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase));
            }
            columns.Add(reader.GetString(1));
          }
        }
      }
      return tables;
    }

    /// <summary>Jet's truth: any number but 0 is true, and True is -1.</summary>
    internal static bool IsTrue(object value)
    {
      return value != null && value != DBNull.Value && Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
    }

    private static void AddJetFunctions(SqliteConnection connection)
    {
      connection.CreateFunction("JETPOW", (double? x, double? y) => x.HasValue && y.HasValue ? Math.Pow(x.Value, y.Value) : (double?)null);
      connection.CreateFunction("CDBL", (object x) => Convert.ToDouble(x, CultureInfo.InvariantCulture));
      connection.CreateFunction("CBOOL", (object x) => IsTrue(x) ? -1L : 0L);
      connection.CreateFunction("IIF", (object condition, object whenTrue, object whenFalse) => IsTrue(condition) ? whenTrue : whenFalse);
      connection.CreateFunction("FORMAT", (object value, string format) => Format(value, format));
      connection.CreateAggregate("FIRST", (object[])null, (object[] first, object value) => first ?? new[] { value }, first => first == null ? null : first[0]);
    }

    /// <summary>Access's Format for the number patterns it shares with .NET ("0.00", "#,##0"); other values as text.</summary>
    private static string Format(object value, string format)
    {
      if (value == null || value == DBNull.Value)
      {
        return null;
      }
      IFormattable formattable = value as IFormattable;
      return formattable != null && !string.IsNullOrEmpty(format)
        ? formattable.ToString(format, CultureInfo.InvariantCulture)
        : Convert.ToString(value, CultureInfo.InvariantCulture);
    }
  }
}
