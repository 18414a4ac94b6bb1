/*
 * Models a read-only layout item whose value is the integer or decimal part of a parent field's
 * text. Most properties forward to the parent field and return fixed defaults when there is no
 * parent. Setters are empty, so assignments from the designer or serialization are dropped. Text
 * takes the parent's design-mode edit text and passes it with Type to EditSplitResult.TextSplit.
 * The displayed and special names are built from the parent's name plus a per-type suffix, and
 * GetDataSourceDirectFields adds the parent so data-source checks include it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalleTro.Language;
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    /// <summary>
    /// x.yの整数部または少数部切り出し
    /// </summary>
    [Serializable]
	public class LayoutItemSplitResult : LayoutItemSpecialField, ILayoutItemChildField
	{
        #region メンバー変数/定数等
		// 名称ID
		public static string DisplayNameTextIntegerPart = DisplayString.DisplayNameTextIntegerPart;
        /// <summary>
        /// Static field initializers run once, so these names keep the DisplayString values read
        /// when the class was first initialized.
        /// </summary>
        public static string DisplayNameTextDecimalPart = DisplayString.DisplayNameTextDecimalPart;
        /// <summary>
        /// SpecialName appends this suffix to the parent's name. The two constants differ only in
        /// the last character, which separates the integer part (1) from the decimal part (2).
        /// </summary>
        public const string NameGuid1 = "{A290DB27-CDE0-41f3-8B98-0494E5A58D72}1";
        public const string NameGuid2 = "{A290DB27-CDE0-41f3-8B98-0494E5A58D72}2";
        /// <summary>
        /// The field being split. It may be null, and most getters below fall back to a default in
        /// that case.
        /// </summary>
        private LayoutItemField mParent;
        /// <summary>
        /// Selects which part of the parent's value this item yields. It is set only in the
        /// constructor.
        /// </summary>
        private SplitResultTypes mCalcResultType;
        #endregion メンバー変数/定数等 終わり

        // 一部分切り出しタイプ
        public enum SplitResultTypes : int
        {
            IntegerPart = 1,
            DecimalPart = 2,
            /// <summary>
            /// IntegerPartRoundNearest has no case in DefaultName, SpecialName or Name, so it gets
            /// an empty default name, an empty special name and a bare parent name.
            /// </summary>
            IntegerPartRoundNearest = 3,
        }

        public LayoutItemSplitResult(LayoutItemFinder layoutFinder, LayoutItemField parent,
                                        SplitResultTypes type)
			: base(layoutFinder)
		{
            // The parent is stored by reference, so later changes to its name, length or text show
            // up through this item's getters.
            mParent = parent;
            mCalcResultType = type;
		}
        #region ILayoutItemChildField メンバ

        /// <summary>
        /// The explicit interface member returns the same field as the public Parent property.
        /// </summary>
        LayoutItemField ILayoutItemChildField.Parent
        {
            get { return mParent; }
        }

        #endregion
        #region プロパティ
        /// <summary>
        /// Browsable(false) hides the member from the property grid. The same attribute hides the
        /// other forwarded properties below.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public LayoutItemField Parent
        {
            get { return mParent; }
        }
        // レイアウト設定アイテムの名称
        public override string DefaultName
        {
            get
            {
                string name;
                // Only IntegerPart and DecimalPart have a name; any other value yields an empty
                // string.
                switch (mCalcResultType)
                {
                    case SplitResultTypes.IntegerPart:
                        name = DisplayNameTextIntegerPart;
                        break;
                    case SplitResultTypes.DecimalPart:
                        name = DisplayNameTextDecimalPart;
                        break;
                    default:
                        name = string.Empty;
                        break;
                }
                return name;
            }
        }
        // フィールドインスタンス名称
        public override string SpecialName
        {
            get
            {
                string name;
                // For a parent named Price and type IntegerPart, the result is Price followed by
                // NameGuid1. With no parent, or an unnamed type, it is empty.
                if (mParent == null)
                {	// 親が存在しない
                    name = string.Empty;
                }
                else
                {
                    string spName;
                    switch (mCalcResultType)
                    {
                        case SplitResultTypes.IntegerPart:
                            spName = NameGuid1;
                            break;
                        case SplitResultTypes.DecimalPart:
                            spName = NameGuid2;
                            break;
                        default:
                            spName = string.Empty;
                            break;
                    }
                    if (string.IsNullOrEmpty(spName))
                    {	// IDが取得できない
                        name = string.Empty;
                    }
                    else
                    {
                        name = mParent.Name + spName;
                    }
                }
                return name;
            }
        }
        // レイアウト設定アイテム名称
        [System.ComponentModel.Browsable(false)]
        public override string Name
        {
            get
            {
                string name;
                if (mParent == null)
                {
                    name = string.Empty;
                }
                else
                {
                    string extendName;
                    switch (mCalcResultType)
                    {
                        case SplitResultTypes.IntegerPart:
                            extendName = string.Format("({0})", DisplayNameTextIntegerPart);
                            break;
                        case SplitResultTypes.DecimalPart:
                            extendName = string.Format("({0})", DisplayNameTextDecimalPart);
                            break;
                        default:
                            extendName = string.Empty;
                            break;
                    }
                    // The result starts with a space. For parent Price and IntegerPart it is a
                    // space, Price, then the integer-part text in parentheses. An unnamed type
                    // leaves just a space and Price.
                    name = " " + mParent.Name + extendName;
                }
                return name;
            }
            // The name is always derived from the parent, so assigned values are discarded. The
            // other empty setters work the same way.
            set { }
        }
        // 入力アイテム
        public override bool IsInputItem
        {
            get { return false; }
        }
        // 可変長入力
        [System.ComponentModel.Browsable(false)]
        public override bool VariableLength
        {
            get
            {
                bool isVariable;
                if (mParent == null)
                {
                    isVariable = false;
                }
                else
                {
                    // Variable-length input follows the parent; without a parent it is false.
                    isVariable = mParent.VariableLength;
                }
                return isVariable;
            }
            set { }
        }
        // 入力文字数
        [System.ComponentModel.Browsable(false)]
        public override int Length
        {
            get
            {
                // The decimal part replaces the parent's length with the width GetDecimalPoint
                // returns for three decimal places. A zero parent length stays zero, and the
                // integer part keeps the parent's length.
                int fieldLength = mParent.Length;
                if (this.Type == SplitResultTypes.DecimalPart
                    && fieldLength != 0)
                {
                    fieldLength = EditPriceCalcResult.GetDecimalPoint(
                                    RoundPointTypes.ThreePlacesofDecimals );
                }
                return fieldLength;
            }
            set { }
        }
        // フィールド文字数
        public override int FieldLength
        {
            get
            {
                // Same rule as Length, applied to the parent's FieldLength.
                int fieldLength = mParent.FieldLength;
                if (this.Type == SplitResultTypes.DecimalPart
                    && fieldLength != 0)
                {
                    fieldLength = EditPriceCalcResult.GetDecimalPoint(
                                    RoundPointTypes.ThreePlacesofDecimals);
                }
                return fieldLength;
            }
        }
        // 参照フィールド文字数
        public override int ReferenceFieldLength
        {
            // The reference length follows Length, including the decimal-part substitution.
            get { return Length; }
        }
        // テキスト位置
        [System.ComponentModel.Browsable(false)]
        public override HorizontalAlignmentTypes HorizontalAlignment
        {
            get
            {
                HorizontalAlignmentTypes alignment;
                if (mParent == null)
                {
                    // These defaults apply without a parent: Left here, NotFill for Filling, false
                    // for DataSet, an empty preset name and the Text data type.
                    alignment = HorizontalAlignmentTypes.Left;
                }
                else
                {
                    alignment = mParent.HorizontalAlignment;
                }
                return alignment;
            }
            set { }
        }
        // 縁取り有無
        [System.ComponentModel.Browsable(false)]
        public override FillingTypes Filling
        {
            get
            {
                FillingTypes filling;
                if (mParent == null)
                {
                    filling = FillingTypes.NotFill;
                }
                else
                {
                    filling = mParent.Filling;
                }
                return filling;
            }
            set { }
        }
        // データを設定できるフィールド?
        [System.ComponentModel.Browsable(false)]
        public override bool DataSet
        {
            get
            {
                bool set;
                if (mParent == null)
                {
                    set = false;
                }
                else
                {
                    set = mParent.DataSet;
                }
                return set;
            }
            set { }
        }
        // 定型文読込定義名称
        [System.ComponentModel.Browsable(false)]
        public override string PresetTableDefinitionName
        {
            get
            {
                string name;
                if (mParent == null)
                {
                    name = string.Empty;
                }
                else
                {
                    name = mParent.PresetTableDefinitionName;
                }
                return name;
            }
            set { }
        }
        // データタイプ
        [System.ComponentModel.Browsable(false)]
        public override Files.DataTypes DataType
        {
            get
            {
                Files.DataTypes type;
                if (mParent == null)
                {
                    type = Files.DataTypes.Text;
                }
                else
                {
                    type = mParent.DataType;
                }
                return type;
            }
            set { }
        }
        // テキスト
        [System.ComponentModel.Browsable(false)]
        public override string Text
        {
            get
            {
                string text;
                if (mParent == null)
                {
                    text = null;
                }
                else
                {
                    // Reads the parent's design-mode edit field, so the split always works on the
                    // design-time text.
                    text = mParent.GetEditField(LayoutItem.EditMode.Design).Text;
                }
                string splitText;
                if (string.IsNullOrEmpty(text))
                {
                    // Null or empty parent text yields an empty string without calling TextSplit.
                    splitText = string.Empty;
                }
                else
                {
                    // TextSplit receives the split type and returns the requested part of the
                    // parent's text.
                    splitText = EditSplitResult.TextSplit(text, Type);
                }
                return splitText;
            }
            set { }
        }
        // データセットテキスト
        [System.ComponentModel.Browsable(false)]
        public override string DataSetText
        {
            // This item never holds data-set text of its own.
            get { return string.Empty; }
            set { }
        }
        // 入力チェック
        public override bool IsValidDumpInputDefaultValue
        {
            get
            {
                // Only the Input data type, taken from the parent, is checked. For it, the item is
                // valid only when the split text is non-empty; for example, an empty parent text
                // makes it invalid.
                if (DataType != Files.DataTypes.Input)
                {	// 入力タイプではない
                    return true;
                }
                return (!string.IsNullOrEmpty(Text));
            }
        }
        // 入力チェックタイプ
        [System.ComponentModel.Browsable(false)]
        public override InputCharCheckTypes InputCharCheckType
        {
            // The check type is fixed at Numeric whatever the parent uses.
            get { return InputCharCheckTypes.Numeric; }
            set { }
        }

        // 入力フィールドか?
        public override bool IsInputFieldItem
        {
            get
            {
                bool isInputField;
                if (mParent == null)
                {
                    isInputField = false;
                }
                else
                {
                    // Mirrors the parent's flag; without a parent it is false.
                    if (mParent.IsInputFieldItem)
                    {
                        isInputField = true;
                    }
                    else
                    {
                        isInputField = false;
                    }
                }
                return isInputField;
            }
        }
        // 参照フィールドアイテムであるか
        public override bool IsReferenceFieldItem
        {
            get
            {
                bool isReferenceField;
                if (mParent == null)
                {
                    isReferenceField = false;
                }
                else
                {
                    // Mirrors the parent's reference-field flag; without a parent it is false.
                    if (mParent.IsReferenceFieldItem)
                    {
                        isReferenceField = true;
                    }
                    else
                    {
                        isReferenceField = false;
                    }
                }
                return isReferenceField;
            }
        }
        // 表示可能か
        public override bool IsAllowDisplay
        {
            // This item is excluded from display, print history and condition tables, and reports
            // FieldType None.
            get { return false; }
        }
        // 印字履歴可能か
        public override bool IsAllowPrintHistory
        {
            get { return false; }
        }
        // データベース検索可能か
        public override bool IsAllowConditionTable
        {
            get { return false; }
        }
        // フィールドの種類を取得します
        public override FieldTypes FieldType
        {
            get { return FieldTypes.None; }
        }
		// 一部分切り出しタイプ
        [System.ComponentModel.Browsable(false)]
        public SplitResultTypes Type
		{
            // Length, FieldLength and Text read this to choose how they treat the parent's values.
            get { return mCalcResultType; }
		}
        #endregion

        // 事前編集フィールドを取得します
        public override EditField GetPreEditField(LayoutItem.EditMode mode)
        {
            // The third argument to GetPreEditResult is passed as null here.
            EditSplitResult editField = EditSplitResult.GetPreEditResult(this, mode, null);
            return editField;
        }

        // 編集フィールドを取得します
        public override EditField GetEditField(LayoutItem.EditMode mode)
        {
            EditSplitResult editField = EditSplitResult.GetEditResult(this, mode);
            return editField;
        }
        // 編集フィールドを取得します
        public override EditField GetEditField(LayoutItem.EditMode mode, int page)
        {
            // The page number is ignored, so this overload returns the same result as the
            // single-argument one.
            EditSplitResult editField = EditSplitResult.GetEditResult(this, mode);
            return editField;
        }
        #region 編集データ関連
        // データソースでのチェック用親フィールド群
        protected override IList<LayoutItemField> GetDataSourceDirectFields(IList<LayoutItemField> allFields)
        {
            IList<LayoutItemField> fields = base.GetDataSourceDirectFields(allFields);
            // The base result is copied into a new list before adding, so the collection returned
            // by the base is left unchanged.
            List<LayoutItemField> addFields = new List<LayoutItemField>( fields );
            if (mParent != null)
            {
                // The parent is added only if missing. For example, if the base already returned
                // [Price], the result stays [Price] rather than listing Price twice.
                bool exist = addFields.Contains(mParent);
                if (!exist)
                {
                    addFields.Add(mParent);
                }
            }
            return addFields;
        }
        #endregion 編集データ関連
	}
}
