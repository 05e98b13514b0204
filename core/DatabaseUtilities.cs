using System;
using System.Data.SqlServerCe;
using System.Globalization;
using Csla.Data;

namespace QuateRio.Mobile.Core
{
  /// <summary>
  /// Reading nullable columns, writing SQL literals, and small lookups on the local database.
  /// Table and column names are the callers' own; values always go in as parameters.
  /// </summary>
  public static class DatabaseUtilities
  {
    public static int? GetInt32(SafeDataReader dr, string column)
    {
      int i = dr.GetOrdinal(column);
      if (dr.IsDBNull(i)) return null;
      return Convert.ToInt32(dr.GetValue(i), CultureInfo.InvariantCulture);
    }

    public static double? GetDouble(SafeDataReader dr, string column)
    {
      int i = dr.GetOrdinal(column);
      if (dr.IsDBNull(i)) return null;
      return Convert.ToDouble(dr.GetValue(i), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A non-zero value is true; NULL is false.
    /// </summary>
    public static bool GetBool(SafeDataReader dr, string column)
    {
      int? value = GetInt32(dr, column);
      return value.HasValue && value.Value != 0;
    }

    /// <summary>
    /// A quoted SQL literal with its quotes doubled, e.g. O'Neil gives 'O''Neil'.
    /// </summary>
    public static string FormatStringValue(string value)
    {
      if (value == null) return "NULL";
      return "'" + value.Replace("'", "''") + "'";
    }

    public static string FormatIntegerValue(int? value)
    {
      if (!value.HasValue) return "NULL";
      return value.Value.ToString(CultureInfo.InvariantCulture);
    }

    public static string FormatDoubleValue(double? value)
    {
      if (!value.HasValue) return "NULL";
      return value.Value.ToString("R", CultureInfo.InvariantCulture);
    }

    public static string FormatBoolValue(bool value)
    {
      return value ? "1" : "0";
    }

    /// <summary>
    /// The _ID of the row of the table whose &lt;table&gt;Oid is oid, or an empty string when
    /// there is none.
    /// </summary>
    public static string GetIdFromOid(string table, int oid)
    {
      object id = FirstValue("SELECT _ID FROM [" + table + "] WHERE [" + table + "Oid] = @value", oid);
      return id == null || id is DBNull ? string.Empty : id.ToString();
    }

    /// <summary>
    /// True when the table has a row with that _ID.
    /// </summary>
    public static bool Exists(string table, string id)
    {
      return Count("SELECT COUNT(*) FROM [" + table + "] WHERE _ID = @value", id) > 0;
    }

    /// <summary>
    /// True when the database holds the table, as SQL Server Compact's catalog tells.
    /// </summary>
    public static bool DoesTableExist(string table)
    {
      return Count("SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = @value", table) > 0;
    }

    /// <summary>
    /// Looks the id up in table1, then in table2, skipping a table that does not exist; gives the
    /// table and the row's oid column where it is found, and false when it is in neither.
    /// </summary>
    public static bool GetTableNameAndOidFromId(string table1, string table2, string idColumn, string id,
                                                string oidColumn, ref string tableName, ref int oid)
    {
      foreach (string table in new string[] { table1, table2 })
      {
        if (!DoesTableExist(table)) continue;
        object found = FirstValue("SELECT [" + oidColumn + "] FROM [" + table + "] WHERE [" + idColumn + "] = @value", id);
        if (found != null)
        {
          tableName = table;
          oid = found is DBNull ? 0 : Convert.ToInt32(found, CultureInfo.InvariantCulture);
          return true;
        }
      }
      return false;
    }

    internal static int Count(string sql, object value)
    {
      return Convert.ToInt32(FirstValue(sql, value), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The first column of the first row that the query gives for its one parameter @value; null
    /// when it gives no row.
    /// </summary>
    private static object FirstValue(string sql, object value)
    {
      using (SqlCeCommand command = new SqlCeCommand(sql, DbaseConnManager.GetConnection()))
      {
        command.Parameters.AddWithValue("@value", value);
        using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
        {
          return dr.Read() ? dr.GetValue(0) : null;
        }
      }
    }
  }
}
