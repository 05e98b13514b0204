using System;
using System.Configuration;

namespace QuateRio.Mobile.Core
{
  public static class Settings
  {
    /// <summary>
    /// The appSettings value of the application's config file, or null when it is absent.
    /// </summary>
    public static string GetSetting(string name)
    {
      return ConfigurationManager.AppSettings[name];
    }
  }
}
