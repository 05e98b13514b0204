using System;
using System.Data.SqlServerCe;
using System.ComponentModel;
using QuateRio.Mobile.Core;
using Csla;
using Csla.Data;
using Csla.Validation;
using Csla.Core;

namespace QuateRio.Mobile.Supports.Business
{
  /// <summary>
  /// Extended Read Only Collection for <see cref="SupportsInspectionsInfo"/> objects.
  /// </summary>
  [Serializable()]
  public class SupportsInspectionsInfoList : ReadOnlyListBase<SupportsInspectionsInfoList, SupportsInspectionsInfo>
  {
    #region Factory Methods

    /// <summary>
    /// Private constructor to force the use of the factory methods.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
    private SupportsInspectionsInfoList()
    {
    }

    /// <summary>
    /// Gets a sorted view of the items whose filter property starts with the filter
    /// </summary>
    /// <param name="sortProperty"></param>
    /// <param name="sortDirection"></param>
    /// <param name="filterProperty"></param>
    /// <param name="filter"></param>
    /// <returns></returns>
    public SortedBindingList<SupportsInspectionsInfo> GetSortedFilteredList(string sortProperty, ListSortDirection sortDirection, string filterProperty, string filter)
    {
      // only return those whose filter property begins with the filter
      FilteredBindingList<SupportsInspectionsInfo> myList= new FilteredBindingList<SupportsInspectionsInfo>(this, new FilterProvider(FilterHandler.StartsWith));
      // apply the filter to determine which objects
      // should or shouldn't be in the filtered list
      myList.ApplyFilter(filterProperty, filter);
      // priovide a sorted view based on the filtered list
      SortedBindingList<SupportsInspectionsInfo> sortedList= new SortedBindingList<SupportsInspectionsInfo>(myList);
      // The filter is applied first, then the sort on top of the filtered view. Rows whose
      // filterProperty value starts with filter are kept, and both are views over this list.
      sortedList.ApplySort(sortProperty, sortDirection);
      return sortedList;
    }
    /// <summary>
    /// Factory method. Loads a <see cref="SupportsInspectionsInfoList"/> collection from the database for the given parent.
    /// </summary>
    /// <param name="parentOid">The Oid of the parent support.</param>
    /// <returns>A reference to the fetched <see cref="SupportsInspectionsInfoList"/> collection.</returns>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
    public static SupportsInspectionsInfoList GetList(int parentOid)
    {
      // Any failure is rethrown as MobileException. A parent with no inspections gives an empty
      // list.
      try
      {
        SupportsInspectionsInfoList list = new SupportsInspectionsInfoList();
        list.Fetch(parentOid);
        return list;
      }
      catch (Exception ex)
      {
        throw new MobileException("Unable to retrieve list of SupportsInspections", ex);
      }
    }
    #endregion
    #region Data Access
    /// <summary>
    /// Loads all inspections of the given parent from the database into the collection.
    /// </summary>
    /// <param name="parentOid">The Oid of the parent support.</param>
    private void Fetch(int parentOid)
    {
      // Rows come back unordered; ordering is left to GetSortedFilteredList.
      string _SP = string.Format("Select _cgSupports_cgInspections._cgInspectionsOid, _cgSupports_cgInspections._OCI, _cgSupports_cgInspections._Rating, _cgSupports_cgInspections._Date From _cgSupports_cgInspections WHERE (_cgSupportsOid = {0})", parentOid);

      SqlCeConnection cn = QuateRio.Mobile.Core.DbaseConnManager.GetConnection();
      using (SqlCeCommand cmd = new SqlCeCommand(_SP, cn))
      {
        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
        {
          // Add is rejected while IsReadOnly is true, so the flag is lifted only while rows are
          // loaded.
          IsReadOnly = false;
          while (dr.Read())
          {
            this.Add(new SupportsInspectionsInfo(dr));
          }
          IsReadOnly = true;
        }
      }
    }
    #endregion
  }
}
