using System;

namespace QuateRio.Mobile.Core
{
  public static class StringUtils
  {
    /// <summary>
    /// The part of a handheld path after its last backslash, e.g. "\Photos\12-1.jpg" gives
    /// "12-1.jpg"; Path.GetFileName splits no backslashes off on Linux.
    /// </summary>
    public static string GetFileNameFromPath(string path)
    {
      if (path == null) return string.Empty;
      return path.Substring(path.LastIndexOf('\\') + 1);
    }
  }
}
