/*
 * Holds two XML-serialized parts of a layout, each with a deep Clone. The input display carries
 * its lines and a name; the condition table carries its items and data column settings. Clone
 * starts from a memberwise copy and then rebuilds each non-null list from cloned entries, so the
 * copy shares no list with the original.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace DalleTro.Files
{
    [Serializable]
    [XmlType(TypeName = "InputDisplay")]
    public class LayoutFileInputDisplay : MarshalByRefObject, ICloneable
    {
        #region メンバ変数

        /// <summary>
        /// Serialized as Line elements inside a wrapper element named after the field.
        /// </summary>
        [XmlArrayItem(typeof(LayoutFileInputDisplayLine), ElementName = "Line")]
        public List<LayoutFileInputDisplayLine> Lines;

        [XmlElement(ElementName = "InputDispName")]
        public string InputDispName;

        #endregion


        #region public メソッド

        /// <summary>
        /// LayoutFileInputDisplayクラスのインスタンスを初期化します
        /// </summary>
        public LayoutFileInputDisplay()
        {            
            //メンバ初期化
            this.Lines = new List<LayoutFileInputDisplayLine>();
            // Starts as an empty string, so the name is not null when a document has no
            // InputDispName element.
            this.InputDispName = string.Empty;
        }

        //============================================================
        //オブジェクトのクローン作成
        public object Clone()
        {
            //浅いコピー
            LayoutFileInputDisplay displayInfo = (LayoutFileInputDisplay)this.MemberwiseClone(false);

            if (this.Lines != null)
            {
                //ディープコピー
                displayInfo.Lines = new List<LayoutFileInputDisplayLine>();
                for (int i = 0; i < this.Lines.Count; i++)
                {
                    if (this.Lines[i] == null)
                    {
                        displayInfo.Lines.Add(null); // 空行のアイテムがnullになる
                    }
                    else
                    {
                        displayInfo.Lines.Add((LayoutFileInputDisplayLine)this.Lines[i].Clone());
                    }
                }
            }
            return displayInfo;
        }

        #endregion



    }

    [Serializable]
    [XmlType(TypeName = "ConditionTable")]
    public class LayoutFileConditionTable : MarshalByRefObject, ICloneable
    {
        #region メンバ変数

        [XmlArrayItem(typeof(LayoutFileConditionTableItem), ElementName = "Item")]
        public List<LayoutFileConditionTableItem> Items;

        /// <summary>
        /// XmlElement on a list writes each setting as its own DataColumnSettings element directly
        /// under the table, with no wrapper element, unlike Items.
        /// </summary>
        [XmlElement(ElementName = "DataColumnSettings")]
        public List<ProjectFileDataColumnSetting> DataColumnSettings;

        #endregion


        #region public メソッド

        /// <summary>
        /// LayoutFileConditionTableクラスのインスタンスを初期化します
        /// </summary>
        public LayoutFileConditionTable()
        {
            //メンバ初期化
            this.Items = new List<LayoutFileConditionTableItem>();
            this.DataColumnSettings = new List<ProjectFileDataColumnSetting>();
        }

        //============================================================
        //オブジェクトのクローン作成
        public object Clone()
        {
            //浅いコピー
            LayoutFileConditionTable tableInfo = (LayoutFileConditionTable)this.MemberwiseClone(false);

            // Items entries are cloned one by one, so edits to the copy's items leave the
            // original's items unchanged.
            if (this.Items != null)
            {
                //ディープコピー
                tableInfo.Items = new List<LayoutFileConditionTableItem>();
                foreach (LayoutFileConditionTableItem item in Items)
                {
                    tableInfo.Items.Add((LayoutFileConditionTableItem)item.Clone());
                }
            }

            if (this.DataColumnSettings != null)
            {
                //ディープコピー
                tableInfo.DataColumnSettings = new List<ProjectFileDataColumnSetting>();
                foreach (ProjectFileDataColumnSetting item in DataColumnSettings)
                {
                    if (item == null)
                    {
                        tableInfo.DataColumnSettings.Add(null);
                    }
                    else
                    {
                        tableInfo.DataColumnSettings.Add((ProjectFileDataColumnSetting)item.Clone());
                    }
                }
            }

            return tableInfo;
        }

        #endregion



    }
}
