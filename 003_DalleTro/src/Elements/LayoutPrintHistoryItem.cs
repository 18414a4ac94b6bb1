/*
 * Represents one entry of a layout's print history: it wraps a persisted record holding a
 * referenced field name, a start position and a length, and adds range checks, limits and change
 * tracking. The referenced field is resolved on each access through the layout finder, which also
 * supplies the input device information that caps start and length. The parent collection supplies
 * sibling entries whose lengths share one total budget. Setters validate through
 * PropertyInputCheck before storing and then raise the change flag, and Validate reruns the checks
 * for the whole entry. The parent, finder and change flag are not serialized, so they must be
 * assigned again after deserialization.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DalleTro.Files;
using DalleTro.Language;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;
using DalleTro.Undo;
using DalleTro.Finder;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    /// <summary>
    /// 印刷履歴項目のクラス
    /// </summary>
    [Serializable]
    public class LayoutPrintHistoryItem : MarshalByRefObject, ICloneable
    {
        /// <summary>印刷履歴項目のファイルクラス</summary>
        private LayoutFilePrintHistoryItem mLayoutFilePrintHistoryItem;
        /// <summary>親コレクション</summary>
        [NonSerialized]
        private LayoutPrintHistory mParent;
        /// <summary>レイアウトの項目コレクション</summary>
        [NonSerialized]
        private LayoutItemFinder mLayoutFinder;
        /// <summary>変更フラグ</summary>
        [NonSerialized]
        private bool mIsChanged;



        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">親コレクション</param>
        /// <param name="layoutFinder">レイアウトの項目を検索する機能のクラス</param>
        public LayoutPrintHistoryItem(LayoutPrintHistory parent, LayoutItemFinder layoutFinder)
        {
            mParent = parent;
            mLayoutFinder = layoutFinder;
            mLayoutFilePrintHistoryItem = new LayoutFilePrintHistoryItem();
            mIsChanged = false;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent">親コレクション</param>
        /// <param name="layoutFinder">レイアウトの項目を検索する機能のクラス</param>
        /// <param name="filePrintHistoryItem">ファイルに記録された、印刷履歴用の項目クラス</param>
        public LayoutPrintHistoryItem(LayoutPrintHistory parent, LayoutItemFinder layoutFinder, LayoutFilePrintHistoryItem filePrintHistoryItem)
        {
            mParent = parent;
            mLayoutFinder = layoutFinder;
            mLayoutFilePrintHistoryItem = filePrintHistoryItem;
            // A null record is replaced by an empty one, so later property access never meets a
            // null record.
            if (mLayoutFilePrintHistoryItem == null)
            {
                mLayoutFilePrintHistoryItem = new LayoutFilePrintHistoryItem();
            }
            mIsChanged = false;
        }

        /// <summary>
        /// 複製する
        /// </summary>
        /// <returns>複写された本クラス</returns>
        public object Clone()
        {
            // MemberwiseClone(false) gives the copy a fresh remoting identity; the record is then
            // cloned so edits to the copy do not reach the original, while the layout finder stays
            // shared. The parent is cleared, so the copy belongs to no collection and its
            // LengthMax ignores sibling lengths until Parent is set.
            LayoutPrintHistoryItem item = (LayoutPrintHistoryItem)this.MemberwiseClone(false);
            if (this.mLayoutFilePrintHistoryItem != null)
            {
                item.mLayoutFilePrintHistoryItem = (LayoutFilePrintHistoryItem)this.mLayoutFilePrintHistoryItem.Clone();
            }
            item.mParent = null;
            return item;
        }

        /// <summary>
        /// 親コレクション
        /// </summary>
        public LayoutPrintHistory Parent
        {
            get
            {
                return this.mParent;
            }
            set
            {
                this.mParent = value;
            }
        }

        /// <summary>
        /// レイアウトの項目コレクション
        /// </summary>
        public LayoutItemFinder LayoutFinder
        {
            get
            {
                return this.mLayoutFinder;
            }
            set
            {
                this.mLayoutFinder = value;
            }
        }

        /// <summary>
        /// プリンター情報
        /// </summary>
        public PrinterInfos.PrinterInfo PrinterInfo
        {
            get
            {
                // Each step tolerates null, so a missing finder or missing settings yields null
                // instead of an exception.
                LayoutSettings settings = (mLayoutFinder == null ? null : mLayoutFinder.Settings);
                PrinterInfos.PrinterInfo printerInfo = (settings == null ? null : settings.PrinterInfo);
                return printerInfo;
            }
        }

        /// <summary>
        /// 入力デバイス情報
        /// </summary>
        public DalleTro.PrinterInfos.InputDeviceInfo InputDeviceInfo
        {
            get
            {
                LayoutSettings settings = (mLayoutFinder == null ? null : mLayoutFinder.Settings);
                DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo = (settings == null ? null : settings.InputDeviceInfo);
                return inputDeviceInfo;
            }
        }

        /// <summary>
        /// 用いるフィールド項目の名称
        /// </summary>
        [LocalizedDisplayName("DisplayNamePrintHistoryFieldName")]
        public string FieldName
        {
            get
            {
                // Reads the name from the resolved field, so a stored name that no longer
                // resolves, or a field that disallows print history, shows as empty.
                return (this.Field == null ? string.Empty : this.Field.Name);
            }
            set
            {
                if (this.FieldName != value)
                {
                    // The display name is checked first, then converted to its stored form before
                    // being recorded; a failing check leaves the record unchanged.
                    PropertyInputCheck.CheckInputPrintHistoryFieldName(value, this);

                    string fieldNameFile = LayoutItemField.ConvertReferenceFieldNameFromDisplayToFile(value, this.mLayoutFinder);

                    this.mLayoutFilePrintHistoryItem.FieldName = fieldNameFile;
                    // Field is read only after the new name is stored, so it and LengthMax below
                    // already refer to the new field.
                    LayoutItemField field = this.Field;
                    if (field != null)
                    {
                        // Choosing a field resets Start to 1 directly, without the range check,
                        // and sets Length to the field's reference length, or its default length
                        // when that is 0 or less, capped by LengthMax; a reference length of 20
                        // with LengthMax 12 gives Length 12.
                        this.mLayoutFilePrintHistoryItem.Start = 1;
                        int referenceFieldLength = GetReferenceFieldLength(field);
                        if (referenceFieldLength <= 0)
                        {
                            referenceFieldLength = field.LengthDefault;
                        }
                        this.mLayoutFilePrintHistoryItem.Length = Math.Min(referenceFieldLength, this.LengthMax);
                    }
                    // The flag is raised even when the new name resolves to no field, in which
                    // case start and length keep their old values.
                    this.mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// 用いるフィールド項目
        /// </summary>
        public LayoutItemField Field
        {
            get
            {
                if (this.mLayoutFinder == null)
                {
                    return null;
                }
                string fieldNameDisplay = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(this.mLayoutFilePrintHistoryItem.FieldName, this.mLayoutFinder);
                // The stored name is converted back to display form for the lookup; the result is
                // null when no item has that name, the item is not a LayoutItemField, or the field
                // disallows print history.
                LayoutItem field = this.mLayoutFinder.GetLayoutItem(fieldNameDisplay);
                LayoutItemField itemField = field as LayoutItemField;
                if (itemField != null)
                {
                    if (!itemField.IsAllowPrintHistory)
                    {
                        itemField = null;
                    }
                }
                return itemField;
            }
        }

        /// <summary>
        /// 用いるフィールド項目の先頭位置
        /// </summary>
        [LocalizedDisplayName("DisplayNamePrintHistoryStart")]
        public int Start
        {
            get
            {
                return this.mLayoutFilePrintHistoryItem.Start;
            }
            set
            {
                if (this.mLayoutFilePrintHistoryItem.Start != value)
                {
                    PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "Start", false);
                    PropertyInputCheck.CheckInputPrintHistoryStart(value, this, descriptor);
                    this.mLayoutFilePrintHistoryItem.Start = value;
                    this.mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// コマンドの印刷履歴コマンドに引き渡す時の先頭位置
        /// </summary>
        public int StartForCommand
        {
            get
            {
                int start = this.Start;
                // Date-time part fields add their offset within the whole field: Start 2 with
                // FieldStart 5 gives 2 + (5 - 1) = 6 for the command.
                LayoutItemDateTimePart dateTimePart = this.Field as LayoutItemDateTimePart;
                if (dateTimePart != null)
                {
                    start += (dateTimePart.FieldStart - 1);
                }
                return start;
            }
        }

        /// <summary>
        /// 「用いるフィールド項目の先頭位置」の入力が、フィールド複写位置パラメーターの制約を受けるかどうかの真偽を取得する
        /// </summary>
        public bool IsEnabledItemStart
        {
            get
            {
                bool result = LayoutItemField.IsEnabledJoinFieldCopyStart(this.Field, this.Start);
                return result;
            }
        }

        /// <summary>
        /// 用いるフィールド項目の先頭位置の最小値を取得する
        /// </summary>
        public int StartMin
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// 用いるフィールド項目の先頭位置の最大値を取得する
        /// </summary>
        public int StartMax
        {
            get
            {
                int max;
                LayoutItemField field = this.Field;
                // Without a resolved field the upper bound is 1; otherwise it is the reference
                // length, which for date-time fields includes the separately printed statement.
                if (field == null)
                {
                    max = 1;
                }
                else
                {
                    max = GetReferenceFieldLength(field);
                }
                PrinterInfos.InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
                if (inputDeviceInfo != null)
                {
                    // With device info the bound is also capped by the maximum field length and by
                    // the room left for the current Length: reference length 30, maximum 20 and
                    // Length 8 give min(30, 20, 20 - 8 + 1) = 13. The final Max keeps the bound at
                    // least 1 even when Length exceeds the maximum.
                    int printHistoryFieldLengthMax = inputDeviceInfo.FormatInfo.FieldLengthMax;

                    max = Math.Min(max, printHistoryFieldLengthMax);
                    max = Math.Min(max, printHistoryFieldLengthMax - this.Length + 1);
                }
                max = Math.Max(max, this.StartMin);
                return max;
            }
        }

        /// <summary>
        /// 用いるフィールド項目の挿入長
        /// </summary>
        [LocalizedDisplayName("DisplayNamePrintHistoryLength")]
        public int Length
        {
            get
            {
                return this.mLayoutFilePrintHistoryItem.Length;
            }
            set
            {
                if (this.mLayoutFilePrintHistoryItem.Length != value)
                {
                    PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "Length", false);
                    PropertyInputCheck.CheckInputPrintHistoryLength(value, this, descriptor);
                    this.mLayoutFilePrintHistoryItem.Length = value;
                    this.mIsChanged = true;
                }
            }
        }

        /// <summary>
        /// コマンドの印刷履歴コマンドに引き渡す時の出力文字数
        /// </summary>
        public int LengthForCommand
        {
            get
            {
                return this.Length;
            }
        }

        /// <summary>
        /// 「用いるフィールド項目の挿入長」の入力が、フィールド複写長さパラメーターの制約を受けるかどうかの真偽を取得する
        /// </summary>
        public bool IsEnabledItemLength
        {
            get
            {
                bool result = LayoutItemField.IsEnabledJoinFieldCopyLength(this.Field, this.Length);
                return result;
            }
        }

        /// <summary>
        /// 用いるフィールド項目の挿入長の最小値を取得する
        /// </summary>
        public int LengthMin
        {
            get
            {
                int min;
                LayoutItemField field = this.Field;
                // A sequence field must be used whole, so its own length is the minimum; any other
                // field allows 1.
                if (field is LayoutItemSequence)
                {
                    min = field.Length;
                }
                else
                {
                    min = 1;
                }
                return min;
            }
        }

        /// <summary>
        /// 用いるフィールド項目の挿入長の最大値を取得する
        /// </summary>
        public int LengthMax
        {
            get
            {
                int max2, max3;

                PrinterInfos.InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
                LayoutItemField field = this.Field;

                // max3 is the cap for this entry alone: the sequence's own length, no cap without
                // device info, or the device's per-entry maximum.
                if (field is LayoutItemSequence)
                {
                    max3 = field.Length;
                }
                else if (inputDeviceInfo == null)
                {
                    max3 = int.MaxValue;
                }
                else
                {
                    PrinterInfos.InputDeviceFormatInfo formatInfo = inputDeviceInfo.FormatInfo;
                    max3 = formatInfo.PrintHistoryItemLengthMax;
                }

                // max2 starts as the device's total length shared by all print history entries, or
                // no cap without device info.
                if (inputDeviceInfo == null)
                {
                    max2 = int.MaxValue;
                }
                else
                {
                    PrinterInfos.InputDeviceFormatInfo formatInfo = inputDeviceInfo.FormatInfo;
                    max2 = formatInfo.PrintHistoryFieldLengthMax;
                }

                int pos = 0;
                // The lengths of all other entries in the parent are subtracted from the total,
                // floored at 0, then capped by max3: total 40, siblings 10 and 15 and a per-entry
                // cap of 20 give min(max(40 - 25, 0), 20) = 15.
                if (mParent != null)
                {
                    foreach (LayoutPrintHistoryItem item in this.mParent.Items)
                    {
                        if (item != this)
                        {
                            pos += item.Length;
                        }
                    }
                }
                max2 = Math.Max(max2 - pos, 0);
                max2 = Math.Min(max2, max3);

                return max2;
            }
        }

        /// <summary>
        /// 使用中であるか
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                bool result = false;
                if (!result)
                {
                    // An entry is in use as soon as any one of name, start or length is set; a
                    // record with none of them counts as unused.
                    if (!string.IsNullOrEmpty(this.mLayoutFilePrintHistoryItem.FieldName))
                    {
                        result = true;
                    }
                }
                if (!result)
                {
                    if (this.mLayoutFilePrintHistoryItem.Start > 0)
                    {
                        result = true;
                    }
                }
                if (!result)
                {
                    if (this.mLayoutFilePrintHistoryItem.Length > 0)
                    {
                        result = true;
                    }
                }
                return result;
            }
        }


        /// <summary>
        /// 変更済みであるか
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return this.mIsChanged;
            }
            set
            {
                this.mIsChanged = value;
            }
        }

        /// <summary>印刷履歴項目をレイアウトファイルへ代入する</summary>
        /// <param name="layoutFilePrintHistory">格納先のレイアウトファイル</param>
        public void SetLayoutFile(LayoutFilePrintHistory layoutFilePrintHistory)
        {
            // The wrapped record object itself is added, so the file's list and this entry share
            // it.
            layoutFilePrintHistory.Items.Add(this.mLayoutFilePrintHistoryItem);
        }

        /// <summary>
        /// 引用元である項目のリスト
        /// </summary>
        /// <returns>項目のリスト</returns>
        public System.Collections.Generic.IList<LayoutItemField> GetDataSourceFields()
        {
            List<LayoutItemField> list = new List<LayoutItemField>();
            LayoutItemField field = this.Field;
            // The referenced field comes first, followed by its own sources in their order with
            // duplicates skipped; with no resolved field the list is empty.
            if (field != null)
            {
                list.Add(field);
                IList<LayoutItemField> sourceList = field.GetDataSourceFields();
                foreach (LayoutItemField source in sourceList)
                {
                    if (!list.Contains(source))
                    {
                        list.Add(source);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 用いるフィールド項目が、項目に対して参照フィールドであるかの真偽を取得する
        /// </summary>
        /// <param name="field">フィールド項目</param>
        /// <returns>判定結果</returns>
        public bool IsReferenceField(LayoutItemField field)
        {
            bool result;
            string fieldName = this.mLayoutFilePrintHistoryItem.FieldName;

            // Special fields are matched by SpecialName and others by Name, each against the
            // stored name rather than the display name.
            LayoutItemSpecialField specialField = field as LayoutItemSpecialField;
            if (specialField == null)
            {
                result = (field.Name == fieldName);
            }
            else
            {
                result = specialField.SpecialName == fieldName;
            }
            return result;
        }

        /// <summary>
        /// プリンター変更
        /// </summary>
        /// <param name="newDeviceInfo">新デバイス情報</param>
        public void ChangePrinter(PrinterInfos.DeviceInfo newDeviceInfo)
        {
            return;
        }

        #region 検証処理

        /// <summary>
        /// 検証する
        /// </summary>
        public void Validate()
        {
            // Checks run in the order name, start, length; the first failing check throws, so
            // later ones do not run.
            this.ValidateFieldName();
            this.ValidateStart();
            this.ValidateLength();
        }

        /// <summary>
        /// 用いるフィールド項目の名称を検証する
        /// </summary>
        public void ValidateFieldName()
        {
            // Fails when the stored name does not resolve to a field usable for print history,
            // with a message naming the FieldName parameter.
            if (this.Field == null)
            {
                PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "FieldName", false);
                string parameterName = PropertyInputCheck.GetParameterName(descriptor);
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.NotSelectedError, parameterName);
                throw new InvalidOperationException(message);
            }
        }

        /// <summary>
        /// 用いるフィールド項目の先頭位置を検証する
        /// </summary>
        public void ValidateStart()
        {
            int start = this.Start;
            LayoutItemField field = this.Field;
            // A sequence must be used from its first position, so any other start fails before the
            // general range check.
            if (field is LayoutItemSequence && start != 1)
            {
                throw new InvalidOperationException(ErrorMessage.PrintHistorySequenceStartPositionError);
            }
            PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "Start", false);
            PropertyInputCheck.CheckInputPrintHistoryStart(start, this, descriptor);
        }

        /// <summary>
        /// 用いるフィールド項目の挿入長を検証する
        /// </summary>
        public void ValidateLength()
        {
            int useLength = this.Length;
            LayoutItemField field = this.Field;
            // A sequence must be used at its full length, matching LengthMin and the per-entry cap
            // in LengthMax.
            if (field is LayoutItemSequence && useLength != field.Length)
            {
                throw new InvalidOperationException(ErrorMessage.PrintHistorySequenceLengthError);
            }
            PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "Length", false);
            PropertyInputCheck.CheckInputPrintHistoryLength(useLength, this, descriptor);
        }

        #endregion 検証処理

        #region プロパティ変更に伴う関連項目の再調整

        /// <summary>参照先フィールドの名称が変更されたとき</summary>
        public void ChangeReferenceFieldName(UndoTransaction transaction, string oldValue, string newValue)
        {
            // Only entries whose stored name equals the old name react, and a rename to the same
            // name is ignored. With a transaction the command runs through it, otherwise directly;
            // the flag is set only when the command reports it executed.
            if (this.mLayoutFilePrintHistoryItem.FieldName == oldValue && oldValue != newValue)
            {
                bool executed;
                LayoutChangeItemFieldCommand command = new LayoutChangeItemFieldCommand(this.mLayoutFilePrintHistoryItem, "FieldName", newValue);
                if (transaction == null)
                {
                    executed = command.Execute();
                }
                else
                {
                    executed = transaction.ExecuteCommand(command);
                }
                if (executed)
                {
                    this.mIsChanged = true;
                }
            }
        }

        #endregion プロパティ変更に伴う関連項目の再調整


        /// <summary>
        /// 項目の参照フィールド長を取得する
        /// </summary>
        /// <param name="field">フィールド項目</param>
        /// <returns>項目の参照フィールド長</returns>
        private static int GetReferenceFieldLength(LayoutItemField field)
        {
            int length = field.ReferenceFieldLength;

            // 個別出力用文字列を含む最大長を取得する
            LayoutItemDateTime dateTime = field as LayoutItemDateTime;
            if (dateTime != null)
            {
                // When a date-time field prints a separate statement, that statement's byte count
                // in the field's encoding can exceed the reference length: a reference length of
                // 10 and a 14-byte statement give 14.
                if (dateTime.AllowSeparatelyPrinting)
                {
                    // 個別出力用文字列を含む最大長を取得する
                    int moreThan = dateTime.Encoding.GetByteCount(dateTime.SeparatelyPrintingStatement);
                    length = Math.Max(length, moreThan);
                }
            }
            return length;
        }
    }
}
