// Stand-in for CSLA .NET: the editable business object base, with only the members that src/ and core/ call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Csla.Validation;

namespace Csla
{
  /// <summary>
  /// Base of an editable business object: tracks new and dirty state and holds the validation
  /// rules, whose broken entries decide IsValid.
  /// </summary>
  [Serializable()]
  public abstract class BusinessBase<T> : INotifyPropertyChanged
    where T : BusinessBase<T>
  {
    private bool isNew = true;
    private bool isDirty = true;
    private ValidationRules validationRules;

    [field: NonSerialized()]
    public event PropertyChangedEventHandler PropertyChanged;

    protected BusinessBase()
    {
      validationRules = new ValidationRules(this);
      AddBusinessRules();
    }

    protected ValidationRules ValidationRules
    {
      get { return validationRules; }
    }

    protected virtual void AddBusinessRules()
    {
    }

    protected abstract object GetIdValue();

    public bool IsNew
    {
      get { return isNew; }
    }

    public bool IsDirty
    {
      get { return isDirty; }
    }

    public bool IsValid
    {
      get { return validationRules.IsValid; }
    }

    public List<BrokenRule> BrokenRulesCollection
    {
      get { return validationRules.GetBrokenRules(); }
    }

    protected void MarkNew()
    {
      isNew = true;
      isDirty = true;
    }

    protected void MarkOld()
    {
      isNew = false;
      isDirty = false;
    }

    /// <summary>
    /// Checks the rules of the property, marks the object dirty and raises PropertyChanged with
    /// the object as sender.
    /// </summary>
    protected void PropertyHasChanged(string propertyName)
    {
      validationRules.CheckRules(propertyName);
      isDirty = true;
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
