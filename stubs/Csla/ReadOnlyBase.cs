// Stand-in for CSLA .NET: the read-only business object base, with only the members that src/ calls.
using System;

namespace Csla
{
  /// <summary>
  /// Base of a read-only business object; two objects are equal when their id values are.
  /// </summary>
  [Serializable()]
  public abstract class ReadOnlyBase<T>
  {
    protected abstract object GetIdValue();

    public override bool Equals(object obj)
    {
      ReadOnlyBase<T> other = obj as ReadOnlyBase<T>;
      return other != null && object.Equals(GetIdValue(), other.GetIdValue());
    }

    public override int GetHashCode()
    {
      object id = GetIdValue();
      return id == null ? 0 : id.GetHashCode();
    }
  }
}
