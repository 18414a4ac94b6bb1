/*
 * Maps the eventSelectItem element of the errorCheck section to the function elements it holds,
 * read in document order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// 拡張パラメタファイルerrorCheckのeventSelectItem要素をXMLファイルから取得する型
    /// </summary>
    [Serializable]
    public class ErrorCheckExpandedParameterFileEventSelectItem : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// function要素リスト
        /// </summary>
        [XmlElement(Type = typeof(ErrorCheckExpandedParameterFileFunction), ElementName = "function")]
        public List<ErrorCheckExpandedParameterFileFunction> ErrorCheckExpandedParameterFileFunctions;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ErrorCheckExpandedParameterFileEventSelectItem()
        {
            // XmlSerializer adds each function child to this list while reading. When there are
            // none, it remains empty rather than null.
            this.ErrorCheckExpandedParameterFileFunctions = new List<ErrorCheckExpandedParameterFileFunction>();
        }

        /// <summary>
        /// メンバ変数の値を複製して返すメソッド
        /// </summary>
        /// <returns>メンバ変数の値が複製されたオブジェクト</returns>
        public virtual object Clone()
        {
            // The clone shares this function list, so edits made through either object are seen by
            // both.
            object copy = this.MemberwiseClone(false);
            return copy;
        }
    }
}
