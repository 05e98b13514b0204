/*
 * Describes the _cgActivities table to the Recordset framework: its record-set and share names,
 * the label "Activities", three field definitions and the Lookup record-set type.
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
    public class ActivitiesRecordset : Recordset
    {
        public override string GetRsetName()
        {
            return "_cgActivities";
        }

        public override string GetConceptualName()
        {
            return "Activities";
        }

        public override string GetShareName()
        {
            return "_cgActivities";
        }

        /// <summary>
        /// These names drop the leading underscore that the queried columns carry. Only Activity
        /// uses the longer five-argument definition.
        /// </summary>
        public override List<FieldDefinition> GetFields()
        {
            List<FieldDefinition> fields = new List<FieldDefinition>();
            fields.Add(new FieldDefinition("cgActivitiesOid", "Integer"));
            fields.Add(new FieldDefinition("Activity", "String", "Text", "Activity", ""));
            fields.Add(new FieldDefinition("AppliesToSupports", "Integer"));
            return fields;
        }

        public override RecordsetType GetRecordsetType()
        {
            return RecordsetType.Lookup;
        }
    }
}
