/*
 * Exposes the cgSupportArmCodes table through SimpleLookup and adds a validation rule for support
 * signal arm codes.
 */
using System;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    [Serializable()]
    public class SupportArmCodesList : SimpleLookup
    {
		private static string tableName = "cgSupportArmCodes";
		private static string fieldName = "Code";
		private static string conceptualName = "Support Signal Arm Codes";

		private SupportArmCodesList(string tableName) : base(tableName)
        { }
		
		/// <summary>
		/// Each call constructs a new lookup for the table; no instance is kept between calls.
		/// </summary>
		public static SupportArmCodesList GetList()
        {
            return new SupportArmCodesList(tableName);
        }


	    /// <summary>
	    /// An empty code passes; a non-empty code absent from a freshly built lookup fails with
	    /// "&lt;property&gt; does not exist."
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
