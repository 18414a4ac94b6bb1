/*
 * Maps one eventMultipleLabelPeeling element, which can repeat under detailSettings, to its
 * labelNo attribute and the function elements inside it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// 拡張パラメタファイルerrorCheckのdetailSettings/eventMultipleLabelPeeling要素をXMLファイルから取得する型
    /// </summary>
    [Serializable]
    public class ErrorCheckExpandedParameterFileDetailSettingsEventMultipleLabelPeeling : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// labelNo属性要素
        /// </summary>
        [XmlAttribute(AttributeName = "labelNo")]
        public string LabelNo;

        /// <summary>
        /// function要素リスト
        /// </summary>
        [XmlElement(Type = typeof(ErrorCheckExpandedParameterFileFunction), ElementName = "function")]
        public List<ErrorCheckExpandedParameterFileFunction> ErrorCheckExpandedParameterFileFunctions;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ErrorCheckExpandedParameterFileDetailSettingsEventMultipleLabelPeeling()
        {
            // Stays null unless a labelNo attribute is read. XmlSerializer also skips writing a
            // null attribute, so an entry without labelNo round-trips without one.
            LabelNo = null;
            // Starts as an empty list, so code reading the functions need not test for null.
            this.ErrorCheckExpandedParameterFileFunctions = new List<ErrorCheckExpandedParameterFileFunction>();
        }
        /// <summary>
        /// メンバ変数の値を複製して返すメソッド
        /// </summary>
        /// <returns>メンバ変数の値が複製されたオブジェクト</returns>
        public virtual object Clone()
        {
            // The clone keeps the same labelNo string and the same function list as the source.
            object copy = this.MemberwiseClone(false);
            return copy;
        }
    }
}
