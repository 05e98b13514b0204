/*
 * Exposes the cgSupportConditionCategories table through SimpleLookup and adds a validation rule
 * that rejects condition categories not found in it.
 */
using System;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    [Serializable()]
    public class SupportConditionCategoriesList : SimpleLookup
    {
		private static string tableName = "cgSupportConditionCategories";
		private static string fieldName = "ConditionCategory";
		private static string conceptualName = "Support Condition Categories";

		private SupportConditionCategoriesList(string tableName) : base(tableName)
        { }
		
		/// <summary>
		/// Returns a new lookup each time; this class holds no cache.
		/// </summary>
		public static SupportConditionCategoriesList GetList()
        {
            return new SupportConditionCategoriesList(tableName);
        }


	    /// <summary>
	    /// An empty value passes. Otherwise a fresh lookup must contain it, or the rule fails with
	    /// the property name followed by " does not exist."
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
