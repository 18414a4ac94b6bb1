/*
 * Stores one group of the project file for XmlSerializer: its name, an optional template layout
 * and a list of layouts. Clone gives a deep copy of the group.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// プロジェクトファイル内のグループ要素クラス
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Group")]
    public class ProjectFileGroup : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// グループに付与された名前
        /// </summary>
        [XmlElement(ElementName = "Name")]
        public String Name;

        /// <summary>
        /// テンプレートのレイアウトファイル
        /// </summary>
        [XmlElement(ElementName = "TemplateLayout")]
        public ProjectFileLayout TemplateLayout;
        
        /// <summary>
        /// レイアウトファイル
        /// </summary>
        [XmlArray(ElementName = "Layouts")]
        public List<ProjectFileLayout> Layouts;

        #region [初期化]

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProjectFileGroup()
        {
            this.Name = String.Empty;
            this.TemplateLayout = null;
            this.Layouts = new List<ProjectFileLayout>();
        }

        #endregion

        public object Clone()
        {
            // Passing false makes a shallow copy without the remoting identity of this
            // MarshalByRefObject. The template and the list are then replaced below.
            ProjectFileGroup newGroup = (ProjectFileGroup)this.MemberwiseClone(false);
            if (TemplateLayout != null)
            {
                // A null template stays null in the copy.
                newGroup.TemplateLayout = (ProjectFileLayout)TemplateLayout.Clone();
            }
            if (Layouts != null)
            {
                // A fresh list is built so the copy never shares the list or any layout with the
                // original. Null entries stay null at the same positions.
                newGroup.Layouts = new List<ProjectFileLayout>();
                foreach (var layout in Layouts)
                {
                    if (layout == null)
                    {
                        newGroup.Layouts.Add(null);
                    }
                    else
                    {
                        newGroup.Layouts.Add((ProjectFileLayout)layout.Clone());
                    }
                }
            }

            return newGroup;
        }
    }
}
