/*
 * Represents a special field fixed to one ESC control byte. Almost every overridable property is
 * pinned: getters return constants or values derived from the fixed byte array, and setters are
 * empty, so assignments from a property grid or from loading are discarded. The only stored state
 * is the binary data type given to the constructor. Editing and preview results are delegated to
 * EditBinaryData, and the page number is ignored, so every page gets the same result.
 */
using System;
using System.ComponentModel;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;

namespace DalleTro.Elements
{
    /// <summary>
    /// バイナリデータ項目(ESCなどの制御コード)
    /// 印字命令フィールドが連結の複写元として参照し、制御コードを命令に埋め込みます。
    /// </summary>
    [Serializable]
    public class LayoutItemBinaryData : LayoutItemSpecialField
    {
        #region フィールド_プロパティ_定数

        /// <summary>
        /// バイナリデータの種類
        /// </summary>
        public enum BinaryDataTypes
        {
            /// <summary>ESC(0x1B)</summary>
            Esc,
        }

        /// <summary>ESC項目の名称を認証するためのＧＵＩＤ</summary>
        public const string NameBinaryDataEsc = "{529FE8CB-F0E3-45C4-B14A-948216FA1926}";

        /// <summary>ESC項目の表示名</summary>
        public static string DisplayNameBinaryDataEsc = DisplayString.DisplayNameSpecialFieldNameBinaryDataEsc;

        /// <summary>
        /// Read only through BinaryDataType; the name, length and byte members below return fixed
        /// ESC values without consulting it.
        /// </summary>
        private BinaryDataTypes mBinaryDataType;

        #endregion フィールド_プロパティ_定数

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="layoutFinder">レイアウト検索機能</param>
        /// <param name="binaryDataType">バイナリデータの種類</param>
        public LayoutItemBinaryData(LayoutItemFinder layoutFinder, BinaryDataTypes binaryDataType)
            : base(layoutFinder)
        {
            mBinaryDataType = binaryDataType;
        }

        /// <summary>バイナリデータの種類</summary>
        [Browsable(false)]
        public BinaryDataTypes BinaryDataType
        {
            get { return mBinaryDataType; }
        }

        /// <summary>初期状態の名称</summary>
        public override string DefaultName
        {
            // Returns a static field that is filled from the localized DisplayString when the type
            // is initialized, not on each read.
            get { return DisplayNameBinaryDataEsc; }
        }

        /// <summary>プロパティの名称を認証するための特別名</summary>
        public override string SpecialName
        {
            // Returns the GUID constant rather than the display name, so the item can be
            // recognized by a value that does not depend on the language of the display strings.
            get { return NameBinaryDataEsc; }
        }

        /// <summary>表示名</summary>
        [Browsable(false)]
        public override string Name
        {
            // The leading space means the shown name never equals DefaultName itself, and the
            // empty setter discards any rename, so the name always follows DefaultName.
            get { return " " + DefaultName; }
            set { }
        }

        /// <summary>可変長にすべきかどうかを持つ</summary>
        [Browsable(false)]
        public override bool VariableLength
        {
            get { return false; }
            set { }
        }

        /// <summary>サイズ(制御コードのバイト数)</summary>
        [Browsable(false)]
        public override int Length
        {
            // Derived from BinaryData, so it is 1 for the single ESC byte; writes are ignored,
            // which keeps the length in step with the bytes.
            get { return BinaryData.Length; }
            set { }
        }

        /// <summary>基本レイアウト取込みで設定される、存在するデータかどうか</summary>
        public override bool DataSet
        {
            // Always false with an ignored setter, so a basic layout import cannot mark this item
            // as holding imported data.
            get { return false; }
            set { }
        }

        /// <summary>データタイプ</summary>
        [Browsable(false)]
        public override DataTypes DataType
        {
            get { return DataTypes.BinaryData; }
            set { }
        }

        /// <summary>制御コード</summary>
        [Browsable(false)]
        public override byte[] BinaryData
        {
            // A new one-element array is built on every read, so a caller that changes the
            // returned bytes cannot alter what later reads return.
            get { return new byte[] { 0x1B }; }
            set { }
        }

        /// <summary>基本レイアウト取込みで設定されるテキストデータ</summary>
        [Browsable(false)]
        public override string DataSetText
        {
            get { return string.Empty; }
            set { }
        }

        /// <summary>入力フィールドとして項目を扱う場合</summary>
        public override bool IsInputFieldItem
        {
            // This flag and the three that follow are all false, which keeps the item out of input
            // fields, display, print history and condition tables.
            get { return false; }
        }

        /// <summary>表示可能かどうか</summary>
        public override bool IsAllowDisplay
        {
            get { return false; }
        }

        /// <summary>印刷履歴に使える場合</summary>
        public override bool IsAllowPrintHistory
        {
            get { return false; }
        }

        /// <summary>条件テーブルで使える場合</summary>
        public override bool IsAllowConditionTable
        {
            get { return false; }
        }

        /// <summary>シリアルフィールドの種類</summary>
        public override FieldTypes FieldType
        {
            // Identifies the item to the field logic as binary data, matching the BinaryData data
            // type above.
            get { return FieldTypes.BinaryData; }
        }

        #region 編集

        /// <summary>
        /// プレビューレイアウト編集データを取得する
        /// </summary>
        public override DalleTro.Edit.EditField GetPreEditField(EditMode mode)
        {
            // Preview and edit results both come from EditBinaryData, given this item and the
            // mode.
            return DalleTro.Edit.EditBinaryData.GetPreEditResult(this, mode);
        }

        /// <summary>
        /// 編集データを取得する
        /// </summary>
        public override DalleTro.Edit.EditField GetEditField(EditMode mode)
        {
            return DalleTro.Edit.EditBinaryData.GetEditResult(this, mode);
        }

        /// <summary>
        /// 編集結果データを取得する(ページによらず同じ結果)
        /// </summary>
        public override DalleTro.Edit.EditField GetEditField(EditMode mode, int page)
        {
            // The page is not passed on, so this gives the same result as the overload without a
            // page.
            return DalleTro.Edit.EditBinaryData.GetEditResult(this, mode);
        }

        #endregion 編集
    }
}
