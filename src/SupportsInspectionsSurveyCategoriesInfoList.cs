/*
 * Loads every condition-category row of one inspection into a read-only list of Info objects and
 * can return a filtered, sorted view of it. GetList builds the list and wraps any failure in
 * MobileException, and Fetch unlocks the list only while it adds rows.
 */
using System;
using System.ComponentModel;
using System.Data.SqlServerCe;
using Csla.Data;
using QuateRio.Mobile.Core;
using Csla;

namespace QuateRio.Mobile.Supports.Business
{ 
    /// <summary>
    /// Strongly-typed collection of SupportsInspectionsSurveyCategoriesInfo objects
    /// </summary>
    public class SupportsInspectionsSurveyCategoriesInfoList : ReadOnlyListBase<SupportsInspectionsSurveyCategoriesInfoList, SupportsInspectionsSurveyCategoriesInfo>
    {
        #region Business Methods

        private SupportsInspectionsSurveyCategoriesInfoList()
        {
            // require use of factory methods
        }

        /// <summary>
        /// Filters first, keeping items whose filterProperty starts with filter, then sorts the
        /// filtered view; for example, filter "Co" on ConditionCategory keeps only entries
        /// beginning with Co before sorting.
        /// </summary>
        public SortedBindingList<SupportsInspectionsSurveyCategoriesInfo> GetSortedFilteredList(string sortProperty, ListSortDirection sortDirection, string filterProperty, string filter)
        {
            FilteredBindingList<SupportsInspectionsSurveyCategoriesInfo> fbl = new FilteredBindingList<SupportsInspectionsSurveyCategoriesInfo>(this, FilterHandler.StartsWith);
            fbl.ApplyFilter(filterProperty, filter);

            SortedBindingList<SupportsInspectionsSurveyCategoriesInfo> sortFilteredList = new SortedBindingList<SupportsInspectionsSurveyCategoriesInfo>(fbl);
            sortFilteredList.ApplySort(sortProperty, sortDirection);
            return sortFilteredList;
        }

        #endregion
        
        #region Factory Methods

        public static SupportsInspectionsSurveyCategoriesInfoList GetList(int parentOid)
        {
            try
            {
                SupportsInspectionsSurveyCategoriesInfoList returnCollection = new SupportsInspectionsSurveyCategoriesInfoList();
                returnCollection.Fetch(parentOid);
                return returnCollection;
            }
            catch (Exception ex)
            {
                throw new MobileException("Unable to retrieve list of SupportsInspectionsSurveyCategories", ex);
            }
        }
		
        #endregion
        
        #region Data Access Portal

        private void Fetch(int parentOid)
        {
            // Selects only the four columns SupportsInspectionsSurveyCategoriesInfo.Fetch reads,
            // for rows whose _cgInspectionsOid equals parentOid; with no ORDER BY, rows arrive in
            // whatever order the query returns.
            String selectStatement = String.Format(
@"Select _cgSupports_cgInspections_cgSurveyCategories._cgSurveyCategoriesOid, _cgSupports_cgInspections_cgSurveyCategories._ConditionCategory, _cgSupports_cgInspections_cgSurveyCategories._Index, _cgSupports_cgInspections_cgSurveyCategories._Rating" +
" From _cgSupports_cgInspections_cgSurveyCategories WHERE (_cgInspectionsOid = {0})", parentOid);

            SqlCeConnection cn = null;
            SqlCeCommand cmd = null;
            SafeDataReader dr = null;
            try
            {
                cn = DbaseConnManager.GetConnection();
                cmd = new SqlCeCommand(selectStatement, cn);
                dr = new SafeDataReader(cmd.ExecuteReader());
                // ReadOnlyListBase refuses Add while IsReadOnly is true, so the flag is cleared
                // for loading and set again afterwards; if a row fails mid-loop, GetList throws
                // and the half-filled list is not returned.
                IsReadOnly = false;
                // An inspection with no rows yields an empty list, not an error.
                while (dr.Read())
                {
                    Add(new SupportsInspectionsSurveyCategoriesInfo(dr));
                }
                IsReadOnly = true;

            }
            finally {
                if (cmd != null)
                    cmd.Dispose();
                if (dr != null)
                    dr.Dispose();
            }
        }
		#endregion
    }
}
