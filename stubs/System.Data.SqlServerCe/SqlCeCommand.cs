// Stand-in for SQL Server Compact's command: runs the SQL as written on SQLite through
// Mono.Data.Sqlite, answering SQL Server Compact's INFORMATION_SCHEMA.TABLES from sqlite_master.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
  public class SqlCeCommand : IDisposable
  {
    private const string TablesCatalog = "(SELECT name AS TABLE_NAME FROM sqlite_master WHERE type = 'table')";

    private string commandText;
    private SqlCeConnection connection;
    private SqlCeParameterCollection parameters = new SqlCeParameterCollection();
    private SqliteCommand command;

    public SqlCeCommand(string commandText, SqlCeConnection connection)
    {
      this.commandText = commandText;
      this.connection = connection;
    }

    public string CommandText
    {
      get { return commandText; }
      set { commandText = value; }
    }

    public SqlCeParameterCollection Parameters
    {
      get { return parameters; }
    }

    /// <summary>
    /// Reads SQLite's rows; SQLite's column lookup by name ignores case as SQL Server Compact's
    /// does.
    /// </summary>
    public SqlCeDataReader ExecuteReader()
    {
      return new SqlCeDataReader(Prepare().ExecuteReader());
    }

    public int ExecuteNonQuery()
    {
      return Prepare().ExecuteNonQuery();
    }

    private SqliteCommand Prepare()
    {
      if (command != null) command.Dispose();
      command = new SqliteCommand(Regex.Replace(commandText, @"INFORMATION_SCHEMA\s*\.\s*TABLES", TablesCatalog, RegexOptions.IgnoreCase),
                                  connection.Connection);
      foreach (SqlCeParameter parameter in parameters)
        command.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.Value ?? DBNull.Value));
      return command;
    }

    public void Dispose()
    {
      if (command != null) command.Dispose();
    }
  }

  public class SqlCeParameter
  {
    private string parameterName;
    private object value;

    internal SqlCeParameter(string parameterName, object value)
    {
      this.parameterName = parameterName;
      this.value = value;
    }

    public string ParameterName
    {
      get { return parameterName; }
    }

    public object Value
    {
      get { return value; }
      set { this.value = value; }
    }
  }

  /// <summary>
  /// The parameters handed on to SQLite; SQLite stores values by their own type, so the
  /// SqlDbType given to Add is not kept.
  /// </summary>
  public class SqlCeParameterCollection : List<SqlCeParameter>
  {
    public SqlCeParameter AddWithValue(string parameterName, object value)
    {
      SqlCeParameter parameter = new SqlCeParameter(parameterName, value);
      Add(parameter);
      return parameter;
    }

    public SqlCeParameter Add(string parameterName, SqlDbType dbType)
    {
      return AddWithValue(parameterName, null);
    }
  }
}
