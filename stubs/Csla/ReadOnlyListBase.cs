// Stand-in for CSLA .NET: the read-only bindable lists, with only the members that src/ calls.
using System;
using System.ComponentModel;

namespace Csla.Core
{
  /// <summary>
  /// A bindable list that refuses any change while IsReadOnly is true.
  /// </summary>
  [Serializable()]
  public abstract class ReadOnlyBindingList<C> : BindingList<C>
  {
    private bool isReadOnly = true;

    protected ReadOnlyBindingList()
    {
      AllowNew = false;
      AllowEdit = false;
      AllowRemove = false;
    }

    protected bool IsReadOnly
    {
      get { return isReadOnly; }
      set { isReadOnly = value; }
    }

    protected override void InsertItem(int index, C item)
    {
      CheckReadOnly();
      base.InsertItem(index, item);
    }

    protected override void SetItem(int index, C item)
    {
      CheckReadOnly();
      base.SetItem(index, item);
    }

    protected override void RemoveItem(int index)
    {
      CheckReadOnly();
      base.RemoveItem(index);
    }

    protected override void ClearItems()
    {
      CheckReadOnly();
      base.ClearItems();
    }

    private void CheckReadOnly()
    {
      if (isReadOnly)
        throw new NotSupportedException("The list is read only.");
    }
  }
}

namespace Csla
{
  /// <summary>
  /// Base of a read-only collection of read-only business objects.
  /// </summary>
  [Serializable()]
  public abstract class ReadOnlyListBase<T, C> : Csla.Core.ReadOnlyBindingList<C>
    where T : ReadOnlyListBase<T, C>
  {
  }
}
