// Stand-in for SQL Server Compact's connection: opens the database file of the connection
// string's Data Source with SQLite through Mono.Data.Sqlite.
using System;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
  public class SqlCeConnection : IDisposable
  {
    private SqliteConnection connection;

    /// <summary>
    /// Only the Data Source of the connection string is used; SQLite creates the file when it is
    /// missing.
    /// </summary>
    public SqlCeConnection(string connectionString)
    {
      DbConnectionStringBuilder given = new DbConnectionStringBuilder();
      given.ConnectionString = connectionString;
      SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
      builder.DataSource = (string)given["Data Source"];
      connection = new SqliteConnection(builder.ConnectionString);
    }

    internal SqliteConnection Connection
    {
      get { return connection; }
    }

    public void Open()
    {
      connection.Open();
    }

    public void Close()
    {
      connection.Close();
    }

    public void Dispose()
    {
      connection.Dispose();
    }
  }
}
