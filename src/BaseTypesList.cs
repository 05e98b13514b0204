/*
 * Exposes the cgBaseTypes table through the SimpleLookup base and adds a validation rule that
 * rejects base types not found in it.
 */
using System;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    [Serializable()]
    public class BaseTypesList : SimpleLookup
    {
		private static string tableName = "cgBaseTypes";
		private static string fieldName = "BaseType";
		private static string conceptualName = "Base Types";

		private BaseTypesList(string tableName) : base(tableName)
        { }
		
		/// <summary>
		/// Builds a new lookup on every call; this class caches nothing.
		/// </summary>
		public static BaseTypesList GetList()
        {
            return new BaseTypesList(tableName);
        }


	    /// <summary>
	    /// An empty value passes. A missing one fails, and for a property named BaseType the
	    /// message reads "BaseType does not exist."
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
