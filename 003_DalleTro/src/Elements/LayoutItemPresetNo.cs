/*
 * Defines the preset number special field of a layout, whose properties are mostly fixed: most
 * setters are empty, and getters return constants or derived values. Its length follows the digit
 * count of the input device's largest preset number, and its text lives in the underlying layout
 * file field. Display and condition-table use depend on whether the layout finder reports a preset
 * layout. It counts as an input field, with field type Preset, only while other items refer to it,
 * and editing is delegated to EditPresetNo.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;

namespace DalleTro.Elements
{
    /// <summary>
    /// プリセット番号項目
    /// </summary>
    [Serializable]
    public class LayoutItemPresetNo : LayoutItemSpecialField
    {
        #region フィールド_プロパティ_定数

        /// <summary>プロパティ表示名</summary>
        public static string DisplayNamePresetNo = DisplayString.DisplayNameSpecialFieldNamePresetNo;

        /// <summary>プロパティの名称を認証するためのＧＵＩＤ</summary>
        public const string NameGuid = "{F3C601B2-E307-4695-BEFD-4C7C49C171F2}";

        #endregion フィールド_プロパティ_定数

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="layoutFinder">レイアウト検索機能</param>
        public LayoutItemPresetNo(LayoutItemFinder layoutFinder)
            : base(layoutFinder)
        {
        }

        /// <summary>初期状態の名称</summary>
        public override string DefaultName
        {
            get
            {
                return DisplayNamePresetNo;
            }
        }

        /// <summary>プロパティの名称を認証するための特別名</summary>
        public override string SpecialName
        {
            get
            {
                // A constant identifier rather than the display name from DisplayString, so
                // comparisons with stored field names do not depend on the displayed text.
                return NameGuid;
            }
        }

        /// <summary>表示名</summary>
        [Browsable(false)]
        public override string Name
        {
            get
            {
                // A single space is prepended to the default name; assignments are ignored.
                return " " + DefaultName;
            }
            set
            {
                // 機能しない
            }
        }

        /// <summary>可変長にすべきかどうかを持つ</summary>
        [Browsable(false)]
        public override bool VariableLength
        {
            get
            {
                return false;
            }
            set
            {
                // 機能しない
            }
        }

        /// <summary>サイズ</summary>
        [Browsable(false)]
        public override int Length
        {
            get
            {
                int maxLength;
                // Without input device info the length is 0; otherwise it is the digit count of
                // the largest preset number, e.g. PresetNoMax 999 gives "999" and length 3. The
                // invariant culture keeps the formatting independent of the current culture.
                if (InputDeviceInfo == null)
                {
                    maxLength = 0;
                }
                else
                {
                    int maxPresetNo = InputDeviceInfo.PresetTableInfo.PresetNoMax;
                    string strMaxPresetNo = maxPresetNo.ToString(CultureInfo.InvariantCulture);
                    maxLength = strMaxPresetNo.Length;
                }
                return maxLength;
            }
            set
            {
                // 機能しない
            }
        }

        /// <summary>基本レイアウト取込みで設定される、存在するデータかどうか</summary>
        public override bool DataSet
        {
            get
            {
                // Always reported as existing data; assignments are ignored.
                return true;
            }
            set
            {
                // 機能しない
            }
        }

        /// <summary>データタイプ</summary>
        [Browsable(false)]
        public override DataTypes DataType
        {
            get
            {
                return DataTypes.Text;
            }
            set
            {
                // 機能しない
            }
        }

        /// <summary>配置プロパティに使用する場合のテキストデータ</summary>
        [Browsable(false)]
        public override string Text
        {
            get
            {
                // Text and DataSetText both read and write the same Text of the underlying layout
                // file item, so setting one changes the other; the cast throws if that item is not
                // a LayoutFileItemField.
                LayoutFileItemField layoutFileItemField = (LayoutFileItemField)this.mLayoutFileItem;
                return layoutFileItemField.Text;
            }
            set
            {
                LayoutFileItemField layoutFileItemField = (LayoutFileItemField)this.mLayoutFileItem;
                layoutFileItemField.Text = value;
            }
        }

        /// <summary>基本レイアウト取込みで設定されるテキストデータ</summary>
        [Browsable(false)]
        public override string DataSetText
        {
            get
            {
                LayoutFileItemField layoutFileItemField = (LayoutFileItemField)this.mLayoutFileItem;
                return layoutFileItemField.Text;
            }
            set
            {
                LayoutFileItemField layoutFileItemField = (LayoutFileItemField)this.mLayoutFileItem;
                layoutFileItemField.Text = value;
            }
        }

        /// <summary>入力フィールドとして項目を扱う場合</summary>
        public override bool IsInputFieldItem
        {
            get
            {
                // Treated as an input field only while another item refers to it; FieldType
                // follows this, giving Preset or None.
                bool result = IsReferredTo;
                return result;
            }
        }

        /// <summary>表示可能かどうか</summary>
        public override bool IsAllowDisplay
        {
            get
            {
                bool result;
                // Display is allowed only with a layout finder that reports a preset layout;
                // without a finder the answer is false.
                if (LayoutFinder == null)
                {
                    result = false;
                }
                else
                {
                    result = LayoutFinder.IsPresetLayout;
                }
                return result;
            }
        }

        /// <summary>印刷履歴に使える場合</summary>
        public override bool IsAllowPrintHistory
        {
            get
            {
                // Never offered for print history, regardless of layout.
                return false;
            }
        }

        /// <summary>条件テーブルで使える場合</summary>
        public override bool IsAllowConditionTable
        {
            get
            {
                // Same rule as IsAllowDisplay: only a preset layout allows use in condition
                // tables.
                bool result;
                if (LayoutFinder == null)
                {
                    result = false;
                }
                else
                {
                    result = LayoutFinder.IsPresetLayout;
                }
                return result;
            }
        }

        /// <summary>シリアルフィールドの種類</summary>
        public override FieldTypes FieldType
        {
            get
            {
                FieldTypes result;
                if (this.IsInputFieldItem)
                {
                    result = FieldTypes.Preset;
                }
                else
                {
                    result = FieldTypes.None;
                }
                return result;
            }
        }

        /// <summary>入力文字種チェック方式</summary>
        [Browsable(false)]
        public override InputCharCheckTypes InputCharCheckType
        {
            get
            {
                return InputCharCheckTypes.Numeric;
            }
            set
            {
                // 機能しない
            }
        }

        #region 編集

        /// <summary>
        /// プレビューレイアウト編集データを取得する
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <returns>編集結果</returns>
        public override DalleTro.Edit.EditField GetPreEditField(EditMode mode)
        {
            // Both edit methods delegate to EditPresetNo with this item and the mode.
            DalleTro.Edit.EditPresetNo presetNoEdit = DalleTro.Edit.EditPresetNo.GetPreEditResult(this, mode);
            return presetNoEdit;
        }

        /// <summary>
        /// 編集データを取得する
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <returns>編集結果</returns>
        public override DalleTro.Edit.EditField GetEditField(EditMode mode)
        {
            DalleTro.Edit.EditPresetNo presetNoEdit = DalleTro.Edit.EditPresetNo.GetEditResult(this, mode);
            return presetNoEdit;
        }

        /// <summary>
        /// 編集結果データを取得する
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <param name="page">ページ</param>
        /// <returns>編集結果</returns>
        public override DalleTro.Edit.EditField GetEditField(EditMode mode, int page)
        {
            // The page number is not used; the result equals that of the single-argument overload.
            DalleTro.Edit.EditPresetNo presetNoEdit = DalleTro.Edit.EditPresetNo.GetEditResult(this, mode);
            return presetNoEdit;
        }

        #endregion 編集
    }
}
