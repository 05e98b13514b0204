/*
 * Builds the tests' SQL Server Compact database: it deletes the configured file, runs each CREATE
 * statement from schema.sql, then inserts fixed rows. A static flag turns later calls into no-ops.
 * Test parallelisation is turned off for the assembly because every test shares this one file and
 * flag.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using QuateRio.Mobile.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuateRio.Mobile.Supports.Business.Tests
{
  /// <summary>
  /// Makes the database of the tests once per run from the shipped schema, with the rows that
  /// synchronisation would bring.
  /// </summary>
  static class TestDatabase
  {
    /// <summary>
    /// This is set only after every statement has run, so a failure part way leaves it false and
    /// the next call runs the whole build again.
    /// </summary>
    static bool created;

    /// <summary>
    /// Most inserts give no column list, so their values must follow each table's column order in
    /// schema.sql. The list tests rely on S-3's NULL house number and empty codes.
    /// </summary>
    static readonly string[] rows =
    {
      "INSERT INTO _cgSupports VALUES (1, 'S-1', 'MAIN ST', 10, 'L1', 'P1', 'A1')",
      "INSERT INTO _cgSupports VALUES (2, 'S-2', 'MAIN ST', 9, 'L1', 'P1', 'A1')",
      "INSERT INTO _cgSupports VALUES (3, 'S-3', 'ELM ST', NULL, '', '', '')",
      "INSERT INTO _cgActivities VALUES (1, 'Pole Repair', 1)",
      "INSERT INTO _cgActivities VALUES (2, 'Pole Paint', 1)",
      "INSERT INTO _cgActivities VALUES (3, 'Tree Trim', 0)",
      "INSERT INTO _cgRoutes VALUES (1, 'MAIN ST')",
      "INSERT INTO _cgRoutes VALUES (2, 'ELM ST')",
      "INSERT INTO _cgLightFixturesLookup VALUES (1, 'F-2', 'LED')",
      "INSERT INTO _cgLightFixtures VALUES (2, 'F-1', 'HPS')",
      "INSERT INTO _cgWorkOrders VALUES (1, 'WO-1', 10, 'MAIN ST', 'Dark', 'High', 'Bob', 'Lights', 'Pole Repair', '05/09/24', '', 'Open')",
      "INSERT INTO _cgSupports_cgEvents (_cgEventsOid, _cgSupportsOid, _Activity, inserted) VALUES (7, 1, 'Pole Paint', 0)",
      "INSERT INTO cgWho VALUES ('Alice')",
      "INSERT INTO cgWho VALUES ('Bob')",
      "INSERT INTO cgSupportWhy VALUES ('Damage')",
      "INSERT INTO cgSupportOverallRatings VALUES ('Good')",
      "INSERT INTO cgSupportOverallRatings VALUES ('Poor')",
      "INSERT INTO cgSupportConditionCategories VALUES ('Pole')",
      "INSERT INTO cgSupportTypes VALUES ('Steel')",
      "INSERT INTO cgBaseTypes VALUES ('Concrete')",
      "INSERT INTO cgSupportPoleCodes VALUES ('P1')",
      "INSERT INTO cgSupportArmCodes VALUES ('A1')",
      "INSERT INTO cgSupportLightArmCodes VALUES ('L1')",
    };

    public static void Create()
    {
      if (created) return;
      // File.Delete does nothing when the file is absent, so the first run needs no existing
      // database.
      File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.GetSetting("DatabaseFile")));
      string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
      // A ';' inside a statement's text would split it in two. Chunks without CREATE, such as the
      // empty tail after the last ';', are skipped.
      foreach (string statement in schema.Split(';'))
      {
        if (statement.Contains("CREATE")) Execute(statement);
      }
      foreach (string row in rows)
        Execute(row);
      created = true;
    }

    public static void Execute(string sql)
    {
      using (SqlCeCommand command = new SqlCeCommand(sql, DbaseConnManager.GetConnection()))
      {
        command.ExecuteNonQuery();
      }
    }
  }
}
