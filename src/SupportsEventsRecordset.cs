/*
 * Describes the events table to the Recordset framework: its table name, the display name
 * "Events", that it is a child recordset with no children of its own, and its field definitions.
 */
using System;
using System.Collections.Generic;
using QuateRio.Mobile.Core;
using Csla;
using Csla.Data;

namespace QuateRio.Mobile.Supports.Business
{
  public class SupportsEventsRecordset : Recordset
  {
    public override string GetRsetName()
    {
      return "_cgSupports_cgEvents";
    }

    public override string GetConceptualName()
    {
      return "Events";
    }

    public override RecordsetType GetRecordsetType()
    {
      return RecordsetType.Child;
    }

    public override List<Recordset> GetChildRsets()
    {
      List<Recordset> childRsets = new List<Recordset>();

      return childRsets;
    }

    /// <summary>
    /// The fields are listed in the same order as the columns in the SupportsEvents queries. Apart
    /// from the two keys, the names drop the leading underscore of the table columns.
    /// </summary>
    public override List<FieldDefinition> GetFields()
    {
      List<FieldDefinition> fields = new List<FieldDefinition>();
      fields.Add(new FieldDefinition("_cgEventsOid", "Integer"));
      fields.Add(new FieldDefinition("_cgSupportsOid", "Integer"));
      fields.Add(new FieldDefinition("Activity", "String", "LookUp", "Activity", "cgActivities"));
      fields.Add(new FieldDefinition("Completed", "Integer", "YN", "Completed", ""));
      fields.Add(new FieldDefinition("WhenEnded", "String", "Date", "When Ended", ""));
      fields.Add(new FieldDefinition("WhenStarted", "String", "Date", "When Started", ""));
      fields.Add(new FieldDefinition("Who", "String", "LookUp", "Who", "cgWho"));
      fields.Add(new FieldDefinition("WorkOrder", "String", "LookUp", "Work Order Number", "_cgWorkOrders", "_ID"));
      fields.Add(new FieldDefinition("Why", "String", "LookUp", "Why", "cgSupportWhy"));
      fields.Add(new FieldDefinition("Notes", "Memo", "Text", "Notes", ""));
      fields.Add(new FieldDefinition("FixtureID", "String", "LookUp", "Fixture ID", "_cgLightFixtures", "_ID"));

      return fields;
    }
  }
}
