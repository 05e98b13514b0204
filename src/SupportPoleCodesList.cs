/*
 * Exposes the cgSupportPoleCodes table through SimpleLookup and adds a validation rule for support
 * pole codes.
 */
using System;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    [Serializable()]
    public class SupportPoleCodesList : SimpleLookup
    {
		private static string tableName = "cgSupportPoleCodes";
		private static string fieldName = "Code";
		private static string conceptualName = "Support Pole Codes";

		private SupportPoleCodesList(string tableName) : base(tableName)
        { }
		
		/// <summary>
		/// Returns a newly constructed lookup on every call; nothing is cached.
		/// </summary>
		public static SupportPoleCodesList GetList()
        {
            return new SupportPoleCodesList(tableName);
        }


	    /// <summary>
	    /// An empty code passes; any other code must be in a freshly built lookup, or the rule
	    /// fails with "&lt;property&gt; does not exist."
	    /// </summary>
	    public static bool Exists(object target, Csla.Validation.RuleArgs e)
        {
            string value = (string)Csla.Utilities.CallByName(target, e.PropertyName, Csla.CallType.Get);
            if (value.Length > 0 && ! GetList().Contains(value))
            {
                e.Description = e.PropertyName + " does not exist.";
                return false;
            }

            return true;
        }        
    }
}
