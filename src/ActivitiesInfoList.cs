/*
 * Loads the activities that apply to supports into one static list, built on first use, and serves
 * it to lookup screens. It offers exact and case-insensitive searches, prefix completion, filtered
 * and sorted views, and the layout of a one-column grid. GetList fills the cache and ClearList
 * forces a reload. The static searches, Contains and AutoComplete read that shared cache rather
 * than the instance they are called on, so they find nothing until GetList has run. Exists is
 * shaped as a validation rule and queries the database directly.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Diagnostics;

using Csla;
using Csla.Data;
using Csla.Validation;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    [Serializable()]
    public class ActivitiesInfoList
        : Csla.ReadOnlyListBase<ActivitiesInfoList, ActivitiesInfo>, IAutoCompleteList
     {
        /// <summary>
        /// Shared by every caller; null means not yet loaded, or just cleared.
        /// </summary>
        private static ActivitiesInfoList list;
        
		private ActivitiesInfoList()
        { /* require use of factory method */ }

		/// <summary>
		/// Returns null without loading when the cache is empty. Both sides are lowered before
		/// comparing, so "painting" matches "Painting", and the first match in _Activity order
		/// wins.
		/// </summary>
		public static ActivitiesInfo GetInfoByActivity(string searchValue)
        {
            if (list == null) return null;

            searchValue = searchValue.ToLower();
            foreach (ActivitiesInfo item in list)
            {
                if (item.Activity.ToLower().CompareTo(searchValue) == 0) return item;
            }
            return null;
        }

        /// <summary>
        /// Uses the case-insensitive search on the static cache, not on this instance, so it
        /// answers false until GetList has loaded.
        /// </summary>
        public bool Contains(string searchString)
        {
            if (GetInfoByActivity(searchString) == null)
                return false;
            return true;
        }

        public static ActivitiesInfoList GetList()
        {
            if (list == null)
            {
                // Cached only once loaded, so a failed load is tried again by the next call.
                ActivitiesInfoList loaded = new ActivitiesInfoList();
                loaded.Fetch();
                list = loaded;
            }
            return list;
        }

        /// <summary>
        /// Drops the cache and reloads at once, so later readers see the current table contents. If
        /// the reload throws, the cache stays null and the next GetList retries.
        /// </summary>
        public static void ClearList()
        {
            list = null;
            ActivitiesInfoList.GetList();
        }

        /// <summary>
        /// Validation rule: reads the named property by reflection and lets an empty value pass.
        /// Otherwise it counts matching rows without the _AppliesToSupports = 1 filter, so a value
        /// can pass here yet be missing from the cached list.
        /// </summary>
        public static bool Exists(object target, Csla.Validation.RuleArgs e)
        {
            string value = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);
            if (value.Length > 0)
            {
                string query = "Select COUNT(_Activity) FROM _cgActivities WHERE _Activity = @activity";
                SqlCeConnection connection = null;
                SqlCeCommand command = null;
                SafeDataReader dr = null;
                try
                {
                    connection = DbaseConnManager.GetConnection();
                    command = new SqlCeCommand(query, connection);
                    command.Parameters.AddWithValue("@activity", value);
                    dr = new SafeDataReader(command.ExecuteReader());
                    if ((dr.Read())
                        && (dr.GetInt32(0) > 0))
                        return true;

                    e.Description = "Activity does not exist";
                    return false;
                }
                finally
                {
                    if (command != null) command.Dispose();
                    if (dr != null) dr.Dispose();
                }
            }
            else return true;
        }

        /// <summary>
        /// IsReadOnly is lifted only while rows are added. Rows arrive sorted by _Activity, which
        /// gives the searches and AutoComplete their first-match order.
        /// </summary>
        private void Fetch()
        {
            SqlCeConnection connection = null;
            SqlCeCommand command = null;
            SafeDataReader dr = null;
            try
            {
                connection = DbaseConnManager.GetConnection();
                command = new
                    SqlCeCommand("Select _cgActivitiesOID, _Activity FROM _cgActivities WHERE _AppliesToSupports = 1 ORDER BY _Activity", connection);
                dr = new SafeDataReader(command.ExecuteReader());
                IsReadOnly = false;
                while (dr.Read())
                {
                    Add(new ActivitiesInfo(dr));
                }
                IsReadOnly = true;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (dr != null) dr.Dispose();
            }
        }

        public Csla.SortedBindingList<ActivitiesInfo> GetSortedFilteredList(string sortProperty,
            System.ComponentModel.ListSortDirection sortDirection, string filterProperty, string filter)
        {
            // Builds views over this list: a StartsWith filter on filterProperty first, then a
            // sort of that filtered view.
            FilteredBindingList<ActivitiesInfo> filtered = new FilteredBindingList<ActivitiesInfo>(this, new FilterProvider(FilterHandler.StartsWith));
            filtered.ApplyFilter(filterProperty, filter);
            SortedBindingList<ActivitiesInfo> sorted = new SortedBindingList<ActivitiesInfo>(filtered);
            sorted.ApplySort(sortProperty, sortDirection);
            return sorted;
        }

        /// <summary>
        /// Takes the first entry of the static cache whose Activity starts with value. Because the
        /// rows are sorted, "Re" against "Repair" and "Replace" gives "Repair"; with no match,
        /// value is left unchanged.
        /// </summary>
        public bool AutoComplete(ref string value)
        {
            FilteredBindingList<ActivitiesInfo> filtered = new FilteredBindingList<ActivitiesInfo>(list, new FilterProvider(FilterHandler.StartsWith));
            filtered.ApplyFilter("Activity", value);
            if (filtered.Count > 0)
            {
                value = filtered[0].Activity;
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Counts StartsWith matches in the static cache, with the same test AutoComplete uses.
        /// </summary>
        public int GetNumberOfMatchesToFilter(string filter)
        {
            FilteredBindingList<ActivitiesInfo> filtered = new FilteredBindingList<ActivitiesInfo>(list, new FilterProvider(FilterHandler.StartsWith));
            filtered.ApplyFilter("Activity", filter);
            return filtered.Count;
        }

        public static int GetDefaultColumnToSort()
        {
            return 0;
        }

        /// <summary>
        /// Maps a grid column index to a sort property; only column 0 exists, and any other index
        /// gives an empty string.
        /// </summary>
        public static string GetSortExpression(int sortedColumn)
        {
            if (sortedColumn == 0) { return "Activity"; }
            else return string.Empty;
        }

        public static ColumnHeader[] GetColumnHeaders()
        {
            ColumnHeader[] headers = new ColumnHeader[1];
            headers[0] = new ColumnHeader();
            headers[0].Text = "Activity";
            headers[0].Width = 218;
            return headers;
        }

        public static List<string> GetColumnBindings()
        {
            List<string> columns = new List<string>();
            columns.Add("Activity");
            return columns;
        }

        /// <summary>
        /// Unlike GetInfoByActivity, this comparison is case-sensitive, so "repair" does not find
        /// "Repair".
        /// </summary>
        public ActivitiesInfo Find(String searchCode)
        {
            if (list == null) return null;

            foreach (ActivitiesInfo item in list)
            {
                if (item.Activity.CompareTo(searchCode) == 0) return item;
            }
            return null;
        }
    }
}
