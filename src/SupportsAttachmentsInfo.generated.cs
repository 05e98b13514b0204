/*
 * Read-only summary of one attachment row that keeps only its oid and date-time text.
 * SupportsAttachmentsInfoList builds it from a reader already positioned on a row.
 */
using System.Data.SqlServerCe;
using Csla;
using Csla.Validation;
using Csla.Data;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
	public class SupportsAttachmentsInfo : ReadOnlyBase<SupportsAttachmentsInfo>
	{
		#region Attributes

		private int oid;
		private SmartDate fileDateTime = new SmartDate();

		#endregion

		#region Factory Methods

		private SupportsAttachmentsInfo()
		{
		}

		internal SupportsAttachmentsInfo(SafeDataReader dr)
		{
			Fetch(dr);
			// Set after Fetch, so the display format applies to the text that was read.
			fileDateTime.FormatString = "MM'/'dd'/'yy hh:mm tt";
		}

		#endregion

		#region Properties

		public int Oid
		{
			get { return oid; }
		}

		public string FileDateTime
		{
			get { return fileDateTime.Text; }
		}


		#endregion

		#region Data Access

		private void Fetch(SafeDataReader dr)
		{
			oid = dr.GetInt32("_cgAttachmentsOid");
			fileDateTime.Text = dr.GetString("_FileDateTime");
		}

		protected override object GetIdValue()
		{
			return oid;
		}

		#endregion	
	}
}
