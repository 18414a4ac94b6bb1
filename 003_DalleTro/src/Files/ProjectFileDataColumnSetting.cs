/*
 * Holds one column's display settings (heading text, wrap flag and pixel width) as an XML element
 * named DataColumnSetting, and can copy itself.
 */
using System;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    // XMLで扱われるプロジェクトファイル
    [Serializable]
    [XmlType(TypeName = "DataColumnSetting")]
    public class ProjectFileDataColumnSetting : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// 列名の文字列（列見出し）
        /// </summary>
        [XmlElement(ElementName = "Name")]
        public string Name;

        [XmlElement(ElementName = "WrapMode")]
        public bool WrapMode;  // データを表示するときに折り返し表示を行う場合 true、行わない場合 false

        /// <summary>
        /// 列幅（ピクセル）
        /// </summary>
        [XmlElement(ElementName = "Width")]
        public int Width;    // 列幅 

        public ProjectFileDataColumnSetting()
        {
            this.Name = String.Empty;
        }

        /// <summary>
        /// クローンを作ります。
        /// </summary>
        public Object Clone()
        {
            // MarshalByRefObject's MemberwiseClone(false) copies each field into a new object with
            // no remoting identity. The fields are a bool, an int and an immutable string, so the
            // copy can change without touching this instance.
            ProjectFileDataColumnSetting result = (ProjectFileDataColumnSetting)this.MemberwiseClone(false);

            return result;
        }

    }
}
