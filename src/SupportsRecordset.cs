/*
 * Describes the top-level supports table to the Recordset framework: its name, display name,
 * browse type, child recordsets and full field list. Its children are the events, attachments and
 * inspections recordsets. The field list mixes text, lookup, floating-point, quantity and date
 * fields, and each quantity field has a companion unit field.
 */
using System;
using System.Collections.Generic;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
    public class SupportsRecordset : Recordset
    {
        public override string GetRsetName()
        {
            return "_cgSupports";
        }

        public override string GetConceptualName()
        {
            return "Supports";
        }

        /// <summary>
        /// top level recordsets are commited to the database prior to any
        /// child recordsets
        /// </summary>
        /// <returns></returns>
        public override bool IsTopLevel()
        {
            return true;
        }
        public override RecordsetType GetRecordsetType()
        {
            return RecordsetType.Browse;
        }
        /// <summary>
        /// Each call returns a new list of new instances, in the order events, attachments,
        /// inspections.
        /// </summary>
        public override List<Recordset> GetChildRsets()
        {
            List<Recordset> rsets = new List<Recordset>();
            rsets.Add(new SupportsEventsRecordset());
            rsets.Add(new SupportsAttachmentsRecordset());
            rsets.Add(new SupportsInspectionsRecordset());
            return rsets;
        }

        /// <summary>
        /// Only the key has no editor kind; lookup fields name their source table, and STREETNAME,
        /// RouteBack and RouteAhead all draw from cgRoutes.
        /// </summary>
        public override List<FieldDefinition> GetFields()
        {
            List<FieldDefinition> flds = new List<FieldDefinition>();
			flds.Add(new FieldDefinition("_cgSupportsOid", "Integer"));
            flds.Add(new FieldDefinition("ID", "String", "Text", "ID", ""));
            flds.Add(new FieldDefinition("STREETNAME", "String", "LookUp","Route", "cgRoutes"));
			// HOUSENUM is a Double captioned Address Number; X and Y are plain FloatingPoint
			// values without unit fields.
			flds.Add(new FieldDefinition("HOUSENUM", "Double", "FloatingPoint", "Address Number", ""));
			flds.Add(new FieldDefinition("LightArmCode", "String", "LookUp", "Light Arm Code", "cgSupportLightArmCodes"));
			flds.Add(new FieldDefinition("PoleCode", "String", "LookUp", "Pole Code", "cgSupportPoleCodes"));
			flds.Add(new FieldDefinition("ArmCode", "String", "LookUp", "Signal Arm Code", "cgSupportArmCodes"));
            flds.Add(new FieldDefinition("SupportType", "String", "LookUp", "Type", "cgSupportTypes"));
			flds.Add(new FieldDefinition("BaseType", "String", "LookUp", "Base Type", "cgBaseTypes"));
			flds.Add(new FieldDefinition("Description", "String", "Text", "Description", ""));
            flds.Add(new FieldDefinition("RouteBack", "String", "LookUp", "Route Back", "cgRoutes"));
            flds.Add(new FieldDefinition("RouteAhead", "String", "LookUp", "Route Ahead", "cgRoutes"));
			flds.Add(new FieldDefinition("X", "Double", "FloatingPoint", "X", ""));
			flds.Add(new FieldDefinition("Y", "Double", "FloatingPoint", "Y", ""));
			// Each of the seven Quantity fields is followed by a <name>_unit String field with no
			// editor kind, so Offset pairs with Offset_unit.
			flds.Add(new FieldDefinition("Offset", "Double", "Quantity", "Offset", ""));flds.Add(new FieldDefinition("Offset_unit", "String"));
			flds.Add(new FieldDefinition("DistanceBack", "Double", "Quantity", "Distance Back", ""));flds.Add(new FieldDefinition("DistanceBack_unit", "String"));
			flds.Add(new FieldDefinition("DistanceAhead", "Double", "Quantity", "Distance Ahead", ""));flds.Add(new FieldDefinition("DistanceAhead_unit", "String"));
			// Date fields are declared with data type String and editor kind Date, so their values
			// are held as text.
			flds.Add(new FieldDefinition("LightArmOrigin", "String", "Date", "Light Arm Origin", ""));
			flds.Add(new FieldDefinition("LightArmReplaced", "String", "Date", "Light Arm Replaced", ""));
			flds.Add(new FieldDefinition("LightClearanceHeight", "Double", "Quantity", "Light Arm Clearance Height", ""));flds.Add(new FieldDefinition("LightClearanceHeight_unit", "String"));
			flds.Add(new FieldDefinition("LightArmLength", "Double", "Quantity", "Light Arm Length", ""));flds.Add(new FieldDefinition("LightArmLength_unit", "String"));
			flds.Add(new FieldDefinition("PoleOrigin", "String", "Date", "Pole Origin", ""));
			flds.Add(new FieldDefinition("PoleReplaced", "String", "Date", "Pole Replaced", ""));
			flds.Add(new FieldDefinition("PoleHeight", "Double", "Quantity", "Pole Height", ""));flds.Add(new FieldDefinition("PoleHeight_unit", "String"));
			flds.Add(new FieldDefinition("BaseOrigin", "String", "Date", "Base Origin", ""));
			flds.Add(new FieldDefinition("BaseReplaced", "String", "Date", "Base Replaced", ""));
			flds.Add(new FieldDefinition("BaseHeight", "Double", "Quantity", "Base Height Above Ground", ""));flds.Add(new FieldDefinition("BaseHeight_unit", "String"));
            return flds;
        }

    }
}
