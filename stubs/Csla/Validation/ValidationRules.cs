// Stand-in for CSLA .NET: validation rules and their broken entries, with only the members that src/ and core/ call.
using System;
using System.Collections.Generic;

namespace Csla.Validation
{
  public delegate bool RuleHandler(object target, RuleArgs e);

  [Serializable()]
  public class RuleArgs
  {
    private string propertyName;
    private string description;

    public RuleArgs(string propertyName)
    {
      this.propertyName = propertyName;
    }

    public string PropertyName
    {
      get { return propertyName; }
    }

    public string Description
    {
      get { return description; }
      set { description = value; }
    }
  }

  /// <summary>
  /// A rule that failed when it was last checked, with the description the rule gave.
  /// </summary>
  [Serializable()]
  public class BrokenRule
  {
    private string property;
    private string description;

    internal BrokenRule(string property, string description)
    {
      this.property = property;
      this.description = description;
    }

    public string Property
    {
      get { return property; }
    }

    public string Description
    {
      get { return description; }
    }
  }

  /// <summary>
  /// The rules of one object. Each rule keeps the outcome of its last check, so a rule stays
  /// broken until it is checked again and passes.
  /// </summary>
  [Serializable()]
  public class ValidationRules
  {
    [Serializable()]
    private class Rule
    {
      public RuleHandler Handler;
      public RuleArgs Args;
      public bool Broken;
    }

    private object target;
    private List<Rule> rules = new List<Rule>();

    internal ValidationRules(object target)
    {
      this.target = target;
    }

    public void AddRule(RuleHandler handler, string propertyName)
    {
      AddRule(handler, new RuleArgs(propertyName));
    }

    public void AddRule(RuleHandler handler, RuleArgs args)
    {
      Rule rule = new Rule();
      rule.Handler = handler;
      rule.Args = args;
      rules.Add(rule);
    }

    public void CheckRules()
    {
      foreach (Rule rule in rules)
        Check(rule);
    }

    public void CheckRules(string propertyName)
    {
      foreach (Rule rule in rules)
      {
        if (rule.Args.PropertyName == propertyName)
          Check(rule);
      }
    }

    private void Check(Rule rule)
    {
      rule.Args.Description = string.Empty;
      rule.Broken = !rule.Handler(target, rule.Args);
    }

    internal bool IsValid
    {
      get
      {
        foreach (Rule rule in rules)
        {
          if (rule.Broken) return false;
        }
        return true;
      }
    }

    internal List<BrokenRule> GetBrokenRules()
    {
      List<BrokenRule> broken = new List<BrokenRule>();
      foreach (Rule rule in rules)
      {
        if (rule.Broken)
          broken.Add(new BrokenRule(rule.Args.PropertyName, rule.Args.Description));
      }
      return broken;
    }
  }
}
