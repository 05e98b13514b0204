/*
 * Describes the _cgRoutes table to the Recordset framework as a Lookup record set labelled
 * "Routes", shared under the same table name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Csla;
using QuateRio.Mobile.Core;
using QuateRio.Mobile.Supports.Business;

namespace QuateRio.Mobile.Supports.Business
{
    [Serializable()]
    public class RoutesRecordset : Recordset
    {
        public override string GetRsetName()
        {
            return "_cgRoutes";
        }

        public override string GetConceptualName()
        {
            return "Routes";
        }

        public override string GetShareName()
        {
            return "_cgRoutes";
        }

        /// <summary>
        /// Defines two fields: the integer OID, and STREETNAME, whose fourth argument "Route"
        /// matches the grid header text in RoutesInfoList.
        /// </summary>
        public override List<FieldDefinition> GetFields()
        {
            List<FieldDefinition> fields = new List<FieldDefinition>();
            fields.Add(new FieldDefinition("cgRoutesOid", "Integer"));
			fields.Add(new FieldDefinition("STREETNAME", "String", "Text", "Route", ""));
            return fields;
        }

        public override RecordsetType GetRecordsetType()
        {
            return RecordsetType.Lookup;
        }
    }
}
