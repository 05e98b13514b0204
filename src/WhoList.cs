/*
 * Presents the cgWho table as a lookup list, plus a rule that accepts a string property only when
 * it is empty or listed there.
 */
using System;
using System.Data.SqlServerCe;
using Csla;
using Csla.Data;
using Csla.Validation;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    public class WhoList
        : SimpleLookup
    {
        private static string tableName = "cgWho";
        private static string fieldName = "Who";
        private static string conceptualName = "Who";

        private WhoList(string tableName)
            : base(tableName)
        {
            // do nothing
        }

        public static WhoList GetList()
        {
            return new WhoList(tableName);
        }

        /// <summary>
        /// Each call reads the property value through Utilities.CallByName and checks it against a
        /// new WhoList from GetList.
        /// </summary>
        public static bool Exists(object target, RuleArgs e)
        {
            string setValue = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);
            if (setValue.Length > 0)
            {
                // On a miss, the rule's description starts with the property name, followed by
                // "does not exist."
                if (!GetList().Contains(setValue))
                {
                    e.Description = e.PropertyName + " does not exist.";
                    return false;
                }
            }
            return true;
        }
    }
}
