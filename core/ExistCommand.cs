using System;

namespace QuateRio.Mobile.Core
{
  /// <summary>
  /// Tells whether a row with a given oid exists in the table and column that the subclass names.
  /// </summary>
  public abstract class ExistCommand
  {
    protected abstract string GetTableName();

    protected abstract string GetColumnName();

    public bool Exists(int oid)
    {
      return DatabaseUtilities.Count("SELECT COUNT(*) FROM [" + GetTableName() + "] WHERE [" + GetColumnName() + "] = @value", oid) > 0;
    }
  }
}
