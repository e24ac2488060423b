// Stand-in for the Access (Jet OLE DB) engine's ADO.NET provider: connections run the given Access SQL
// on SQLite (Microsoft.Data.Sqlite); parameters are SQLite's own.
using System.Data.Common;

using Microsoft.Data.Sqlite;

namespace Microsoft.Jet.OLEDB
{
  public sealed class JetFactory : DbProviderFactory
  {
    public static readonly JetFactory Instance = new JetFactory();

    private JetFactory()
    {
    }

    public override DbConnection CreateConnection()
    {
      return new JetConnection();
    }

    public override DbParameter CreateParameter()
    {
      return new SqliteParameter();
    }
  }
}
