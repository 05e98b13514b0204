using System;
using Csla.Validation;

namespace QuateRio.Mobile.Core.MobileRules
{
  /// <summary>
  /// The arguments of the lookup Exists rules: the property whose value must be in the lookup.
  /// </summary>
  [Serializable()]
  public class ExistsRuleArgs : RuleArgs
  {
    public ExistsRuleArgs(string propertyName)
      : base(propertyName)
    {
    }
  }
}
