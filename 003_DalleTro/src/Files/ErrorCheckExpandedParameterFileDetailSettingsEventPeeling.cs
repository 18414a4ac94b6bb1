/*
 * Maps an eventPeeling element to the list of function elements placed directly under it, with no
 * wrapping list element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// 拡張パラメタファイルerrorCheckのdetailSettings/eventPeeling要素をXMLファイルから取得する型
    /// </summary>
    [Serializable]
    public class ErrorCheckExpandedParameterFileDetailSettingsEventPeeling : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// function要素リスト
        /// </summary>
        [XmlElement(Type = typeof(ErrorCheckExpandedParameterFileFunction), ElementName = "function")]
        public List<ErrorCheckExpandedParameterFileFunction> ErrorCheckExpandedParameterFileFunctions;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ErrorCheckExpandedParameterFileDetailSettingsEventPeeling()
        {
            // XmlSerializer reuses this list when reading and adds one entry per function child.
            // With no function children present, it stays empty.
            this.ErrorCheckExpandedParameterFileFunctions = new List<ErrorCheckExpandedParameterFileFunction>();
        }
        /// <summary>
        /// メンバ変数の値を複製して返すメソッド
        /// </summary>
        /// <returns>メンバ変数の値が複製されたオブジェクト</returns>
        public virtual object Clone()
        {
            // Returns a shallow copy whose function list is the same instance as the source's.
            object copy = this.MemberwiseClone(false);
            return copy;
        }
    }
}
