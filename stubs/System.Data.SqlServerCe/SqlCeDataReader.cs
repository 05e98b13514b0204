// Stand-in for SQL Server Compact's data reader: reads SQLite's rows through Mono.Data.Sqlite and,
// as SQL Server Compact does, refuses to read a value when there is no current row.
using System;
using System.Collections;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
  public class SqlCeDataReader : DbDataReader
  {
    private DbDataReader reader;
    private bool onRow;

    internal SqlCeDataReader(DbDataReader reader)
    {
      this.reader = reader;
    }

    private DbDataReader Row
    {
      get
      {
        if (!onRow) throw new InvalidOperationException("No data exists for the row/column.");
        return reader;
      }
    }

    public override bool Read()
    {
      onRow = reader.Read();
      return onRow;
    }

    public override bool NextResult()
    {
      onRow = false;
      return reader.NextResult();
    }

    public override void Close() { reader.Close(); }
    protected override void Dispose(bool disposing) { if (disposing) reader.Dispose(); base.Dispose(disposing); }
    public override int Depth { get { return reader.Depth; } }
    public override int FieldCount { get { return reader.FieldCount; } }
    public override bool HasRows { get { return reader.HasRows; } }
    public override bool IsClosed { get { return reader.IsClosed; } }
    public override int RecordsAffected { get { return reader.RecordsAffected; } }
    public override string GetName(int ordinal) { return reader.GetName(ordinal); }
    public override int GetOrdinal(string name) { return reader.GetOrdinal(name); }
    public override string GetDataTypeName(int ordinal) { return reader.GetDataTypeName(ordinal); }
    public override Type GetFieldType(int ordinal) { return reader.GetFieldType(ordinal); }
    public override IEnumerator GetEnumerator() { return reader.GetEnumerator(); }
    public override object this[int ordinal] { get { return Row[ordinal]; } }
    public override object this[string name] { get { return Row[name]; } }
    public override bool IsDBNull(int ordinal) { return Row.IsDBNull(ordinal); }
    public override object GetValue(int ordinal) { return Row.GetValue(ordinal); }
    public override int GetValues(object[] values) { return Row.GetValues(values); }
    public override bool GetBoolean(int ordinal) { return Row.GetBoolean(ordinal); }
    public override byte GetByte(int ordinal) { return Row.GetByte(ordinal); }
    public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return Row.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
    public override char GetChar(int ordinal) { return Row.GetChar(ordinal); }
    public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return Row.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
    public override DateTime GetDateTime(int ordinal) { return Row.GetDateTime(ordinal); }
    public override decimal GetDecimal(int ordinal) { return Row.GetDecimal(ordinal); }
    public override double GetDouble(int ordinal) { return Row.GetDouble(ordinal); }
    public override float GetFloat(int ordinal) { return Row.GetFloat(ordinal); }
    public override Guid GetGuid(int ordinal) { return Row.GetGuid(ordinal); }
    public override short GetInt16(int ordinal) { return Row.GetInt16(ordinal); }
    public override int GetInt32(int ordinal) { return Row.GetInt32(ordinal); }
    public override long GetInt64(int ordinal) { return Row.GetInt64(ordinal); }
    public override string GetString(int ordinal) { return Row.GetString(ordinal); }
  }
}
