/*
 * Checks the recordset descriptions used for synchronisation. Supports is the top-level set, with
 * events, attachments and inspections as its children in that order, and inspections has condition
 * categories below it. Lookup sets name their shared tables, and field definitions point WorkOrder
 * and InspectedBy at their lookup tables and fields.
 */
using System;
using System.Linq;
using QuateRio.Mobile.Core;
using Xunit;

namespace QuateRio.Mobile.Supports.Business.Tests
{
  public class RecordsetTests
  {
    [Fact]
    public void TablesAreDescribedForSynchronisation()
    {
      SupportsRecordset supports = new SupportsRecordset();
      Assert.True(supports.IsTopLevel());
      Assert.Equal(new[] { "Events", "Attachments", "Inspections" }, supports.GetChildRsets().Select(rset => rset.GetConceptualName()));
      // Index 2 is the inspections set, following the child order asserted just above.
      Recordset inspections = supports.GetChildRsets()[2];
      Assert.False(inspections.IsTopLevel());
      Assert.Equal(new[] { "Condition Categories" }, inspections.GetChildRsets().Select(rset => rset.GetConceptualName()));
      Assert.Empty(inspections.GetChildRsets()[0].GetChildRsets());

      Assert.Equal("_cgLightFixtures", new LightFixturesLookupRecordset().GetShareName());
      Assert.Equal("_cgRoutes", new RoutesRecordset().GetShareName());
      Assert.Equal("_cgSupports_cgEvents", new SupportsEventsRecordset().GetShareName());

      FieldDefinition workOrder = new SupportsEventsRecordset().GetFields().Single(field => field.Name == "WorkOrder");
      Assert.Equal("_cgWorkOrders", workOrder.LookupTable);
      Assert.Equal("_ID", workOrder.LookupField);
      Assert.Equal("cgWho", inspections.GetFields().Single(field => field.Name == "InspectedBy").LookupTable);
    }
  }
}
