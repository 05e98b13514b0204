/*
 * Checks SupportsInfoList on the three seeded supports: full-list order, position lookup by key,
 * entry text, and filtered lists and counts, where an empty filter means all rows.
 */
using System;
using System.Linq;
using Xunit;

namespace QuateRio.Mobile.Supports.Business.Tests
{
  public class SupportsInfoListTests
  {
    public SupportsInfoListTests()
    {
      TestDatabase.Create();
    }

    [Fact]
    public void SupportsAreListedInDriveByOrder()
    {
      SupportsInfoList list = SupportsInfoList.GetList("");
      Assert.Equal(3, list.GetCount());
      Assert.Equal(new[] { "S-3", "S-2", "S-1" }, Enumerable.Range(0, 3).Select(i => list.GetInfo(i).ID));
      // Key 1 is S-1, which sits at position 2; an unknown key gives -1.
      Assert.Equal(2, list.GetIndex(1));
      Assert.Equal(-1, list.GetIndex(99));
      Assert.Equal("10 MAIN ST", list.GetInfo(2).Entry);
      Assert.Equal("ELM ST", list.GetInfo(0).Entry);

      SupportsInfoList main = SupportsInfoList.GetList("_STREETNAME = 'MAIN ST'");
      Assert.Equal(new[] { "S-2", "S-1" }, Enumerable.Range(0, main.GetCount()).Select(i => main.GetInfo(i).ID));
      // Only S-1 (10) qualifies; S-3's NULL house number fails the comparison.
      Assert.Equal(1, SupportsInfoList.GetSupportsCount("_HOUSENUM > 9"));
      Assert.Equal(3, SupportsInfoList.GetSupportsCount(""));
    }
  }
}
