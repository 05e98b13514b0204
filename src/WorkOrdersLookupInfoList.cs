/*
 * Reads _cgWorkOrders into a read-only list ordered by _ID, and offers a validation rule checking
 * a property against the same table. GetList builds the list through the private constructor and
 * Fetch, wrapping any failure in a MobileException. Exists reads the property named in the rule
 * arguments and looks its value up by _ID.
 */
using System;
using System.Data.SqlServerCe;

using Csla;
using Csla.Data;
using Csla.Validation;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    /// <summary>
    /// Work orders lookup read from _cgWorkOrders; nothing is cached, and every GetList call
    /// rereads the database.
    /// </summary>
    [Serializable()]
    public class WorkOrdersLookupInfoList
        : Csla.ReadOnlyListBase<WorkOrdersLookupInfoList, WorkOrdersLookupInfo>
    {
        private WorkOrdersLookupInfoList()
        { /* require use of factory method */ }

        /// <summary>
        /// Null or empty passes; any other value must be the ID of a work order.
        /// </summary>
        public static bool Exists(object target, Csla.Validation.RuleArgs e)
        {
            // The cast needs a string property; another type throws InvalidCastException, and a
            // missing property makes CallByName throw ArgumentException.
            string value = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);
            if (string.IsNullOrEmpty(value)) return true;

            if (DatabaseUtilities.Exists("_cgWorkOrders", value)) return true;

            // Set only on failure; a property named WorkOrder holding WO-9 gives "WorkOrder does
            // not exist."
            e.Description = e.PropertyName + " does not exist.";
            return false;
        }

        public static WorkOrdersLookupInfoList GetList()
        {
            try
            {
                WorkOrdersLookupInfoList list = new WorkOrdersLookupInfoList();
                list.Fetch();
                return list;
            }
            catch (Exception ex)
            {
                throw new MobileException("Unable to retrieve list of WorkOrdersLookup", ex);
            }
        }

        private void Fetch()
        {
            SqlCeConnection connection = null;
            SqlCeCommand command = null;
            SafeDataReader dr = null;
            try
            {
                connection = DbaseConnManager.GetConnection();
                command = new SqlCeCommand("SELECT _cgWorkOrdersOid, _ID, _HOUSENUM, _STREETNAME, _Issue, _Priority, _AssignedTo, _Department, _Activity, _StartDateActual, _StopDateActual, _Status FROM _cgWorkOrders ORDER BY _ID", connection);
                dr = new SafeDataReader(command.ExecuteReader());
                // ReadOnlyBindingList refuses Add while IsReadOnly is true, so it is lifted just
                // for loading.
                IsReadOnly = false;
                while (dr.Read())
                {
                    Add(new WorkOrdersLookupInfo(dr));
                }
                IsReadOnly = true;
            }
            finally
            {
                // The connection is shared through DbaseConnManager, so it is not disposed.
                if (command != null) command.Dispose();
                if (dr != null) dr.Dispose();
            }
        }
    }
}
