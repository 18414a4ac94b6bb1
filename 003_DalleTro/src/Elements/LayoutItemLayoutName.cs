/*
 * A special field whose value is the name of the project layout that owns this layout. It falls
 * back to the text stored in the file item when no project layout is found through
 * LayoutFinder.Parent. Its display name depends on whether that owner is a preset layout. Its size
 * comes from the input device's maximum format-name length. Most setters ignore their value, and
 * the item is marked unusable for display and as an input field. It is usable in print history and
 * condition tables. Editing is delegated to EditLayoutName.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.Projects;

namespace DalleTro.Elements
{
    /// <summary>
    /// レイアウト名項目
    /// 値は、このレイアウトを持つプロジェクトのレイアウト名です。
    /// </summary>
    [Serializable]
    public class LayoutItemLayoutName : LayoutItemSpecialField
    {
        #region フィールド_プロパティ_定数

        /// <summary>プロパティの名称を認証するためのＧＵＩＤ</summary>
        public const string NameLayoutName = "{F4A25E8E-7DAE-4959-8924-885D6AE8473A}";

        #endregion フィールド_プロパティ_定数

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="layoutFinder">レイアウト検索機能</param>
        public LayoutItemLayoutName(LayoutItemFinder layoutFinder)
            : base(layoutFinder)
        {
        }

        /// <summary>
        /// 既定の名称を返します。プリセットレイアウトではプリセットのレイアウト名の名称です。
        /// </summary>
        /// <param name="projectLayout">レイアウトを持つプロジェクトのレイアウト(無い場合はnull)</param>
        public static string GetDefaultName(ProjectLayout projectLayout)
        {
            // A ProjectPresetLayout owner selects the preset label. Any other layout, and null,
            // selects the ordinary special-field label.
            return (projectLayout is ProjectPresetLayout) ? DisplayString.PresetLayoutName : DisplayString.DisplayNameSpecialFieldNameLayoutName;
        }

        /// <summary>初期状態の名称</summary>
        public override string DefaultName
        {
            // A missing LayoutFinder counts the same as having no owning project layout.
            get { return GetDefaultName(LayoutFinder == null ? null : LayoutFinder.Parent); }
        }

        /// <summary>プロパティの名称を認証するための特別名</summary>
        public override string SpecialName
        {
            // A fixed marker name that is shared by every layout-name item, unlike join items,
            // which build theirs per parent.
            get { return NameLayoutName; }
        }

        /// <summary>表示名</summary>
        [Browsable(false)]
        public override string Name
        {
            // The leading space in front of the default name is kept. The setter ignores
            // assignments, so the display name always follows DefaultName.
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

        /// <summary>サイズ(入力機の書式名の最大バイト数)</summary>
        [Browsable(false)]
        public override int Length
        {
            get
            {
                // Without input device information the size is 0, so no maximum length is
                // reported.
                if (InputDeviceInfo == null)
                {
                    return 0;
                }
                // The field is as wide as the longest format name the input device allows.
                return InputDeviceInfo.FormatInfo.FormatNameLengthMax;
            }
            set { }
        }

        /// <summary>基本レイアウト取込みで設定される、存在するデータかどうか</summary>
        public override bool DataSet
        {
            // Always reported as data that base layout import does not set, whatever is assigned.
            get { return false; }
            set { }
        }

        /// <summary>データタイプ</summary>
        [Browsable(false)]
        public override DataTypes DataType
        {
            get { return DataTypes.Text; }
            set { }
        }

        /// <summary>
        /// レイアウト名。プロジェクトのレイアウトが無い場合はファイルに保存された値です。
        /// </summary>
        [Browsable(false)]
        public override string Text
        {
            get
            {
                // The project layout is looked up again on every read, so a renamed layout shows
                // its new name at once.
                ProjectLayout projectLayout = LayoutFinder == null ? null : LayoutFinder.Parent;
                if (projectLayout != null)
                {
                    return projectLayout.Name;
                }
                // With no owning project layout, the value is the text saved in the file item. The
                // cast assumes mLayoutFileItem is a LayoutFileItemField.
                return ((LayoutFileItemField)this.mLayoutFileItem).Text;
            }
            // Only the stored file text is written. While a project layout is found, the getter
            // keeps returning the project's name instead of this value.
            set
            {
                ((LayoutFileItemField)this.mLayoutFileItem).Text = value;
            }
        }

        /// <summary>基本レイアウト取込みで設定されるテキストデータ</summary>
        [Browsable(false)]
        public override string DataSetText
        {
            // Import data text is always empty, and assignments are discarded.
            get { return string.Empty; }
            set { }
        }

        /// <summary>入力フィールドとして項目を扱う場合</summary>
        public override bool IsInputFieldItem
        {
            // Not treated as an input field and not displayable, but usable in print history and
            // condition tables, per the next three properties.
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
            get { return true; }
        }

        /// <summary>条件テーブルで使える場合</summary>
        public override bool IsAllowConditionTable
        {
            get { return true; }
        }

        /// <summary>シリアルフィールドの種類</summary>
        public override FieldTypes FieldType
        {
            // Always the standard field type.
            get { return FieldTypes.Standard; }
        }

        #region 編集

        /// <summary>
        /// プレビューレイアウト編集データを取得する
        /// </summary>
        public override DalleTro.Edit.EditField GetPreEditField(EditMode mode)
        {
            // Preview and edit data are produced by EditLayoutName from this item and the mode.
            return DalleTro.Edit.EditLayoutName.GetPreEditResult(this, mode);
        }

        /// <summary>
        /// 編集データを取得する
        /// </summary>
        public override DalleTro.Edit.EditField GetEditField(EditMode mode)
        {
            return DalleTro.Edit.EditLayoutName.GetEditResult(this, mode);
        }

        /// <summary>
        /// 編集結果データを取得する(ページによらず同じ結果)
        /// </summary>
        public override DalleTro.Edit.EditField GetEditField(EditMode mode, int page)
        {
            // The page number is not used, so every page gets the same edit result.
            return DalleTro.Edit.EditLayoutName.GetEditResult(this, mode);
        }

        #endregion 編集
    }
}
