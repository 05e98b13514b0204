using System;

namespace QuateRio.Mobile.Core
{
  public enum SearchMethod
  {
    MI_SearchProperty_ALPHA
  }

  public static class FilterHandler
  {
    /// <summary>
    /// The FilterProvider of the lists: true when the item's text starts with the filter's text;
    /// an empty filter keeps every item.
    /// </summary>
    public static bool StartsWith(object item, object filter)
    {
      string text = item == null ? string.Empty : item.ToString();
      string start = filter == null ? string.Empty : filter.ToString();
      return text.StartsWith(start, StringComparison.Ordinal);
    }
  }
}
