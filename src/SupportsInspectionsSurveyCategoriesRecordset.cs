/*
 * Describes the condition-category table to the Recordset framework: its name, display name,
 * browse type, empty child list and field definitions.
 */
using System;
using System.Collections.Generic;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    public class SupportsInspectionsSurveyCategoriesRecordset : Recordset
    {
        public override string GetRsetName()
        {
            return "_cgSupports_cgInspections_cgSurveyCategories";
        }

        public override string GetConceptualName()
        {
            return "Condition Categories";
        }

        public override RecordsetType GetRecordsetType()
        {
            return RecordsetType.Browse;
        }


        public override List<Recordset> GetChildRsets()
        {
            List<Recordset> retval = new List<Recordset>();
            return retval;

        }

        /// <summary>
        /// The two key fields carry only a name and a type; the others add an editor kind, a
        /// caption and, for lookups, the source table, so ConditionCategory draws from
        /// cgSupportConditionCategories and Rating from cgSupportOverallRatings. Notes is a Memo,
        /// matching the NText parameter used when saving.
        /// </summary>
        public override List<FieldDefinition> GetFields()
        {
            List<FieldDefinition> flds = new List<FieldDefinition>();
			flds.Add(new FieldDefinition("_cgSurveyCategoriesOid", "Integer"));
			flds.Add(new FieldDefinition("_cgInspectionsOid", "Integer"));
			flds.Add(new FieldDefinition("ConditionCategory", "String", "LookUp", "Condition Category", "cgSupportConditionCategories"));
			flds.Add(new FieldDefinition("Index", "Double", "FloatingPoint", "Index", ""));
            flds.Add(new FieldDefinition("Rating", "String", "LookUp", "Rating", "cgSupportOverallRatings"));
			flds.Add(new FieldDefinition("Notes", "Memo", "Text", "Notes", ""));
            return flds;
        }

    }
}
