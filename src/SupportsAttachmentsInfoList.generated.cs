/*
 * Loads the attachment summaries that belong to one parent oid into a read-only CSLA list. It also
 * offers a view of that list that is filtered and then sorted.
 */
using System;
using System.Data.SqlServerCe;
using System.ComponentModel;

using QuateRio.Mobile.Core;
using Csla;
using Csla.Data;
using Csla.Validation;

namespace QuateRio.Mobile.Supports.Business
{
	public class SupportsAttachmentsInfoList : ReadOnlyListBase<SupportsAttachmentsInfoList, SupportsAttachmentsInfo>
	{
		#region Factory Methods

		private SupportsAttachmentsInfoList()
		{
		}
		
		/// <summary>
		/// The filter keeps items whose filterProperty value starts with filter. The sorted list
		/// wraps the filtered one, and both wrap this list instead of copying it.
		/// </summary>
		public SortedBindingList<SupportsAttachmentsInfo> GetSortedFilteredList(string sortProperty, ListSortDirection sortDirection, string filterProperty, string filter)
		{
			FilteredBindingList<SupportsAttachmentsInfo> filteredList = new FilteredBindingList<SupportsAttachmentsInfo>(this, FilterHandler.StartsWith);
			filteredList.ApplyFilter(filterProperty, filter);
			SortedBindingList<SupportsAttachmentsInfo> sortedFilteredList = new SortedBindingList<SupportsAttachmentsInfo>(filteredList);
			sortedFilteredList.ApplySort(sortProperty, sortDirection);
			return sortedFilteredList;
		}

		public static SupportsAttachmentsInfoList GetList(int parentOid)
		{
			try
			{
				SupportsAttachmentsInfoList obj = new SupportsAttachmentsInfoList();
				obj.Fetch(parentOid);	
				return obj;
			}
			catch (Exception ex)
			{
				// Every failure from creating or filling the list comes out as this
				// MobileException.
				throw new MobileException("Unable to retrieve list of SupportsAttachments", ex);
			}
		}

		#endregion

		#region Data Access

		private void Fetch(int parentOid)
		{
			string sqlCommand = string.Format(
			  "Select _cgSupports_cgAttachments._cgAttachmentsOid, _cgSupports_cgAttachments._FileDateTime " +
			  "From _cgSupports_cgAttachments WHERE (_cgSupportsOid = {0})", parentOid
			);
			SqlCeConnection conn = null;
			SqlCeCommand cmd = null;
			SafeDataReader dr = null;

			try
			{
				conn = DbaseConnManager.GetConnection();
				cmd = new SqlCeCommand(sqlCommand, conn);
				dr = new SafeDataReader(cmd.ExecuteReader());
				// CSLA read-only lists reject Add while IsReadOnly is true, so the flag is lowered
				// only for the load loop.
				IsReadOnly = false; // temporarily allow manipulation of the object
				while (dr.Read())
				{
					// Each row builds one summary, and all matching rows are added in reader
					// order.
					Add(new SupportsAttachmentsInfo(dr));
				}
				IsReadOnly = true; // reset read only flag
			}
			finally
			{
				if (cmd != null) cmd.Dispose();
				if (dr != null) dr.Dispose();
			}
		}

		#endregion
	}
}
