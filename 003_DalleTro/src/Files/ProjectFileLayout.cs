/*
 * Holds one layout entry of a project file for XML serialization under the element name Layout:
 * scalar settings, a preset list and a category list. The constructor starts every string empty
 * and both lists empty rather than null. Clone returns a detached copy whose preset and category
 * lists are new list objects, so adding to or removing from the copy's lists never changes the
 * original's lists.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// プロジェクトファイルのレイアウトを扱います。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Layout")]
    public class ProjectFileLayout : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// レイアウト番号
        /// </summary>
        [XmlElement(ElementName = "No")]
        public int No;

        /// <summary>
        /// レイアウトパス
        /// </summary>
        [XmlElement(ElementName = "Path")]
        public string Path;

        /// <summary>
        /// レイアウト名
        /// </summary>
        [XmlElement(ElementName = "Name")]
        public string Name;

        /// <summary>
        /// 検索名
        /// </summary>
        [XmlElement(ElementName = "SearchName")]
        public string SearchName;

        /// <summary>
        /// 検索バーコード名
        /// </summary>
        [XmlElement(ElementName = "SearchBarcode")]
        public string SearchBarcode;

        /// <summary>
        /// 検索バーコードフィールド名
        /// </summary>
        [XmlElement(ElementName = "SearchBarcodeFieldName")]
        public string SearchBarcodeFieldName;

        /// <summary>
        /// プリセット群
        /// </summary>
        [XmlArray(ElementName = "Presets")]
        public List<ProjectFilePreset> Presets;

        /// <summary>
        /// 分類
        /// </summary>
        [XmlElement(ElementName = "Category")]
        public string Category;

        /// <summary>
        /// 分類のリスト
        /// </summary>
        [XmlArrayItem(ElementName = "Category")]
        [XmlArray(ElementName = "Categories")]
        public List<string> Categories;

        /// <summary>
        /// コンテナマスタ参照キー
        /// </summary>
        [XmlElement(ElementName = "ContainerMaster")]
        public string ContainerMaster;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectFileLayout"/> class.
        /// </summary>
        public ProjectFileLayout()
        {
            // When the serializer or code creates a layout, it starts from these defaults.
            // XmlSerializer runs this constructor before it sets fields, so any element missing
            // from the XML keeps an empty string, 0 or an empty list rather than null.
            this.No = 0;
            this.Path = string.Empty;
            this.Name = string.Empty;
            this.SearchName = string.Empty;
            this.SearchBarcode = string.Empty;
            this.SearchBarcodeFieldName = string.Empty;
            this.Presets = new List<ProjectFilePreset>();
            this.Category = string.Empty;
            this.Categories = new List<string>();
            this.ContainerMaster = string.Empty;
        }

        /// <summary>
        /// 複製を作成する。
        /// </summary>
        /// <returns>他のレイアウト</returns>
        public object Clone()
        {
            // MemberwiseClone(false) makes a shallow copy without the remoting identity, so at
            // this point the copy still shares the Presets and Categories list objects with the
            // original, and the blocks below replace them. Path is then cleared, so the copy
            // starts with an empty Path while every other scalar stays equal to the source.
            ProjectFileLayout layout = (ProjectFileLayout)this.MemberwiseClone(false);
            layout.Path = string.Empty;

            // プリセット
            if (this.Presets != null)
            {
                // When the source Presets is null, the copy keeps the shared null reference.
                // Otherwise each preset is cloned in order, and null entries stay null at the same
                // position so indexes line up with the source; e.g. [A, null, B] becomes [A',
                // null, B'].
                layout.Presets = new List<ProjectFilePreset>();
                foreach (ProjectFilePreset preset in this.Presets)
                {
                    if (preset == null)
                    {
                        layout.Presets.Add(null);
                    }
                    else
                    {
                        layout.Presets.Add((ProjectFilePreset)preset.Clone());
                    }
                }
            }

            // 分類リスト
            if (this.Categories != null)
            {
                // Strings are immutable, so sharing each element is enough and only the list
                // object has to be new. Order and null entries are kept exactly as in the source
                // list.
                layout.Categories = new List<string>();
                foreach (string category in this.Categories)
                {
                    if (category == null)
                    {
                        layout.Categories.Add(null);
                    }
                    else
                    {
                        layout.Categories.Add(category);
                    }
                }
            }

            return layout;
        }
    }
}
