/*
 * Exposes the cgSupportLightArmCodes table through SimpleLookup and adds a validation rule for
 * support light arm codes.
 */
using System;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    [Serializable()]
    public class SupportLightArmCodesList : SimpleLookup
    {
		private static string tableName = "cgSupportLightArmCodes";
		private static string fieldName = "Code";
		private static string conceptualName = "Support Light Arm Codes";

		private SupportLightArmCodesList(string tableName) : base(tableName)
        { }
		
		/// <summary>
		/// Constructs a new lookup on every call; nothing is reused between calls.
		/// </summary>
		public static SupportLightArmCodesList GetList()
        {
            return new SupportLightArmCodesList(tableName);
        }


	    /// <summary>
	    /// An empty code passes; a non-empty one missing from the lookup fails, and its description
	    /// names the property followed by " does not exist."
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
