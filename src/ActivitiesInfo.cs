/*
 * Holds one activity row as a read-only object. The constructor copies the OID and the activity
 * text out of the current reader row, and the OID becomes the object's identity.
 */
using System;
using System.Text;
using System.Data.SqlServerCe;
using System.Windows.Forms;

using Csla;
using Csla.Data;
using Csla.Validation;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Supports.Business;

namespace QuateRio.Mobile.Supports.Business
{
    [Serializable()]
    public class ActivitiesInfo : Csla.ReadOnlyBase<ActivitiesInfo>
    {
        private int oid;
		private string activity = string.Empty;

		private ActivitiesInfo()
        { /* require use of factory method */ }

		internal ActivitiesInfo(Csla.Data.SafeDataReader dr)
        { Fetch(dr); }

        public int Oid
        {
            get { return oid; }
        }
		
		public string Activity
		{
			get { return activity; }
		}

        /// <summary>
        /// Reads only the current row, so the caller must already have called Read. The column
        /// names must match the select in ActivitiesInfoList.Fetch.
        /// </summary>
        private void Fetch(Csla.Data.SafeDataReader dr)
        {
            oid = dr.GetInt32("_cgActivitiesOID");
            activity = dr.GetString("_Activity");
        }

        protected override object GetIdValue()
        {
            return oid;
        }
    }
}
