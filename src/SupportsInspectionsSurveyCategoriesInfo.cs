/*
 * Read-only snapshot of one condition-category row, built by
 * SupportsInspectionsSurveyCategoriesInfoList from a reader already positioned on a row; it keeps
 * the key, category, index and rating but not the parent oid or notes.
 */
using System;
using System.Data.SqlServerCe;
using Csla.Data;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Core.MobileRules;
using Csla;


namespace QuateRio.Mobile.Supports.Business
{           
	public class SupportsInspectionsSurveyCategoriesInfo : ReadOnlyBase<SupportsInspectionsSurveyCategoriesInfo>
    {
		#region Business Methods

        private int oid;
        private double? index;
        private string conditionCategory = string.Empty;
        private string rating = string.Empty;

        private SupportsInspectionsSurveyCategoriesInfo()
        {
            // prevent direct creation
        }

        /// <summary>
        /// The caller advances the reader; this constructor only maps the current row.
        /// </summary>
        internal SupportsInspectionsSurveyCategoriesInfo(SafeDataReader dr)
        {
            Fetch(dr);
        }
        
        public int Oid
        {
            get { return oid; }
        }

        public string ConditionCategory
        {
            get { return conditionCategory; }
        }

        public double? Index
        {
            get { return index; }
        }

        public string Rating
        {
            get { return rating; }
        }


        private void Fetch(SafeDataReader dr)
        {
            oid = dr.GetInt32("_cgSurveyCategoriesOid");
            conditionCategory = dr.GetString("_ConditionCategory");
            // Index goes through DatabaseUtilities.GetDouble into a nullable, in the same way the
            // editable object reads it.
            index = DatabaseUtilities.GetDouble(dr, "_Index");
            rating = dr.GetString("_Rating");
        }

        /// <summary>
        /// Return the business object's Id value
        /// </summary>
        /// <returns></returns>
        protected override object GetIdValue()
        {
            return oid;
        }

		#endregion
	}
}
