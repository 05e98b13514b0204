using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlServerCe;
using Csla.Data;

namespace QuateRio.Mobile.Core
{
  /// <summary>
  /// The values of a lookup table that holds a single value column, read when the lookup is made.
  /// </summary>
  [Serializable()]
  public class SimpleLookup : ReadOnlyCollection<string>
  {
    public SimpleLookup(string tableName)
      : base(Load(tableName))
    {
    }

    private static List<string> Load(string tableName)
    {
      List<string> values = new List<string>();
      using (SqlCeCommand command = new SqlCeCommand("SELECT * FROM [" + tableName + "]", DbaseConnManager.GetConnection()))
      using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
      {
        while (dr.Read())
        {
          if (!dr.IsDBNull(0)) values.Add(dr.GetValue(0).ToString());
        }
      }
      return values;
    }
  }
}
