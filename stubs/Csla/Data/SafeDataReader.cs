// Stand-in for CSLA .NET: a data reader that turns NULL into empty values, with only the members that src/ and core/ call.
using System;
using System.Data;

namespace Csla.Data
{
  /// <summary>
  /// Wraps a data reader; GetString gives "" and GetInt32 gives 0 for NULL.
  /// </summary>
  public class SafeDataReader : IDisposable
  {
    private IDataReader dataReader;

    public SafeDataReader(IDataReader dataReader)
    {
      this.dataReader = dataReader;
    }

    public bool Read()
    {
      return dataReader.Read();
    }

    public int GetOrdinal(string name)
    {
      return dataReader.GetOrdinal(name);
    }

    public bool IsDBNull(int i)
    {
      return dataReader.IsDBNull(i);
    }

    public object GetValue(int i)
    {
      return dataReader.GetValue(i);
    }

    public string GetString(string name)
    {
      int i = GetOrdinal(name);
      return dataReader.IsDBNull(i) ? string.Empty : dataReader.GetString(i);
    }

    public int GetInt32(string name)
    {
      return GetInt32(GetOrdinal(name));
    }

    public int GetInt32(int i)
    {
      return dataReader.IsDBNull(i) ? 0 : dataReader.GetInt32(i);
    }

    public double GetDouble(int i)
    {
      return dataReader.IsDBNull(i) ? 0 : dataReader.GetDouble(i);
    }

    public void Dispose()
    {
      dataReader.Dispose();
    }
  }
}
