// Stand-in for CSLA .NET: a sorted view over a list, with only the members that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Csla
{
  /// <summary>
  /// The items of the source list, in the order of the last ApplySort; the items themselves are
  /// not copied.
  /// </summary>
  public class SortedBindingList<T> : ReadOnlyCollection<T>
  {
    private IList<T> source;

    public SortedBindingList(IList<T> list)
      : base(new List<T>(list))
    {
      source = list;
    }

    /// <summary>
    /// Orders the source's items by the value of the named property, culture-independently; items
    /// with equal values keep their source order.
    /// </summary>
    public void ApplySort(string propertyName, ListSortDirection direction)
    {
      PropertyDescriptor property = TypeDescriptor.GetProperties(typeof(T))[propertyName];
      if (property == null)
        throw new ArgumentException("No property " + propertyName + " on " + typeof(T).Name);
      Func<T, object> key = item => property.GetValue(item);
      IComparer<object> comparer = Comparer<object>.Create((x, y) => Comparer.DefaultInvariant.Compare(x, y));
      IEnumerable<T> sorted = direction == ListSortDirection.Ascending
        ? source.OrderBy(key, comparer)
        : source.OrderByDescending(key, comparer);
      Items.Clear();
      foreach (T item in sorted)
        Items.Add(item);
    }
  }
}
