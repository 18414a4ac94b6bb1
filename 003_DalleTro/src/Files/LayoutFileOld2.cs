using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

namespace DalleTro.Files
{
    /// <summary>
    /// レイアウトファイルを表わすクラス
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "Layout", Namespace = "http://www.labelprinter.example/SylaRio/LayoutFile")]
    public class LayoutFileOld2
    {
        /// <summary>
        /// 今回対応したこのクラスの最後のファイルバージョン
        /// </summary>
        [XmlIgnore()]
        public const int CurrentFileVersion = 2;

        /// <summary>
        /// ファイルのバージョンを表わすメンバ
        /// </summary>
        [XmlElement(ElementName = "FileVersion")]
        public int FileVersion;

        /// <summary>
        /// KeyBo設定を表わすメンバ
        /// </summary>
        [XmlElement(ElementName = "Settings")]
        public LayoutFileSettings Settings;

        /// <summary>
        /// 各要素（テキスト/フレーム/バーコード）を格納するリストを表わすメンバ
        /// </summary>
        [XmlArrayItem(Type = typeof(LayoutFileItemTextOld2), ElementName = "Text")]
        [XmlArrayItem(Type = typeof(LayoutFileItemFrame), ElementName = "Frame")]
        [XmlArrayItem(Type = typeof(LayoutFileItemLine), ElementName = "Line")]
        [XmlArrayItem(Type = typeof(LayoutFileItemPriceOld2), ElementName = "Price")]
        [XmlArrayItem(Type = typeof(LayoutFileItemDateTimeOld2), ElementName = "DateTime")]
        [XmlArrayItem(Type = typeof(LayoutFileItemGraphic), ElementName = "Graphic")]
        [XmlArrayItem(Type = typeof(LayoutFileItemTable), ElementName = "Table")]
        [XmlArrayItem(Type = typeof(LayoutFileItemBarcodeOld2), ElementName = "Barcode")]
        [XmlArrayItem(Type = typeof(LayoutFileItemCommand), ElementName = "Command")]
        public List<LayoutFileItem> Items;

        /// <summary>
        /// テキスト合成データを表わすメンバ
        /// </summary>
        [XmlElement(ElementName = "TextMerge")]
        public LayoutFileTextMerge TextMerge;

        /// <summary>
        /// 入力データを表わすメンバ
        /// </summary>
        [XmlElement(ElementName = "Input")]
        public LayoutFileInput Input;

        /// <summary>
        /// 品番入力時の検索項目を表わすメンバ
        /// </summary>
        [XmlElement(ElementName = "ProductSearchField")]
        public string ProductSearchField;

        /// <summary>
        /// バーコード番号入力時の検索項目を表わすメンバ
        /// </summary>
        [XmlElement(ElementName = "BarcodeSearchField")]
        public string BarcodeSearchField;

        /// <summary>
        /// 履歴入力時の検索項目を表わすメンバ
        /// </summary>
        [XmlElement(ElementName = "HistoryField")]
        public string HistoryField;

        /// <summary>
        /// この属性はスペースを保存するのに必要です。
        /// </summary>
        [XmlAttribute(AttributeName = "xml:space")]
        public string xmlspace = "preserve";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LayoutFileOld2()
        {
        }
    }
}
