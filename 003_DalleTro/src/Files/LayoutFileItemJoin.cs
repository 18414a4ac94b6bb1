/*
 * Holds one join setting of a layout item as public fields that XmlSerializer maps to elements of
 * the "Join" type. The constructor gives every field a default. Clone copies the object and gives
 * the copy its own byte array and compare list, and its own calculation settings when they can be
 * cloned. Which fields matter depends on JoinType, as each field's note marks, but nothing in the
 * class checks that pairing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DalleTro.PrinterInfos;

namespace DalleTro.Files
{
    /// <summary>ジョイン設定を表すクラスです</summary>
    [Serializable]
    [XmlType(TypeName = "Join")]
    public class LayoutFileItemJoin : MarshalByRefObject, ICloneable
    {
        /// <summary>比較数</summary>
        public const int CompareCount = 30;
        /// <summary>日付比較の最大文字数</summary>
        public const int DateCompareMaxLength = 32;
        /// <summary>数値比較の最大文字数</summary>
        public const int NumericCompareMaxLength = 16;
        /// <summary>日時形式の初期値</summary>
        public const string DefaultDateFormat = "YYYY/MM/DD hh:mm";

        #region シリアライズ要素
        /// <summary>有効、無効を表します</summary>
        [XmlElement(ElementName = "Enabled")]
        public Boolean Enabled;
        /// <summary>取り込む種別を表します</summary>
        [XmlElement(ElementName = "JoinType")]
        public JoinTypes JoinType;
        /// <summary>(オペレータ変数時)変数名</summary>
        [XmlElement(ElementName = "Name")]
        public string Name;
        /// <summary>(固定値時)固定文字列</summary>
        [XmlElement(ElementName = "Text")]
        public string Text;
        /// <summary>バイナリーデータ</summary>
        [XmlElement(ElementName = "BinaryData")]
        public byte[] BinaryData;
        /// <summary>(独自コード時)独自コード番号</summary>
        [XmlElement(ElementName = "ExCharNo")]
        public int ExCharNo;

        /// <summary>(列データ時)抜き出し元フィールド名</summary>
        [XmlElement(ElementName = "FieldName")]
        public string FieldName;
        /// <summary>(列データ時)列文字指定開始位置</summary>
        [XmlElement(ElementName = "FieldCopyStart")]
        public int FieldCopyStart;
        /// <summary>(列データ時)列文字指定長</summary>
        [XmlElement(ElementName = "FieldCopyLength")]
        public int FieldCopyLength;
        /// <summary>(列データ時)取り込みサイズ不足時の埋め方法</summary>
        [XmlElement(ElementName = "Filling")]
        public FillingTypes Filling;
        /// <summary>(列データ時)編集方法の種別を表します</summary>
        [XmlElement(ElementName = "FieldCopyEditType")]
        public EditTypes FieldCopyEditType;
        /// <summary>(列データ時)列番号を表します</summary>
        [XmlElement(ElementName = "FieldCopyColumnNumber")]
        public int FieldCopyColumnNumber;
        /// <summary>(列データ時)データチェックの種別を表します</summary>
        [XmlElement(ElementName = "FieldCopyDataCompareType")]
        public DataCompareTypes FieldCopyDataCompareType;
        /// <summary>(列データ時)日付形式</summary>
        [XmlElement(ElementName = "FieldCopyDateFormat")]
        public string FieldCopyDateFormat;
        /// <summary>(列データ時)比較データリスト</summary>
        [XmlElement(ElementName = "FieldCopyCompareDataList")]
        public List<string> FieldCopyCompareDataList;

        /// <summary>(計算式時)計算設定</summary>
        [XmlElement(ElementName = "CalculateSetting")]
        public LayoutFileItemCalculateSettings CalculateSettings;
        #endregion

        #region 非シリアライズ要素
        /// <summary>
        /// Delimiter and EnclosingCharacter carry no XmlElement attribute, unlike the fields above;
        /// the constructor sets them to a comma and a double quote.
        /// </summary>
        public char Delimiter;
        public String EnclosingCharacter;
        #endregion

        /// <summary>
        /// インスタンスを初期化します
        /// </summary>
        public LayoutFileItemJoin()
        {
            // Defaults are a disabled plain text join, empty strings, and 1 for the copy start,
            // copy length and column number, so a new instance holds no null in any of its
            // reference fields.
            Enabled = false;
            JoinType = JoinTypes.Text;
            Name = String.Empty;
            Text = String.Empty;
            // An empty array rather than null, so Clone's copy branch still runs and gives the
            // clone its own zero-length array.
            BinaryData = new byte[0];
            ExCharNo = 0;
            FieldName = String.Empty;
            FieldCopyStart = 1;
            FieldCopyLength = 1;
            Filling = FillingTypes.AlignLeftWithSpace;
            FieldCopyEditType = EditTypes.VariableSize;
            FieldCopyColumnNumber = 1;
            FieldCopyDataCompareType = DataCompareTypes.Numeric;
            // Taken from the DefaultDateFormat constant, so changing that constant changes the
            // format every new instance starts with.
            FieldCopyDateFormat = DefaultDateFormat;
            FieldCopyCompareDataList = new List<string>();
            // A fresh settings object per instance; whether Clone later copies it or shares it
            // depends on LayoutFileItemCalculateSettings implementing ICloneable.
            CalculateSettings = new LayoutFileItemCalculateSettings();

            Delimiter = ',';
            EnclosingCharacter = "\"";
        }

        #region ICloneable メンバ

        /// <summary>
        /// インスタンスの複製を作成します
        /// </summary>
        /// <returns>インスタンスが複製されたオブジェクト</returns>
        public Object Clone()
        {
            // BinaryData, the compare data list and the calculation settings are recopied below.
            // Each clone gets its own byte array, so edits to one copy's bytes do not show in the
            // other.
            LayoutFileItemJoin ret = (LayoutFileItemJoin)this.MemberwiseClone(false);
            // Until the steps below run, each reference field of ret points at the same object as
            // this one; the false given to MemberwiseClone only controls MarshalByRefObject's
            // remoting identity. A null BinaryData is left null in the clone.
            if (this.BinaryData != null)
            {
                ret.BinaryData = new byte[this.BinaryData.Length];
                this.BinaryData.CopyTo(ret.BinaryData, 0);
            }
            // The new list holds the same string objects, but strings are immutable, so adding,
            // removing or replacing items in one list never shows in the other.
            if (this.FieldCopyCompareDataList != null)
            {
                ret.FieldCopyCompareDataList = new List<string>(this.FieldCopyCompareDataList);
            }
            // If CalculateSettings is null or its type lacks ICloneable, the as cast yields null,
            // the branch is skipped, and ret keeps the reference MemberwiseClone copied, so both
            // objects share one settings instance.
            ICloneable calc = ((object)this.CalculateSettings) as ICloneable;
            if (calc != null)
            {
                ret.CalculateSettings = (LayoutFileItemCalculateSettings)calc.Clone();
            }

            // Delimiter is a char and EnclosingCharacter an immutable string, so the field copy
            // made by MemberwiseClone already keeps them independent.
            return ret;
        }

        #endregion
    }
}
