using System;
using System.Data.SqlServerCe;
using System.IO;

namespace QuateRio.Mobile.Core
{
  /// <summary>
  /// Holds the one connection of the process to the local database; callers dispose their
  /// commands and readers, never the connection.
  /// </summary>
  public static class DbaseConnManager
  {
    private static SqlCeConnection connection;
    private static readonly object syncRoot = new object();

    /// <summary>
    /// Opens the connection on first use, on the file named by the DatabaseFile setting, relative
    /// to the application's folder unless it is a full path.
    /// </summary>
    public static SqlCeConnection GetConnection()
    {
      lock (syncRoot)
      {
        if (connection == null)
        {
          string file = Settings.GetSetting("DatabaseFile");
          if (string.IsNullOrEmpty(file))
            throw new MobileException("The DatabaseFile setting is missing.");
          SqlCeConnection opened = new SqlCeConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
          opened.Open();
          connection = opened;
        }
        return connection;
      }
    }
  }
}
