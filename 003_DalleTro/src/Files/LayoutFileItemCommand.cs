using System;
using System.Xml;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// <para>LayoutFileItemコマンドオブジェクトクラス</para>
    /// <para>LayoutFileItem command object class</para>
    /// </summary>
    [Serializable]
    [XmlType(TypeName="Command")]
    public class LayoutFileItemCommand : LayoutFileItem
    {
        /// <summary>
        /// <para>データ追加位置</para>
        /// </summary>
        [XmlElement(ElementName = "AddPosition") ]
        public bool AddPosition;
        /// <summary>
        /// <para>コマンド</para>
        /// </summary>
        [XmlElement(ElementName = "Command") ]
        public string Command;

        #region コンストラクタ
        /// <summary>
        /// <para>既定値コンストラクタ</para>
        /// </summary>
        public LayoutFileItemCommand()
        {
            // Default Values
            this.AddPosition = true;
            // An empty string rather than null, so serialization writes an empty Command element.
            this.Command = string.Empty;
        }
        #endregion
    }
}
