/*
 * Holds one font's currency symbol settings as an XmlSerializer-mapped record, with a shallow
 * Clone for copying entries.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// シリアライズ処理用
    /// 通貨記号のフォント毎の情報(フォント番号・サイズ・ビットマップ)を格納するクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "FontInfo")]
    public class CurrencySymbolFileFontInfo : ICloneable
    {
        // フォント番号
        [XmlElement(ElementName = "FontNo")]
        public int FontNo;
        // フォントサイズ(ドット)
        [XmlElement(ElementName = "Size")]
        public Size FontSize;
        // ビットマップファイル名
        [XmlElement(ElementName = "BitmapFileName")]
        public string BitmapFileName;
        // ビットマップファイルインストール日時(UTC)
        [XmlElement(ElementName = "BitmapInstalledTimeUtc")]
        public DateTime BitmapInstalledTimeUtc;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CurrencySymbolFileFontInfo()
        {
            // Starting at the empty string rather than null keeps XmlSerializer from leaving the
            // BitmapFileName element out.
            BitmapFileName = string.Empty;
            // Set to DateTime.MinValue, the earliest time that can be represented, until a real
            // install time is assigned.
            BitmapInstalledTimeUtc = DateTime.MinValue;
        }

        #region ICloneable メンバ
        /// <summary>
        /// クローンを作成します
        /// </summary>
        /// <returns>クローン化されたオブジェクト</returns>
        public object Clone()
        {
            // The shallow copy is independent of the original: int, Size and DateTime are value
            // types and string is immutable.
            return this.MemberwiseClone();
        }
        #endregion
    }
}
