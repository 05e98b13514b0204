/*
 * Wraps the cgSupportWhy table as a lookup list and offers a rule that validates a string property
 * against its entries.
 */
using System;
using System.Data.SqlServerCe;
using Csla;
using Csla.Data;
using Csla.Validation;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    public class SupportWhyList
        : SimpleLookup
    {
        private static string tableName = "cgSupportWhy";
        private static string fieldName = "Why";
        private static string conceptualName = "Support Why";

        private SupportWhyList(string tableName)
            : base(tableName)
        {
            // do nothing
        }

        public static SupportWhyList GetList()
        {
            return new SupportWhyList(tableName);
        }

        /// <summary>
        /// Reads the property named in e.PropertyName through Utilities.CallByName and queries a
        /// newly built list each time.
        /// </summary>
        public static bool Exists(object target, RuleArgs e)
        {
            string setValue = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);
            // Blank means not set and is accepted; a non-empty value absent from the list fails
            // with the message "<property> does not exist."
            if (setValue.Length > 0)
            {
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
