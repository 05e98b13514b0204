/*
 * Holds one route row as a read-only object, copying the OID and street name from the current
 * reader row; the OID is the object's identity.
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
    public class RoutesInfo : Csla.ReadOnlyBase<RoutesInfo>
    {
        private int oid;
		private string sTREETNAME = string.Empty;

		private RoutesInfo()
        { /* require use of factory method */ }

		internal RoutesInfo(Csla.Data.SafeDataReader dr)
        { Fetch(dr); }

        public int Oid
        {
            get { return oid; }
        }
		
		public string STREETNAME
		{
			get { return sTREETNAME; }
		}

        /// <summary>
        /// Reads only the current row; the column names must match the select in
        /// RoutesInfoList.Fetch.
        /// </summary>
        private void Fetch(Csla.Data.SafeDataReader dr)
        {
            oid = dr.GetInt32("_cgRoutesOid");
            sTREETNAME = dr.GetString("_STREETNAME");
        }

        protected override object GetIdValue()
        {
            return oid;
        }
    }
}
