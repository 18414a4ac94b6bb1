/*
 * Wraps one stored condition-table action record (LayoutFileConditionTableItemAction) so that it
 * can be edited as an item with properties. Each setter writes through to that record and raises
 * the change flag only when the value really differs. The stored target name is kept in file form
 * and is resolved through the LayoutItemFinder to a user LayoutItem or a LayoutGroup whenever it
 * is read. The parent and the finder are not serialized, and Clone clears the parent, so both must
 * be assigned again before Item, Group or the name setter can resolve anything. SetLayoutFile
 * hands the record itself to the parent's file-level action when the layout is written.
 */
using System;
using System.Xml.Serialization;
using DalleTro.Files;
using System.Globalization;
using System.ComponentModel;
using DalleTro.Undo;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    /// <summary>
    /// レイアウトエレメントのテーブルの動作すると判断した場合の動作部分を表すクラスです。
    /// </summary>
    [Serializable()]
    public class LayoutConditionTableActionItem : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// レイアウトファイルのテーブルの動作すると判断した場合の動作部分 (<see cref="LayoutFileConditionTableItemAction"/>) 。
        /// </summary>
        private LayoutFileConditionTableItemAction mLayoutFileConditionTableItemAction;
        #region Fields
        /// <summary>
        /// アイテムセットに戻る親
        /// </summary>
        [NonSerialized()]
        private LayoutConditionTableAction mParent;
        /// <summary>
        /// アイテム名称から参照するための検索クラス
        /// </summary>
        [NonSerialized()]
        private LayoutItemFinder mLayoutFinder;
        /// <summary>
        /// 変更フラグ
        /// </summary>
        [NonSerialized()]
        private bool mIsChanged;
        #endregion

        #region Translation Instance
        /// <summary>
        /// レイアウトのテーブルの動作すると判断した場合の動作部分 (<see cref="LayoutConditionTableActionItem"/>) クラスのインスタンスを生成します。
        /// </summary>
        public LayoutConditionTableActionItem()
        {
            // With no parent and no finder, Item and Group both return null until LayoutFinder is
            // set, so ActionItemName reads as an empty string.
            this.mParent = null;
            this.mLayoutFinder = null;
            this.mLayoutFileConditionTableItemAction = new LayoutFileConditionTableItemAction();
            this.mIsChanged = false;
        }

        /// <summary>
        /// レイアウトのテーブルの動作すると判断した場合の動作部分 (<see cref="LayoutConditionTableActionItem"/>) クラスのインスタンスを生成します。
        /// </summary>
        /// <param name="parent">親のテーブルの動作すると判断した場合の動作 (<see cref="LayoutConditionTableAction"/>) </param>
        /// <param name="layoutFinder">テーブル名称から参照するための検索クラス (<see cref="LayoutItemFinder"/>) </param>
        public LayoutConditionTableActionItem(LayoutConditionTableAction parent, LayoutItemFinder layoutFinder)
        {
            this.mParent = parent;
            this.mLayoutFinder = layoutFinder;
            // Each instance owns its own record, so edits made here never reach another item's
            // record.
            this.mLayoutFileConditionTableItemAction = new LayoutFileConditionTableItemAction();
            this.mIsChanged = false;
        }

        /// <summary>
        /// レイアウトのテーブル (<see cref="LayoutConditionTableActionItem"/>) クラスのインスタンスを生成します。
        /// </summary>
        /// <param name="parent">親のテーブルの動作すると判断した場合の動作 (<see cref="LayoutConditionTableAction"/>) </param>
        /// <param name="layoutFinder">テーブル名称から参照するための検索クラス (<see cref="LayoutItemFinder"/>) </param>
        /// <param name="fileConditionTableItemAction">テーブルの動作すると判断した場合の動作部分 (<see cref="LayoutFileConditionTableItemAction"/>) </param>
        public LayoutConditionTableActionItem(LayoutConditionTableAction parent, LayoutItemFinder layoutFinder, LayoutFileConditionTableItemAction fileConditionTableItemAction)
        {
            this.mParent = parent;
            this.mLayoutFinder = layoutFinder;
            this.mLayoutFileConditionTableItemAction = fileConditionTableItemAction;
            // A null record is replaced by an empty one, so the property getters can dereference
            // the record without checking for null.
            if (this.mLayoutFileConditionTableItemAction == null)
            {
                this.mLayoutFileConditionTableItemAction = new LayoutFileConditionTableItemAction();
            }
            this.mIsChanged = false;
        }

        #region ICloneable メンバ
        /// <summary>
        /// このインスタンスのコピーである新しいオブジェクトを作成します。
        /// </summary>
        /// <returns>このインスタンスのコピーである新しいオブジェクト。</returns>
        public object Clone()
        {
            // Passing false to MarshalByRefObject.MemberwiseClone gives the copy its own remoting
            // identity; all fields are first copied shallowly, including the finder.
            LayoutConditionTableActionItem ret = (LayoutConditionTableActionItem)this.MemberwiseClone(false);

            if (this.mLayoutFileConditionTableItemAction != null)
            {
                // The record is cloned so that edits made to the copy do not change the original's
                // stored action.
                ret.mLayoutFileConditionTableItemAction = (LayoutFileConditionTableItemAction)this.mLayoutFileConditionTableItemAction.Clone();
            }
            // The copy starts detached; the caller must set Parent if the copy is added to another
            // action set.
            ret.mParent = null;

            return ret;
        }

        #endregion
        /// <summary>
        /// テーブルの動作すると判断した場合の動作の自身の親を取得または設定します。
        /// </summary>
        public LayoutConditionTableAction Parent
        {
            get { return this.mParent; }
            set { this.mParent = value; }
        }

        /// <summary>
        /// アイテム名称から参照するための検索クラスを取得または設定します。
        /// </summary>
        public LayoutItemFinder LayoutFinder
        {
            get { return this.mLayoutFinder; }
            set { this.mLayoutFinder = value; }
        }

        /// <summary>
        /// ここから参照されているアイテム名を取得または設定します。
        /// </summary>
        [LocalizedDisplayName("DisplayNameConditionTableActionFieldName")]
        public string ActionItemName
        {
            get
            {
                string value;
                // An item is checked before a group, so if one name matches both, the item's name
                // is returned.
                LayoutItem item = this.Item;
                LayoutGroup group = this.Group;
                if (item != null)
                {
                    value = item.Name;
                }
                else if (group != null)
                {
                    value = group.Name;
                }
                else
                {
                    value = string.Empty;
                }
                return value;
            }
            set
            {
                // 入力チェック
                string name = this.ActionItemName;
                // An unchanged name skips both the input check and the change flag.
                if (name != value)
                {
                    // The check runs before anything is written, so if it rejects the value the
                    // stored record keeps its old name.
                    PropertyInputCheck.CheckInputConditionTableActionItemName(value, this);
                    // 修正
                    string fileName = LayoutItemField.ConvertReferenceFieldNameFromDisplayToFile(value, this.mLayoutFinder);
                    // The record stores the file form of the name, not the display form the user
                    // typed.
                    this.mLayoutFileConditionTableItemAction.TargetObjectFieldName = fileName;
                    this.mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// ここから参照されているアイテム (<see cref="LayoutItem"/>) を取得します。
        /// </summary>
        public LayoutItem Item
        {
            get
            {
                LayoutItem item;
                // Without a finder no lookup is possible, so the action resolves to no item.
                if (this.mLayoutFinder == null)
                {
                    item = null;
                }
                else
                {
                    // The stored file-form name is turned back into a display name, because the
                    // finder looks items up by display name.
                    string displayName = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(this.mLayoutFileConditionTableItemAction.TargetObjectFieldName, this.mLayoutFinder);
                    item = this.mLayoutFinder.GetLayoutItem(displayName);
                    // A match that is not among the finder's user items is discarded, so only user
                    // items count as targets.
                    if (item != null && !this.mLayoutFinder.UserItems.Contains(item))
                    {
                        item = null;
                    }
                }
                return item;
            }
        }

        /// <summary>
        /// ここから参照されているグループを取得します。
        /// </summary>
        public LayoutGroup Group
        {
            get
            {
                LayoutGroup group;
                // A group is resolved only when every link down to the format info exists and the
                // format allows group output; otherwise the action never targets a group.
                if (this.mLayoutFinder == null ||
                    this.mLayoutFinder.Settings == null ||
                    this.mLayoutFinder.Settings.InputDeviceInfo == null ||
                    !this.mLayoutFinder.Settings.InputDeviceInfo.FormatInfo.IsAvailableGroupOutput)
                {
                    group = null;
                }
                else
                {
                    string displayName = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(this.mLayoutFileConditionTableItemAction.TargetObjectFieldName, this.mLayoutFinder);
                    group = this.mLayoutFinder.GetLayoutGroup(displayName);
                }
                return group;
            }
        }

        /// <summary>
        /// データの読み込み元を取得または設定します。
        /// </summary>
        [TypeConverter(typeof(JudgmentConditionActionTypesConverter))]
        [LocalizedDisplayName("DisplayNameConditionTableActionType")]
        public ConditionTableActionTypes ActionType
        {
            get { return this.mLayoutFileConditionTableItemAction.ConditionTableActionType; }
            set
            {
                ConditionTableActionTypes temp = this.ActionType;
                if (temp != value)
                {
                    this.mLayoutFileConditionTableItemAction.ConditionTableActionType = value;
                    this.mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// テーブルの動作すると判断した場合のサブの動作の値タイプ（アクションタイプが固定値の場合）を取得または設定します。
        /// </summary>
        [TypeConverter(typeof(JudgmentTypesConverter))]
        [LocalizedDisplayName("DisplayNameConditionTableActionFixOrReferenceTypes")]
        public ConditionTableActionFixOrReferenceTypes ActionFixOrReferenceTypes
        {
            get { return this.mLayoutFileConditionTableItemAction.ConditionTableActionFixOrReferenceType; }
            set
            {
                ConditionTableActionFixOrReferenceTypes temp = this.ActionFixOrReferenceTypes;
                if (temp != value)
                {
                    this.mLayoutFileConditionTableItemAction.ConditionTableActionFixOrReferenceType = value;
                    this.mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// テーブルの動作すると判断した場合のサブの動作の値（アクションの動作タイプが固定値の場合）を取得または設定します。
        /// </summary>
        [LocalizedDisplayName("DisplayNameConditionTableActionIsPrintable")]
        [TypeConverter(typeof(JudgmentConditionValueTypesConverter))]
        public ConditionTableActionValueTypes ActionIsPrintable
        {
            get { return this.mLayoutFileConditionTableItemAction.ConditionTableActionValue; }
            set
            {
                ConditionTableActionValueTypes temp = this.ActionIsPrintable;
                // The value type is compared with Equals, and the record is written only when it
                // differs.
                if (!temp.Equals(value))
                {
                    this.mLayoutFileConditionTableItemAction.ConditionTableActionValue = value;
                    this.mIsChanged = true;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// 有効かどうかを判断する
        /// </summary>
        /// <returns>有効であればtrue</returns>
        public bool IsAvailable
        {
            get
            {
                // Only a non-empty stored name matters here; whether that name still resolves to
                // an item or group is not checked, which is left to ValidateItemName.
                bool ret = false;
                // どれか一つでも有れば保存する
                if (!ret && !string.IsNullOrEmpty(this.mLayoutFileConditionTableItemAction.TargetObjectFieldName))
                {
                    ret = true;
                }

                return ret;
            }
        }

        /// <summary>
        /// 変更されているかどうかの取得または設定
        /// </summary>
        public bool IsChanged
        {
            get { return this.mIsChanged; }
            set { this.mIsChanged = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// レイアウトファイルを設定します。
        /// </summary>
        /// <param name="layoutFileConditionTableAction">コンディションテーブルの動作するとき。</param>
        public void SetLayoutFile(LayoutFileConditionTableAction layoutFileConditionTableAction)
        {
            // This appends this instance's own record object to the parent's Items, so the parent
            // holds the same record that this wrapper edits.
            layoutFileConditionTableAction.Items.Add(this.mLayoutFileConditionTableItemAction);
        }

        /// <summary>
        /// プリンタを変更します。
        /// </summary>
        /// <param name="newDeviceInfo">変更するプリンタ</param>
        public void ChangePrinter(DeviceInfo newDeviceInfo)
        {
            // いらない
        }

        /// <summary>
        /// レイアウトアイテムの全プロパティ項目入力チェックを行う。
        /// </summary>
        public void Validate()
        {
            //他のアイテムも含めて登録チェック
            this.ValidateItemName();
        }

        /// <summary>
        /// 参照しているアイテム名を再チェックします。
        /// </summary>
        public void ValidateItemName()
        {
            // The name counts as valid when it resolves either to a user item or to a group that
            // the format allows.
            if (this.Item == null && this.Group == null)
            {
                // The localized display name of ActionItemName is looked up so that the error
                // message names the field as the user sees it.
                PropertyDescriptor prop = TypeDescriptorUtility.GetProperty(this, "ActionItemName", false);
                string message = string.Format(CultureInfo.InvariantCulture,
                    ErrorMessage.NotSelectedError,
                    prop.DisplayName);
                throw new System.InvalidOperationException(message);
            }
        }


        /// <summary>
        /// 参照されているアイテム名を変更する
        /// </summary>
        /// <param name="transaction">トランザクション</param>
        /// <param name="oldValue">もととなるアイテム名</param>
        /// <param name="newValue">新しいアイテム名</param>
        public void ChangeReferenceFieldName(UndoTransaction transaction, string oldValue, string newValue)
        {
            // The stored file-form name is compared, so oldValue must also be in file form; a
            // rename to the same value does nothing.
            if (this.mLayoutFileConditionTableItemAction.TargetObjectFieldName == oldValue && oldValue != newValue)
            {

                bool result;
                LayoutChangeItemFieldCommand command = new LayoutChangeItemFieldCommand(
                    this.mLayoutFileConditionTableItemAction, "TargetObjectFieldName", newValue);

                // With no transaction the command runs directly and cannot be undone through an
                // undo history.
                if (transaction == null)
                {
                    result = command.Execute();
                }
                else
                {
                    result = transaction.ExecuteCommand(command);
                }
                // The change flag is raised only when the command reports success.
                if (result)
                {
                    this.mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// テーブルのアイテム名を確認しないで取得します。
        /// </summary>
        public string GetActionItemNameWithoutConfermExistItem
        {
            get
            {
                // Returns the raw stored file-form name without converting it or checking that the
                // target exists.
                return this.mLayoutFileConditionTableItemAction.TargetObjectFieldName;
            }
        }
        #endregion
    }
}
