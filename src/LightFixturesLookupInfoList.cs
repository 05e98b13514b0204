/*
 * Gives lookup screens a list of light fixtures drawn from _cgLightFixturesLookup plus
 * _cgLightFixtures when that table exists. Nothing is cached: GetList queries on every call, and
 * Find calls GetList itself. The ID-to-OID translation in Exists and GetOidFromID goes through
 * DatabaseUtilities rather than the loaded rows. GetIDFromOid, AutoComplete and the filtered views
 * work on the instance they are called on.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.ComponentModel;
using System.Windows.Forms;

using Csla;
using Csla.Data;
using Csla.Validation;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    [Serializable()]
    public class LightFixturesLookupInfoList
        : Csla.ReadOnlyListBase<LightFixturesLookupInfoList, LightFixturesLookupInfo>, IAutoCompleteList
    {
        private LightFixturesLookupInfoList()
        { /* require use of factory method */ }

        public SortedBindingList<LightFixturesLookupInfo> GetSortedFilteredList(string sortProperty,
            System.ComponentModel.ListSortDirection sortDirection, string filterProperty, string filter)
        {
            FilteredBindingList<LightFixturesLookupInfo> filtered = new FilteredBindingList<LightFixturesLookupInfo>(this, new FilterProvider(FilterHandler.StartsWith));
            filtered.ApplyFilter(filterProperty, filter);
            SortedBindingList<LightFixturesLookupInfo> sorted = new SortedBindingList<LightFixturesLookupInfo>(filtered);
            sorted.ApplySort(sortProperty, sortDirection);
            return sorted;
        }

        /// <summary>
        /// A null or empty value passes; any other value must be found by FindOid in one of the
        /// fixture tables.
        /// </summary>
        public static bool Exists(object target, Csla.Validation.RuleArgs e)
        {
            string value = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);
            if (string.IsNullOrEmpty(value)) return true;

            // The same search as GetOidFromID.
            int tableOid = 0;
            if (FindOid(value, ref tableOid)) return true;

            e.Description = e.PropertyName + " does not exist.";
            return false;
        }

        /// <summary>
        /// Returns the OID found for the ID, or throws a MobileException with "Invalid ID" when
        /// neither table holds it.
        /// </summary>
        public static int GetOidFromID(string id)
        {
            int tableOid = 0;
            if (FindOid(id, ref tableOid))
                return tableOid;

            throw new MobileException("Invalid ID");
        }

        /// <summary>
        /// Looks the ID up in both fixture tables, skipping one that is absent.
        /// </summary>
        private static bool FindOid(string id, ref int tableOid)
        {
            string actualTableName = string.Empty;
            return DatabaseUtilities.GetTableNameAndOidFromId("_cgLightFixtures",
                "_cgLightFixturesLookup", "_ID", id, "_cgLightFixturesOid", ref actualTableName, ref tableOid);
        }

        /// <summary>
        /// Searches only this instance's rows and throws, rather than returning a default, when the
        /// OID is absent.
        /// </summary>
        public string GetIDFromOid(int oid)
        {
            foreach (LightFixturesLookupInfo item in this)
            {
                if (item.Oid.CompareTo(oid) == 0) return item.ID;
            }
            throw new MobileException("LightFixturesLookupInfo not found in list");
        }

        public static int GetDefaultColumnToSort()
        {
            return 0;
        }

        /// <summary>
        /// Column 0 sorts by ID and column 1 by FixtureCode; any other index gives an empty string.
        /// </summary>
        public static string GetSortExpression(int sortedColumn)
        {
            if (sortedColumn == 0) { return "ID"; }
            else if (sortedColumn == 1) { return "FixtureCode"; }
            else return string.Empty;
        }

        /// <summary>
        /// Two headers of 109 each give the same 218 total width as the one-column grids. Their
        /// order matches GetColumnBindings.
        /// </summary>
        public static ColumnHeader[] GetColumnHeaders()
        {
            ColumnHeader[] headers = new ColumnHeader[2];
            headers[0] = new ColumnHeader();
            headers[0].Text = "ID";
            headers[0].Width = 109;
            headers[1] = new ColumnHeader();
            headers[1].Text = "Fixture Code";
            headers[1].Width = 109;
            return headers;
        }

        public static List<string> GetColumnBindings()
        {
            List<string> columns = new List<string>();
            columns.Add("ID");
            columns.Add("FixtureCode");
            return columns;
        }

        /// <summary>
        /// Ignores this instance and queries the database again through GetList on every call. The
        /// ID match is exact and case-sensitive.
        /// </summary>
        public LightFixturesLookupInfo Find(String searchCode)
        {
            LightFixturesLookupInfoList list = GetList();
            if (list == null) return null;

            foreach (LightFixturesLookupInfo item in list)
            {
                if (item.ID.CompareTo(searchCode) == 0) return item;
            }
            return null;
        }

        /// <summary>
        /// Any failure while building or reading is rethrown as a MobileException, with the
        /// original error as the inner exception.
        /// </summary>
        public static LightFixturesLookupInfoList GetList()
        {
            try
            {
                LightFixturesLookupInfoList list = new LightFixturesLookupInfoList();
                list.Fetch();
                return list;
            }
            catch (Exception ex)
            {
                throw new MobileException("Unable to retrieve list of LightFixturesLookup", ex);
            }
        }

        /// <summary>
        /// The second table is added only if DoesTableExist reports it. UNION drops rows that are
        /// identical in all three columns, and the final ORDER BY _ID sorts the combined result.
        /// </summary>
        private void Fetch()
        {
            string sql = "SELECT _cgLightFixturesOID, _ID, _FixtureCode FROM _cgLightFixturesLookup";
            if (DatabaseUtilities.DoesTableExist("_cgLightFixtures"))
            {
                sql += " UNION " +
                "SELECT _cgLightFixturesOID, _ID, _FixtureCode FROM _cgLightFixtures";
            }
            sql += " ORDER BY _ID";
            SqlCeConnection connection = null;
            SqlCeCommand command = null;
            SafeDataReader dr = null;
            try
            {
                connection = DbaseConnManager.GetConnection();
                command = new SqlCeCommand(sql, connection);
                dr = new SafeDataReader(command.ExecuteReader());
                IsReadOnly = false;
                while (dr.Read())
                {
                    Add(new LightFixturesLookupInfo(dr));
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
        /// Completes from this instance: the first row in _ID order whose ID starts with value
        /// replaces value. With no match, value is untouched and the result is false.
        /// </summary>
        public bool AutoComplete(ref string value)
        {
            FilteredBindingList<LightFixturesLookupInfo> filtered =
                new FilteredBindingList<LightFixturesLookupInfo>(this, new FilterProvider(FilterHandler.StartsWith));
            filtered.ApplyFilter("ID", value);
            if (filtered.Count > 0)
            {
                value = filtered[0].ID;
                return true;
            }
            else return false;
        }
    }
}
