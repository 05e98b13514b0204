/*
 * Exposes the cgSupportOverallRatings table through SimpleLookup and adds a validation rule that
 * rejects ratings not found in it.
 */
using System;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    [Serializable()]
    public class SupportOverallRatingsList : SimpleLookup
    {
		private static string tableName = "cgSupportOverallRatings";
		private static string fieldName = "Rating";
		private static string conceptualName = "Support Overall Ratings";

		private SupportOverallRatingsList(string tableName) : base(tableName)
        { }
		
		/// <summary>
		/// Each call builds a new lookup over the table; no instance is cached.
		/// </summary>
		public static SupportOverallRatingsList GetList()
        {
            return new SupportOverallRatingsList(tableName);
        }


	    /// <summary>
	    /// An empty rating passes. A rating the fresh lookup does not contain fails with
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
