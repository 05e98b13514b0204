/*
 * Editable business object for one condition-category entry of a support inspection, stored as a
 * row of _cgSupports_cgInspections_cgSurveyCategories and linked to its inspection through
 * parentOid. Factory methods create a new entry with a random oid, load one by oid or delete one.
 * The data-access methods read with a SafeDataReader and write through parameterised INSERT and
 * UPDATE commands that also set the inserted or updated flag column. Setters report changes
 * through PropertyHasChanged, which drives the rules added in AddBusinessRules and the
 * CheckPropertyChanged handler that keeps Index and Rating from both being set.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.ComponentModel;
using Csla;
using Csla.Data;
using Csla.Validation;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Core.MobileRules;

namespace QuateRio.Mobile.Supports.Business
{
	public class SupportsInspectionsSurveyCategories : MobileBusinessBase<SupportsInspectionsSurveyCategories>
	{
        #region Csla Framework
		#region Business Methods

        /// <summary>
        /// Row key from _cgSurveyCategoriesOid, read-only outside the class and assigned only by
        /// the factory or by Fetch.
        /// </summary>
        private int oid;
        /// <summary>
        /// Oid of the owning inspection, stored in _cgInspectionsOid.
        /// </summary>
        private int parentOid;
        private string conditionCategory;
        /// <summary>
        /// Nullable so an entry can have no index; AddParameters writes null as DBNull.
        /// </summary>
        private double? index;
        private string rating;
        private string notes;

        /// <summary>
        /// Strings start empty rather than null, so the Length checks in CheckPropertyChanged and
        /// the lookup rules work on a fresh object.
        /// </summary>
        private SupportsInspectionsSurveyCategories()
        { 
			/* require use of factory methods */
            conditionCategory = string.Empty;
            rating = string.Empty;
            notes = string.Empty;

            // Only the property setters raise these events; Fetch assigns fields directly, so
            // loading a row triggers neither handler.
            PropertyChanged += new PropertyChangedEventHandler(some_PropertyChanged);
            PropertyChanged += new PropertyChangedEventHandler(CheckPropertyChanged);
        }


        public int Oid
        {
            get { return oid; }
        }

        public int ParentOid
        {
            get { return parentOid; }
        }
        
        public string ConditionCategory
        {
            get { return conditionCategory; }
            set
            {
                // Null is stored as empty text, and PropertyHasChanged runs only on a real change,
                // so assigning the same text again neither marks the object dirty nor reruns the
                // rules.
                if (value == null)
                    value = string.Empty;
                if (conditionCategory != value)
                {
                    conditionCategory = value;
                    PropertyHasChanged("ConditionCategory");
                }
            }
        }

        public double? Index
        {
            get { return index; }
            set
            {
                // Lifted nullable comparison: null against null counts as equal, null against a
                // number as different.
                if (index != value)
                {
                    index = value;
                    PropertyHasChanged("Index");
                }
            }
        }

        public string Rating
        {
            get { return rating; }
            set
            {
                if (value == null)
                    value = string.Empty;
                if (rating != value)
                {
                    rating = value;
                    PropertyHasChanged("Rating");
                }
            }
        }

        public string Notes
        {
            get { return notes; }
            set
            {
                if (value == null)
                    value = string.Empty;
                if (notes != value)
                {
                    notes = value;
                    PropertyHasChanged("Notes");
                }
            }
        }


        /// <summary>
        /// Null passes, as does any value from 0 to 100 inclusive; for example 100 passes while
        /// 100.5 or -1 fails with the range message.
        /// </summary>
        private static bool ValidateIndexRange(object target, RuleArgs e)
        {
            SupportsInspectionsSurveyCategories supportsInspectionsSurveyCategories = (SupportsInspectionsSurveyCategories)target;
            if ((supportsInspectionsSurveyCategories.Index < 0 && supportsInspectionsSurveyCategories.Index != null) ||
                (supportsInspectionsSurveyCategories.Index > 100 && supportsInspectionsSurveyCategories.Index != null))
            {
                e.Description = "Index must be between 0 and 100 inclusive.";
                return false;

            }
            return true;
        }

        /// <summary>
        /// ConditionCategory must be non-empty, at most 50 characters and found in
        /// SupportConditionCategoriesList; Rating has no required rule, only the 50-character limit
        /// and the SupportOverallRatingsList lookup check.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(CommonRules.StringRequired, "ConditionCategory");
            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("ConditionCategory", 50));
            ValidationRules.AddRule(SupportConditionCategoriesList.Exists, new ExistsRuleArgs("ConditionCategory"));

            ValidationRules.AddRule(ValidateIndexRange, "Index");

            ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Rating", 50));
            ValidationRules.AddRule(SupportOverallRatingsList.Exists, new ExistsRuleArgs("Rating"));

            AddCustomBusinessRules();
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

		#region Factory Methods

        private static Random random = new Random();

        /// <summary>
        /// The oid is a random number below 900000000, drawn from one generator for every new
        /// entry, and it is not checked against existing rows.
        /// </summary>
        public static SupportsInspectionsSurveyCategories NewSupportsInspectionsSurveyCategories(int parentOid)
        {
            SupportsInspectionsSurveyCategories newObj = new SupportsInspectionsSurveyCategories();
            newObj.oid = random.Next(900000000);
            newObj.parentOid = parentOid;
            // OnNew runs after oid and parentOid are assigned, so it sees the final keys.
            newObj.OnNew();
            return newObj;
        }

        public static SupportsInspectionsSurveyCategories GetSupportsInspectionsSurveyCategories(int oid)
        {
            // Any failure while fetching is rethrown as MobileException, with the original
            // exception kept as the inner one.
            SupportsInspectionsSurveyCategories objSupportsInspectionsSurveyCategories = new SupportsInspectionsSurveyCategories();
            try
            {
                objSupportsInspectionsSurveyCategories.DataPortal_Fetch(new Criteria(oid));
            }
            catch (Exception ex)
            {
                throw new MobileException("A database error occured while getting record", ex);
            }
            return objSupportsInspectionsSurveyCategories;
        }

        public static void DeleteSupportsInspectionsSurveyCategories(int oid)
        {
            try
            {
                DataPortal_Delete(oid);
            }
            catch (Exception ex)
            {
                throw new MobileException("A database error occured while deleting record", ex);
            }
        }

		#endregion

		#region Data Access Portal

        /// <summary>
        /// Carries the oid into DataPortal_Fetch.
        /// </summary>
        private class Criteria
        {
            private int oid;
            public Criteria(int oid)
            {
                this.oid = oid;
            }
            public int Oid
            {
                get { return oid; }
            }
        }

        private void DataPortal_Fetch(Criteria criteria)
        {

            String selectStatement = String.Format(
@"Select _cgSurveyCategoriesOid, _cgInspectionsOid, _ConditionCategory, _Index, _Rating, _Notes FROM _cgSupports_cgInspections_cgSurveyCategories WHERE _cgSurveyCategoriesOid = {0}",
                criteria.Oid.ToString());


            SqlCeConnection cn = null;
            SqlCeCommand cmd = null;
            SafeDataReader dr = null;
            try
            {
                cn = DbaseConnManager.GetConnection();
                cmd = new SqlCeCommand(selectStatement, cn);
                dr = new SafeDataReader(cmd.ExecuteReader());
                dr.Read();
                this.Fetch(dr);
                // AfterFetch runs before MarkOld; MarkOld flags the object as existing and
                // unchanged, so a later save goes to Update rather than Insert.
                AfterFetch();
                MarkOld();

            }
            finally {
                // The command and reader are disposed in finally, so they are released even when
                // the read or mapping throws.
                if (cmd != null)
                    cmd.Dispose();
                if (dr != null)
                    dr.Dispose();
            }

        }
        private void Fetch(SafeDataReader dr)
        {
            oid = dr.GetInt32("_cgSurveyCategoriesOid");
            parentOid = dr.GetInt32("_cgInspectionsOid");
            conditionCategory = dr.GetString("_ConditionCategory");
            // Index comes through DatabaseUtilities.GetDouble into a nullable;
            // SafeDataReader.GetString yields empty text for null string columns.
            index = DatabaseUtilities.GetDouble(dr, "_Index");
            rating = dr.GetString("_Rating");
            notes = dr.GetString("_Notes");
        }

        /// <summary>
        /// Shared by Insert and Update, whose statements use the same parameter names; a null Index
        /// is sent as DBNull, and Notes is bound explicitly as NText to match its memo column.
        /// </summary>
        private void AddParameters(SqlCeCommand cmd)
        {
            cmd.Parameters.AddWithValue("@oid", oid);
            cmd.Parameters.AddWithValue("@parentOid", parentOid);
            cmd.Parameters.AddWithValue("@conditionCategory", conditionCategory);
            cmd.Parameters.AddWithValue("@index", index.HasValue ? (object)index.Value : DBNull.Value);
            cmd.Parameters.AddWithValue("@rating", rating);
            cmd.Parameters.Add("@notes", SqlDbType.NText).Value = notes;
        }

        /// <summary>
        /// Writes the row with inserted = 1, the flag DataPortalCanDelete later tests. BeforeInsert
        /// runs before a connection is obtained, AfterInsert only after the command succeeds, and
        /// MarkOld then sends later saves to Update.
        /// </summary>
        protected override void Insert()
        {

          String insertStatement =
@"INSERT INTO _cgSupports_cgInspections_cgSurveyCategories (_cgSurveyCategoriesOid, _cgInspectionsOid, _ConditionCategory, _Index, _Rating, _Notes, inserted) VALUES (@oid, @parentOid, @conditionCategory, @index, @rating, @notes, 1)";

SqlCeConnection cn = null;
SqlCeCommand cmd = null;
try
{
    BeforeInsert();
    cn = DbaseConnManager.GetConnection();
    cmd = new SqlCeCommand(insertStatement, cn);
    AddParameters(cmd);
    cmd.ExecuteNonQuery();
    AfterInsert();
    MarkOld();

}
finally {
    if (cmd != null)
        cmd.Dispose();
}

 		}

        protected override void Update()
        {

   
      String updateStatement =
@"UPDATE _cgSupports_cgInspections_cgSurveyCategories SET "+
"[_cgSurveyCategoriesOid] = @oid" +
", [_cgInspectionsOid] = @parentOid" +
", [_ConditionCategory] = @conditionCategory" +
", [_Index] = @index" +
", [_Rating] = @rating" +
", [_Notes] = @notes" +
", [updated] = 1 WHERE _cgSurveyCategoriesOid = " + oid.ToString();
   
            

SqlCeConnection cn = null;
SqlCeCommand cmd = null;
try
{
    BeforeUpdate();
    cn = DbaseConnManager.GetConnection();
    cmd = new SqlCeCommand(updateStatement, cn);
    AddParameters(cmd);
    cmd.ExecuteNonQuery();
    AfterUpdate();
    MarkOld();

}
finally
{
    if (cmd != null)
        cmd.Dispose();
}
		}

		/// <summary>
		/// Loads the entry first so BeforeDelete and AfterDelete run on a real instance; if that
		/// load throws, no DELETE is issued, and DeleteSupportsInspectionsSurveyCategories wraps
		/// the error again.
		/// </summary>
		private static void DataPortal_Delete(int oid)
		{
			SqlCeConnection cn = null;
            SqlCeCommand cmd = null;
            try
            {
                SupportsInspectionsSurveyCategories obj = SupportsInspectionsSurveyCategories.GetSupportsInspectionsSurveyCategories(oid);
                obj.BeforeDelete();
                cn = DbaseConnManager.GetConnection();

                String deleteStatement = String.Format(
    @"DELETE FROM _cgSupports_cgInspections_cgSurveyCategories WHERE _cgSurveyCategoriesOid = " + oid.ToString());

                cmd = new SqlCeCommand(deleteStatement, cn);
                cmd.ExecuteNonQuery();
                obj.AfterDelete();

            }
            finally
            {
                if (cmd != null)
                    cmd.Dispose();
            }
		}

        /// <summary>
        /// Database errors are wrapped in MobileException; false means no row with this oid has
        /// inserted = 1.
        /// </summary>
        public static bool CanDelete(int oid)
        {
            try
            {
                return DataPortalCanDelete(oid);
            }
            catch (Exception ex)
            {
                throw new MobileException("A database error occured while checking if a record may be deleted.", ex);
            }
        }

        /// <summary>
        /// Counts rows with this oid and inserted = 1, the flag Insert writes; a count of 1 or more
        /// returns true and 0 returns false.
        /// </summary>
        private static bool DataPortalCanDelete(int oid)
        {
            SqlCeConnection cn = null;
            SqlCeCommand cmd = null;
            SafeDataReader dr = null;

            String selectStatement = String.Format(
            @"SELECT COUNT(*) FROM _cgSupports_cgInspections_cgSurveyCategories WHERE inserted = 1 and _cgSurveyCategoriesOid = " + oid.ToString());
            try
            {
                 cn = DbaseConnManager.GetConnection();
                 cmd = new SqlCeCommand(selectStatement, cn);
                 dr = new SafeDataReader(cmd.ExecuteReader());
                 dr.Read();
                if (dr.GetInt32(0) > 0)
                    return true;
                else
                    return false;
            
            }
            finally {
                if (cmd != null)
                    cmd.Dispose();
                if (dr != null)
                    dr.Dispose();
            }
        }
		#endregion
		
		#region Exists Command

        /// <summary>
        /// Delegates to ExistCommand, which the nested class below points at this table and key
        /// column.
        /// </summary>
        public static bool Exists(int oid)
        {
            SupportsInspectionsSurveyCategoriesExistsCommand cmd = new SupportsInspectionsSurveyCategoriesExistsCommand();
            return cmd.Exists(oid);
        }

        public class SupportsInspectionsSurveyCategoriesExistsCommand : ExistCommand
        {
            /// <summary>
            /// Method to determine what table to perform the
            /// exists against.
            /// </summary>
            /// <returns></returns>
            protected override string GetTableName()
            {
                return "_cgSupports_cgInspections_cgSurveyCategories";
            }

            /// <summary>
            /// Method to determine what column to perform the
            /// exists against
            /// </summary>
            /// <returns></returns>
            protected override string GetColumnName()
            {
                return "_cgSurveyCategoriesOid";
            }
        }


		#endregion

		#region Extra Code

        /// <summary>
        /// Keeps Index and Rating mutually exclusive: a non-null Index clears Rating, and a
        /// non-empty Rating clears Index. The nested assignment raises PropertyChanged again, but
        /// the cleared value ends the chain; for example, setting Index to 40 empties Rating, whose
        /// handler then sees length 0 and does nothing.
        /// </summary>
        private static void CheckPropertyChanged(object target, PropertyChangedEventArgs e)
        {
            SupportsInspectionsSurveyCategories supportsInspectionsSurveyCategories = (SupportsInspectionsSurveyCategories)target;
            if (e.PropertyName == "Index")
            {
                if (supportsInspectionsSurveyCategories.Index.HasValue)
                    supportsInspectionsSurveyCategories.Rating = string.Empty;

            }
            if (e.PropertyName == "Rating")
            {
                if (supportsInspectionsSurveyCategories.Rating.Length > 0)
                    supportsInspectionsSurveyCategories.Index = null;
            }
        }
		#endregion
		#endregion
	}
}
