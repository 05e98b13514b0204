/*
 * Holds one light-fixture row as a read-only object, copying its OID, ID and fixture code from the
 * current reader row; the OID is its identity.
 */
using System;
using System.Text;

using Csla;
using Csla.Data;

namespace QuateRio.Mobile.Supports.Business
{
    [Serializable()]
    public class LightFixturesLookupInfo : Csla.ReadOnlyBase<LightFixturesLookupInfo>
    {
        private int oid;
        private string iD = string.Empty;
        private string fixtureCode = string.Empty;

        private LightFixturesLookupInfo()
        { /* require use of factory method */ }

        internal LightFixturesLookupInfo(Csla.Data.SafeDataReader dr)
        { Fetch(dr); }

        public int Oid
        {
            get { return oid; }
        }

        public string ID
        {
            get { return iD; }
        }
        public string FixtureCode
        {
            get { return fixtureCode; }
        }

        /// <summary>
        /// Reads only the current row, so the caller must already have called Read. SafeDataReader
        /// turns database nulls in the string columns into empty strings.
        /// </summary>
        private void Fetch(Csla.Data.SafeDataReader dr)
        {
            oid = dr.GetInt32("_cgLightFixturesOid");
            iD = dr.GetString("_ID");
            fixtureCode = dr.GetString("_FixtureCode");
        }

        protected override object GetIdValue()
        {
            return oid;
        }
    }
}
