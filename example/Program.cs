/*
 * Rebuilds the local database from schema.sql and the seeded rows, then records and prints data
 * through the business library. CreateDatabase must run first, because every later call shares the
 * one connection DbaseConnManager opens. The seeded values are the ones the later records
 * reference, except the last event's activity.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Supports.Business;

namespace QuateRio.Mobile.Supports.Example
{
  /// <summary>
  /// Makes a fresh local database with the rows synchronisation would bring, then browses the
  /// supports and records an event, an inspection and an attachment through the library.
  /// </summary>
  class Program
  {
    /// <summary>
    /// Positional INSERTs with no column lists, so each value order must match its table's CREATE
    /// TABLE in schema.sql.
    /// </summary>
    static readonly string[] synchronisedRows =
    {
      "INSERT INTO _cgSupports VALUES (1, 'S-100', 'MAIN ST', 12, 'L1', 'P1', 'A1')",
      "INSERT INTO _cgSupports VALUES (2, 'S-200', 'MAIN ST', 9, 'L1', 'P1', 'A1')",
      "INSERT INTO _cgActivities VALUES (1, 'Pole Repair', 1)",
      "INSERT INTO _cgRoutes VALUES (1, 'MAIN ST')",
      "INSERT INTO _cgLightFixtures VALUES (1, 'F-1', 'LED')",
      "INSERT INTO _cgWorkOrders VALUES (1, 'WO-1', 12, 'MAIN ST', 'Light out', 'High', 'Bob', 'Lights', 'Pole Repair', '', '', 'Open')",
      "INSERT INTO cgWho VALUES ('Alice')",
      "INSERT INTO cgSupportOverallRatings VALUES ('Good')",
      "INSERT INTO cgSupportConditionCategories VALUES ('Pole')",
    };

    static void Main()
    {
      CreateDatabase();

      SupportsInfoList supports = SupportsInfoList.GetList("");
      Console.WriteLine("Supports in drive-by order:");
      for (int i = 0; i < supports.GetCount(); i++)
        Console.WriteLine("  " + supports.GetInfo(i).ID + "  " + supports.GetInfo(i).Entry);

      // GetInfo(0) needs a non-empty list; the two seeded _cgSupports rows supply it.
      int supportOid = supports.GetInfo(0).Oid;
      SupportsEvents events = SupportsEvents.NewSupportsEvents(supportOid);
      // WO-1 is the _ID of the seeded work order, the column WorkOrdersLookupInfoList.Exists
      // searches; F-1 is the seeded light fixture.
      events.WorkOrder = "WO-1";
      events.FixtureID = "F-1";
      events.Save();

      SupportsInspections inspection = SupportsInspections.NewSupportsInspections(supportOid);
      // Alice, Pole and Good are the single rows seeded into cgWho, cgSupportConditionCategories
      // and cgSupportOverallRatings.
      inspection.InspectedBy = "Alice";
      inspection.Save();
      SupportsInspectionsSurveyCategories category = SupportsInspectionsSurveyCategories.NewSupportsInspectionsSurveyCategories(inspection.Oid);
      category.ConditionCategory = "Pole";
      category.Rating = "Good";
      category.Save();

      SupportsAttachments attachment = SupportsAttachments.NewSupportsAttachments(supportOid);
      attachment.Notes = "Photo of the base";
      attachment.Save();

      for (int i = 0; i < supports.GetCount(); i++)
        PrintSupport(supports.GetInfo(i));

      // Pole Repair is the only seeded activity, so Pole Dance matches no _cgActivities row;
      // MobileBusinessBase.Save reports broken rules as a MobileException, caught so Main ends
      // normally.
      SupportsEvents refused = SupportsEvents.NewSupportsEvents(supportOid);
      refused.Activity = "Pole Dance";
      try
      {
        refused.Save();
      }
      catch (MobileException ex)
      {
        Console.WriteLine("Refused: " + ex.Message);
      }
    }

    static void PrintSupport(SupportsInfo support)
    {
      Console.WriteLine(support.ID + " (" + support.Entry + "):");
      foreach (SupportsEventsInfo info in SupportsEventsInfoList.GetList(support.Oid))
        Console.WriteLine("  event " + info.WhenStarted + " " + info.Activity + " by " + info.Who + ", fixture " + info.FixtureID);
      foreach (SupportsInspectionsInfo info in SupportsInspectionsInfoList.GetList(support.Oid))
      {
        // Loads each inspection again by oid to print its inspector, one extra read per listed
        // inspection.
        Console.WriteLine("  inspection " + info.Date + " by " + SupportsInspections.GetSupportsInspections(info.Oid).InspectedBy);
        foreach (SupportsInspectionsSurveyCategoriesInfo survey in SupportsInspectionsSurveyCategoriesInfoList.GetList(info.Oid))
          Console.WriteLine("    survey " + survey.ConditionCategory + ": " + survey.Rating);
      }
      foreach (SupportsAttachmentsInfo info in SupportsAttachmentsInfoList.GetList(support.Oid))
        Console.WriteLine("  attachment " + SupportsAttachments.GetSupportsAttachments(info.Oid).Attachment + " taken " + info.FileDateTime);
    }

    static void CreateDatabase()
    {
      string folder = AppDomain.CurrentDomain.BaseDirectory;
      // Must precede the first GetConnection, which keeps its connection for the process;
      // File.Delete is silent when the file is absent.
      File.Delete(Path.Combine(folder, Settings.GetSetting("DatabaseFile")));
      foreach (string statement in File.ReadAllText(Path.Combine(folder, "schema.sql")).Split(';'))
      {
        // Splitting on semicolons leaves blank trailing fragments; only those containing CREATE,
        // case-sensitively, run.
        if (statement.Contains("CREATE")) Execute(statement);
      }
      foreach (string row in synchronisedRows)
        Execute(row);
    }

    static void Execute(string sql)
    {
      // Only the command is disposed; the shared connection stays open.
      using (SqlCeCommand command = new SqlCeCommand(sql, DbaseConnManager.GetConnection()))
      {
        command.ExecuteNonQuery();
      }
    }
  }
}
