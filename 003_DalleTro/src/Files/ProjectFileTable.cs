/*
 * Defines three XML-serializable records for a table entry, an external-character entry and a
 * preset-table entry, each mapped to its own element name. Each Clone returns a copy whose Path is
 * empty while the other fields carry over. The table clone deep-copies its column settings and
 * import settings, and the preset table reuses that logic through a temporary table object.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace DalleTro.Files {

  #region Table設定

  [Serializable]
  [XmlType(TypeName = "Table", IncludeInSchema = true)]
  public class ProjectFileTable : MarshalByRefObject, ICloneable {

    /// <summary>
    /// XmlSerializer calls this constructor before it fills in elements, so any element missing
    /// from the XML keeps these empty defaults rather than null.
    /// </summary>
    public ProjectFileTable() {
      Path = string.Empty;
      Name = string.Empty;
      DataColumnSettings = new List<ProjectFileDataColumnSetting>();
      ImportSettings = new ProjectFileTableImportSettings();
    }

    [XmlElement(ElementName = "No")]
    public int No;

    [XmlElement(ElementName = "Path")]
    public string Path;
    [XmlElement(ElementName = "Name")]
    public string Name;
    [XmlElement(ElementName = "DataColumnSettings")]
    public List<ProjectFileDataColumnSetting> DataColumnSettings;
    [XmlElement(ElementName = "ImportSettings")]
    public ProjectFileTableImportSettings ImportSettings;

    #region ICloneable メンバー

    public object Clone() {
      // Passing false gives the copy a fresh remoting identity. No and Name are copied by value
      // here, and the two reference fields are replaced below.
      ProjectFileTable result = (ProjectFileTable)this.MemberwiseClone(false);

      // The copy always starts with an empty Path, even though its No and Name match the source.
      result.Path = string.Empty;

      // When the source list is null, the memberwise copy already holds null. A null item is added
      // back as null, so a list such as [a, null, b] keeps its three positions.
      if (this.DataColumnSettings != null) {
        result.DataColumnSettings = new List<ProjectFileDataColumnSetting>();
        foreach (ProjectFileDataColumnSetting item in this.DataColumnSettings) {
          if (item == null) {
            result.DataColumnSettings.Add(null);
          } else {
            result.DataColumnSettings.Add((ProjectFileDataColumnSetting)item.Clone());
          }
        }
      }
      // A null ImportSettings stays null in the copy.
      if (this.ImportSettings != null) {
        result.ImportSettings = (ProjectFileTableImportSettings)this.ImportSettings.Clone();
      }

      return result;
    }

    #endregion
  }

  #endregion

  #region 外部文字

  [Serializable]
  [XmlType(TypeName = "ExChar", IncludeInSchema = true)]
  public class ProjectFileExChar : MarshalByRefObject, ICloneable {

    public ProjectFileExChar() {
      No = 0;
      Path = string.Empty;
      Name = string.Empty;
    }

    [XmlElement(ElementName = "No")]
    public int No;

    [XmlElement(ElementName = "Path")]
    public string Path;
    [XmlElement(ElementName = "Name")]
    public string Name;
    
    #region ICloneable メンバー

    public object Clone() {
      // The copy keeps No and Name but always gets an empty Path, the same as a table entry.
      ProjectFileExChar result = (ProjectFileExChar)this.MemberwiseClone(false);

      result.Path = string.Empty;

      return result;
    }

    #endregion
  }

  #endregion

  #region PresetTable設定

  [Serializable]
  [XmlType(TypeName = "PresetTable", IncludeInSchema = true)]
  public class ProjectFilePresetTable : MarshalByRefObject, ICloneable {

    public ProjectFilePresetTable() {
      Path = string.Empty;
      Name = string.Empty;
      DataColumnSettings = new List<ProjectFileDataColumnSetting>();
      ImportSettings = new ProjectFileTableImportSettings();
    }

    [XmlElement(ElementName = "Path")]
    public string Path;
    [XmlElement(ElementName = "Name")]
    public string Name;
    [XmlElement(ElementName = "DataColumnSettings")]
    public List<ProjectFileDataColumnSetting> DataColumnSettings;
    [XmlElement(ElementName = "ImportSettings")]
    public ProjectFileTableImportSettings ImportSettings;

    #region ICloneable メンバー

    public object Clone() {
      // Copied the same way as a table entry: the settings are deep-copied and the path cleared.
      ProjectFilePresetTable result = (ProjectFilePresetTable)this.MemberwiseClone(false);
      result.Path = string.Empty;
      // The temporary table exists only to run its Clone. A null source list or null import
      // settings therefore comes back as null, and the temporary table's own Path and No are
      // discarded.
      ProjectFileTable table = new ProjectFileTable();
      table.DataColumnSettings = this.DataColumnSettings;
      table.ImportSettings = this.ImportSettings;
      table = (ProjectFileTable)table.Clone();
      result.DataColumnSettings = table.DataColumnSettings;
      result.ImportSettings = table.ImportSettings;
      return result;
    }

    #endregion
  }

  #endregion
}
