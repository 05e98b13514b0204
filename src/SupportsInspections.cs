using System;
using System.Data;
using System.Data.SqlServerCe;
using QuateRio.Mobile.Core;
using MobileRules = QuateRio.Mobile.Core.MobileRules;
using Csla;
using Csla.Data;
using Csla.Validation;
using System.ComponentModel;


namespace QuateRio.Mobile.Supports.Business
{
  /// <summary>
  /// SupportsInspections (editable root object).
  /// </summary>
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public partial class SupportsInspections : QuateRio.Mobile.Core.MobileBusinessBase<SupportsInspections>
  {
    #region Business Properties and Methods

    //declare members
    private int oid;
    /// <summary>
    /// Oid of the owning support row (_cgSupportsOid). It is set only by the factory or by Fetch.
    /// </summary>
    private int parentOid;
    private string rating = string.Empty;
    private System.Nullable<double> oCI;
    private string inspectedBy = string.Empty;
    private SmartDate date = new SmartDate();

    /// <summary>
    /// Both creation paths go through this constructor, so every instance gets the date format and
    /// the some_PropertyChanged handler before any date text is assigned.
    /// </summary>
    private SupportsInspections()
    {
      // The quoted slashes are literal, so the text is always two-digit month/day/year with '/'
      // whatever the culture's date separator.
      date.FormatString = "MM'/'dd'/'yy";
      PropertyChanged += new PropertyChangedEventHandler(some_PropertyChanged);
    }

    /// <summary>
    /// Gets the Oid.
    /// </summary>
    /// <value>The Oid.</value>
    public int Oid
    {
      get
      {
        return oid;
      }
    }
    /// <summary>
    /// Gets the ParentOid.
    /// </summary>
    /// <value>The ParentOid.</value>
    public int ParentOid
    {
      get
      {
        return parentOid;
      }
    }
    /// <summary>
    /// Gets the Rating.
    /// </summary>
    /// <value>The Rating.</value>
    public string Rating
    {
      get
      {
        return rating;
      }
    }
    /// <summary>
    /// Gets the OCI.
    /// </summary>
    /// <value>The OCI.</value>
    public System.Nullable<double> OCI
    {
      get
      {
        return oCI;
      }
    }
    /// <summary>
    /// Gets or sets the InspectedBy.
    /// </summary>
    /// <value>The InspectedBy.</value>
    public string InspectedBy
    {
      get
      {
        return inspectedBy;
      }
      set
      {
        // Null is stored as empty so that the change check and the later FormatStringValue call
        // never see null.
        if (value == null) value = string.Empty;
        if (inspectedBy != value)
        {
          inspectedBy = value;
          PropertyHasChanged("InspectedBy");
        }
      }
    }
    /// <summary>
    /// Gets or sets the Date.
    /// </summary>
    /// <value>The Date.</value>
    public string Date
    {
      get
      {
        return date.Text;
      }
      set
      {
        if (value == null) value = string.Empty;
        // PropertyHasChanged fires only when the text actually differs, so re-assigning the same
        // date does not mark the object dirty.
        if (date != value)
        {
          date.Text = value;
          PropertyHasChanged("Date");
        }
      }
    }

    /// <summary>
    /// Rating has no setter here, so its rules check the value loaded from the database.
    /// InspectedBy is limited to 40 characters and must exist in WhoList. Date must be non-empty.
    /// AddCustomBusinessRules adds the partial class's own rules last.
    /// </summary>
    protected override void AddBusinessRules()
    {
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Rating", 50));
      ValidationRules.AddRule(SupportOverallRatingsList.Exists, new MobileRules.ExistsRuleArgs("Rating"));
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("InspectedBy", 40));
      ValidationRules.AddRule(WhoList.Exists, new MobileRules.ExistsRuleArgs("InspectedBy"));
      ValidationRules.AddRule(CommonRules.StringRequired, "Date");
      AddCustomBusinessRules();
    }
    /// <summary>
    /// Returns the value of the Id as defined in the database
    /// </summary>
    /// <returns></returns>
    protected override object GetIdValue()
    {
      return oid;
    }

    #endregion

    #region Factory Methods
    /// <summary>
    /// One generator per process, so oids for new objects come from a single sequence.
    /// </summary>
    private static Random randNum = new Random();

    /// <summary>
    /// Factory method. Creates a new <see cref="SupportsInspections"/> object.
    /// </summary>
    /// <returns>A reference to the created <see cref="SupportsInspections"/> object.</returns> 
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
    public static SupportsInspections NewSupportsInspections(int parentOid)
    {
      SupportsInspections obj = new SupportsInspections();
      // Random.Next(900000000) yields 0 to 899,999,999. The value is written as the primary key by
      // Insert, so it must be set before OnNew.
      obj.oid = randNum.Next(900000000);
      obj.parentOid = parentOid;
      // A new inspection defaults to the current date in the same MM/dd/yy text form.
      obj.date.Text = System.DateTime.Now.ToString("MM'/'dd'/'yy");
      obj.OnNew();
      return obj;
    }
    /// <summary>
    /// Factory method. Loads a <see cref="SupportsInspections"/> object, based on given parameters.
    /// </summary>
    /// <param name="oid">The Oid parameter of the SupportsInspections to fetch.</param>
    /// <returns>A reference to the fetched <see cref="SupportsInspections"/> object.</returns> 
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter")]
    public static SupportsInspections GetSupportsInspections(int oid)
    {
      SupportsInspections obj = new SupportsInspections();
      try
      {
        // Any failure, including no row for this oid (the reads in Fetch then throw), reaches the
        // caller as a MobileException.
        obj.DataPortal_Fetch(new Criteria(oid));
      }
      catch (Exception ex)
      {
        throw new MobileException("A database error occured while getting record", ex);
      }
      return obj;
    }
    /// <summary>
    /// Delete the Supports Inspections entry with the given oid
    /// </summary>
    /// <param name="oid"></param>
    public static void DeleteSupportsInspections(int oid)
    {
      try
      {
        // DataPortal_Delete loads the object first. An unknown oid therefore fails before any row
        // is deleted, wrapped twice in MobileException.
        DataPortal_Delete(oid);
      }
      catch (Exception ex)
      {
        throw new MobileException("A database error occured while deleting record", ex);
      }
    }

    /// <summary>
    /// Loads a <see cref="SupportsInspections"/> object from the database, based on given criteria.
    /// </summary>
    /// <param name="criteria">The criteria holding the Oid value.</param>
    private void DataPortal_Fetch(Criteria criteria)
    {
      // Build the fetch query
      string _SP = string.Format("Select _cgInspectionsOid, _cgSupportsOid, _Rating, _OCI, _InspectedBy, _Date FROM _cgSupports_cgInspections WHERE _cgInspectionsOid = {0}", criteria.Oid.ToString());

      // Read's result is not checked, so a missing row surfaces as an exception inside Fetch.
      // AfterFetch runs before MarkOld.
      SqlCeConnection cn = QuateRio.Mobile.Core.DbaseConnManager.GetConnection();
      using (SqlCeCommand cmd = new SqlCeCommand(_SP, cn))
      {
        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
        {
          // load the data
          dr.Read();
          // Load the object
          Fetch(dr);
          AfterFetch();
          // This is an old object
          MarkOld();
        }
      }
    }
    /// <summary>
    /// Loads a <see cref="SupportsInspections"/> object from the given SafeDataReader.
    /// </summary>
    /// <param name="dr">The SafeDataReader to use.</param>
    private void Fetch(SafeDataReader dr)
    {
      // Value properties
      oid = dr.GetInt32("_cgInspectionsOid");
      // Column names must match the SELECT in DataPortal_Fetch.
      parentOid = dr.GetInt32("_cgSupportsOid");
      rating = dr.GetString("_Rating");
      oCI = DatabaseUtilities.GetDouble(dr, "_OCI");
      inspectedBy = dr.GetString("_InspectedBy");
      date.Text = dr.GetString("_Date");
    }
    #endregion

    #region Object overrides
    /// <summary>
    /// Inserts this object into the database.
    /// </summary>
    protected override void Insert()
    {
      // The oid is written explicitly rather than generated by the database. inserted = 1 is the
      // flag that CanDelete looks for.
      string _SP = "INSERT INTO _cgSupports_cgInspections (_cgInspectionsOid, _cgSupportsOid, _Rating, _OCI, _InspectedBy, _Date, inserted) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, 1)";
      // Placeholders {0} to {5} follow the column order in the INSERT list.
      string _SQL = String.Format(_SP, oid, parentOid, DatabaseUtilities.FormatStringValue(rating), DatabaseUtilities.FormatDoubleValue(oCI), DatabaseUtilities.FormatStringValue(inspectedBy), DatabaseUtilities.FormatStringValue(date.Text));
      // Add any embedded recs before insert
      BeforeInsert();
      // BeforeInsert has already run at this point. AfterInsert runs only after the row is
      // written, and MarkOld makes the next save an Update.
      SqlCeConnection cn = QuateRio.Mobile.Core.DbaseConnManager.GetConnection();
      using (SqlCeCommand cmd = new SqlCeCommand(_SQL, cn))
      {
        cmd.ExecuteNonQuery();
        AfterInsert();
        MarkOld();
      }
    }
    /// <summary>
    /// Updates this object in the database.
    /// </summary>
    protected override void Update()
    {
      // create an update statement
      string _SQL = string.Format("UPDATE _cgSupports_cgInspections SET [_cgInspectionsOid] = " + oid + ", [_cgSupportsOid] = " + parentOid + ", [_Rating] = " + DatabaseUtilities.FormatStringValue(rating) + ", [_OCI] = " + DatabaseUtilities.FormatDoubleValue(oCI) + ", [_InspectedBy] = " + DatabaseUtilities.FormatStringValue(inspectedBy) + ", [_Date] = " + DatabaseUtilities.FormatStringValue(date.Text) + ", [updated] = 1 WHERE _cgInspectionsOid = " + oid.ToString());
      // Add any changed embedded recs before update
      BeforeUpdate();
      // The statement sets updated = 1 on the row and rewrites the oid to its own value.
      // BeforeUpdate runs before the write, AfterUpdate after it.
      SqlCeConnection cn = QuateRio.Mobile.Core.DbaseConnManager.GetConnection();
      using (SqlCeCommand cmd = new SqlCeCommand(_SQL, cn))
      {
        cmd.ExecuteNonQuery();
        AfterUpdate();
        MarkOld();
      }
    }
    /// <summary>
    /// Deletes the inspection with the given oid and its survey categories
    /// from the database.
    /// </summary>
    /// <param name="oid">The primary key value of the object to delete.</param>
    private static void DataPortal_Delete(int oid)
    {
      // Loaded first so that BeforeDelete and AfterDelete have the object's embedded records to
      // work on.
      SupportsInspections obj = GetSupportsInspections(oid);
      // delete any embedded recs
      obj.BeforeDelete();

      SqlCeConnection cn = QuateRio.Mobile.Core.DbaseConnManager.GetConnection();
      string _SQL = string.Format("DELETE FROM _cgSupports_cgInspections WHERE _cgInspectionsOid = " + oid.ToString());

      using (SqlCeCommand cmd = new SqlCeCommand(_SQL, cn))
      {
        // Order is: the inspection row, then AfterDelete, then the survey-category rows with the
        // same oid, reusing the same command.
        cmd.ExecuteNonQuery();
        obj.AfterDelete();
        _SQL = string.Format("DELETE FROM _cgSupports_cgInspections_cgSurveyCategories WHERE _cgInspectionsOid = " + oid.ToString());
        cmd.CommandText = _SQL;
        cmd.ExecuteNonQuery();
      }
    }

    #endregion

    /// <summary>
    /// Returns a value indicating whether this inspection may be deleted.
    /// </summary>
    /// <remarks>
    /// An inspection may only be deleted if it has also been added. That is,
    /// the inserted flag must be true. If inserted is false and the inspection
    /// is deleted, then, upon synchroniztion, the server will not know how to
    /// find it.
    /// </remarks>
    /// <param name="oid">The primary key value of the object to check.</param>
    public static bool CanDelete(int oid)
    {
      try
      {
        // True only for a row that exists with inserted = 1. An unknown oid gives false rather
        // than an error.
        return DataPortalCanDelete(oid);
      }
      catch (System.Exception ex)
      {
        throw new MobileException("A database error occured while checking if a record may be deleted.", ex);
      }
    }
    /// <summary>
    /// Returns a value indicating whether this inspection may be deleted.
    /// </summary>
    /// <remarks>
    /// An inspection may only be deleted if it has also been added. That is,
    /// the inserted flag must be true. If inserted is false and the inspection
    /// is deleted, then, upon synchroniztion, the server will not know how to
    /// find it.
    /// </remarks>
    /// <param name="oid">The primary key value of the object to check.</param>
    private static bool DataPortalCanDelete(int oid)
    {
      // First determine if there are any inserted records at all.
      string _SQL = string.Format("SELECT COUNT(*) FROM _cgSupports_cgInspections WHERE inserted = 1 and _cgInspectionsOid = " + oid.ToString());
      SqlCeConnection cn = QuateRio.Mobile.Core.DbaseConnManager.GetConnection();

      using (SqlCeCommand cmd = new SqlCeCommand(_SQL, cn))
      {
        using (SafeDataReader dr = new SafeDataReader(cmd.ExecuteReader()))
        {

          // load the data
          dr.Read();

          // if there are inserted records, it may be deleted
          if (dr.GetInt32(0) > 0)
          {
            return true;
          }
          return false;
        }
      }
    }
    ///<summary>
    /// Return a value indicating if the specified object exists in the database.
    ///</summary>
    public static bool Exists(int oid)
    {
      SupportsInspectionsExistsCommand command = new SupportsInspectionsExistsCommand();
      // Table and column come from SupportsInspectionsExistsCommand below.
      return (command.Exists(oid));
    }

    /// <summary>
    /// Nested class to encapsulate the exist statement
    /// </summary>
    public class SupportsInspectionsExistsCommand : QuateRio.Mobile.Core.ExistCommand
    {
      protected override string GetTableName()
      {
        // Must match the table used by the SQL in this class and by SupportsInspectionsRecordset.
        return "_cgSupports_cgInspections";
      }
      protected override string GetColumnName()
      {
        return "_cgInspectionsOid";
      }
    }

    /// <summary>
    /// Nested class to encapsulate criteria.
    /// </summary>
    private class Criteria
    {
      /// <summary>
      /// Holds the single key value that DataPortal_Fetch puts into its WHERE clause.
      /// </summary>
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

  }
}
