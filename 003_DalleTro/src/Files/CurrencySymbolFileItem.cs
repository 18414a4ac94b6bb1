/*
 * Holds the XML-serialized record for one currency symbol file. It stores the file's name, whether
 * it is preinstalled, its display bitmap file name, the time that bitmap was installed in UTC, and
 * its list of font information.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;


namespace DalleTro.Files
{
    /// <summary>
    /// シリアライズ処理用
    /// 通貨記号ファイル毎の情報を格納するクラスです。
    /// </summary>
    [Serializable]
    [XmlType(TypeName = "Item")]
    public class CurrencySymbolFileItem : ICloneable
    {
        // 通貨記号ファイル名
        [XmlElement(ElementName = "Name")]
        public string Name;

        // プリインストールフラグ
        //  true : プリインストールである
        //  flase: ユーザーファイル
        [XmlElement(ElementName = "Preinstalled")]
        public bool Preinstalled;

        // 表示ビットマップファイル名
        [XmlElement(ElementName = "LcdBitmapFileName")]
        public string LcdBitmapFileName;

        // 表示ビットアップファイルインストール日時(UTC)
        [XmlElement(ElementName = "LcdBitmapInstalledTimeUtc")]
        public DateTime LcdBitmapInstalledTimeUtc;

        // 通貨記号情報
        [XmlArray(ElementName = "FontInfos")]
        public List<CurrencySymbolFileFontInfo> FontInfos;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CurrencySymbolFileItem()
        {
            // The strings start empty rather than null, the time starts at DateTime.MinValue and
            // the font list starts empty, so none of these is null on a new item.
            Name = string.Empty;
            LcdBitmapFileName = string.Empty;
            LcdBitmapInstalledTimeUtc = DateTime.MinValue;
            FontInfos = new List<CurrencySymbolFileFontInfo>();
        }

        #region ICloneable メンバ

        /// <summary>
        /// クローンを作成します
        /// </summary>
        /// <returns>クローン化されたオブジェクト</returns>
        public object Clone()
        {
            // MemberwiseClone copies the scalar fields and string references. The font list is
            // then replaced by a new list holding each entry's Clone result, so the copy has its
            // own list.
            CurrencySymbolFileItem clone = (CurrencySymbolFileItem) this.MemberwiseClone();
            clone.FontInfos = new List<CurrencySymbolFileFontInfo>();
            foreach (CurrencySymbolFileFontInfo fontInfo in this.FontInfos)
            {
                clone.FontInfos.Add((CurrencySymbolFileFontInfo)fontInfo.Clone());
            }
            return clone;
        }

        #endregion
    }
}
