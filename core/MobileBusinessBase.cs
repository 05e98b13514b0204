using System;
using System.ComponentModel;
using System.Text;
using Csla;
using Csla.Validation;

namespace QuateRio.Mobile.Core
{
  /// <summary>
  /// Base of the editable business objects of the handheld: Save writes a new object with Insert
  /// and a changed one with Update, straight to the local database.
  /// </summary>
  [Serializable()]
  public abstract class MobileBusinessBase<T> : BusinessBase<T>
    where T : MobileBusinessBase<T>
  {
    protected abstract void Insert();

    protected abstract void Update();

    /// <summary>
    /// Refuses an invalid object with a MobileException naming its broken rules; an unchanged old
    /// object is not written.
    /// </summary>
    public T Save()
    {
      if (!IsValid)
      {
        StringBuilder descriptions = new StringBuilder();
        foreach (BrokenRule rule in BrokenRulesCollection)
          descriptions.Append(Environment.NewLine).Append(rule.Description);
        throw new MobileException("The object is not valid and can not be saved:" + descriptions.ToString());
      }
      if (IsNew)
        Insert();
      else if (IsDirty)
        Update();
      return (T)this;
    }

    /// <summary>
    /// Marks a just created object as new and checks all its rules, so an empty required value
    /// shows as broken at once.
    /// </summary>
    protected void OnNew()
    {
      MarkNew();
      ValidationRules.CheckRules();
    }

    /// <summary>
    /// Attached to PropertyChanged by every business object: checks all rules again, so a rule
    /// tied to several properties never keeps a stale result.
    /// </summary>
    protected void some_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      ValidationRules.CheckRules();
    }

    protected virtual void AddCustomBusinessRules()
    {
    }

    protected virtual void AfterFetch()
    {
    }

    protected virtual void BeforeInsert()
    {
    }

    protected virtual void AfterInsert()
    {
    }

    protected virtual void BeforeUpdate()
    {
    }

    protected virtual void AfterUpdate()
    {
    }

    protected virtual void BeforeDelete()
    {
    }

    protected virtual void AfterDelete()
    {
    }
  }
}
