/*
 * Exposes the cgSupportTypes table as a lookup list and supplies a validation rule that checks a
 * string property against it.
 */
using System;
using System.Data.SqlServerCe;
using Csla;
using Csla.Data;
using Csla.Validation;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    public class SupportTypesList
        : SimpleLookup
    {
        private static string tableName = "cgSupportTypes";
        private static string fieldName = "Type";
        private static string conceptualName = "Support Types";

        private SupportTypesList(string tableName)
            : base(tableName)
        {
            // do nothing
        }

        public static SupportTypesList GetList()
        {
            return new SupportTypesList(tableName);
        }

        /// <summary>
        /// Rule method for ValidationRules.AddRule: reads the named property with
        /// Utilities.CallByName and builds a fresh list through GetList on every check.
        /// </summary>
        public static bool Exists(object target, RuleArgs e)
        {
            string setValue = (string)Utilities.CallByName(target, e.PropertyName, CallType.Get);
            // An empty value passes without a lookup; only a non-empty value missing from the list
            // fails, with the description set.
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
