/*
 * Holds one attachment row of table _cgSupports_cgAttachments, linked to a parent record through
 * parentOid. A new object gets a random oid and a generated .jpg path in the configured
 * attachments directory. A fetched object is filled by DataPortal_Fetch and Fetch. Insert and
 * Update write every field, flag the row with inserted = 1 or updated = 1, and then call MarkOld.
 * Delete reloads the row first so that the BeforeDelete and AfterDelete hooks run on a full
 * object, and CanDelete answers true only for rows flagged inserted = 1.
 */
using System;
using System.Data.SqlServerCe;
using System.ComponentModel;
using Csla.Validation;
using Csla;
using System.Collections.Generic;
using QuateRio.Mobile.Core;
using System.Data;
using Csla.Data;

namespace QuateRio.Mobile.Supports.Business
{
	public partial class SupportsAttachments : MobileBusinessBase<SupportsAttachments>
	{
		#region Attributes

		private int oid;
		private int parentOid;
		/// <summary>
		/// Holds the path as stored in the _Attachment column; the Attachment getter returns only
		/// what StringUtils.GetFileNameFromPath makes of it.
		/// </summary>
		private string attachment;
		private SmartDate fileDateTime;
		private string notes;
		/// <summary>
		/// Stays null until set, and FormatIntegerValue writes it into both the INSERT and the
		/// UPDATE.
		/// </summary>
		private int? captured = null;

		#endregion
		#region Properties

		public int Oid
		{
			get { return oid; }
		}

		public int ParentOid
		{
			get { return parentOid; }
		}

		public string Attachment
		{
			get
			{
				return StringUtils.GetFileNameFromPath(attachment);
			}
			set
			{
				if (value == null) value = string.Empty;
				// The bare name is compared, so assigning back the name that the getter gives
				// changes nothing.
				if (Attachment != value)
				{
					// The configured directory and a backslash are prefixed, so with a setting of
					// D, assigning a.jpg stores D\a.jpg.
					attachment = Settings.GetSetting("SupportsAttachmentsDir") + "\\"  + value;
					PropertyHasChanged("Attachment");
				}
			}
		}

		public string FileDateTime
		{
			get { return fileDateTime.Text; }
			set
			{
				if (value == null) value = string.Empty;
				if (fileDateTime != value)
				{
					fileDateTime.Text = value;
					PropertyHasChanged("FileDateTime");
				}
			}
		}

		public string Notes
		{
			get { return notes; }
			set
			{
				if (value == null) value = string.Empty;
				if (notes != value)
				{
					notes = value;
					PropertyHasChanged("Notes");
				}
			}
		}

		public int? Captured
		{
			get { return captured; }
			set
			{
				// The nullable comparison counts null versus 0 as a change.
				if (captured != value)
				{
					captured = value;
					PropertyHasChanged("Captured");
				}
			}
		}



		#endregion

		#region Business Rules

		/// <summary>
		/// CSLA rules read the value through the Attachment property, so the required and
		/// 254-character checks apply to the bare file name, not to the stored path.
		/// </summary>
		protected override void AddBusinessRules()
		{
			ValidationRules.AddRule(CommonRules.StringRequired, "Attachment");
			ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("Attachment", 254));
			// Custom rules are added after the generated ones.
			AddCustomBusinessRules();
		}

		#endregion

		#region Factory Methods

		private SupportsAttachments()
		{
			// The fields start as empty values, so the getters work on an object that was never
			// fetched.
			attachment = String.Empty;
			fileDateTime = new SmartDate();
			notes = String.Empty;

			// The same pattern is used for the stamp written by NewSupportsAttachments, so
			// FileDateTime.Text shows it in one format.
			fileDateTime.FormatString = "MM'/'dd'/'yy hh:mm tt";
			// Every PropertyHasChanged call in the setters also reaches some_PropertyChanged on
			// this same object.
			this.PropertyChanged += new PropertyChangedEventHandler(some_PropertyChanged);
		}

		/// <summary>
		/// CSLA uses the oid as the object's identity.
		/// </summary>
		protected override object GetIdValue()
		{
			return oid;
		}

		// One generator for every new attachment, so two made within one clock tick differ.
		private static Random rnd = new Random();

		public static SupportsAttachments NewSupportsAttachments(int parentOid)
		{
			SupportsAttachments obj = new SupportsAttachments();

			//Avoid nested records sync problems in the MobileID field by using random numbers
			obj.oid = rnd.Next(900000000);
			
			obj.parentOid = parentOid;
			// A 12-hour time with AM/PM, matching the FormatString set in the constructor.
			obj.fileDateTime.Text = System.DateTime.Now.ToString("MM'/'dd'/'yy hh:mm tt");
			// The file name is the parent record's id plus a 24-hour stamp and the oid, for example
			// "<id>-030724-140512-<oid>.jpg", so two new attachments for one parent within a second
			// differ.
			obj.attachment = Settings.GetSetting("SupportsAttachmentsDir") + "\\" + 
											 DatabaseUtilities.GetIdFromOid("_cgSupports", parentOid) +
											 System.DateTime.Now.ToString("-MMddyy-HHmmss") + "-" + obj.oid + ".jpg";
			// OnNew runs only after oid, parent, date and path are set, so it sees the finished
			// values.
			obj.OnNew();

			return obj;
		}

		public static SupportsAttachments GetSupportsAttachments(int oid)
		{
			SupportsAttachments obj = new SupportsAttachments();
			try
			{
				// The fetch runs in this process, and any failure, including a missing row, is
				// rethrown as a MobileException with the original error as inner exception.
				obj.DataPortal_Fetch(new Criteria(oid));
			}
			catch (Exception ex)
			{
				throw new MobileException("A database error occured while getting record", ex);
			}

			return obj;
		}

		public static void DeleteSupportsAttachments(int oid)
		{
			try
			{
				DataPortal_Delete(oid);
			}
			catch (Exception ex)
			{
				throw new MobileException("A database error occured while deleting record", ex);
			}
		}

		#endregion

		#region Data Access

		private class Criteria
		{
			private int oid;

			public Criteria(int oid)
			{
				this.oid = oid;
			}

			public int Oid
			{
				get { return oid; }
			}
		}

		/// <summary>
		/// Reads the single row whose _cgAttachmentsOid equals the criteria oid; the return value
		/// of Read is not checked before Fetch.
		/// </summary>
		private void DataPortal_Fetch(Criteria criteria)
		{
			string sqlCommand =
			string.Format("Select _cgAttachmentsOid, _cgSupportsOid, _Attachment, _FileDateTime, _Notes, captured "
				+ "FROM _cgSupports_cgAttachments WHERE _cgAttachmentsOid = {0}",
				criteria.Oid.ToString());

			SqlCeConnection conn = null;
			SqlCeCommand cmd = null;
			SafeDataReader dr = null;

			try
			{
				conn = DbaseConnManager.GetConnection();
				cmd = new SqlCeCommand(sqlCommand, conn);
				dr = new SafeDataReader(cmd.ExecuteReader());
				dr.Read();
				Fetch(dr);
				// AfterFetch sees the loaded fields. MarkOld then clears CSLA's new and dirty
				// flags, so the loaded state counts as unchanged.
				AfterFetch();
				MarkOld();
			}
			finally
			{
				// The command and reader are disposed, while the connection from DbaseConnManager
				// is not closed here.
				if (cmd != null) cmd.Dispose();
				if (dr != null) dr.Dispose();
			}
		}

		private void Fetch(SafeDataReader dr)
		{
			oid = dr.GetInt32("_cgAttachmentsOid");
			parentOid = dr.GetInt32("_cgSupportsOid");
			attachment = dr.GetString("_Attachment");
			fileDateTime.Text = dr.GetString("_FileDateTime");
			notes = dr.GetString("_Notes");
			// Goes through DatabaseUtilities instead of the reader because the field is a nullable
			// int.
			captured = DatabaseUtilities.GetInt32(dr, "captured");
		}

		protected override void Insert()
		{
			// Row flags: inserted is always 1 on this path. The template puts no quotes around {2}
			// to {4}, so the string values go in exactly as FormatStringValue returns them.
			string sqlCommand = "INSERT INTO _cgSupports_cgAttachments (_cgAttachmentsOid, _cgSupportsOid, "
			+ "_Attachment, _FileDateTime, _Notes, captured, inserted) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, 1)";
			string sqlFormattedText = string.Format(sqlCommand, oid,
			parentOid,
			DatabaseUtilities.FormatStringValue(attachment),
			DatabaseUtilities.FormatStringValue(fileDateTime.Text),
			DatabaseUtilities.FormatStringValue(notes),
			DatabaseUtilities.FormatIntegerValue(captured));
			SqlCeConnection conn = null;
			SqlCeCommand cmd =null;
						
			try
			{
				// BeforeInsert runs before any database work, so if it throws, nothing is written.
				BeforeInsert();
				conn = DbaseConnManager.GetConnection();
				cmd = new SqlCeCommand(sqlFormattedText, conn);
				cmd.ExecuteNonQuery();
				AfterInsert();
				
				// This is reached only after ExecuteNonQuery succeeds; on failure the object keeps
				// its new and dirty state.
				MarkOld();
			}
			finally
			{
				if (cmd != null) cmd.Dispose();
			}
		}

		protected override void Update()
		{
			// Rewrites every column, including the key set to its own value, and marks the row
			// with updated = 1.
			string sqlCommand = "UPDATE _cgSupports_cgAttachments SET "
			+ "[_cgAttachmentsOid] = " + oid + ", "
			+ "[_cgSupportsOid] = " + parentOid + ", "
			+ "[_Attachment] = " + DatabaseUtilities.FormatStringValue(attachment) + ", "
			+ "[_FileDateTime] = " + DatabaseUtilities.FormatStringValue(fileDateTime.Text) + ", "
			+ "[_Notes] = " + DatabaseUtilities.FormatStringValue(notes) + ", "
			+ "[captured] = " + DatabaseUtilities.FormatIntegerValue(captured) + ", "
			+ "[updated] = 1 WHERE _cgAttachmentsOid = " + oid.ToString();
			SqlCeConnection conn = null;
			SqlCeCommand cmd =null;
						
			try
			{
				BeforeUpdate();
				conn = DbaseConnManager.GetConnection();
				cmd = new SqlCeCommand(sqlCommand, conn);
				cmd.ExecuteNonQuery();
				AfterUpdate();
				
				MarkOld();
			}
			finally
			{
				if (cmd != null) cmd.Dispose();
			}
		}

		private static void DataPortal_Delete(int oid)
		{
			SqlCeConnection conn = null;
			SqlCeCommand cmd = null;
			try
			{
				// If loading fails, the MobileException is thrown before anything is deleted, and
				// DeleteSupportsAttachments wraps it again.
				SupportsAttachments obj = GetSupportsAttachments(oid);
				obj.BeforeDelete();
				conn = DbaseConnManager.GetConnection();
				string sqlCommand = "DELETE FROM _cgSupports_cgAttachments WHERE _cgAttachmentsOid = " + oid.ToString();
				cmd = new SqlCeCommand(sqlCommand, conn);
				cmd.ExecuteNonQuery();
				obj.AfterDelete();
			}
			finally
			{
				if (cmd != null) cmd.Dispose();
			}
		}
		/// <summary>
		/// Supplies the table and key column that ExistCommand checks for Exists.
		/// </summary>
		public class SupportsAttachmentsExistsCommand : ExistCommand
		{
			protected override string GetTableName() { return "_cgSupports_cgAttachments"; }
			protected override string GetColumnName() { return "_cgAttachmentsOid"; }
		}
		public static bool CanDelete(int oid)
		{
			try
			{
			  return DataPortalCanDelete(oid);
			}
			catch (Exception ex)
			{
				throw new MobileException("A database error occured while checking if a record may be deleted.", ex);
			}
		}


		/// <summary>
		/// Counts rows with this oid and inserted = 1; for example, a row written by Insert here
		/// gives 1 and true, while a missing oid or any other inserted value gives 0 and false.
		/// </summary>
		private static bool DataPortalCanDelete(int oid)
		{
			SqlCeConnection conn = null;
			SqlCeCommand cmd = null;
			SafeDataReader dr = null;
			string sqlCommand = "SELECT COUNT(*) FROM _cgSupports_cgAttachments WHERE inserted = 1 and _cgAttachmentsOid = " + oid.ToString();
			try
			{
			  conn = DbaseConnManager.GetConnection();
			  cmd = new SqlCeCommand(sqlCommand, conn);
			  dr = new SafeDataReader(cmd.ExecuteReader());
			  dr.Read();
			  if (dr.GetInt32(0) > 0) return true; else return false;
			}
			finally
			{
				if (cmd != null) cmd.Dispose();
				if (dr != null) dr.Dispose();
			}
		}
		public static bool Exists(int oid)
		{
			SupportsAttachmentsExistsCommand command = new SupportsAttachmentsExistsCommand();
			return (command.Exists(oid));
		}
		#endregion
	}
}
