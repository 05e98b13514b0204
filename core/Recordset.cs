using System;
using System.Collections.Generic;

namespace QuateRio.Mobile.Core
{
  public enum RecordsetType
  {
    NORMAL,
    Lookup,
    SharedLookup,
    Child,
    Browse
  }

  /// <summary>
  /// Describes one table of the local database for synchronisation.
  /// </summary>
  public abstract class Recordset
  {
    public abstract string GetRsetName();

    public abstract string GetConceptualName();

    public abstract List<FieldDefinition> GetFields();

    public abstract RecordsetType GetRecordsetType();

    /// <summary>
    /// The name the table is shared under; its own name unless a subclass says otherwise.
    /// </summary>
    public virtual string GetShareName()
    {
      return GetRsetName();
    }

    public virtual List<Recordset> GetChildRsets()
    {
      return new List<Recordset>();
    }

    /// <summary>
    /// Top level recordsets are committed before any child recordsets.
    /// </summary>
    public virtual bool IsTopLevel()
    {
      return false;
    }
  }

  /// <summary>
  /// One field of a recordset: its name and type, and for an edited field its editor, label and
  /// lookup table, with the lookup table's field where it is not the default.
  /// </summary>
  public class FieldDefinition
  {
    private string name;
    private string type;
    private string editType = string.Empty;
    private string label = string.Empty;
    private string lookupTable = string.Empty;
    private string lookupField = string.Empty;

    public FieldDefinition(string name, string type)
    {
      this.name = name;
      this.type = type;
    }

    public FieldDefinition(string name, string type, string editType, string label, string lookupTable)
      : this(name, type)
    {
      this.editType = editType;
      this.label = label;
      this.lookupTable = lookupTable;
    }

    public FieldDefinition(string name, string type, string editType, string label, string lookupTable, string lookupField)
      : this(name, type, editType, label, lookupTable)
    {
      this.lookupField = lookupField;
    }

    public string Name { get { return name; } }
    public string Type { get { return type; } }
    public string EditType { get { return editType; } }
    public string Label { get { return label; } }
    public string LookupTable { get { return lookupTable; } }
    public string LookupField { get { return lookupField; } }
  }
}
