/*
 * Describes one function element: its type and button attributes and the text of its data child.
 * Each event type's function list holds items of this kind.
 */
using System;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// 拡張パラメタファイルのfunction要素をXMLファイルから取得する型
    /// </summary>
    [Serializable, XmlType(TypeName = "function")]
    public class ErrorCheckExpandedParameterFileFunction : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// type属性要素(メソッド名)
        /// </summary>
        [XmlAttribute(AttributeName = "type")]
        public string Type;

        /// <summary>
        /// button属性要素(ボタンのテキスト)
        /// </summary>
        [XmlAttribute(AttributeName = "button")]
        public string Button;

        /// <summary>
        /// data要素
        /// </summary>
        [XmlElement(ElementName = "data")]
        public string Data;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ErrorCheckExpandedParameterFileFunction()
        {
            // Type and Data start empty rather than null, so an absent attribute or element still
            // gives a usable string. Button stays null, which makes XmlSerializer leave the button
            // attribute out when writing.
            this.Type = string.Empty;
            this.Button = null;
            this.Data = string.Empty;
        }
        /// <summary>
        /// メンバ変数の値を複製して返すメソッド
        /// </summary>
        /// <returns>メンバ変数の値が複製されたオブジェクト</returns>
        public virtual object Clone()
        {
            // All three fields are immutable strings, so reassigning a field on this shallow copy
            // never affects the source.
            object copy = this.MemberwiseClone(false);
            return copy;
        }
    }
}
