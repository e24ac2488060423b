// Stand-in for a Jet OLE DB command: the Access SQL is turned into SQLite's (JetSql), its parameters
// are bound by position as Jet binds them, and the rows come back with Jet's types: the declared type
// of a table column (INT as Int32, DOUBLE as Double, BIT as Boolean, CURRENCY as Decimal), that of a CBOOL, CDBL… result,
// else that of the values. Columns of the same name from two tables are named "Table.Column", as Jet
// names them; a column selected twice is numbered the second time.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;

using Microsoft.Data.Sqlite;

namespace Microsoft.Jet.OLEDB
{
  public sealed class JetCommand : DbCommand
  {
    /// <summary>Holds the parameters as the caller adds them; the command that runs is made anew.</summary>
    private readonly SqliteCommand parameterHolder = new SqliteCommand();

    public override string CommandText { get; set; }

    public override int CommandTimeout { get; set; }

    public override CommandType CommandType { get; set; }

    public override bool DesignTimeVisible { get; set; }

    public override UpdateRowSource UpdatedRowSource { get; set; }

    protected override DbConnection DbConnection { get; set; }

    protected override DbTransaction DbTransaction { get; set; }

    protected override DbParameterCollection DbParameterCollection { get { return this.parameterHolder.Parameters; } }

    public override void Cancel()
    {
    }

    public override void Prepare()
    {
    }

    protected override DbParameter CreateDbParameter()
    {
      return new SqliteParameter();
    }

    public override int ExecuteNonQuery()
    {
      Dictionary<string, Type> hints;
      using (SqliteCommand command = this.CreateSqliteCommand(out hints))
      {
        return command.ExecuteNonQuery();
      }
    }

    public override object ExecuteScalar()
    {
      DataTable table = this.Run();
      return table.Rows.Count == 0 ? null : table.Rows[0][0];
    }

    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
    {
      return this.Run().CreateDataReader();
    }

    private SqliteCommand CreateSqliteCommand(out Dictionary<string, Type> hints)
    {
      JetConnection connection = (JetConnection)this.Connection;
      if (connection == null || connection.State != ConnectionState.Open)
      {
        throw new InvalidOperationException("The connection is not open.");
      }

      List<string> names = this.parameterHolder.Parameters.Cast<SqliteParameter>().Select(p => p.ParameterName).ToList();
      int markers;
      SqliteCommand command = connection.Sqlite.CreateCommand();
      command.CommandText = JetSql.Translate(this.CommandText, names, connection.Tables, out markers, out hints);
      if (markers > names.Count)
      {
        throw new InvalidOperationException("No value given for one or more required parameters.");
      }
      for (int i = 0; i < markers; i++)
      {
        object value = this.parameterHolder.Parameters[i].Value;
        if (value is bool)
        {
          value = (bool)value ? -1L : 0L;
        }
        else if (value is Enum)
        {
          value = Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }
        command.Parameters.AddWithValue("@p" + i.ToString(CultureInfo.InvariantCulture), value ?? DBNull.Value);
      }
      return command;
    }

    private DataTable Run()
    {
      Dictionary<string, Type> hints;
      using (SqliteCommand command = this.CreateSqliteCommand(out hints))
      using (SqliteDataReader reader = command.ExecuteReader())
      {
        int count = reader.FieldCount;
        string[] names = new string[count];
        string[] declaredTypes = new string[count];
        DataTable schema = reader.GetSchemaTable();
        for (int i = 0; i < count; i++)
        {
          // SQLite names a column of a parenthesized join "Column:1" when the join holds it twice; Jet names it "Column".
          names[i] = System.Text.RegularExpressions.Regex.Replace(reader.GetName(i), @":\d+$", string.Empty);
          declaredTypes[i] = schema.Rows[i]["DataTypeName"] as string;
        }

        List<object[]> rows = new List<object[]>();
        while (reader.Read())
        {
          object[] values = new object[count];
          reader.GetValues(values);
          rows.Add(values);
        }

        DataTable table = new DataTable();
        table.Locale = CultureInfo.InvariantCulture;
        for (int i = 0; i < count; i++)
        {
          string name = names[i];
          object baseTable = schema.Rows[i]["BaseTableName"];
          if (baseTable is string && Enumerable.Range(0, count).Any(j => string.Equals(names[j], names[i], StringComparison.OrdinalIgnoreCase) && !Equals(schema.Rows[j]["BaseTableName"], baseTable)))
          {
            name = (string)baseTable + "." + name;
          }
          // The same column twice: the later ones are numbered, as a data adapter names them.
          for (int k = 1; table.Columns.Contains(name); k++)
          {
            name = names[i] + k.ToString(CultureInfo.InvariantCulture);
          }
          Type type;
          if (!hints.TryGetValue(names[i], out type))
          {
            type = ColumnType(declaredTypes[i], rows.Select(r => r[i]));
          }
          table.Columns.Add(name, type);
        }

        table.BeginLoadData();
        foreach (object[] values in rows)
        {
          for (int i = 0; i < count; i++)
          {
            values[i] = ToJetValue(values[i], table.Columns[i].DataType);
          }
          table.Rows.Add(values);
        }
        table.EndLoadData();
        table.AcceptChanges();
        return table;
      }
    }

    private static Type ColumnType(string declaredType, IEnumerable<object> values)
    {
      string declared = (declaredType ?? string.Empty).ToUpperInvariant();
      switch (declared)
      {
        case "INT": case "INTEGER": case "LONG": case "COUNTER": return typeof(int);
        case "SHORT": case "SMALLINT": return typeof(short);
        case "BYTE": return typeof(byte);
        case "DOUBLE": case "FLOAT": case "REAL": case "NUMERIC": return typeof(double);
        case "SINGLE": return typeof(float);
        case "CURRENCY": case "MONEY": case "DECIMAL": return typeof(decimal);
        case "BIT": case "YESNO": case "BOOLEAN": case "LOGICAL": return typeof(bool);
        case "TEXT": case "VARCHAR": case "CHAR": case "MEMO": return typeof(string);
      }

      List<object> present = values.Where(v => v != null && v != DBNull.Value).ToList();
      if (present.Count == 0)
      {
        return typeof(object);
      }
      if (present.Any(v => v is double))
      {
        return typeof(double);
      }
      if (present.All(v => v is long))
      {
        return present.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? typeof(int) : typeof(long);
      }
      return present[0].GetType();
    }

    private static object ToJetValue(object value, Type type)
    {
      if (value == null || value == DBNull.Value || type == typeof(object))
      {
        return value ?? DBNull.Value;
      }
      if (type == typeof(bool))
      {
        return JetConnection.IsTrue(value);
      }
      return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }
  }
}
