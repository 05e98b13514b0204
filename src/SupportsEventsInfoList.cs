/*
 * Read-only list of event summaries for one parent supports row. GetList loads it, and
 * GetSortedFilteredList presents it through a filtered, sorted view.
 */
using System;
using System.ComponentModel;
using Csla;
using Csla.Data;
using System.Data.SqlServerCe;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
  public class SupportsEventsInfoList : ReadOnlyListBase<SupportsEventsInfoList, SupportsEventsInfo>
  {
    #region construction

    SupportsEventsInfoList()
    {
    }

    /// <summary>
    /// Wraps this list rather than copying it. A StartsWith filter on filterProperty is applied
    /// first, then the filtered view is sorted on sortProperty in the given direction.
    /// </summary>
    public SortedBindingList<SupportsEventsInfo> GetSortedFilteredList(string sortProperty,
                                                                       ListSortDirection sortDirection,
                                                                       string filterProperty,
                                                                       string filter)
    {
      FilteredBindingList<SupportsEventsInfo> filteredList = new FilteredBindingList<SupportsEventsInfo>(this, FilterHandler.StartsWith);
      filteredList.ApplyFilter(filterProperty, filter);

      SortedBindingList<SupportsEventsInfo> sortedList = new SortedBindingList<SupportsEventsInfo>(filteredList);
      sortedList.ApplySort(sortProperty, sortDirection);
      return sortedList;
    }

    #endregion

    #region get-methods

    /// <summary>
    /// Database failures are wrapped in a MobileException, with the original exception kept inside.
    /// </summary>
    public static SupportsEventsInfoList GetList(int parentOid)
    {
      SupportsEventsInfoList list = new SupportsEventsInfoList();
      try
      {
        list.Fetch(parentOid);
      }
      catch (Exception ex)
      {
        throw new MobileException("Unable to retrieve list of SupportsEvents", ex);
      }
      return list;
    }

    #endregion

    #region data access

    /// <summary>
    /// Selects only the columns that SupportsEventsInfo reads. When no rows match, the list stays
    /// empty.
    /// </summary>
    void Fetch(int parentOid)
    {
         string sql = string.Format(@"Select _cgSupports_cgEvents._cgEventsOid, _cgSupports_cgEvents._Completed, _cgSupports_cgEvents._WhenStarted, _cgSupports_cgEvents._Activity, _cgSupports_cgEvents._Who, _cgSupports_cgEvents._FixtureID 
          From _cgSupports_cgEvents WHERE (_cgSupportsOid = {0})",
          parentOid);

      SqlCeConnection conn = DbaseConnManager.GetConnection();
      using (SqlCeCommand command = new SqlCeCommand(sql, conn))
      using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
      {
        // ReadOnlyListBase rejects Add while IsReadOnly is true, so the list is unlocked only
        // while rows are added and locked again afterward.
        IsReadOnly = false;
        while (dr.Read())
        {
          Add(new SupportsEventsInfo(dr));
        }
        IsReadOnly = true;
      }
    }

    #endregion
  }
}
