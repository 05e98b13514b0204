/*
 * Checks the lookup lists against the test database. It covers their contents and order, the case
 * rules of Contains, Find and the static lookups, AutoComplete, and the Exists rule handlers that
 * the business objects use. Several steps rename a table so that a reload fails, then rename it
 * back in a finally block, so a failing assertion does not leave the table missing for the steps
 * after it. A missing table makes ClearList throw, which shows that it reloads at once rather than
 * on the next GetList.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using Csla.Validation;
using QuateRio.Mobile.Core;
using Xunit;

namespace QuateRio.Mobile.Supports.Business.Tests
{
  public class LookupsTests
  {
    public LookupsTests()
    {
      TestDatabase.Create();
    }

    [Fact]
    public void ActivitiesHoldOnlyThoseForSupports()
    {
      ActivitiesInfoList list = ActivitiesInfoList.GetList();
      // Only two activities are listed, ordered by name.
      Assert.Equal(new[] { "Pole Paint", "Pole Repair" }, list.Select(info => info.Activity));
      // GetInfoByActivity and Contains ignore case, while Find needs the exact case and returns
      // null otherwise.
      Assert.Equal(1, ActivitiesInfoList.GetInfoByActivity("pole REPAIR").Oid);
      Assert.True(list.Contains("POLE PAINT"));
      Assert.Null(list.Find("pole repair"));
      Assert.Equal(1, list.Find("Pole Repair").Oid);

      string typed = "Pole";
      // AutoComplete replaces the typed prefix with the first matching entry in list order, for
      // example 'Pole' becomes 'Pole Paint', and returns false when nothing matches.
      Assert.True(list.AutoComplete(ref typed));
      Assert.Equal("Pole Paint", typed);
      typed = "Tree";
      Assert.False(list.AutoComplete(ref typed));
      Assert.Equal(2, list.GetNumberOfMatchesToFilter("Pole"));

      // After ClearList, the next GetList sees the inserted row, so the new activity is counted by
      // the filter.
      TestDatabase.Execute("INSERT INTO _cgActivities VALUES (4, 'Lamp Wash', 1)");
      ActivitiesInfoList.ClearList();
      Assert.Equal(1, ActivitiesInfoList.GetList().GetNumberOfMatchesToFilter("Lamp"));

      TestDatabase.Execute("ALTER TABLE _cgActivities RENAME TO _cgActivitiesAway");
      // With the table renamed, ClearList throws the provider's DbException; ThrowsAny accepts any
      // derived type.
      try { Assert.ThrowsAny<DbException>(() => ActivitiesInfoList.ClearList()); }
      finally { TestDatabase.Execute("ALTER TABLE _cgActivitiesAway RENAME TO _cgActivities"); }
      // Once the table is back, GetList holds the two original activities plus the inserted one.
      Assert.Equal(3, ActivitiesInfoList.GetList().Count);
    }

    [Fact]
    public void RoutesAreFoundCompletedAndChecked()
    {
      RoutesInfoList list = RoutesInfoList.GetList();
      // Routes are ordered by street name, not by oid: ELM ST comes first and has oid 2.
      Assert.Equal(new[] { "ELM ST", "MAIN ST" }, list.Select(info => info.STREETNAME));
      Assert.Equal(2, list[0].Oid);
      Assert.True(list.Contains("MAIN ST"));
      Assert.Null(list.Find("main st"));
      string typed = "MA";
      Assert.True(list.AutoComplete(ref typed));
      Assert.Equal("MAIN ST", typed);

      SupportsEvents target = SupportsEvents.NewSupportsEvents(1);
      // Exists is a RuleHandler that reads any string property by the name in its RuleArgs; Notes
      // serves here only as a convenient string. A new event's unset notes pass.
      RuleArgs args = new RuleArgs("Notes");
      Assert.True(RoutesInfoList.Exists(target, args));
      target.Notes = "ELM ST";
      Assert.True(RoutesInfoList.Exists(target, args));
      target.Notes = "OAK ST";
      Assert.False(RoutesInfoList.Exists(target, args));
      // When the rule fails, it sets the description to the property name followed by 'does not
      // exist.'.
      Assert.Equal("Notes does not exist.", args.Description);

      TestDatabase.Execute("ALTER TABLE _cgRoutes RENAME TO _cgRoutesAway");
      try { Assert.ThrowsAny<DbException>(() => RoutesInfoList.ClearList()); }
      finally { TestDatabase.Execute("ALTER TABLE _cgRoutesAway RENAME TO _cgRoutes"); }
      target.Notes = "ELM ST";
      Assert.True(RoutesInfoList.Exists(target, args));
    }

    [Fact]
    public void LightFixturesJoinBothTables()
    {
      LightFixturesLookupInfoList list = LightFixturesLookupInfoList.GetList();
      Assert.Equal(new[] { "F-1", "F-2" }, list.Select(info => info.ID));
      // IDs and oids run in opposite orders: F-1 has oid 2 and F-2 has oid 1. An unknown ID or oid
      // throws MobileException.
      Assert.Equal(2, LightFixturesLookupInfoList.GetOidFromID("F-1"));
      Assert.Equal(1, LightFixturesLookupInfoList.GetOidFromID("F-2"));
      Assert.Throws<MobileException>(() => LightFixturesLookupInfoList.GetOidFromID("F-9"));
      Assert.Equal("F-2", list.GetIDFromOid(1));
      Assert.Throws<MobileException>(() => list.GetIDFromOid(9));
      string typed = "F";
      Assert.True(list.AutoComplete(ref typed));
      Assert.Equal("F-1", typed);

      SupportsEvents target = SupportsEvents.NewSupportsEvents(1);
      RuleArgs args = new RuleArgs("FixtureID");
      target.FixtureID = "F-2";
      Assert.True(LightFixturesLookupInfoList.Exists(target, args));
      target.FixtureID = "F-9";
      Assert.False(LightFixturesLookupInfoList.Exists(target, args));

      TestDatabase.Execute("ALTER TABLE _cgLightFixtures RENAME TO _cgLightFixturesAway");
      try
      {
        // With _cgLightFixtures renamed, the list, the oid lookup and the rule still work but know
        // only F-2, so F-2 comes from the list's other table.
        Assert.Equal(new[] { "F-2" }, LightFixturesLookupInfoList.GetList().Select(info => info.ID));
        Assert.Equal(1, LightFixturesLookupInfoList.GetOidFromID("F-2"));
        target.FixtureID = "F-2";
        Assert.True(LightFixturesLookupInfoList.Exists(target, args));
      }
      finally
      {
        TestDatabase.Execute("ALTER TABLE _cgLightFixturesAway RENAME TO _cgLightFixtures");
      }
    }

    [Fact]
    public void SimpleLookupsHoldTheirTablesValues()
    {
      // Each tuple pairs a simple lookup's list, its Exists rule and a value from its table. The
      // loop checks that each list holds the value, and that each rule accepts empty and known
      // text and rejects unknown text with the usual description.
      var lookups = new Tuple<ReadOnlyCollection<string>, RuleHandler, string>[]
      {
        Tuple.Create((ReadOnlyCollection<string>)WhoList.GetList(), (RuleHandler)WhoList.Exists, "Bob"),
        Tuple.Create((ReadOnlyCollection<string>)SupportWhyList.GetList(), (RuleHandler)SupportWhyList.Exists, "Damage"),
        Tuple.Create((ReadOnlyCollection<string>)SupportOverallRatingsList.GetList(), (RuleHandler)SupportOverallRatingsList.Exists, "Poor"),
        Tuple.Create((ReadOnlyCollection<string>)SupportConditionCategoriesList.GetList(), (RuleHandler)SupportConditionCategoriesList.Exists, "Pole"),
        Tuple.Create((ReadOnlyCollection<string>)SupportTypesList.GetList(), (RuleHandler)SupportTypesList.Exists, "Steel"),
        Tuple.Create((ReadOnlyCollection<string>)BaseTypesList.GetList(), (RuleHandler)BaseTypesList.Exists, "Concrete"),
        Tuple.Create((ReadOnlyCollection<string>)SupportPoleCodesList.GetList(), (RuleHandler)SupportPoleCodesList.Exists, "P1"),
        Tuple.Create((ReadOnlyCollection<string>)SupportArmCodesList.GetList(), (RuleHandler)SupportArmCodesList.Exists, "A1"),
        Tuple.Create((ReadOnlyCollection<string>)SupportLightArmCodesList.GetList(), (RuleHandler)SupportLightArmCodesList.Exists, "L1"),
      };
      SupportsEvents target = SupportsEvents.NewSupportsEvents(1);
      foreach (var lookup in lookups)
      {
        Assert.True(lookup.Item1.Contains(lookup.Item3), lookup.Item3);
        RuleArgs args = new RuleArgs("Notes");
        // Notes is reset so that each rule starts from an empty value, which every rule accepts.
        target.Notes = "";
        Assert.True(lookup.Item2(target, args));
        target.Notes = lookup.Item3;
        Assert.True(lookup.Item2(target, args));
        target.Notes = "Unknown";
        Assert.False(lookup.Item2(target, args));
        Assert.Equal("Notes does not exist.", args.Description);
      }
    }
  }
}
