/*
 * Holds one editable event that belongs to a parent supports row, and loads and saves it as a row
 * of the _cgSupports_cgEvents table in a SQL Server CE database. NewSupportsEvents creates an
 * event with defaults taken from settings, and GetSupportsEvents loads one by key through
 * DataPortal_Fetch. Insert and Update write every field back as SQL text and then call MarkOld.
 * Setters raise PropertyHasChanged, and CheckPropertyChanged keeps Completed and WhenEnded in
 * step. Validation rules check string lengths, membership in lookup lists, and that the end date
 * does not come before the start date.
 */
using System;
using System.ComponentModel;
using Csla;
using Csla.Validation;
using Csla.Data;
using System.Data.SqlServerCe;
using QuateRio.Mobile.Core;
using MobileRules = QuateRio.Mobile.Core.MobileRules;

namespace QuateRio.Mobile.Supports.Business
{
  public class SupportsEvents : MobileBusinessBase<SupportsEvents>
  {
    #region persistent properties

    /// <summary>
    /// Primary key. It is set only by NewSupportsEvents or Fetch, is exposed read-only, and also
    /// serves as the CSLA identity through GetIdValue.
    /// </summary>
    int oid;
    /// <summary>
    /// Key of the owning supports row. SupportsEventsInfoList filters on this value.
    /// </summary>
    int parentOid;
    string activity;
    bool completed;
    /// <summary>
    /// Both SmartDates keep their date as text in MM/dd/yy form, using the format set in the
    /// constructor.
    /// </summary>
    SmartDate whenEnded;
    SmartDate whenStarted;
    string who;
    string workOrder;
    string why;
    string notes;
    string fixtureID;

    #endregion

    #region properties

    public int Oid
    {
      get { return oid; }
    }

    public int ParentOid
    {
      get { return parentOid; }
    }

    public string Activity
    {
      get { return activity; }
      set
      {
        // Null is turned into empty, so the string fields never hold null and the change check
        // compares strings only.
        if (value == null) value = string.Empty;
        if (activity != value)
        {
          activity = value;
          // PropertyHasChanged marks the object dirty, re-runs the rules for this property and
          // raises PropertyChanged.
          PropertyHasChanged("Activity");
        }
      }
    }

    public bool Completed
    {
      get { return completed; }
      set
      {
        if (completed != value)
        {
          completed = value;
          PropertyHasChanged("Completed");
        }
      }
    }

    public string WhenEnded
    {
      get { return whenEnded.Text; }
      set
      {
        if (value == null) value = string.Empty;
        // SmartDate is compared to the string here, so assigning the same text again raises no
        // change event.
        if (whenEnded != value)
        {
          whenEnded.Text = value;
          // This event reaches CheckPropertyChanged, which sets Completed to match whether the
          // text is empty.
          PropertyHasChanged("WhenEnded");
        }
      }
    }

    public string WhenStarted
    {
      get { return whenStarted.Text; }
      set
      {
        if (value == null) value = string.Empty;
        if (whenStarted != value)
        {
          whenStarted.Text = value;
          PropertyHasChanged("WhenStarted");
        }
      }
    }

    public string Who
    {
      get { return who; }
      set
      {
        if (value == null) value = string.Empty;
        if (who != value)
        {
          who = value;
          PropertyHasChanged("Who");
        }
      }
    }

    public string WorkOrder
    {
      get { return workOrder; }
      set
      {
        if (value == null) value = string.Empty;
        if (workOrder != value)
        {
          workOrder = value;
          PropertyHasChanged("WorkOrder");
        }
      }
    }

    public string Why
    {
      get { return why; }
      set
      {
        if (value == null) value = string.Empty;
        if (why != value)
        {
          why = value;
          PropertyHasChanged("Why");
        }
      }
    }

    public string Notes
    {
      get { return notes; }
      set
      {
        if (value == null) value = string.Empty;
        if (notes != value)
        {
          notes = value;
          PropertyHasChanged("Notes");
        }
      }
    }

    public string FixtureID
    {
      get { return fixtureID; }
      set
      {
        if (value == null) value = string.Empty;
        if (fixtureID != value)
        {
          fixtureID = value;
          PropertyHasChanged("FixtureID");
        }
      }
    }


    #endregion

    #region construction

    /// <summary>
    /// Private, so instances come only from the factory methods. Every string starts empty, and
    /// both dates get the short format that NewSupportsEvents and CompletedPropChanged also use
    /// when they write today's date.
    /// </summary>
    SupportsEvents()
    {
      activity = string.Empty;
      whenEnded = new SmartDate();
      whenEnded.FormatString = "MM'/'dd'/'yy";
      whenStarted = new SmartDate();
      whenStarted.FormatString = "MM'/'dd'/'yy";
      who = string.Empty;
      workOrder = string.Empty;
      why = string.Empty;
      notes = string.Empty;
      fixtureID = string.Empty;

      PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(some_PropertyChanged);
      // The handler is static and casts the sender back to SupportsEvents to reach this instance.
      PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(CheckPropertyChanged);

    }

      #endregion

    #region business rules

    /// <summary>
    /// Registered for both date properties. An empty end date always passes. A non-empty end date
    /// needs a start date and must not be earlier: an end one day before the start fails, while the
    /// same day passes because CompareTo returns 0.
    /// </summary>
    private static bool ValidateDates(object target, RuleArgs e)
    {
      SupportsEvents events = (SupportsEvents)target;
      if (events.whenEnded.Text.Length > 0)
      {
        if (events.whenStarted.Text.Length == 0)
        {
          e.Description = "You can not specify an end date without a start date.";
          return false;
        }
        // Compares the parsed dates rather than the text, so the order is calendar order and not
        // string order.
        if (events.whenEnded.Date.CompareTo(events.whenStarted.Date) < 0)
        {
          e.Description = "The end date can not be before the start date.";
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Each lookup-backed field gets a maximum length and an Exists rule against its list. Notes,
    /// Completed and the keys get no rule. ValidateDates is registered under both date names, so
    /// editing either date re-checks the pair.
    /// </summary>
    protected override void AddBusinessRules()
    {
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Activity", 30));
      ValidationRules.AddRule(ActivitiesInfoList.Exists, new MobileRules.ExistsRuleArgs("Activity"));
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Who", 40));
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("WorkOrder", 50));
      ValidationRules.AddRule(WorkOrdersLookupInfoList.Exists, new MobileRules.ExistsRuleArgs("WorkOrder"));
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Why", 50));
      ValidationRules.AddRule(SupportWhyList.Exists, new MobileRules.ExistsRuleArgs("Why"));
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("FixtureID", 30));
      ValidationRules.AddRule(LightFixturesLookupInfoList.Exists, new MobileRules.ExistsRuleArgs("FixtureID"));

      ValidationRules.AddRule(ValidateDates, "WhenStarted");
      ValidationRules.AddRule(ValidateDates, "WhenEnded");

      AddCustomBusinessRules();
    }

    protected override object GetIdValue()
    {
      return oid;
    }

    #endregion

    #region factory methods

    /// <summary>
    /// One static generator is shared by every call to NewSupportsEvents.
    /// </summary>
    private static Random random = new Random();

    public static SupportsEvents NewSupportsEvents(int parentOid)
    {
      SupportsEvents supportsEvents = new SupportsEvents();
      // The key is a random number below 900000000 from one generator for every new event;
      // nothing here checks it against existing rows, so a duplicate key is possible.
      supportsEvents.oid = random.Next(900000000);
      supportsEvents.parentOid = parentOid;
      // The field is set directly, so no PropertyChanged fires here. The explicit
      // CompletedPropChanged call below does the follow-up work instead.
      supportsEvents.completed = true;
      supportsEvents.whenStarted.Text = DateTime.Now.ToString("MM'/'dd'/'yy");
      // The device ID is only a fallback: the Who setter below replaces it with the NewEventWho
      // setting when that is configured.
      supportsEvents.who = DeviceID.GetDeviceID();
      // Goes through the setter, so a null setting becomes empty and the change is tracked.
      supportsEvents.Activity = Settings.GetSetting("NewEventActivity");
      supportsEvents.Who = Settings.GetSetting("NewEventWho") ?? supportsEvents.who;
      // Because Completed is true and WhenEnded is empty, this sets WhenEnded to today. That
      // change fires CheckPropertyChanged, which finds Completed already true and stops.
      supportsEvents.CompletedPropChanged();
      supportsEvents.OnNew();
      return supportsEvents;
    }

    /// <summary>
    /// Any failure while loading is wrapped in a MobileException, with the cause kept as the inner
    /// exception.
    /// </summary>
    public static SupportsEvents GetSupportsEvents(int oid)
    {
      SupportsEvents supportsEvents = new SupportsEvents();
      try
      {
        supportsEvents.DataPortal_Fetch(new Criteria(oid));
      }
      catch (Exception ex)
      {
        throw new MobileException("A database error occured while getting record", ex);
      }
      return supportsEvents;
    }

    /// <summary>
    /// DataPortal_Delete loads the record first, so a missing row or a database error surfaces here
    /// as a MobileException.
    /// </summary>
    public static void DeleteSupportsEvents(int oid)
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

    #region data access

    class Criteria
    {
      int oid;

      public Criteria(int oid)
      {
        this.oid = oid;
      }

      public int Oid
      {
        get { return oid; }
      }
    }

    /// <summary>
    /// Reads the single row for the key, then MarkOld flags the object as not new and not dirty, so
    /// a later save runs Update instead of Insert.
    /// </summary>
    void DataPortal_Fetch(Criteria criteria)
    {
      string sql = string.Format("Select _cgEventsOid, _cgSupportsOid, _Activity, _Completed, _WhenEnded, _WhenStarted, _Who, _WorkOrder, _Why, _Notes, _FixtureID FROM _cgSupports_cgEvents WHERE _cgEventsOid = {0}",
                                    criteria.Oid.ToString());
      // Only the command and the reader are disposed here. The connection comes from
      // DbaseConnManager and stays open.
      SqlCeConnection conn = DbaseConnManager.GetConnection();
      using (SqlCeCommand command = new SqlCeCommand(sql, conn))
      using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
      {
        dr.Read();
        Fetch(dr);
        AfterFetch();
        MarkOld();
      }
    }

    /// <summary>
    /// Assigns the fields directly and skips the setters, so loading raises no PropertyChanged,
    /// runs no rules and does not make Completed and WhenEnded adjust each other.
    /// </summary>
    void Fetch(SafeDataReader dr)
    {
      oid = dr.GetInt32("_cgEventsOid");
      parentOid = dr.GetInt32("_cgSupportsOid");
      activity = dr.GetString("_Activity");
      completed = DatabaseUtilities.GetBool(dr, "_Completed");
      whenEnded.Text = dr.GetString("_WhenEnded");
      whenStarted.Text = dr.GetString("_WhenStarted");
      who = dr.GetString("_Who");
      workOrder = dr.GetString("_WorkOrder");
      why = dr.GetString("_Why");
      notes = dr.GetString("_Notes");
      fixtureID = dr.GetString("_FixtureID");
    }

    protected override void Insert()
    {
      // Writes 1 to the inserted column, which is the flag that DataPortalCanDelete counts.
      string sql = string.Format("INSERT INTO _cgSupports_cgEvents (_cgEventsOid, _cgSupportsOid, _Activity, _Completed, _WhenEnded, _WhenStarted, _Who, _WorkOrder, _Why, _Notes, _FixtureID, inserted) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, 1)",
                                  oid,
                                  parentOid,
                                  DatabaseUtilities.FormatStringValue(activity),
                                  DatabaseUtilities.FormatBoolValue(completed),
                                  DatabaseUtilities.FormatStringValue(whenEnded.Text),
                                  DatabaseUtilities.FormatStringValue(whenStarted.Text),
                                  DatabaseUtilities.FormatStringValue(who),
                                  DatabaseUtilities.FormatStringValue(workOrder),
                                  DatabaseUtilities.FormatStringValue(why),
                                  DatabaseUtilities.FormatStringValue(notes),
                                  DatabaseUtilities.FormatStringValue(fixtureID));

      // BeforeInsert and AfterInsert bracket the execution. MarkOld then turns the next save into
      // an Update.
      BeforeInsert();
      SqlCeConnection conn = DbaseConnManager.GetConnection();
      using (SqlCeCommand command = new SqlCeCommand(sql, conn))
      {
        command.ExecuteNonQuery();
        AfterInsert();
        MarkOld();
      }
    }

    protected override void Update()
    {
      // Rewrites every column of the row, including the key with its unchanged value, and sets the
      // updated flag column to 1.
      string sql = "UPDATE _cgSupports_cgEvents SET [_cgEventsOid] = " + oid + ", [_cgSupportsOid] = " + parentOid + ", [_Activity] = " + DatabaseUtilities.FormatStringValue(activity) + ", [_Completed] = " + DatabaseUtilities.FormatBoolValue(completed) + ", [_WhenEnded] = " + DatabaseUtilities.FormatStringValue(whenEnded.Text) + ", [_WhenStarted] = " + DatabaseUtilities.FormatStringValue(whenStarted.Text) + ", [_Who] = " + DatabaseUtilities.FormatStringValue(who) + ", [_WorkOrder] = " + DatabaseUtilities.FormatStringValue(workOrder) + ", [_Why] = " + DatabaseUtilities.FormatStringValue(why) + ", [_Notes] = " + DatabaseUtilities.FormatStringValue(notes) + ", [_FixtureID] = " + DatabaseUtilities.FormatStringValue(fixtureID) + ", [updated] = 1 WHERE _cgEventsOid = " +
      oid.ToString();

      BeforeUpdate();
      SqlCeConnection conn = DbaseConnManager.GetConnection();
      using (SqlCeCommand command = new SqlCeCommand(sql, conn))
      {
        command.ExecuteNonQuery();
        AfterUpdate();
        MarkOld();
      }
    }

    static void DataPortal_Delete(int oid)
    {
      SqlCeConnection conn = null;
      SqlCeCommand command = null;
      try
      {
        // The record is loaded first so BeforeDelete and AfterDelete run on a real instance. If
        // loading fails, no DELETE is executed.
        SupportsEvents supportsEvents = GetSupportsEvents(oid);
        supportsEvents.BeforeDelete();

        conn = DbaseConnManager.GetConnection();
        string sql = string.Format("DELETE FROM _cgSupports_cgEvents WHERE _cgEventsOid = " + oid.ToString());
        command = new SqlCeCommand(sql, conn);
        command.ExecuteNonQuery();

        supportsEvents.AfterDelete();
      }
      finally
      {
        if (command != null) command.Dispose();
      }
    }

        /// <summary>
        /// Supplies the table and key column to ExistCommand, whose Exists method the static Exists
        /// below calls.
        /// </summary>
        public class SupportsEventsExistsCommand : ExistCommand
    {
      protected override string GetTableName()
      {
        return "_cgSupports_cgEvents";
      }

      protected override string GetColumnName()
      {
        return "_cgEventsOid";
      }

    }

    /// <summary>
    /// Returns true only when a row with this key has inserted = 1, the value Insert writes. A row
    /// whose flag is anything else gives false.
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

    static bool DataPortalCanDelete(int oid)
    {
      SqlCeConnection conn = null;
      SqlCeCommand command = null;
      SafeDataReader dr = null;
      string sql = string.Format("SELECT COUNT(*) FROM _cgSupports_cgEvents WHERE inserted = 1 and _cgEventsOid = " + oid.ToString());

      try
      {
        conn = DbaseConnManager.GetConnection();
        command = new SqlCeCommand(sql, conn);
        dr = new SafeDataReader(command.ExecuteReader());
        dr.Read();
        // COUNT(*) always returns one row, so Read succeeds. A count of 0 gives false and any
        // positive count gives true.
        if (dr.GetInt32(0) > 0)
          return true;
        else
          return false;
      }
      finally
      {
        if (command != null) command.Dispose();
        if (dr != null) dr.Dispose();
      }
    }

    public static bool Exists(int oid)
    {
      SupportsEventsExistsCommand command = new SupportsEventsExistsCommand();
      return command.Exists(oid);
    }


    #endregion

    #region Events Handlers
    /// <summary>
    /// Makes WhenEnded follow Completed. Completing an event with no end date fills in today's
    /// date, while an existing end date is kept. Un-completing clears any end date.
    /// </summary>
    private void CompletedPropChanged()
    {
      if (this.Completed)
      {
        if (this.WhenEnded.Length == 0) this.WhenEnded = System.DateTime.Now.ToString("MM'/'dd'/'yy");
      }
      else
      {
        if (this.WhenEnded.Length > 0)
          this.WhenEnded = string.Empty;
      }
    }

    /// <summary>
    /// Mirrors CompletedPropChanged: a non-empty WhenEnded forces Completed true, and an empty one
    /// forces it false. Each branch writes only when the value differs, which ends the
    /// back-and-forth. For example, unchecking Completed clears WhenEnded, and that change then
    /// finds Completed already false and does nothing.
    /// </summary>
    static void CheckPropertyChanged(object target, PropertyChangedEventArgs e)
    {
      SupportsEvents evnt = (SupportsEvents)target;
      if (e.PropertyName == "Completed")
      {
        evnt.CompletedPropChanged();
      }
      if (e.PropertyName == "WhenEnded")
      {
        if (evnt.WhenEnded.Length > 0)
        {
          if (!evnt.Completed) evnt.Completed = true;
        }
        else
        {
          if (evnt.Completed) evnt.Completed = false;
        }
      }
    }
    #endregion
  }
}
