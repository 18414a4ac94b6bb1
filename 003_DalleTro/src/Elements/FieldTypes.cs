using DalleTro.Language;
using System;

namespace DalleTro.Elements
{
    /// <summary>
    /// 項目種別
    /// </summary>
    public enum FieldTypes
    {
        /// <summary>未指定</summary>
        None = 0,
        /// <summary>標準（文字、コード等）項目</summary>
        Standard = 1,
        /// <summary>バーコード項目</summary>
        Barcode = 2,
        /// <summary>金額項目</summary>
        Price = 3,
        /// <summary>日時項目</summary>
        DateTime = 4,
        /// <summary>表データ項目</summary>
        Table = 5,
        /// <summary>連番項目</summary>
        Sequence = 6,
        /// <summary>プリセットコマンド項目</summary>
        Preset = 7,
        /// <summary>登録図形項目</summary>
        Graphic = 8,
        /// <summary>SPProExGによる固有入力可変データ表項目</summary>
        BinaryData = 9,
        /// <summary>数量項目</summary>
        Quantity = 10,
        /// <summary>参照項目</summary>
        Reference = 11,
        /// <summary>Scan用項目（SPProExG2専用）</summary>
        ScanDataSet = 12,
    }
}
