/*
 * Maps one eventObjectValueConfirm element, which can repeat under detailSettings, to its
 * objectName and valueChange attributes and the function elements it contains.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// 拡張パラメタファイルerrorCheckのdetailSettings/eventObjectValueConfirm要素をXMLファイルから取得する型
    /// </summary>
    [Serializable]
    public class ErrorCheckExpandedParameterFileDetailSettingsEventObjectValueConfirm : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// function要素リスト
        /// </summary>
        [XmlElement(Type = typeof(ErrorCheckExpandedParameterFileFunction), ElementName = "function")]
        public List<ErrorCheckExpandedParameterFileFunction> ErrorCheckExpandedParameterFileFunctions;

        /// <summary>
        /// objectName属性要素
        /// </summary>
        [XmlAttribute(AttributeName = "objectName")]
        public string ObjectName;

        /// <summary>
        /// valueChange属性要素
        /// </summary>
        [XmlAttribute(AttributeName = "valueChange")]
        public string ValueChange;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ErrorCheckExpandedParameterFileDetailSettingsEventObjectValueConfirm()
        {
            // Only the function list is created here. ObjectName and ValueChange keep their
            // default of null, so an element missing either attribute leaves that field null, and
            // XmlSerializer will not write it back out.
            this.ErrorCheckExpandedParameterFileFunctions = new List<ErrorCheckExpandedParameterFileFunction>();

        }
        /// <summary>
        /// メンバ変数の値を複製して返すメソッド
        /// </summary>
        /// <returns>メンバ変数の値が複製されたオブジェクト</returns>
        public virtual object Clone()
        {
            // This is a shallow copy that shares the function list. The two attribute strings are
            // immutable, so sharing them has no effect.
            object copy = this.MemberwiseClone(false);
            return copy;
        }
    }
}
