using System;

namespace QuateRio.Mobile.Core
{
  /// <summary>
  /// A list that can complete a typed prefix to one of its entries.
  /// </summary>
  public interface IAutoCompleteList
  {
    /// <summary>
    /// Replaces value with the first entry that starts with it; false, and value unchanged, when
    /// none does.
    /// </summary>
    bool AutoComplete(ref string value);
  }
}
