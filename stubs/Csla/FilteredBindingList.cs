// Stand-in for CSLA .NET: a filtered view over a list, with only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Csla
{
  /// <summary>
  /// Decides whether an item passes the filter; item is the value of the filtered property, or the
  /// list item itself when no property is named.
  /// </summary>
  public delegate bool FilterProvider(object item, object filter);

  /// <summary>
  /// The items of the source list that passed the last ApplyFilter, in source order.
  /// </summary>
  public class FilteredBindingList<T> : ReadOnlyCollection<T>
  {
    private IList<T> source;
    private FilterProvider provider;

    public FilteredBindingList(IList<T> list, FilterProvider filterProvider)
      : base(new List<T>(list))
    {
      source = list;
      provider = filterProvider;
    }

    public void ApplyFilter(string propertyName, object filter)
    {
      PropertyDescriptor property = null;
      if (!string.IsNullOrEmpty(propertyName))
      {
        property = TypeDescriptor.GetProperties(typeof(T))[propertyName];
        if (property == null)
          throw new ArgumentException("No property " + propertyName + " on " + typeof(T).Name);
      }
      Items.Clear();
      foreach (T item in source)
      {
        object value = property == null ? item : property.GetValue(item);
        if (provider(value, filter))
          Items.Add(item);
      }
    }
  }
}
