/*
 * Models a read-only child field that shows the added value of a parent date-time field as its own
 * layout item. Almost every property reads through mParent: the name is built from the parent's
 * name, Text is the parent's AddValue, and Length is the digit count of the parent's AddValueMax.
 * The data-set flag, input-field flag and data type follow the parent's settings. Setters are
 * empty, so callers and property grids cannot change these values, and each getter returns a
 * neutral value (empty string, 0, false, Text) when there is no parent. Edit fields come from
 * Edit.EditDateTimeAdditionalValue, and the parent is added to the data-source list as a
 * dependency.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace DalleTro.Elements
{
    /// <summary>レイアウトに配置された、JIS8601日時加算値フィールドを表します。</summary>
    [Serializable]
    public class LayoutItemDateTimeAdditionalValue : LayoutItemSpecialField, ILayoutItemChildField
    {
        /// <summary>日時加算値の名前の一部を表します。</summary>
        public const string NameGuid = "{4A2EB49D-2A24-4e8c-9380-3F42F234B96D}";

        /// <summary>表示名を表します。</summary>
        public static string DisplayNameDateTimeAdditionalValue = Language.DisplayString.DisplayNameSpecialFieldNameDateTimeAdditionalValue;

        #region プライベート フィールド

        /// <summary>親となる日時フィールドを表します。</summary>
        protected LayoutItemDateTime mParent;

        #endregion

        /// <summary>Elements.LayoutItemDatetimeAdditionalValueクラスの新しいインスタンスを初期化します。</summary>
        public LayoutItemDateTimeAdditionalValue(DalleTro.Finder.LayoutItemFinder layoutFinder, LayoutItemDateTime parent)
            : base(layoutFinder)
        {
            // The parent may be null. Every getter below checks for that and falls back to an
            // empty or default value instead of throwing.
            mParent = parent;
        }

        //ILayoutItemChildFieldでは型推論などの用途でParentを親項目の型で宣言する。
        //DispIdが正しく動かなかったので BrowseableAttribute で対応している
        #region ILayoutItemChildField メンバ
        
        LayoutItemField ILayoutItemChildField.Parent
        {
            // The explicit interface member returns the same reference as the typed Parent
            // property, widened to LayoutItemField for callers that only know the interface.
            get { return mParent; }
        }
        
        /// <summary>このフィールドの親フィールドを取得します。</summary>
        [Browsable(false)]
        public LayoutItemDateTime Parent
        {
            get
            {
                return mParent;
            }
        }

        #endregion

        #region プロパティ

        /// <summary>既定の項目名を取得します。</summary>
        public override string DefaultName
        {
            // The localized display name also serves as the suffix that Name appends after the
            // parent's name.
            get { return DisplayNameDateTimeAdditionalValue; }
        }

        /// <summary>
        /// 特別な項目をシステム的な名前で取得します。現在は「レイアウト名_固定日時加算値」のみです。
        /// </summary>
        public override string SpecialName
        {
            get
            {
                if (mParent == null)
                {
                    return string.Empty;
                }
                else
                {
                    // Appends the fixed NameGuid text to the parent's name, so two of these fields
                    // get distinct special names whenever their parents' names differ.
                    return this.mParent.Name + NameGuid;
                }
            }
        }
        
        /// <summary>
        /// 項目の名前を空白+項目名の形式で取得します。
        /// 編集出来ない項目扱い。
        /// </summary>
        [Browsable(false)]
        public override string Name
        {
            get
            {
                if (mParent == null)
                {
                    return string.Empty;
                }
                else
                {
                    // Example: a parent named "Date1" yields a space, then "Date1", then
                    // DefaultName; the leading space is part of the result. Because the setter
                    // discards values, the name always follows the parent's current name.
                    return " " + this.mParent.Name + this.DefaultName;
                }
            }
            set
            {
                //nop
            }
        }

        /// <summary>入力項目としての値を取得します。</summary>
        public override bool IsInputItem
        {
            // This is never an input item, whatever the parent's settings are.
            get { return false; }
        }

        /// <summary>可変長指定設定を取得または設定します。</summary>
        [Browsable(false)]
        public override bool VariableLength
        {
            // Always fixed-length; assignments are ignored.
            get { return false; }
            set
            {
                //nop
            }
        }

        /// <summary>項目の長さを取得または設定を取得します。</summary>
        [Browsable(false)]
        public override int Length
        {
            get
            {
                if (mParent == null)
                {
                    return 0;
                }
                else
                {
                    // Length is the number of characters in the invariant-culture text of
                    // AddValueMax. A maximum of 999 gives "999" and a length of 3, and a negative
                    // maximum would also count its minus sign.
                    var addValueMax = mParent.AddValueMax;
                    var text = addValueMax.ToString(CultureInfo.InvariantCulture);
                    return text.Length;
                }
            }
            set
            {
                //nop
            }
        }

        /// <summary>データ設定を取得または設定を取得します。入力項目のみ設定可能です。</summary>
        [Browsable(false)]
        public override bool DataSet
        {
            get
            {
                if (mParent == null)
                {
                    return false;
                }
                else
                {
                    // Mirrors the parent's data-set flag, so this field is output exactly when its
                    // parent is.
                    return mParent.DataSet;
                }
            }
            set
            {
                //nop
            }
        }

        /// <summary>データ型を取得または設定を取得します。</summary>
        [Browsable(false)]
        public override DalleTro.Files.DataTypes DataType
        {
            get
            {
                if (mParent == null)
                {
                    return DalleTro.Files.DataTypes.Text;
                }
                else if (mParent.InputAddValue)
                {
                    return DalleTro.Files.DataTypes.Input;
                }
                else
                {
                    return DalleTro.Files.DataTypes.Text;
                }
            }
            set
            {
                //nop
            }
        }

        /// <summary>テキスト項目の内容を取得または設定します。</summary>
        [Browsable(false)]
        public override string Text
        {
            get
            {
                if (mParent == null)
                {
                    return string.Empty;
                }
                else
                {
                    // Formats AddValue with the invariant culture and no padding, so a value of 5
                    // gives "5" even when Length is 3.
                    return mParent.AddValue.ToString(CultureInfo.InvariantCulture);
                }
            }
            set
            {
                //nop
            }
        }

        /// <summary>入力文字チェックを取得または設定を取得します。</summary>
        [Browsable(false)]
        public override DalleTro.Files.InputCharCheckTypes InputCharCheckType
        {
            // Always reports a numeric character check, which matches the digits-only Text.
            get { return DalleTro.Files.InputCharCheckTypes.Numeric; }
            set
            {
                //nop
            }
        }

        /// <summary>入力用項目であるかを表す値を取得を取得します。</summary>
        public override bool IsInputFieldItem
        {
            get
            {
                if (mParent == null)
                {
                    return false;
                }
                else
                {
                    return mParent.IsInputFieldItem;
                }
            }
        }

        /// <summary>テキスト項目のタイプを取得します。</summary>
        public override FieldTypes FieldType
        {
            // Reports no text field type, whatever the parent's settings are.
            get { return FieldTypes.None; }
        }

        #endregion

        #region メソッド
        
        /// <summary>指定された編集モードで、編集前の印刷データ用のフィールドデータを取得します。</summary>
        /// <param name="mode">編集モード。</param>
        public override DalleTro.Edit.EditField GetPreEditField(LayoutItem.EditMode mode)
        {
            // Passes this field itself, so the edit result can read the parent-derived values
            // defined above.
            Edit.EditDateTimeAdditionalValue result = Edit.EditDateTimeAdditionalValue.GetPreEditResult(this, mode);
            return result;
        }
        
        /// <summary>指定された編集モードで、編集済印刷データの1ページ目用のフィールドデータを取得します。</summary>
        /// <param name="mode">編集モード。</param>
        public override DalleTro.Edit.EditField GetEditField(LayoutItem.EditMode mode)
        {
            // This overload fixes the page to 1, which gives the same result as calling the
            // two-argument overload with page 1.
            Edit.EditDateTimeAdditionalValue result = Edit.EditDateTimeAdditionalValue.GetEditResult(this, mode, 1);
            return result;
        }

        /// <summary>指定された編集モードで、編集済印刷データの指定ページ目用のフィールドデータを取得します。</summary>
        /// <param name="mode">編集モード。</param>
        /// <param name="page">ページ番号。</param>
        public override DalleTro.Edit.EditField GetEditField(LayoutItem.EditMode mode, int page)
        {
            Edit.EditDateTimeAdditionalValue result = Edit.EditDateTimeAdditionalValue.GetEditResult(this, mode, page);
            return result;
        }

        /// <summary>データ取得元の基となった、直接的なフィールドリストを取得します。</summary>
        /// <param name="allFields">検索基となるフィールド情報一覧。</param>
        protected override IList<LayoutItemField> GetDataSourceDirectFields(IList<LayoutItemField> allFields)
        {
            IList<LayoutItemField> fields = base.GetDataSourceDirectFields(allFields);
            // Copies the base result into a new list, so adding the parent does not change the
            // list the base method returned.
            List<LayoutItemField> list = new List<LayoutItemField>(fields);

            if (mParent != null)
            {
                // The Contains check keeps the parent from being listed twice when the base
                // sources already include it.
                bool outputOwn = list.Contains(mParent);
                if (outputOwn == false)
                {
                    list.Add(mParent);
                }
            }

            return list;
        }
        #endregion
    }
}
