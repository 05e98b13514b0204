// Stand-in for the handheld's device ID: there is no device here, so the machine's name takes
// its place.
using System;

namespace QuateRio.Mobile.Core
{
  public static class DeviceID
  {
    public static string GetDeviceID()
    {
      return Environment.MachineName;
    }
  }
}
