/*
 * Describes a command field item of a layout file for XML serialization under the type name
 * CommandField, adding three public fields to LayoutFileItemField, each written as its own XML
 * element.
 */
using System.Xml.Serialization;
using DalleTro.Elements;

namespace DalleTro.Files
{
    /// <summary>
    /// レイアウトファイルのコマンド<see cref="ILayoutItemCommandField">フィールド</see>のアイテムを実現します。
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "CommandField")]
    public class LayoutFileItemCommandField
        : LayoutFileItemField
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LayoutFileItemCommandField()
        {
            // XmlSerializer runs this constructor before reading elements, so any element missing
            // from the file keeps these defaults: no cursor position, escape string "^", and
            // sending on data.
            AddPosition = false;
            EscapeString = "^";
            SendTiming = CommandFieldSendTimings.Data;
        }

        #region プロパティ

        /// <summary>
        /// 発行時点のカーソル位置情報を送信する設定。
        /// True: 送信する、False:送信しない
        /// </summary>
        [XmlElement(ElementName = "AddPosition")]
        public bool AddPosition;

        /// <summary>
        /// コマンド内で使用しているエスケープ文字列。（COMMAND_BODY　のエスケープ文字列）
        /// </summary>
        [XmlElement(ElementName = "EscapeString")]
        public string EscapeString;

        /// <summary>
        /// コマンド入力タイミング
        /// </summary>
        [XmlElement(ElementName = "SendTiming")]
        public CommandFieldSendTimings SendTiming;
        #endregion プロパティ
    }
}
