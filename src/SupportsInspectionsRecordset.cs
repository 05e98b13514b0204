using System;
using System.Collections.Generic;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Supports.Business;

namespace QuateRio.Mobile.Supports.Business
{
  /// <summary>
  /// Provides metadata for the Inspections recordset
  /// </summary>
  public class SupportsInspectionsRecordset : Recordset
  {
    #region abstract methods

    /// <summary>
    /// Returns the actual name of the rset
    /// </summary>
    /// <returns></returns>
    public override string GetRsetName()
    {
      // Must equal the table name used by SupportsInspections and SupportsInspectionsInfoList.
      return "_cgSupports_cgInspections";
    }
    /// <summary>
    /// Returns the conceptual name of the rset
    /// </summary>
    /// <returns></returns>
    public override string GetConceptualName()
    {
      return "Inspections";
    }
    /// <summary>
    /// Returns whether this rs is normal or readonly. Readonly rsets will only receive data
    /// from the server and will not send data to the server.
    /// </summary>
    /// <returns></returns>
    public override RecordsetType GetRecordsetType()
    {
      // NORMAL means data goes to the server as well as coming from it, which the inserted and
      // updated flags written by SupportsInspections feed.
      return QuateRio.Mobile.Core.RecordsetType.NORMAL;
    }
    /// <summary>
    /// Returns a list of child rsets
    /// </summary>
    /// <returns></returns>
    public override List<Recordset> GetChildRsets()
    {
      List<Recordset> rsets = new List<Recordset>();
      // Survey categories are children of an inspection. DataPortal_Delete removes their rows by
      // the same _cgInspectionsOid.
      rsets.Add(new SupportsInspectionsSurveyCategoriesRecordset());
      return rsets;
    }
    #endregion

    /// <summary>
    /// Returns a list of Field Definitions
    /// </summary>
    /// <returns></returns>
    public override List<FieldDefinition> GetFields()
    {
      List<FieldDefinition> fields = new List<FieldDefinition>();
      fields.Add(new FieldDefinition("_cgInspectionsOid", "Integer"));
      fields.Add(new FieldDefinition("_cgSupportsOid", "Integer"));
      // The lookup sources for Rating and InspectedBy pair with the Exists rules that
      // SupportsInspections adds for those two properties.
      fields.Add(new FieldDefinition("Rating", "String", "LookUp", "Overall Condition Rating", "cgSupportOverallRatings"));
      fields.Add(new FieldDefinition("OCI", "Double", "FloatingPoint", "Overall Condition Index", ""));
      fields.Add(new FieldDefinition("InspectedBy", "String", "LookUp", "Inspected By", "cgWho"));
      fields.Add(new FieldDefinition("Date", "String", "Date", "Date", ""));
      return fields;
    }
  }
}
