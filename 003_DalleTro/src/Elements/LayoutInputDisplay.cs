/*
 * Holds an editable input-display definition: a file-backed record with a display name, plus an
 * ordered list of line objects that are built from that record and written back into it. Edits to
 * the display name go through an undo transaction taken from the finder's undo manager, and run
 * directly when there is none. Structural edits and effective value changes set a changed flag,
 * which IsChanged combines with the flags of the lines. Printer changes, reference renames, field
 * lookups and saving are passed to each line in list order. Property-grid converters turn
 * rotation, base-position and boolean values into localized display strings and back, and another
 * offers the names of compatible layout items as a dropdown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.PropertyGridInternal;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Elements;
using DalleTro.Undo;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    /// <summary>
    /// 入力項目表示フィールド情報ファイルを格納するコレクションを表します。
    /// </summary>
    [Serializable]
    public class LayoutInputDisplay : MarshalByRefObject, ICloneable
    {
        /// <summary>入力項目表示情報</summary>
        private LayoutFileInputDisplay mLayoutFileInputDisplay;

        /// <summary>各行の情報</summary>
        private List<LayoutInputDisplayLine> mLines;

        #region 不要情報

        /// <summary>Layout検索クラス</summary>
        [NonSerialized]
        private LayoutItemFinder mLayoutFinder;

        /// <summary>変更フラグ</summary>
        [NonSerialized]
        private bool mIsChanged;

        #endregion

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public LayoutInputDisplay(LayoutItemFinder layoutFinder)
        {
            // The finder is kept by reference and later given to each line added through
            // AddInputDispLine. It may be null, in which case PrinterInfo, InputDeviceInfo and the
            // undo lookups return null.
            this.mLayoutFinder = layoutFinder;

            // A new instance starts with a fresh file record, no lines and the changed flag
            // cleared, so it is not reported as modified until edited.
            this.mLayoutFileInputDisplay = new LayoutFileInputDisplay();
            this.mLines = new List<LayoutInputDisplayLine>();
            this.mIsChanged = false;
        }

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public LayoutInputDisplay(LayoutItemFinder layoutFinder, LayoutFileInputDisplay fileInputDisplay)
        {
            this.mLayoutFinder = layoutFinder;

            // The given record is kept by reference, not copied, so a later SetLayoutFile clears
            // and refills this same object's Lines.
            this.mLayoutFileInputDisplay = fileInputDisplay;
            this.mLines = new List<LayoutInputDisplayLine>();

            // Each file line becomes a line object that is given its zero-based position; for a
            // record with three lines the indexes passed are 0, 1 and 2.
            for (int lIndex = 0; lIndex < fileInputDisplay.Lines.Count; lIndex++)
            {
                this.mLines.Add(new LayoutInputDisplayLine(layoutFinder, fileInputDisplay.Lines[lIndex], lIndex));
            }

            // The freshly loaded state is reported as unmodified.
            this.mIsChanged = false;
        }

        /// <summary>
        /// 現在のインスタンスのコピーを返します。
        /// </summary>
        /// <returns>現在のインスタンスのコピー</returns>
        public object Clone()
        {
            // MarshalByRefObject.MemberwiseClone(false) copies every field shallowly without
            // carrying over the remoting identity, so the finder stays shared with the source and
            // the changed flag is copied as it is.
            LayoutInputDisplay clone = (LayoutInputDisplay)MemberwiseClone(false);

            if (this.mLayoutFileInputDisplay != null)
            {
                // The file record and each line are then replaced by their own clones, so edits to
                // the copy do not reach the source's record or lines.
                clone.mLayoutFileInputDisplay = (LayoutFileInputDisplay)this.mLayoutFileInputDisplay.Clone();
            }

            if (this.mLines != null)
            {
                clone.mLines = new List<LayoutInputDisplayLine>();

                for (int lIndex = 0; lIndex < this.mLines.Count; lIndex++)
                {
                    // Null entries stay null in the same position, so indexes match between the
                    // source and the copy.
                    if (this.mLines[lIndex] == null)
                    {
                        clone.mLines.Add(null);
                    }
                    else
                    {
                        clone.mLines.Add((LayoutInputDisplayLine)this.mLines[lIndex].Clone());
                    }
                }
            }

            return clone;
        }

        #region プロパティ

        /// <summary>Layout検索クラスを取得設定します。</summary>
        [Browsable(false)]
        public LayoutItemFinder LayoutFinder
        {
            get { return this.mLayoutFinder; }
            set
            {
                // The new finder is pushed into every current line so that the container and its
                // lines resolve settings and the undo manager through the same finder; lines added
                // later get it from AddInputDispLine.
                this.mLayoutFinder = value;

                // 各行に反映する
                foreach (LayoutInputDisplayLine line in this.mLines)
                {
                    line.LayoutFinder = value;
                }
            }
        }

        /// <summary>プリンタ情報を取得します。</summary>
        [Browsable(false)]
        public PrinterInfo PrinterInfo
        {
            // Null when no finder is set; otherwise it is read from the finder's settings on every
            // access rather than cached.
            get { return (this.mLayoutFinder == null) ? null : this.mLayoutFinder.Settings.PrinterInfo; }
        }

        /// <summary>入力項目情報を取得します。</summary>
        [Browsable(false)]
        public InputDeviceInfo InputDeviceInfo
        {
            get { return (this.mLayoutFinder == null) ? null : this.mLayoutFinder.Settings.InputDeviceInfo; }
        }

        /// <summary>
        /// 項目名称を取得設定します。
        /// </summary>
        [
        LocalizedCategory("CategoryField"),
        LocalizedDisplayName("DisplayInputDispName"),
        LocalizedDescription("DescriptionInputDispName")
        ]
        public string ItemDispName
        {
            get
            {
                return this.mLayoutFileInputDisplay.InputDispName;
            }
            set
            {
                // Assigning the current value does nothing, so no undo step is recorded and the
                // changed flag stays as it is.
                if (this.mLayoutFileInputDisplay.InputDispName != value)
                {
                    // The transaction is null when there is no finder or no undo manager;
                    // SetFieldValue and CommitTransaction both handle that case.
                    LayoutInputUndoTransaction lUndoTransaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(lUndoTransaction, this.mLayoutFileInputDisplay, "InputDispName", value);
                    }
                    finally
                    {
                        // Committed in finally, so an opened transaction is handed back to the
                        // undo manager even if setting the value throws; the property name is
                        // recorded on the transaction together with this object.
                        this.CommitTransaction(lUndoTransaction, "ItemDispName");
                    }
                }
            }
        }

        /// <summary>
        /// 各行の情報を取得します。
        /// </summary>
        [Browsable(false)]
        public IList<LayoutInputDisplayLine> Lines
        {
            // Returns a read-only wrapper over the live list: it reflects later adds and removes,
            // but callers must use AddInputDispLine and DeleteInputDispLine to change it.
            get { return this.mLines.AsReadOnly(); }
        }

        #endregion

        /// <summary>
        /// 値が変更されているかどうかを取得設定します。
        /// </summary>
        /// <value>値が変更されているときはtrue、変更されていないときはfalseを返します。</value>
        [Browsable(false)]
        public bool IsChanged
        {
            get
            {
                // The result is true when this object's own flag is set or any line reports a
                // change; the scan of the lines stops at the first changed line.
                bool resultValue = this.mIsChanged;

                if (!resultValue)
                {
                    foreach (LayoutInputDisplayLine line in this.mLines)
                    {
                        // 変更が見つかったら変更とみなす
                        if (line.IsChanged)
                        {
                            resultValue = true;
                            break;
                        }
                    }
                }

                // 変更フラグを返す
                return resultValue;
            }
            set
            {
                // Setting true marks only this object; setting false clears this object and every
                // line, so the getter then returns false until the next edit.
                if (value)
                {
                    // trueの場合は常に変更とする。
                    this.mIsChanged = true;
                }
                else
                {
                    // falseの場合は、変更状態をすべてクリア
                    this.mIsChanged = false;

                    foreach (LayoutInputDisplayLine line in this.mLines)
                    {
                        line.IsChanged = false;
                    }
                }
            }
        }

        #region アンドゥ/リドゥ

        /// <summary>
        /// アンドゥ/リドゥのトランザクションを開始します。
        /// </summary>
        protected LayoutInputUndoTransaction StartTransaction()
        {
            // Either the finder or its undo manager may be absent; in both cases null is returned
            // and edits run without undo.
            LayoutUndoManager lUndoManager = (this.LayoutFinder == null) ? null : this.LayoutFinder.UndoManager;
            return (lUndoManager == null) ? null : lUndoManager.StartInputTransaction();
        }

        /// <summary>
        /// アンドゥ/リドゥのトランザクションをコミットします。
        /// </summary>
        /// <param name="undoTransaction">トランザクション情報</param>
        /// <param name="propertyName">変更されたプロパティ名</param>
        protected void CommitTransaction(LayoutInputUndoTransaction undoTransaction, string propertyName)
        {
            if (undoTransaction == null)
            {
                return;
            }

            // The transaction is tagged with this object and the property name before the null
            // checks, so it carries them even when there is no undo manager to commit to.
            undoTransaction.SelectedObject = this;
            undoTransaction.PropertyName = propertyName;

            if (this.LayoutFinder == null)
            {
                return;
            }
            if (this.LayoutFinder.UndoManager == null)
            {
                return;
            }
            this.LayoutFinder.UndoManager.CommitTransaction(undoTransaction);
        }

        /// <summary>
        /// アンドゥ/リドゥを行いながら、フィールドのプロパティに値を設定します。
        /// </summary>
        /// <param name="undoTransaction">アンドゥ/リドゥのトランザクション</param>
        /// <param name="target">ターゲットオブジェクト</param>
        /// <param name="fieldName">フィールド名</param>
        /// <param name="value">値</param>
        protected void SetFieldValue(LayoutInputUndoTransaction undoTransaction, object target, string fieldName, object value)
        {
            bool lIsChanged;
            // Wrapping the change in a command lets the same object either run directly or be
            // recorded by the transaction.
            LayoutInputChangeItemFieldCommand lChangeCommand = new LayoutInputChangeItemFieldCommand(target, fieldName, value);
            if (undoTransaction == null)
            {
                lIsChanged = lChangeCommand.Execute();
            }
            else
            {
                lIsChanged = undoTransaction.ExecuteCommand(lChangeCommand);
            }

            // Only a command that reports an actual change sets the flag; when it reports false,
            // the flag is left as it was.
            if (lIsChanged)
            {
                this.mIsChanged = true;
            }
        }

        #endregion

        /// <summary>
        /// 行情報を追加します。
        /// </summary>
        /// <param name="pLineNo">挿入箇所の行番号</param>
        public void AddInputDispLine(int pLineNo)
        {
            // The new line is appended at the end of the list; pLineNo is only passed to the
            // line's constructor, and the line receives the current finder.
            this.mLines.Add(new LayoutInputDisplayLine(this.mLayoutFinder, pLineNo));
            this.mIsChanged = true;
        }

        /// <summary>
        /// 行情報を削除します。
        /// </summary>
        /// <param name="line">削除する行</param>
        public void DeleteInputDispLine(LayoutInputDisplayLine line)
        {
            // The flag is set even when the line is not in the list and List.Remove removes
            // nothing.
            this.mLines.Remove(line);
            this.mIsChanged = true;
        }

        /// <summary>
        /// 行情報を削除します。
        /// </summary>
        /// <param name="index">削除する行のインデックス</param>
        public void DeleteInputDispLine(int index)
        {
            // An index at or past the end is ignored and the flag is not set; a negative index
            // reaches RemoveAt, which throws ArgumentOutOfRangeException.
            if (index >= this.mLines.Count)
            {
                return;
            }

            this.mLines.RemoveAt(index);
            this.mIsChanged = true;
        }

        /// <summary>
        /// 入力ファイルに、現在の情報を格納します。
        /// </summary>
        /// <param name="layoutFileInput">レイアウト入力ファイル</param>
        public void SetLayoutFile(LayoutFileInput layoutFileInput)
        {
            // The record is added to the items before its Lines are rebuilt; because the same
            // object is added, the lines written below still appear in layoutFileInput. Clearing
            // Lines first makes each save rewrite the lines from the current list instead of
            // appending to earlier ones.
            layoutFileInput.Items.Add(this.mLayoutFileInputDisplay);
            this.mLayoutFileInputDisplay.Lines.Clear();

            foreach (LayoutInputDisplayLine line in this.mLines)
            {
                line.SetLayoutFile(this.mLayoutFileInputDisplay);
            }
        }

        /// <summary>
        /// データソースで参照しているフィールドを取得する。
        /// </summary>
        public IList<LayoutItemField> GetDataSourceFields()
        {
            // Builds the union of the fields referenced by all lines, in first-seen order,
            // dropping duplicates by Equals through Contains. For lines returning [A, B] and [B,
            // C], the result is [A, B, C].
            List<LayoutItemField> fields = new List<LayoutItemField>();

            foreach (LayoutInputDisplayLine line in this.mLines)
            {
                IList<LayoutItemField> dataSourcefields = line.GetDataSourceFields();

                // 参照しているフィールドをリストに追加していく。
                foreach (LayoutItemField item in dataSourcefields)
                {
                    if (!fields.Contains(item))
                    {
                        fields.Add(item);
                    }
                }
            }

            return fields;
        }

        #region 親子用メソッド
        /// <summary>
        /// プリンタを変更する
        /// </summary>
        /// <param name="newDeviceInfo">変更先デバイス</param>
        public void ChangePrinter(DeviceInfo newDeviceInfo)
        {
            // Forwards the new device to each line in order; this object itself keeps no printer
            // state and reads printer info from the finder.
            foreach (LayoutInputDisplayLine line in this.mLines)
            {
                line.ChangePrinter(newDeviceInfo);
            }
        }

        #endregion

        /// <summary>
        /// Builds one smart-display item for each line that names a field, skipping lines whose
        /// FieldName is null or empty; three lines with one blank name yield two items. Each item
        /// gets the current finder and the line's field name.
        /// </summary>
        public IList<LayoutInputSmartDisplay> ConvertToInputSmartDisplay(DeviceInfo newDeviceInfo)
        {
            List<LayoutInputSmartDisplay> displays = new List<LayoutInputSmartDisplay>();

            foreach (LayoutInputDisplayLine line in this.Lines)
            {
                string fieldName = line.FieldName;

                if (string.IsNullOrEmpty(fieldName))
                {
                    continue;
                }

                LayoutInputSmartDisplay newDisplay = new LayoutInputSmartDisplay(this.LayoutFinder);
                newDisplay.FieldName = line.FieldName;

                // サポートする表示モードのうち先頭を設定する。
                DisplayModeTypes[] supportedModes = newDisplay.SupportedDisplayModes;
                DisplayModeTypes mode;
                if (supportedModes == null)
                {
                    mode = DisplayModeTypes.DontCare;
                }
                else if (supportedModes.Length <= 0)
                {
                    mode = DisplayModeTypes.DontCare;
                }
                else
                {
                    mode = supportedModes[0];
                }
                newDisplay.DisplayMode = mode;

                displays.Add(newDisplay);
            }

            return displays;
        }

        /// <summary>
        /// 指定フィールドを表示する項目行を取得します。
        /// </summary>
        public List<LayoutInputDisplayLine> GetInputDisplayLines(LayoutItemField field)
        {
            // Returns, in list order, every line whose IsDisplayField accepts the field, or an
            // empty list when none does.
            List<LayoutInputDisplayLine> displayLines = new List<LayoutInputDisplayLine>();

            foreach (LayoutInputDisplayLine displayLine in this.mLines)
            {
                if (displayLine.IsDisplayField(field))
                {
                    displayLines.Add(displayLine);
                }
            }

            return displayLines;
        }

        /// <summary>
        /// 設定のチェック。
        /// </summary>
        public void CheckAll()
        {
            // Validation passes as soon as one line has a non-empty FieldName. With no lines, or
            // only blank names, an ArgumentException with the localized message and parameter name
            // FieldName is thrown.
            bool ok = false;

            foreach (LayoutInputDisplayLine line in this.mLines)
            {
                string fieldName = line.FieldName;

                if (string.IsNullOrEmpty(fieldName))
                {
                    continue;
                }

                ok = true;
                break;
            }

            if (!ok)
            {
                throw new ArgumentException(DalleTro.Language.ErrorMessage.DisplayFieldNotSelected, "FieldName");
            }
        }

        #region 参照フィールド変更時の調整

        /// <summary>
        /// 参照するフィールド名を変更する。
        /// </summary>
        /// <param name="undoTransaction">アンドゥリドゥ用トランザクション情報</param>
        /// <param name="oldValue">古い値</param>
        /// <param name="newValue">新しい値</param>
        public void ChangeReferenceFieldName(UndoTransaction undoTransaction, string oldValue, string newValue)
        {
            // Every line receives the same transaction, so the renames across all lines are
            // recorded together in the caller's transaction.
            foreach (LayoutInputDisplayLine line in this.mLines)
            {
                line.ChangeReferenceFieldName(undoTransaction, oldValue, newValue);
            }
        }

        #endregion
    }

    #region RotationType
    /// <summary>RotationType形変換を行うコンバータクラス</summary>
    internal class RotationTypesConverter : EnumConverter
    {
        public RotationTypesConverter(Type type) : base(type) { }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Only RotationTypes values converted to string use the localized texts; other
            // destination types, other values and members outside the four listed fall through to
            // EnumConverter.
            if (destinationType == typeof(string) && value is RotationTypes)
            {
                switch ((RotationTypes)value)
                {
                    case RotationTypes.Rotation0:
                        return DalleTro.Language.DisplayString.RotationTypesRotation0;
                    case RotationTypes.Rotation90:
                        return DalleTro.Language.DisplayString.RotationTypesRotation90;
                    case RotationTypes.Rotation180:
                        return DalleTro.Language.DisplayString.RotationTypesRotation180;
                    case RotationTypes.Rotation270:
                        return DalleTro.Language.DisplayString.RotationTypesRotation270;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Parsing compares the input with each localized text by ordinal equality, so only the
            // exact text produced by ConvertTo maps back, and if two texts were equal the earlier
            // branch would win. Other strings and non-string inputs go to EnumConverter, which
            // parses enum member names.
            string lItemDisp = value as string;
            if (lItemDisp != null)
            {
                if (lItemDisp == DalleTro.Language.DisplayString.RotationTypesRotation0)
                {
                    return RotationTypes.Rotation0;
                }
                else if (lItemDisp == DalleTro.Language.DisplayString.RotationTypesRotation90)
                {
                    return RotationTypes.Rotation90;
                }
                else if (lItemDisp == DalleTro.Language.DisplayString.RotationTypesRotation180)
                {
                    return RotationTypes.Rotation180;
                }
                else if (lItemDisp == DalleTro.Language.DisplayString.RotationTypesRotation270)
                {
                    return RotationTypes.Rotation270;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
    #endregion

    #region BasePositionTypes
    /// <summary>BasePositionTypes形変換を行うコンバータクラス</summary>
    internal class BasePositionTypesConverter : EnumConverter
    {
        public BasePositionTypesConverter(Type type) : base(type) { }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // UpperOfBorder and UnderOfBorder become their localized texts; any other value or
            // destination type is left to EnumConverter.
            if (destinationType == typeof(string) && value is BasePositionTypes)
            {
                switch ((BasePositionTypes)value)
                {
                    case BasePositionTypes.UpperOfBorder:
                        return DalleTro.Language.DisplayString.UpperOfBorder;
                    case BasePositionTypes.UnderOfBorder:
                        return DalleTro.Language.DisplayString.UnderOfBorder;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Only the exact localized texts map back to the two members; anything else, including
            // member names, goes to EnumConverter.
            string lItemDisp = value as string;
            if (lItemDisp != null)
            {
                if (lItemDisp == DalleTro.Language.DisplayString.UpperOfBorder)
                {
                    return BasePositionTypes.UpperOfBorder;
                }
                else if (lItemDisp == DalleTro.Language.DisplayString.UnderOfBorder)
                {
                    return BasePositionTypes.UnderOfBorder;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
    #endregion

    #region BoolTypeConverter
    /// <summary>bool型変換を行うコンバータクラス</summary>
    public class BoolTypeConverter : BooleanConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // lY and lN are plain true and false, so true is shown as the localized Yes text and
            // false as the localized No text; once the first test fails, the else-if always
            // matches.
            bool lY = true, lN = false;
            if (destinationType == typeof(string) && value is System.Boolean)
            {
                bool v = (bool)value;
                if (v == lN)
                {
                    return DalleTro.Language.DisplayString.No;
                }
                else if (v == lY)
                {
                    return DalleTro.Language.DisplayString.Yes;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Only the exact localized Yes and No texts map to true and false; other strings, such
            // as True or False, are parsed by BooleanConverter.
            string lItemDisp = value as string;
            if (lItemDisp != null)
            {
                if (lItemDisp == DalleTro.Language.DisplayString.Yes)
                {
                    return true;
                }
                else if (lItemDisp == DalleTro.Language.DisplayString.No)
                {
                    return false;
                }
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
    #endregion

    #region UnderlyingObjectNameConverter

    /// <summary>変更可能な項目の一覧。</summary>
    internal class UnderlyingObjectNameConverter : StringConverter
    {
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            //コンテキストの要素がレイアウトアイテムでなければ終了
            LayoutItem selectedItem = context == null ? null : context.Instance as LayoutItem;

            List<string> values = new List<string>();

            if (selectedItem != null)
            {
                LayoutItemFinder finder = selectedItem.LayoutFinder;

                if (finder != null)
                {
                    foreach (LayoutItem item in finder.UserItems)
                    {
                        // The edited item itself, command fields and names already listed are
                        // skipped, so each name appears once, in the order that the finder's
                        // UserItems yields them.
                        if (selectedItem == item || item is LayoutItemCommandField || values.Contains(item.Name))
                            continue;
                        // A candidate must have the same head label item, tail label item and
                        // SetPrintCount as the edited item, compared with ==.
                        if (selectedItem.HeadLabelItem == item.HeadLabelItem
                            && selectedItem.TailLabelItem == item.TailLabelItem
                            && selectedItem.SetPrintCount == item.SetPrintCount)
                        {
                            values.Add(item.Name);
                        }
                    }
                }
            }
            // An empty string is offered when no candidate qualifies, so the standard values list
            // always has at least one entry.
            if (values.Count <= 0)
            {
                values.Add(string.Empty);
            }
            return new StandardValuesCollection(values);
        }


        /// <summary>
        /// Returning true makes the property grid show the standard values as a dropdown.
        /// GetStandardValuesExclusive is not overridden, so the base TypeConverter answer of false
        /// also lets other text be typed.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
    #endregion
}
