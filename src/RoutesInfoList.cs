/*
 * Loads all routes into a static list, built on first use and ordered by street name. It serves
 * lookup screens with searches, prefix completion, filtered and sorted views, and a one-column
 * grid labelled "Route". GetList fills the cache and ClearList forces a reload. Exists loads the
 * cache when needed, whereas Find and Contains only read it and find nothing before the first
 * load.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Windows.Forms;

using Csla;
using Csla.Data;
using Csla.Validation;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    [Serializable()]
    public class RoutesInfoList
        : Csla.ReadOnlyListBase<RoutesInfoList, RoutesInfo>, IAutoCompleteList
     {
        /// <summary>
        /// Shared by every caller; null until the first load and after ClearList.
        /// </summary>
        private static RoutesInfoList list;
        
		private RoutesInfoList()
        { /* require use of factory method */ }

		
        public SortedBindingList<RoutesInfo> GetSortedFilteredList(string sortProperty, 
            System.ComponentModel.ListSortDirection sortDirection, string filterProperty, string filter)
        {
            FilteredBindingList<RoutesInfo> filtered = new FilteredBindingList<RoutesInfo>(this, new FilterProvider(FilterHandler.StartsWith));
            filtered.ApplyFilter(filterProperty, filter);
            SortedBindingList<RoutesInfo> sorted = new SortedBindingList<RoutesInfo>(filtered);
            sorted.ApplySort(sortProperty, sortDirection);
            return sorted;
        }

        /// <summary>
        /// Validation rule: a null or empty value passes. Otherwise the street name must equal a
        /// cached entry exactly, case included, or the rule fails with "&lt;property&gt; does not
        /// exist."
        /// </summary>
        public static bool Exists(object target, Csla.Validation.RuleArgs e)
        {
            string value = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);
            if (string.IsNullOrEmpty(value)) return true;

            RoutesInfoList list = RoutesInfoList.GetList();
            foreach (RoutesInfo item in list)
            {
                if (item.STREETNAME.CompareTo(value) == 0)
                {
                    return true;
                }
            }

            e.Description = e.PropertyName + " does not exist.";
            return false;
        }

        public static int GetDefaultColumnToSort()
        {
            return 0;
        }

        public static string GetSortExpression(int sortedColumn)
        {
            if (sortedColumn == 0) { return "STREETNAME"; }
            else return string.Empty;
        }

        /// <summary>
        /// The header reads "Route" while GetColumnBindings binds the column to STREETNAME.
        /// </summary>
        public static ColumnHeader[] GetColumnHeaders()
        {
            ColumnHeader[] headers = new ColumnHeader[1];
            headers[0] = new ColumnHeader();
            headers[0].Text = "Route";
            headers[0].Width = 218;
            return headers;
        }

        public static List<string> GetColumnBindings()
        {
            List<string> columns = new List<string>();
            columns.Add("STREETNAME");
            return columns;
        }

        /// <summary>
        /// Reads the static cache, not this instance, and returns null before GetList has run. The
        /// comparison is case-sensitive.
        /// </summary>
        public RoutesInfo Find(String searchCode)
        {
            if (list == null) return null;

            foreach (RoutesInfo item in list)
            {
                if (item.STREETNAME.CompareTo(searchCode) == 0) return item;
            }
            return null;
        }

        /// <summary>
        /// Drops the cache and reloads at once; a failing reload leaves the cache null for the next
        /// GetList to retry.
        /// </summary>
        public static void ClearList()
        {
            list = null;
            RoutesInfoList.GetList();
        }

        public bool Contains(string searchString)
        {
            if (Find(searchString) == null)
                return false;
            return true;
        }

        public static RoutesInfoList GetList()
        {
            if (list == null)
            {
                // Cached only once loaded, so a failed load is tried again by the next call.
                RoutesInfoList loaded = new RoutesInfoList();
                loaded.Fetch();
                list = loaded;
            }
            return list;
        }

        /// <summary>
        /// IsReadOnly is lifted only while rows are added. Sorting by _STREETNAME makes
        /// AutoComplete's first StartsWith match the alphabetically first one.
        /// </summary>
        private void Fetch()
        {
            SqlCeConnection connection = null;
            SqlCeCommand command = null;
            SafeDataReader dr = null;
            try
            {
                connection = DbaseConnManager.GetConnection();
                string query = "SELECT _cgRoutesOID, _STREETNAME FROM _cgRoutes ORDER BY _STREETNAME";
                command = new
                    SqlCeCommand(query, connection);
                dr = new SafeDataReader(command.ExecuteReader());
                IsReadOnly = false;
                while (dr.Read())
                {
                    Add(new RoutesInfo(dr));
                }
                IsReadOnly = true;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (dr != null) dr.Dispose();
            }
        }

        /// <summary>
        /// Works on this instance: value is replaced by the first street name that starts with it,
        /// and left as it is when none does.
        /// </summary>
        public bool AutoComplete(ref string value)
        {
            FilteredBindingList<RoutesInfo> filtered = new FilteredBindingList<RoutesInfo>(this, new FilterProvider(FilterHandler.StartsWith));
            filtered.ApplyFilter("STREETNAME", value);
            if (filtered.Count > 0)
            {
                value = filtered[0].STREETNAME;
                return true;
            }
            else return false;
        }
    }
}
