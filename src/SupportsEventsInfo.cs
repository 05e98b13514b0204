/*
 * Read-only summary of one event row, holding just the columns a list shows. Instances are built
 * only from a reader positioned on a row, as SupportsEventsInfoList.Fetch does.
 */
using System.Text;
using Csla;
using Csla.Data;
using System.Data.SqlServerCe;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
  public class SupportsEventsInfo : ReadOnlyBase<SupportsEventsInfo>
  {
    #region persistent properties
    int oid;
    bool completed;
    SmartDate whenStarted = new SmartDate();
    string activity = string.Empty;
    string who = string.Empty;
    string fixtureID = string.Empty;
    #endregion

    #region properties
    public int Oid { get { return oid; } }
    public bool Completed { get { return completed; } }
    public string WhenStarted { get { return whenStarted.Text; } }
    public string Activity { get { return activity; } }
    public string Who { get { return who; } }
    public string FixtureID { get { return fixtureID; } }
    #endregion

    #region construction

    private SupportsEventsInfo()
    {
    }

    internal SupportsEventsInfo(SafeDataReader dr)
    {
      Fetch(dr);
      // The format is set after Fetch. SmartDate applies FormatString when Text is read, so
      // WhenStarted still comes out in MM/dd/yy form.
      whenStarted.FormatString = "MM'/'dd'/'yy";

    }

    #endregion

    #region data access

    private void Fetch(SafeDataReader dr)
    {
      oid = dr.GetInt32("_cgEventsOid");
      completed = DatabaseUtilities.GetBool(dr, "_Completed");
      whenStarted.Text = dr.GetString("_WhenStarted");
      activity = dr.GetString("_Activity");
      who = dr.GetString("_Who");
      fixtureID = dr.GetString("_FixtureID");
     }

    #endregion
    /// <summary>
    /// The key serves as the identity for CSLA equality checks.
    /// </summary>
    protected override object GetIdValue()
    {
      return oid;
    }

  }
}
