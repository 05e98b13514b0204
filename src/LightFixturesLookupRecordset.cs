/*
 * Describes the light-fixture lookup to the Recordset framework as a SharedLookup named "Light
 * Fixtures". Its record set is _cgLightFixturesLookup and its share name is _cgLightFixtures, the
 * two tables LightFixturesLookupInfoList unions.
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
    public class LightFixturesLookupRecordset : Recordset
    {
        public override string GetRsetName()
        {
            return "_cgLightFixturesLookup";
        }

        public override string GetConceptualName()
        {
            return "Light Fixtures";
        }

        public override string GetShareName()
        {
            return "_cgLightFixtures";
        }

        /// <summary>
        /// FixtureCode is the only field defined with "LookUp" and cgFixtureCodes; ID is defined as
        /// "Text".
        /// </summary>
        public override List<FieldDefinition> GetFields()
        {
            List<FieldDefinition> fields = new List<FieldDefinition>();
            fields.Add(new FieldDefinition("cgLightFixturesOid", "Integer"));
            fields.Add(new FieldDefinition("ID", "String", "Text", "ID", ""));
            fields.Add(new FieldDefinition("FixtureCode", "String", "LookUp", "Fixture Code", "cgFixtureCodes"));
            return fields;
        }

        public override RecordsetType GetRecordsetType()
        {
            return RecordsetType.SharedLookup;
        }
    }
}
