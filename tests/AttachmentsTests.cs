/*
 * Checks the supports attachment object against the test database. A new attachment gets a name
 * built from its parent oid and its own oid, and is saved, read back, updated and deleted. The
 * info list returns only the attachments of the parent asked for. StoredAttachment reads the raw
 * column with SQL, apart from the business object, to show what the row really holds.
 */
using System;
using System.Data.SqlServerCe;
using System.Linq;
using Csla.Data;
using QuateRio.Mobile.Core;
using Xunit;

namespace QuateRio.Mobile.Supports.Business.Tests
{
  public class AttachmentsTests
  {
    public AttachmentsTests()
    {
      TestDatabase.Create();
    }

    /// <summary>
    /// Reads _Attachment straight from the table by oid, bypassing the business object, so the test
    /// sees the stored text rather than the property's view of it.
    /// </summary>
    static string StoredAttachment(int oid)
    {
      using (SqlCeCommand command = new SqlCeCommand("SELECT _Attachment FROM _cgSupports_cgAttachments WHERE _cgAttachmentsOid = " + oid, DbaseConnManager.GetConnection()))
      using (SafeDataReader dr = new SafeDataReader(command.ExecuteReader()))
      {
        dr.Read();
        return dr.GetString("_Attachment");
      }
    }

    [Fact]
    public void NewAttachmentIsNamedAfterItsSupportAndSavedReadAndDeleted()
    {
      SupportsAttachments created = SupportsAttachments.NewSupportsAttachments(1);
      // The expected name is S-, the parent oid, two six-digit groups, the object's own oid and
      // .jpg; for parent 1 and oid 5 that is S-1-dddddd-dddddd-5.jpg.
      Assert.Matches(@"^S-1-\d{6}-\d{6}-" + created.Oid + @"\.jpg$", created.Attachment);
      string name = created.Attachment;
      int oid = created.Save().Oid;
      // The row holds the name behind a folder prefix that the property does not show; the
      // read-back check below shows the fetched object gives the bare name again.
      Assert.Equal(@"\Storage Card\Photos\" + name, StoredAttachment(oid));

      SupportsAttachments read = SupportsAttachments.GetSupportsAttachments(oid);
      Assert.Equal(1, read.ParentOid);
      Assert.Equal(name, read.Attachment);
      Assert.Equal(created.FileDateTime, read.FileDateTime);
      // Captured starts null; the update below shows it is nullable and saved as a number.
      Assert.Null(read.Captured);

      read.Captured = 1;
      read.Save();
      Assert.Equal(1, SupportsAttachments.GetSupportsAttachments(oid).Captured);

      Assert.True(SupportsAttachments.CanDelete(oid));
      SupportsAttachments.DeleteSupportsAttachments(oid);
      Assert.False(SupportsAttachments.Exists(oid));
    }

    [Fact]
    public void SupportsAttachmentsInfoListHoldsOnlyThatSupportsAttachments()
    {
      SupportsAttachments attachment = SupportsAttachments.NewSupportsAttachments(2).Save();
      SupportsAttachments.NewSupportsAttachments(3).Save();

      SupportsAttachmentsInfoList list = SupportsAttachmentsInfoList.GetList(2);
      Assert.Equal(new[] { attachment.Oid }, list.Select(info => info.Oid));
      // In the info list FileDateTime is text with a two-digit month/day/year and a 12-hour time,
      // equal to the business object's value.
      Assert.Matches(@"^\d\d/\d\d/\d\d \d\d:\d\d [AP]M$", list[0].FileDateTime);
      Assert.Equal(attachment.FileDateTime, list[0].FileDateTime);
    }
  }
}
