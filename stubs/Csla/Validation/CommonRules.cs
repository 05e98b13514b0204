// Stand-in for CSLA .NET: the common string rules, with only the members that src/ calls.
using System;

namespace Csla.Validation
{
  public static class CommonRules
  {
    /// <summary>
    /// Fails when the string property is null or empty.
    /// </summary>
    public static bool StringRequired(object target, RuleArgs e)
    {
      string value = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);
      if (string.IsNullOrEmpty(value))
      {
        e.Description = e.PropertyName + " required";
        return false;
      }
      return true;
    }

    /// <summary>
    /// Fails when the string property is longer than the MaxLength of its MaxLengthRuleArgs.
    /// </summary>
    public static bool StringMaxLength(object target, RuleArgs e)
    {
      int max = ((MaxLengthRuleArgs)e).MaxLength;
      string value = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);
      if (value != null && value.Length > max)
      {
        e.Description = e.PropertyName + " can not exceed " + max + " characters";
        return false;
      }
      return true;
    }

    [Serializable()]
    public class MaxLengthRuleArgs : RuleArgs
    {
      private int maxLength;

      public MaxLengthRuleArgs(string propertyName, int maxLength)
        : base(propertyName)
      {
        this.maxLength = maxLength;
      }

      public int MaxLength
      {
        get { return maxLength; }
      }
    }
  }
}
