/*
 * Exercises the supports event object and its info list against the test database. It covers the
 * defaults of a new event, a save-read-update-delete round trip, the lookup rules on activity,
 * reason, fixture and work order, the date rules, and how Completed and WhenEnded are tied
 * together. Dates are strings in MM/dd/yy form, so today is built once in that form for
 * comparison. Broken gathers the rule descriptions so a test can compare the whole set of broken
 * rules at once.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using QuateRio.Mobile.Core;
using Xunit;

namespace QuateRio.Mobile.Supports.Business.Tests
{
  public class EventsTests
  {
    /// <summary>
    /// The invariant culture and the quoted slashes keep the separator as '/' whatever the
    /// machine's date settings, matching the text the objects hold.
    /// </summary>
    static readonly string today = DateTime.Now.ToString("MM'/'dd'/'yy", CultureInfo.InvariantCulture);

    public EventsTests()
    {
      TestDatabase.Create();
    }

    static string[] Broken(SupportsEvents events)
    {
      return events.BrokenRulesCollection.Select(rule => rule.Description).ToArray();
    }

    [Fact]
    public void NewEventIsSavedReadUpdatedAndDeleted()
    {
      // A new event comes with a default activity, a default worker, Completed set and both dates
      // today, so it passes its rules before any edit.
      SupportsEvents created = SupportsEvents.NewSupportsEvents(1);
      Assert.Equal("Pole Repair", created.Activity);
      Assert.Equal("Alice", created.Who);
      Assert.True(created.Completed);
      Assert.Equal(today, created.WhenStarted);
      Assert.Equal(today, created.WhenEnded);
      // The apostrophe checks that a quote in the text survives the save and the read unchanged.
      created.Notes = "Bulb's out";
      int oid = created.Save().Oid;

      SupportsEvents read = SupportsEvents.GetSupportsEvents(oid);
      Assert.Equal(1, read.ParentOid);
      Assert.Equal("Pole Repair", read.Activity);
      Assert.Equal("Alice", read.Who);
      Assert.True(read.Completed);
      Assert.Equal(today, read.WhenStarted);
      Assert.Equal(today, read.WhenEnded);
      Assert.Equal("Bulb's out", read.Notes);

      read.Why = "Damage";
      read.Save();
      Assert.Equal("Damage", SupportsEvents.GetSupportsEvents(oid).Why);

      Assert.True(SupportsEvents.CanDelete(oid));
      SupportsEvents.DeleteSupportsEvents(oid);
      Assert.False(SupportsEvents.Exists(oid));
    }

    [Fact]
    public void SupportsEventsInfoListHoldsOnlyThatSupportsEvents()
    {
      SupportsEvents repair = SupportsEvents.NewSupportsEvents(2).Save();
      SupportsEvents paint = SupportsEvents.NewSupportsEvents(2);
      paint.Activity = "Pole Paint";
      paint.Save();
      SupportsEvents.NewSupportsEvents(3).Save();

      SupportsEventsInfoList list = SupportsEventsInfoList.GetList(2);
      // Both sequences are sorted before comparing, because the info list's own order is not part
      // of what is checked.
      Assert.Equal(new[] { repair.Oid, paint.Oid }.OrderBy(oid => oid), list.Select(info => info.Oid).OrderBy(oid => oid));
      Assert.Equal(today, list[0].WhenStarted);

      // Sorting descending on Activity puts Repair before Paint. Filtering on 'Pole' keeps both
      // events of parent 2, while 'Pole P' keeps only the paint event.
      var sorted = list.GetSortedFilteredList("Activity", ListSortDirection.Descending, "Activity", "Pole");
      Assert.Equal(new[] { "Pole Repair", "Pole Paint" }, sorted.Select(info => info.Activity));
      Assert.Equal(new[] { paint.Oid }, list.GetSortedFilteredList("Activity", ListSortDirection.Ascending, "Activity", "Pole P").Select(info => info.Oid));
    }

    [Fact]
    public void WorkOrderMustBeAWorkOrdersID()
    {
      SupportsEvents events = SupportsEvents.NewSupportsEvents(1);
      events.WorkOrder = "WO-9";
      // Only the work order rule breaks, which shows that every other default of a new event
      // passes.
      Assert.Equal(new[] { "WorkOrder does not exist." }, Broken(events));
      events.WorkOrder = "WO-1";
      Assert.True(events.IsValid);
    }

    [Fact]
    public void EndDateNeedsAStartDateNotAfterIt()
    {
      SupportsEvents events = SupportsEvents.NewSupportsEvents(1);
      // The end date is still today's default, so an empty start date breaks the rule that an end
      // date needs a start date.
      events.WhenStarted = "";
      Assert.Contains("You can not specify an end date without a start date.", Broken(events));

      events.WhenStarted = "05/10/24";
      // A start of 10 May and an end of 9 May put the end one day before the start.
      events.WhenEnded = "05/09/24";
      Assert.Contains("The end date can not be before the start date.", Broken(events));
      events.WhenStarted = "05/09/24";
      Assert.True(events.IsValid);

      // Read as month/day/year whatever the machine's culture: 9 May to 8 June is in order.
      events.WhenEnded = "06/08/24";
      Assert.True(events.IsValid);
      // The value is kept as typed, not reformatted.
      Assert.Equal("06/08/24", events.WhenEnded);
    }

    [Fact]
    public void CompletedAndWhenEndedMoveTogether()
    {
      SupportsEvents events = SupportsEvents.NewSupportsEvents(1);
      // Clearing Completed empties WhenEnded; setting WhenEnded sets Completed, and emptying it
      // clears Completed again.
      events.Completed = false;
      Assert.Equal("", events.WhenEnded);
      events.WhenEnded = "05/09/24";
      Assert.True(events.Completed);
      events.WhenEnded = "";
      Assert.False(events.Completed);
    }

    [Fact]
    public void UnknownLookupValuesAreBrokenAndSaveRefusesThem()
    {
      SupportsEvents events = SupportsEvents.NewSupportsEvents(1);
      events.Activity = "Tree Climb";
      events.Why = "Boredom";
      events.FixtureID = "F-1";
      // F-1 is a known fixture, so only the activity and reason rules break; F-9 then adds the
      // fixture rule.
      Assert.Equal(new[] { "Activity does not exist", "Why does not exist." }, Broken(events));
      events.FixtureID = "F-9";
      Assert.Contains("FixtureID does not exist.", Broken(events));

      // Save throws MobileException for an invalid object, the message includes the broken
      // descriptions, and no row is written.
      MobileException refused = Assert.Throws<MobileException>(() => events.Save());
      Assert.Contains("Why does not exist.", refused.Message);
      Assert.False(SupportsEvents.Exists(events.Oid));
    }

    [Fact]
    public void SynchronisedRowsCanNotBeDeletedAndMissingOnesNotFetched()
    {
      // Row 7 of the test data cannot be deleted, and fetching oid 123, which has no row, throws
      // MobileException.
      Assert.False(SupportsEvents.CanDelete(7));
      Assert.Throws<MobileException>(() => SupportsEvents.GetSupportsEvents(123));
    }
  }
}
