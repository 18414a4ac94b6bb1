/*
 * Models a table-input layout item that stands in for a parent field. Its name, required flag,
 * data type, text and input-field flag are all read from that parent, and its setters ignore
 * assignment. Length is worked out from the input device's table settings, and the dump-input
 * default check runs a trial table edit. Edit requests go to EditTableInput, and the parent is
 * added to the data-source field list so this item depends on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalleTro.Edit;
using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.Projects;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    /// <summary>
    /// 表入力（ダミーレイアウトアイテム）
    /// </summary>
    [Serializable]
    public class LayoutItemTableInput : LayoutItemSpecialField, ILayoutItemChildField
    {
        /// <summary>
        /// 表入力レイアウトアイテムだけの名前につける目印
        /// </summary>
        public const string NameGuid = "{D1EC999C-41D8-4368-87F2-473854179500}";

        /// <summary>
        /// May be null; every parent-derived property then falls back to empty text, false or
        /// DataTypes.Text instead of throwing.
        /// </summary>
        protected LayoutItemField mParent;
  
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="layoutFinder">レイアウトファインダー</param>
        /// <param name="parent">親</param>
        public LayoutItemTableInput(LayoutItemFinder layoutFinder, LayoutItemField parent)
            : base(layoutFinder)
        {
            mParent = parent;
        }

        /// <summary>
        /// The explicit interface member and the public Parent below return the same field;
        /// Browsable(false) keeps it out of the property grid.
        /// </summary>
        LayoutItemField ILayoutItemChildField.Parent { get { return mParent; } }
        [System.ComponentModel.Browsable(false)]
        public LayoutItemField Parent { get { return mParent; } }

        public override string DefaultName { get { return DisplayNameTableInput; } }

        /// <summary>
        /// この表入力アイテム用の名前
        /// </summary>
        public override string SpecialName { get { return (mParent == null) ? string.Empty : mParent.Name + NameGuid; } }

        /// <summary>
        /// 名前を取得する
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override string Name
        {
            get
            {
                // Built from the parent each time, so with a parent named "Amount" the result is a
                // leading space, then "Amount", then DefaultName.
                return (mParent == null) ? string.Empty
                                         : " " + mParent.Name + DefaultName;
            }
            // The name is always derived, so assigned values are discarded.
            set { }
        }

        /// <summary>
        /// Reports itself as not an input item, while IsInputFieldItem still follows the parent.
        /// </summary>
        public override bool IsInputItem { get { return false; } }

        [System.ComponentModel.Browsable(false)]
        public override bool VariableLength { get { return false; } set { } }

        /// <summary>
        /// 印刷位置の桁数を返す
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override int Length
        {
            get
            {
                // With no input device info there is no table setting to size from, so the length
                // is 0.
                var id = InputDeviceInfo;
                if (id == null) return 0;

                // The device table's record-number digit count is the default width.
                var len = id.TableInfo.RecordNoDigit;

                var tbl = ProjectFinder.GetTable(TableNo);
                // Only a StringTable can override the width, and only when the device enables a
                // user table definition for this TableNo. For example, a device digit count of 3
                // and a string table digit count of 5 give 5; any other table keeps 3.
                if (tbl is StringTable)
                {
                    var st = (StringTable)tbl;
                    if (id.TableInfo.IsEnableUserTableDefinition(TableNo))
                    {
                        len = st.RecordNoDigit;
                    }
                }

                return len;
            }
            set { }
        }

        /// <summary>
        /// 必須入力の設定を取得する
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override bool DataSet
        {
            get { return (mParent == null) ? false : mParent.DataSet; }
            set { }
        }

        /// <summary>
        /// データのタイプを設定を取得する
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override DataTypes DataType
        {
            get { return (mParent == null) ? DataTypes.Text
                                           : mParent.DataType; }
            set { }
        }

        [System.ComponentModel.Browsable(false)]
        public override string Text
        {
            get { return (mParent == null) ? string.Empty : mParent.Text; }
            set { }
        }

        /// <summary>
        /// 表の未使用テキストに対しDumpInput実行時の省略された規定値入力設定が
        /// 有効であるか？
        /// </summary>
        public override bool IsValidDumpInputDefaultValue
        {
            get
            {
                // 文字入力でないなら関係なし
                if (DataType != DataTypes.Input) return true;

                // Every failure below, including the exceptions thrown on purpose, is caught and
                // turned into false, so a missing table, a disabled table or a failing edit all
                // mean the default value is not valid.
                try
                {
                    // Uses the parent's table number; with a null parent the access throws and the
                    // result is false.
                    var index = this.Parent.TableNo;
                    var tbl = ProjectFinder?.GetProjectTable(index)?.GetTable();
                    if (tbl == null)
                    {
                        throw new InvalidOperationException(ErrorMessage.EditNoTableError);
                    }
                    var idInfo = InputDeviceInfo;
                    if (idInfo != null)
                    {
                        // The enabled check runs only when device info exists; without it the edit
                        // is still tried.
                        if (!idInfo.TableInfo.IsEnabled(index))
                        {
                            // 表が使えない設定です。
                            var name = (ProjectFinder?.GetProjectTable(index)).ToString();
                            var message = string.Format(ErrorMessage.EditTableUnavailable, name);
                            throw new InvalidOperationException(message);
                        }
                    }
                    // Edits the parent's text against the table only to see whether it throws; the
                    // output flag and result are ignored.
                    EditField.EditTable(index, Text, ProjectFinder, false, out bool _);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 入力文字のタイプを取得する
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override InputCharCheckTypes InputCharCheckType
        {
            // Always numeric, whatever the parent's setting.
            get { return InputCharCheckTypes.Numeric; }
            set { }
        }

        public override bool IsInputFieldItem { get { return (mParent == null) ? false : mParent.IsInputFieldItem; } }
        public override FieldTypes FieldType { get { return FieldTypes.None; } }

        #region Edit
        /// <summary>
        /// 編集に使用するフィールドを返す
        /// </summary>
        public override EditField GetPreEditField(LayoutItem.EditMode mode)
        {
            return EditTableInput.GetPreEditResult(this, mode);
        }

        /// <summary>
        /// 編集に使用するフィールドを返す
        /// </summary>
        public override EditField GetEditField(LayoutItem.EditMode mode)
        {
            return EditTableInput.GetEditResult(this, mode);
        }
        /// <summary>
        /// 編集に使用するフィールドを返す
        /// </summary>
        public override EditField GetEditField(LayoutItem.EditMode mode, int page)
        {
            return EditTableInput.GetEditResult(this, mode);
        }
        #endregion

        /// <summary>
        /// Copies the base result into a new list and adds the parent once if it is not already
        /// there. For example, a base list of [A] with parent P gives [A, P], and [A, P] stays as
        /// it is.
        /// </summary>
        protected override IList<LayoutItemField> GetDataSourceDirectFields(IList<LayoutItemField> allFields)
        {
            var list = base.GetDataSourceDirectFields(allFields);

            var newList = new List<LayoutItemField>(list);
            if (mParent != null &&
                !newList.Contains(mParent))
            {
                newList.Add(mParent);
            }
            return newList;
        }

        /// <summary>
        /// A static field shared by every instance and read by DefaultName.
        /// </summary>
        public static string DisplayNameTableInput = DisplayString.DisplayNameSpecialFieldNameTableInput;
    }
}
