// Stand-in for CSLA .NET: late-bound property access, with only the members that src/ calls.
using System;
using System.Reflection;

namespace Csla
{
  public enum CallType
  {
    Get
  }

  public static class Utilities
  {
    /// <summary>
    /// Reads the named public property of the target.
    /// </summary>
    public static object CallByName(object target, string methodName, CallType callType)
    {
      PropertyInfo property = target.GetType().GetProperty(methodName, BindingFlags.Public | BindingFlags.Instance);
      if (property == null)
        throw new ArgumentException("No property " + methodName + " on " + target.GetType().Name);
      return property.GetValue(target, null);
    }
  }
}
