/*
 * Describes the attachments table to the Recordset framework: its table name, its display name,
 * its child type and its fields. The table has no child recordsets of its own. Each field
 * definition pairs a column name with a type, and the last three fields add further labels.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlServerCe;
using QuateRio.Mobile.Core;

namespace QuateRio.Mobile.Supports.Business
{
	public class SupportsAttachmentsRecordset: Recordset
	{
	  #region Overriden Members

		public override string GetRsetName() 
		{ 
			return "_cgSupports_cgAttachments";
		}
		
		public override string GetConceptualName() 
		{ 
			return "Attachments";
		}
		
		public override RecordsetType GetRecordsetType() 
		{ 
			return RecordsetType.Child;
		}
		
		public override List<Recordset> GetChildRsets()
		{
			List<Recordset> list = new List<Recordset>();
			// Returns an empty list, so there are no nested recordsets below this one.
			return list;
		}
		
		public override List<FieldDefinition> GetFields()
		{
			List<FieldDefinition> list = new List<FieldDefinition>();
			// The two key columns carry only a name and a type.
			list.Add(new FieldDefinition("_cgAttachmentsOid", "Integer"));
			list.Add(new FieldDefinition("_cgSupportsOid", "Integer"));
			list.Add(new FieldDefinition("Attachment", "String", "Attachment", "Attachment", ""));
			list.Add(new FieldDefinition("FileDateTime", "String", "DateTime", "Date Time", ""));
			list.Add(new FieldDefinition("Notes", "Memo", "Text","Notes", ""));
			return list;
		}

	  #endregion
	  #region Constructor
	  
	  public SupportsAttachmentsRecordset()
	  {
	  }
	  
	  #endregion
	
	}
	
	
}
