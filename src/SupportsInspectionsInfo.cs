using System;
using System.Data;
using System.Data.SqlServerCe;
using QuateRio.Mobile.Core;
using Csla;
using Csla.Core;
using Csla.Data;
using Csla.Validation;

namespace QuateRio.Mobile.Supports.Business
{
  /// <summary>
  /// Extended Read Only Object for SupportsInspectionsInfo
  /// </summary>
  [Serializable()]
  public class SupportsInspectionsInfo : ReadOnlyBase<SupportsInspectionsInfo>
  {
    /// <summary>
    /// A lighter row than SupportsInspections: it has no parent oid and no InspectedBy. It is
    /// filled only from a reader with the columns selected by SupportsInspectionsInfoList.
    /// </summary>
    private int oid;
    private System.Nullable<double> oCI;
    private string rating = string.Empty;
    private SmartDate date = new SmartDate();
    #region Business Props and Methods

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
    /// Gets the Date.
    /// </summary>
    /// <value>The Date.</value>
    public string Date
    {
      get
      {
        return date.Text;
      }
    }

    #endregion

    #region factory methods
    /// <summary>
    /// default private constructor
    /// </summary>
    private SupportsInspectionsInfo()
    {
    }
    /// <summary>
    /// Create from data reader.
    /// </summary>
    /// <param name="dr"></param>
    internal SupportsInspectionsInfo(SafeDataReader dr)
    {
      // Fetch assigns the date text first. The format is set afterwards, and it is the same
      // MM/dd/yy form that SupportsInspections uses.
      Fetch(dr);
      date.FormatString = "MM'/'dd'/'yy";
    }
    #endregion
    #region Data Access
    /// <summary>
    /// Loads a <see cref="SupportsInspectionsInfo"/> object from the given SafeDataReader.
    /// </summary>
    /// <param name="dr">The SafeDataReader to use.</param>
    private void Fetch(SafeDataReader dr)
    {
      // Value properties
      oid = dr.GetInt32("_cgInspectionsOid");
      // The reader must supply _cgInspectionsOid, _OCI, _Rating and _Date. Other columns are not
      // read.
      oCI = DatabaseUtilities.GetDouble(dr, "_OCI");
      rating = dr.GetString("_Rating");
      date.Text = dr.GetString("_Date");
    }
    #endregion

    /// <summary>
    /// Returns the value of the Id as defined in the database
    /// </summary>
    /// <returns></returns>
    protected override object GetIdValue()
    {
      return oid;
    }
  }
}
