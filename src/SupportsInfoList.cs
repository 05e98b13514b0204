using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuateRio.Mobile.Core;
using Csla;
using Csla.Core;
using Csla.Data;
using Csla.Validation;

namespace QuateRio.Mobile.Supports.Business
{
  /// <summary>
  /// Read-only list of SupportsInfo rows from _cgSupports. It also keeps a sorted view, and
  /// GetInfo, GetIndex and GetCount read positions in that view, not in the list itself.
  /// </summary>
  [Serializable()]
  public class SupportsInfoList : Csla.ReadOnlyListBase<SupportsInfoList, SupportsInfo>
  {
    /// <summary>
    /// Replaced by every GetSortedList call. The index accessors therefore follow the most recent
    /// sort, and the field is null until Fetch has run.
    /// </summary>
    private SortedBindingList<SupportsInfo> sortedList;
    #region Factory Methods
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
    private SupportsInfoList() 
    { 
      //prevent direct creation
    }
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
    public static SupportsInfoList GetList(string whereClause)
    {
      SupportsInfoList list = new SupportsInfoList();
      // The fetch runs directly on the calling thread against the connection from
      // DbaseConnManager.
      list.DataPortal_Fetch(new FilteredCriteria(whereClause));
      return list;
    }
    #endregion

    #region Data Access
    /// <summary>
    /// Nested class to encapsulate filter criteria.
    /// </summary>
    private class FilteredCriteria
    {
      private string whereClause;

      public FilteredCriteria(string whereClause)
      {
        this.whereClause = whereClause;
      }
      /// <summary>
      /// Gets the where clause.
      /// </summary>
      public string WhereClause
      {
        get { return whereClause; }
      }
    }

    private void DataPortal_Fetch(FilteredCriteria criteria)
    {
      this.Fetch(criteria.WhereClause);
    }

    /// <summary>
    ///  Select a list of SupportsInfo items from the database. 
    ///  The filter holds an optional where clause.
    ///  The method will fill the list and build the sorted view.
    /// </summary>
    /// <param name="filter"></param>
    private void Fetch(string filter)
    {
      string strWhere = string.Empty;

      // The filter must not be null, because Length is read. An empty filter fetches every row.
      // Otherwise the text is appended after WHERE as it stands, so it must be a valid condition
      // over _cgSupports columns.
      if (filter.Length > 0)
      {
        strWhere = " WHERE " + filter;
      }

      // string.Format gets no arguments here, so a brace in the filter text makes it throw
      // FormatException.
      string _SP = string.Format("Select _cgSupports._cgSupportsOid, _cgSupports._ID, _cgSupports._STREETNAME, _cgSupports._HOUSENUM, _cgSupports._LightArmCode, _cgSupports._PoleCode, _cgSupports._ArmCode From _cgSupports" + strWhere);
      // Only the command and reader are disposed here; the connection is left open.
      SqlCeConnection cn = QuateRio.Mobile.Core.DbaseConnManager.GetConnection();
      using (SqlCeCommand cmd = new SqlCeCommand(_SP, cn))
      {
        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
        {
          // ReadOnlyListBase rejects Add while IsReadOnly is true, so the flag is lifted only
          // around the load loop.
          this.IsReadOnly = false;  // bypass the readonly
          while (dr.Read())
          {
            this.Add(new SupportsInfo(dr));
          }
          this.IsReadOnly = true;  // restore it
        }
      }
      // The sorted view has to be built after loading, or the index accessors would see an empty
      // or null view. Column 4 maps to "SortDriveBy", ascending.
      GetSortedList(GetSortExpression(GetDefaultColumnToSort()), ListSortDirection.Ascending);
    }
    ///<summary>
    /// Executes a SELECT query to count the no of SupportsInfo objects
    ///</summary>
    ///<returns>no of SupportsInfo objects that satisfies the where clause specified in the filter</returns>
    public static int GetSupportsCount(string filter)
    {
      // Same filter rules as Fetch. COUNT always returns exactly one row, so the unchecked Read is
      // followed by a value, which is 0 when nothing matches.
      int listCount = 0;
      string strWhere = String.Empty;
      if (filter.Length > 0)
      {
        strWhere = " WHERE " + filter;
      }
      string _SP = string.Format("Select COUNT(_cgSupportsOid) FROM _cgSupports" + strWhere);
      SqlCeConnection cn = QuateRio.Mobile.Core.DbaseConnManager.GetConnection();
      using (SqlCeCommand cmd = new SqlCeCommand(_SP, cn))
      {
        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
        {
          dr.Read();
          listCount = dr.GetInt32(0);
        }
      }
      return listCount;
    }
    #endregion
    #region Public Methods
    /// <summary>
    /// Returns the int value of the default column ( on which the list will be sorted initially)
    /// </summary>
    /// <returns>returns the index of the default sort column</returns>
    public static int GetDefaultColumnToSort()
    {
      // Index 4 maps to "SortDriveBy" in GetSortExpression.
      return 4;
    }
    /// <summary>
    /// Returns the property name to sort on.
    /// </summary>
    /// <param name="sortedColumn"></param>
    /// <returns>returns the name of the field on which to sort</returns>
    public static string GetSortExpression(int sortedColumn)
    {
      if (sortedColumn == 0)
        return "ID";
      if (sortedColumn == 1)
        return "LightArmCode";
      if (sortedColumn == 2)
        return "PoleCode";
      if (sortedColumn == 3)
        return "ArmCode";
      if (sortedColumn == 4)
        return "SortDriveBy";
      // Any index outside 0 to 4 gives an empty property name.
      return string.Empty;
    }
    public SortedBindingList<SupportsInfo> GetSortedList(string sortedColumn, ListSortDirection sortedDirection)
    {
      // Each call builds a new view over this list and drops the previous one. Positions returned
      // earlier by GetIndex refer to the old order.
      sortedList = new SortedBindingList<SupportsInfo>(this);
      sortedList.ApplySort(sortedColumn, sortedDirection);
      return sortedList;
    }
    /// <summary>
    /// Returns the list of Column Headers to be displayed
    /// </summary>
    /// <returns></returns>
    public static ColumnHeader[] GetColumnHeaders()
    {
      // Five headers in the same position order as GetColumnBindings, each 43 pixels wide.
      ColumnHeader[] columnHeaders = new ColumnHeader[5];
      // Create columns for the view.
      columnHeaders[0] = new ColumnHeader();
      columnHeaders[0].Text = "ID";
      columnHeaders[0].Width = 43;
      columnHeaders[1] = new ColumnHeader();
      columnHeaders[1].Text = "Light Arm Code";
      columnHeaders[1].Width = 43;
      columnHeaders[2] = new ColumnHeader();
      columnHeaders[2].Text = "Pole Code";
      columnHeaders[2].Width = 43;
      columnHeaders[3] = new ColumnHeader();
      columnHeaders[3].Text = "Signal Arm Code";
      columnHeaders[3].Width = 43;
      columnHeaders[4] = new ColumnHeader();
      columnHeaders[4].Text = "Route";
      columnHeaders[4].Width = 43;
      return columnHeaders;
    }
    /// <summary>
    /// Returns the list of binding variables
    /// </summary>
    /// <returns></returns>
    public static List<string> GetColumnBindings()
    {
      List<string> bindings = new List<string>();
      bindings.Add("ID");
      bindings.Add("LightArmCode");
      bindings.Add("PoleCode");
      bindings.Add("ArmCode");
      bindings.Add("Entry");
      return bindings;
    }
    public static QuateRio.Mobile.Core.SearchMethod GetFilterMethod(int filterIndex)
    {

      // filterIndex is not consulted; every column gets the alphabetic search method.
      return QuateRio.Mobile.Core.SearchMethod.MI_SearchProperty_ALPHA;


    }
    /// <summary>
    /// Return the object in the list at the index
    /// </summary>
    /// <param name="index"></param>
    /// <returns> </returns>
    public SupportsInfo GetInfo(int index)
    {
      // The index is a position in the sorted view. An index outside 0 to GetCount() - 1 throws.
      return sortedList[index];
    }
    /// <summary>
    /// Return the index of the object specified by the oid
    /// </summary>
    /// <param name="oid"></param>
    /// <returns> </returns>
    public int GetIndex(int oid)
    {
      // Linear scan of the sorted view, so the result can be passed straight to GetInfo. Returns
      // -1 when no row has this oid.
      int index = 0;
      foreach (SupportsInfo supportsInfo in sortedList)
      {
        if (supportsInfo.Oid == oid)
          return index;
        index++;
      }
      return (-1);
    }
    /// <summary>
    /// Return the number of object in the list
    /// </summary>
    /// <returns> </returns>
    public int GetCount()
    {
      return sortedList.Count;
    }
    #endregion
  }
}
