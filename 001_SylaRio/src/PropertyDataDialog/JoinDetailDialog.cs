/*
 * Edits the join table of one layout field in a grid. Each row holds a join type, the join data, a
 * copy start, a length and a filling mode. LoadProperty rebuilds the grid and the data-column item
 * lists from the field. CellBeginEdit decides which cells of a row may be edited,
 * EditingControlShowing reshapes the combo editor, and CellValidating writes each committed edit
 * back through the field's setters. The move, add and delete buttons change the field first and
 * then redraw the whole grid, and FormClosing tidies gap rows and can refuse to close. The
 * mDataLoading flag mutes the grid handlers while code fills cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Edit;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Help;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio.PropertyDataDialog
{
    /// <summary>
    /// 結合詳細設定ダイアログクラス
    /// </summary>
    public class JoinDetailDialog : DetailForm
    {
        #region メンバ変数

        // 各プロパティ名
        protected static String PropertyNameJoinType = "Join1JoinType";
        /// <summary>
        /// These names are looked up on CurrentObject through TypeDescriptorUtility.GetProperty.
        /// Their converters turn join types, filling modes and extra characters into the localized
        /// display strings shown in the grid, and their standard values fill the combo lists. A
        /// name that does not exist on the current object makes GetConverter and GetStandardValues
        /// return null.
        /// </summary>
        protected static String PropertyNameJoinExCharNo = "Join1ExCharNo";
        /// <summary>
        /// This name is public, unlike its neighbours. Here it supplies the list of source field
        /// names offered for FieldCopy rows, both in SetComboBoxFieldItems and in the editor built
        /// by EditingControlShowing.
        /// </summary>
        public static String PropertyNameJoinFieldName = "Join1FieldName";
        /// <summary>
        /// The filling property's converter turns FillingTypes into the strings held by the filling
        /// column. Its standard values become that column's list, filtered per field in
        /// EditingControlShowing.
        /// </summary>
        protected static String PropertyNameJoinFilling = "Join1Filling";

        // データロード中フラグ
        private Boolean mDataLoading = false;

        // カレントオブジェクト変更中フラグ
        private Boolean mCurrentObjectChanging = false;

        // イベント戻り値
        private bool Event_CellValidating_Ret = false;

        // セル値検証イベントのEnterキー通知フラグ
        private Boolean Event_CellEnterKey = false;

        // 固定文字列リスト
        private List<String> mFiexdList;

        // フィールド
        private LayoutItemField mField;

        // 参照しているユーザー定義のリスト
        private List<String> mReferenceUserDefinitionList;

        //データウインドウのnotofy
        private INotifyPropertyValueChanged mDataWindowNotify;

        #endregion

        /// <summary>コンストラクタ</summary>
        public JoinDetailDialog(LayoutItemField field, INotifyPropertyValueChanged notify)
            : base(field, notify)
        {
            // InitializeComponent has to run first, because the grid, columns, labels and buttons
            // used below and by LoadProperty only exist once it has run.
            InitializeComponent();
            //---↓
            int height = Size.Height;
            // The size left by the designer becomes the minimum size, so the dialog can grow but
            // never shrink below its designed layout.
            this.MinimumSize = new Size(Size.Width, height);
            this.Size = new Size(Size.Width, height);
            //---↑

            // コントロールの重ね合わせ順序を最前に設定
            this.buttonClose.BringToFront();

            // イベント初期化
            Event_CellValidating_Ret = false;
            // Both Enter-key flags start lowered. PreviewKeyDown raises Event_CellEnterKey around
            // a selection change, and CellValidating reports a failed validation through
            // Event_CellValidating_Ret instead of cancelling while that flag is up.
            Event_CellEnterKey = false;

            // フィールド取得
            mField = field;
            // mField must be set before LoadProperty runs, since the CurrentObject getter falls
            // back to it. The notify object is stored only to be passed to the user definition
            // data window in showUserDefinitionDialog.
            mDataWindowNotify = notify;
            // プロパティページの表示設定
            LoadProperty();
        }

        #region プロパティ

        /// <summary>基本データオブジェクト</summary>
        public override Object CurrentObject
        {
            get
            {
                // When the base object is a ProjectBase, the getter answers with the field given
                // to the constructor. Every cast of CurrentObject to LayoutItemField in this class
                // therefore still finds a field in that case.
                if (base.CurrentObject is ProjectBase)
                {
                    return mField;
                }
                return base.CurrentObject;
            }
            set
            {
                // While the base setter runs, this flag makes LoadProperty return at once, so
                // nothing reached from the setter rebuilds the grid. The try/finally lowers the
                // flag even if the setter throws.
                mCurrentObjectChanging = true;
                try
                {
                    base.CurrentObject = value;
                }
                finally
                {
                    // After the switch only the total length label is refreshed. The grid rows and
                    // combo lists keep their earlier content until LoadProperty is called.
                    mCurrentObjectChanging = false;
                }
                // 文字数のみ更新
                UpdateTotalLength();
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// コントロールのスケーリングを実行します。
        /// </summary>
        /// <param name="factor">コントロールに適用する倍率。</param>
        /// <param name="specified">このメソッド呼び出しで拡大縮小をおこなう境界。</param>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // The base call scales the control bounds. The code below then scales the parts the
            // grid does not scale by itself: the row header width, and every column whose width is
            // fixed.
            base.ScaleControl(factor, specified);

            //横方向にスケーリングされたときにカラム幅を変更する
            if (ScaleChildren && (specified & BoundsSpecified.Width) == BoundsSpecified.Width) 
            {
                // DataGridView行ヘッダの幅を設定
                dataGridViewJoinDetail.RowHeadersWidth = (int)(dataGridViewJoinDetail.RowHeadersWidth * factor.Width);

                // DataGridView列幅を設定 (サイズ変更禁止の場合のみ)
                foreach (DataGridViewColumn column in dataGridViewJoinDetail.Columns)
                {
                    // A column counts as fixed when its own AutoSizeMode is None, or when it
                    // inherits (NotSet) and the grid-wide mode is None. Columns that size
                    // themselves are skipped because the grid recomputes their widths.
                    if ((column.AutoSizeMode == DataGridViewAutoSizeColumnMode.None)
                    || ((column.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet)
                    && (dataGridViewJoinDetail.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None)))
                    {
                        // Widths are multiplied by the horizontal factor and truncated: a factor
                        // of 1.5 turns a 100-pixel column into 150, and a factor of 1.25 turns a
                        // 99-pixel column into 123.
                        column.Width = (int)(column.Width * factor.Width);
                    }
                }
            }
        }

        /// <summary>
        /// コントロールを初期化する。
        /// </summary>
        private void InitializeDataGridView()
        {
            // The previous flag value is saved and restored rather than cleared. A call nested
            // inside LoadProperty, which has already raised the flag, therefore leaves it raised
            // for the caller.
            Boolean saveDataLoading = mDataLoading;
            try
            {
                // データロード中フラグ開始
                mDataLoading = true;

                // DataGridViewを初期化
                dataGridViewJoinDetail.Rows.Clear();

                // DataColumnHeaderをローカライズ
                dataGridViewJoinDetail.TopLeftHeaderCell.Value = Strings.GridRowHeaderTitle;
               
                // DataGridViewComboBoxColumnアイテムの生成
                CreateComboBoxJoin(dataGridViewComboBoxColumnKind, PropertyNameJoinType);
                // Only the kind and filling columns get a fixed list here. The data column's list
                // depends on the rows' content and is rebuilt by the SetComboBox methods after the
                // rows are loaded.
                CreateComboBoxJoin(dataGridViewComboBoxColumnFilling, PropertyNameJoinFilling);
            }
            finally
            {
                // Restoring the saved value keeps the loading state of the caller, whatever
                // happened in the try block.
                mDataLoading = saveDataLoading;
            }
        }

        /// <summary>
        /// DataGridViewComboBoxColumnアイテムの生成　（結合用）
        /// </summary>
        /// <param name="column">作成先のコラム</param>
        /// <param name="propertyName">引くプロパティ</param>
        private void CreateComboBoxJoin(DataGridViewComboBoxColumn column, String propertyName)
        {
            // Any failure is shown as a warning, and the column keeps whatever items were added
            // before the error.
            try
            {
                Object currentObject = CurrentObject;
                if (currentObject != null)
                {
                    // The descriptor is fetched again inside GetConverter and GetStandardValues,
                    // each of which looks up the property on CurrentObject.
                    TypeDescriptorUtility.GetProperty(currentObject, propertyName, false);
                    TypeConverter convert = GetConverter(propertyName);
                    var standardValues = GetStandardValues(propertyName);
                    var items = column.Items;
                    // The list is cleared first, so calling this again replaces the items instead
                    // of appending a second copy.
                    items.Clear();
                    // 充填の場合は、なしを挿入する。
                    if (column == dataGridViewComboBoxColumnFilling)
                    {
                        // In the filling column NotFill is inserted first, so the no-filling
                        // choice exists even when the converter's standard values leave it out.
                        items.Add(convert.ConvertToString(FillingTypes.NotFill));
                    }
                    if (standardValues != null)
                    {
                        foreach (var item in standardValues)
                        {
                            // 重複がある場合は削除してから追加（重複が最後に来るように）
                            if (items.Contains(convert.ConvertToString(item)))
                            {
                                // A value already in the list is removed and added again, which
                                // moves it to the end. Trace for the filling column: items
                                // [NotFill], then standard values A, NotFill, B give [NotFill, A],
                                // then [A, NotFill], then [A, NotFill, B].
                                items.Remove(convert.ConvertToString(item));
                            }

                            items.Add(convert.ConvertToString(item));
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ表示
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 固定文字データとが存在するかを確認する
        /// </summary>
        /// <param name="data">文字データ</param>
        private Boolean FiexdListSet(String data)
        {
            // Linear search of mFiexdList. The text is appended when it is absent and the method
            // returns true; it returns false when the text is already there.
            // UpdateDataGridViewJoinData calls it only to record text, while CellValidating uses
            // the true result to add the text to the data column's items once.
            Boolean flg = true;
            for (Int32 fixeIndex = 0; fixeIndex < mFiexdList.Count; fixeIndex++)
            {
                if (mFiexdList[fixeIndex] == data)
                {
                    flg = false;
                    break;
                }
            }
            if (flg == true)
            {
                mFiexdList.Add(data);
            }

            // The comparison is ordinal string equality, so texts that differ only in case count
            // as different entries.
            return flg;
        }

        /// <summary>
        /// 参照しているユーザー定義のリストにデータがあるか確認し、なければリストに加える。
        /// </summary>
        /// <param name="data">ユーザー定義名</param>
        /// <returns>追加した時にはtrue、リストに既存の場合はfalse</returns>
        private Boolean ReferenceUserDefinitionListSet(String data)
        {
            // Same pattern as FiexdListSet, applied to user definition names.
            // UpdateDataGridViewJoinData calls it to record names, and CellValidating uses a true
            // result to add the name to the data column.
            Boolean flg = true;
            for (Int32 listIndex = 0; listIndex < mReferenceUserDefinitionList.Count; listIndex++)
            {
                if (mReferenceUserDefinitionList[listIndex] == data)
                {
                    flg = false;
                    break;
                }
            }
            if (flg == true)
            {
                mReferenceUserDefinitionList.Add(data);
            }

            return flg;
        }

        /// <summary>
        /// 結合元フィールド（コンボボックス）を作成する。　// DataGridViewComboBoxColumnアイテムの設定
        /// </summary>
        private void SetComboBoxFieldItems()
        {
            // 結合元フィールドを基に　ComboBoxのアイテムを作成する。
            var standardValues = GetStandardValues(PropertyNameJoinFieldName);
            // This method only appends. Callers clear dataGridViewComboBoxColumnData.Items first,
            // because the same column also receives extra characters, fixed strings and user
            // definition names after the field names.
            if (standardValues != null)
            {
                // 結合フィールドのコンボボックス・インスタンスを取得
                var items = dataGridViewComboBoxColumnData.Items;

                // 出力用コンボボックスの内容を再作成
                foreach (var item in standardValues)
                {
                    // Items are added as the raw standard values, not converted to strings as in
                    // CreateComboBoxJoin.
                    items.Add(item);
                }
            }
        }

        /// <summary>
        /// 結合Exコンボボックスを作成する。　// DataGridViewComboBoxColumnアイテムの設定
        /// </summary>
        private void SetComboBoxExCharItems()
        {
            //---↓
            // 結合文字種コンボボックスアイテムの設定
            var exCharStandardValues = GetStandardValues(PropertyNameJoinExCharNo);
            // Extra characters need a project finder. Without a LayoutItem as current object, or
            // without its ProjectFinder, no extra-character entries are added.
            var itemData = CurrentObject as LayoutItem;
            var finder = itemData == null ? null : itemData.ProjectFinder;
            if (exCharStandardValues != null && finder != null)
            {
                // データ文字種リスト用コンボボックスのアイテム取得
                var items = dataGridViewComboBoxColumnData.Items;

                // データ文字種リスト用コンボボックスの内容を再作成
                foreach (object item in exCharStandardValues)
                {
                    // Standard values that are not Int32, or numbers the finder cannot resolve,
                    // are skipped. The text added is the extra character's ToString, the same form
                    // UpdateDataGridViewJoinData writes into ExChar rows.
                    var exChar = item is Int32 ? finder.GetProjectExChar((Int32)item) : null;
                    if (exChar != null)
                    {
                        items.Add(exChar.ToString());
                    }
                }
            }
            //---↑
        }

        /// <summary>
        /// 結合の固定文字列をコンボボックスに再作成する。　// DataGridViewComboBoxColumnアイテムの作成
        /// </summary>
        private void SetComboBoxFixedStringItems()
        {

            // The fixed strings are the Text and BinaryData values met so far, collected by
            // FiexdListSet during row refreshes and edits.
            for (Int32 fixeIndex = 0; fixeIndex < mFiexdList.Count; fixeIndex++)
            {
                dataGridViewComboBoxColumnData.Items.Add(mFiexdList[fixeIndex]);
            }
        }

        /// <summary>
        /// 参照しているユーザー定義データをコンボボックスに再作成する。
        /// </summary>
        private void SetComboBoxReferenceUserDefinitionStringItems()
        {
            // The names are the user definitions met so far, collected by
            // ReferenceUserDefinitionListSet. They are added last, after field names, extra
            // characters and fixed strings.
            for (Int32 listIndex = 0; listIndex < mReferenceUserDefinitionList.Count; listIndex++)
            {
                dataGridViewComboBoxColumnData.Items.Add(mReferenceUserDefinitionList[listIndex]);
            }
        }


        /// <summary>
        /// コントロールを更新する。
        /// </summary>
        protected void UpdateDataGridViewJoinData()
        {
            // The previous flag is saved and restored, so this can run both inside LoadProperty
            // and from the button handlers.
            Boolean saveDataLoading = mDataLoading;
            try
            {
                // データロード中フラグ開始
                mDataLoading = true;

                // 行カウントを再設定
                dataGridViewJoinDetail.RowCount = 0;

                // RowCount is set to 0 first to drop all rows. A current object that is not a
                // LayoutItemField therefore leaves the grid empty rather than showing stale rows.
                LayoutItemField field = CurrentObject as LayoutItemField;
                if (field == null)
                {
                    return;
                }
                // The grid gets one row per entry of field.Join, then each row is filled from the
                // field. Because the rows were just recreated, cells a row does not fill stay
                // blank.
                dataGridViewJoinDetail.RowCount = field.Join.Length;

                Int32 rowCount = dataGridViewJoinDetail.RowCount;
                for (Int32 Row = 0; Row < rowCount; Row++)
                {
                    UpdateDataGridViewJoinData(Row);
                
                }
            }
            finally
            {
                mDataLoading = saveDataLoading;
            }
        }

        /// <summary>
        /// 指定した行のコントロールを更新する。
        /// </summary>
        /// <param name="index">更新する行番号</param>
        protected void UpdateDataGridViewJoinData(Int32 index)
        {
            // Refreshes one row from the field, and it can also write to the field: a user
            // definition type that the input device cannot handle is turned into FieldCopy, and
            // sequence sources force zero filling.
            LayoutItemField field = CurrentObject as LayoutItemField;
            if (field == null)
            {
                return;
            }

            // The flag is raised here too, so a single-row refresh called from outside
            // LoadProperty also mutes the grid handlers.
            Boolean saveDataLoading = mDataLoading;
            try
            {
                // データロード中フラグ開始
                mDataLoading = true;

                // 行ヘッダに行番号を設定
                DataGridViewRow row = dataGridViewJoinDetail.Rows[index];
                // Row headers show 1-based numbers, so row index 0 shows "1".
                row.HeaderCell.Value = (index + 1).ToString(CultureInfo.InvariantCulture);

                // 結合が無効な行は何もしない
                if (!field.JoinEnabled[index])
                {
                    // A disabled join leaves the row with only its number. The type, data and
                    // other cells keep whatever they held, which after a full refresh is blank.
                    return;
                }

                JoinTypes joinType = field.JoinType[index];
                TypeConverter convert = GetConverter(PropertyNameJoinType);

                // 入力デバイスがユーザー定義に対応していない場合はコピーに置き換える
                InputDeviceInfo deviceInfo = field.Settings.InputDeviceInfo;
                // The downgrade applies only to FieldCopyUserDefinition rows of a field with input
                // device information. Without user definition support the type is always changed.
                // With support but without min/max support, it changes only when the copy edit
                // type is Minimum or Maximum. The new type is written back into field.JoinType.
                if (deviceInfo != null && joinType == JoinTypes.FieldCopyUserDefinition)
                {
                    if (!deviceInfo.FormatInfo.JoinUserDefinitionSupport)
                    {
                        joinType = JoinTypes.FieldCopy;
                        field.JoinType[index] = joinType;
                    }
                    else if (!deviceInfo.FormatInfo.JoinUserDefinitionMinMaxSupport)
                    {
                        EditTypes editType = field.GetJoinFieldCopyEditType(index);
                        if (editType == EditTypes.Minimum || editType == EditTypes.Maximum)
                        {
                            joinType = JoinTypes.FieldCopy;
                            field.JoinType[index] = joinType;
                        }
                    }
                }

                // The kind cell shows the converter's localized name. CellBeginEdit,
                // CellValidating, EditingControlShowing and FormClosing recognise the type by
                // comparing against exactly this string.
                row.Cells[dataGridViewComboBoxColumnKind.Index].Value = convert.ConvertToString(joinType);

                switch (joinType)
                {
                    case JoinTypes.Text:
                        {
                            String text = field.JoinText[index];
                            // Recording the text in mFiexdList lets the data column's list offer
                            // it after LoadProperty rebuilds the items.
                            FiexdListSet(text);
                            // The length is a byte count in the field's encoding, not a character
                            // count. In a one-byte-per-character encoding "ABC" gives 3, and in a
                            // two-byte one it gives 6.
                            Int32 length = field.Encoding.GetByteCount(text);
                            row.Cells[dataGridViewComboBoxColumnData.Index].Value = text;
                            row.Cells[dataGridViewTextBoxColumnLength.Index].Value = length.ToString(CultureInfo.InvariantCulture);
                            DataColumnBackColor(joinType, index, String.Empty);
                        }
                        break;
                    case JoinTypes.BinaryData:
                        {
                            Byte[] binaryData = field.JoinBinaryData[index];
                            String binaryString = field.JoinBinaryDataString[index];
                            FiexdListSet(binaryString);
                            row.Cells[dataGridViewComboBoxColumnData.Index].Value = binaryString;
                            // The data cell shows the stored string form, while the length is the
                            // byte array's length, so the two can differ.
                            row.Cells[dataGridViewTextBoxColumnLength.Index].Value = binaryData.Length.ToString(CultureInfo.InvariantCulture);
                            DataColumnBackColor(joinType, index, String.Empty);
                        }
                        break;
                    case JoinTypes.ExChar:
                        {
                            Project project = null;
                            // The extra character is resolved through the project reached from the
                            // finder. If the finder, the project or the numbered character is
                            // missing, the data and length cells are left as they are, but the
                            // colour is still set.
                            ProjectItemFinder finder = field.ProjectFinder;
                            if (finder != null)
                            {
                                project = finder.Project;
                            }
                            ProjectExChar exChar = project == null ? null : project.GetExChar(field.JoinExCharNo[index]);
                            if (exChar != null)
                            {
                                row.Cells[dataGridViewComboBoxColumnData.Index].Value = exChar.ToString();
                                // An extra-character entry is shown with a fixed length of 2.
                                row.Cells[dataGridViewTextBoxColumnLength.Index].Value = "2";
                            }
                            DataColumnBackColor(joinType, index, String.Empty);
                        }
                        break;
                    case JoinTypes.FieldCopy:
                        {
                            String fieldName = field.JoinFieldName[index];
                            TypeConverter fillingConvert = GetConverter(PropertyNameJoinFilling);
                            FillingTypes filling = field.JoinFilling[index];
                            row.Cells[dataGridViewComboBoxColumnData.Index].Value = fieldName;
                            row.Cells[dataGridViewTextBoxColumnStart.Index].Value = field.JoinFieldCopyStart[index];
                            // Start and length are written as the raw numbers from the field.
                            // CellValidating writes the same cells as strings after edits.
                            row.Cells[dataGridViewTextBoxColumnLength.Index].Value = field.JoinFieldCopyLength[index];

                            // シーケンスの場合は充填を固定する
                            LayoutItemField joinField = field.JoinField[index];
                            if (joinField is LayoutItemSequence)
                            {
                                row.Cells[dataGridViewComboBoxColumnFilling.Index].Value = fillingConvert.ConvertToString(FillingTypes.AlignRightWithZero);
                                // For a sequence source, AlignRightWithZero is shown and also
                                // stored with SetJoinFilling, whatever filling was stored before.
                                field.SetJoinFilling(index, FillingTypes.AlignRightWithZero);
                            }
                            else
                            {
                                row.Cells[dataGridViewComboBoxColumnFilling.Index].Value = fillingConvert.ConvertToString(filling);
                            }
                            DataColumnBackColor(joinType, index, fieldName);
                        }
                        break;
                    case JoinTypes.FieldCopyUserDefinition:
                        {
                            String fieldName = field.JoinFieldName[index];
                            String userDefinition = field.JoinUserDefinition[index];
                            ReferenceUserDefinitionListSet(userDefinition);
                            field.Encoding.GetByteCount(userDefinition);
                            TypeConverter fillingConvert = GetConverter(PropertyNameJoinFilling);
                            FillingTypes filling = field.JoinFilling[index];

                            // An empty user definition name blanks all four value cells and makes
                            // them read-only, and no colour is set. CellValidating makes the data
                            // cell writable again when the row switches to another type.
                            if (userDefinition.Equals(""))
                            {
                                // ユーザー定義が未設定の場合は、すべて空にして編集不可にする
                                row.Cells[dataGridViewComboBoxColumnData.Index].Value = null;
                                row.Cells[dataGridViewComboBoxColumnData.Index].ReadOnly = true;
                                row.Cells[dataGridViewTextBoxColumnStart.Index].Value = null;
                                row.Cells[dataGridViewTextBoxColumnStart.Index].ReadOnly = true;
                                row.Cells[dataGridViewTextBoxColumnLength.Index].Value = null;
                                row.Cells[dataGridViewTextBoxColumnLength.Index].ReadOnly = true;
                                row.Cells[dataGridViewComboBoxColumnFilling.Index].Value = null;
                                row.Cells[dataGridViewComboBoxColumnFilling.Index].ReadOnly = true;
                            }
                            else
                            {
                                // Here the data cell shows the user definition name, while the
                                // colour is chosen from JoinFieldName.
                                row.Cells[dataGridViewComboBoxColumnData.Index].Value = userDefinition;
                                row.Cells[dataGridViewTextBoxColumnStart.Index].Value = field.JoinFieldCopyStart[index];
                                row.Cells[dataGridViewTextBoxColumnLength.Index].Value = field.JoinFieldCopyLength[index];

                                // シーケンスの場合は充填を固定する
                                LayoutItemField joinField = field.JoinField[index];
                                EditTypes editType = field.GetJoinFieldCopyEditType(index);
                                // Unlike plain FieldCopy, zero filling is forced only when the
                                // sequence is copied with EditTypes.Input; other edit types keep
                                // the stored filling.
                                if (joinField is LayoutItemSequence && editType == EditTypes.Input)
                                {
                                    row.Cells[dataGridViewComboBoxColumnFilling.Index].Value = fillingConvert.ConvertToString(FillingTypes.AlignRightWithZero);
                                    field.SetJoinFilling(index, FillingTypes.AlignRightWithZero);
                                }
                                else
                                {
                                    row.Cells[dataGridViewComboBoxColumnFilling.Index].Value = fillingConvert.ConvertToString(filling);
                                }
                                DataColumnBackColor(joinType, index, fieldName);
                            }
                        }
                        break;
                }
            }
            finally
            {
                // The saved flag is restored even on the early return for disabled rows.
                mDataLoading = saveDataLoading;
            }
        }

        /// <summary>
        /// 指定されたデータ内容をもとに、文字入力用のセルかコンボボックスのセルのスタイルを設定する。
        /// </summary>
        /// <param name="joinType">結合タイプ</param>
        /// <param name="rowIndex">rowIndex</param>
        /// <param name="data">結合元フィールドのデータ</param>
        private void DataColumnBackColor(JoinTypes joinType, Int32 rowIndex, String data)
        {
            try
            {
                // Only the data cell of the row is coloured. In high-contrast mode the system
                // window colour replaces all type colours, which
                // JoinDetailDialog_SystemColorsChanged reapplies when the setting changes.
                DataGridViewCell cell = dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex];

                // ハイコントラストの判定
                if (SystemInformation.HighContrast)
                {
                    // セルの色は、システムデフォルト
                    cell.Style.BackColor = SystemColors.Window;
                }
                else
                {
                    // Colours by type: Text and BinaryData light blue, ExChar light yellow, and
                    // the two copy types light green when the named item is a
                    // LayoutItemSpecialField, otherwise light pink. Any other type leaves the
                    // colour unchanged.
                    switch (joinType)
                    {
                        case JoinTypes.Text:
                        case JoinTypes.BinaryData:
                            // Colorに値渡し
                            cell.Style.BackColor = Color.LightSkyBlue;
                            break;
                        case JoinTypes.FieldCopy:
                        case JoinTypes.FieldCopyUserDefinition:
                            // 直参照フィールドに色つけ変更
                            if (!String.IsNullOrEmpty(data.Trim()))
                            {
                                LayoutItemField field = CurrentObject as LayoutItemField;
                                // The name is resolved through the current field's LayoutFinder. A
                                // name that finds no item, or finds an item of another kind, also
                                // gets pink.
                                LayoutItem item = field.LayoutFinder.GetLayoutItem(data);
                                if (item is LayoutItemSpecialField)
                                {
                                    cell.Style.BackColor = Color.LightGreen;
                                }
                                else
                                {
                                    cell.Style.BackColor = Color.LightPink; 
                                }
                            }
                            else
                            {
                                // A blank or whitespace-only source name is coloured pink as well,
                                // so an unchosen copy source looks the same as an unknown one.
                                cell.Style.BackColor = Color.LightPink; 
                            }
                            break;
                        case JoinTypes.ExChar:
                            cell.Style.BackColor = Color.LightYellow;
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                // エラーメッセージ表示
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 文字数合計表示ラベルを更新する。
        /// </summary>
        private void UpdateTotalLength()
        {
            // The total comes from field.JoinFieldCopyLengthTotal. Without a LayoutItemField the
            // label is blanked.
            LayoutItemField field = CurrentObject as LayoutItemField;
            if (field == null)
            {
                labelTotalLength.Text = String.Empty;
                return;
            }

            // 文字数合計の取得
            Int32 length = field.JoinFieldCopyLengthTotal;

            // 文字数表示
            labelTotalLength.Text = length.ToString(CultureInfo.InvariantCulture);
        }



        /// <summary>
        /// コントロールのセル編集開始前の処理を行う。
        /// </summary>
        private void dataGridViewJoinDetail_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // While code fills cells, editing is not checked, so programmatic changes are never
            // cancelled here.
            if (mDataLoading) { return; }

            try
            {
                // 指定項目のアイテムの取得
                LayoutItemField itemData = CurrentObject as LayoutItemField;
                if (itemData == null)
                {
                    // Without a field no cell may be edited.
                    e.Cancel = true;
                    return;
                }

                // タイプ変更の判定
                String typeData = Convert.ToString(dataGridViewJoinDetail[dataGridViewComboBoxColumnKind.Index, e.RowIndex].Value, CultureInfo.InvariantCulture);
                // The type is read from the kind cell as text. A blank type means the row has no
                // join yet.
                if (String.IsNullOrEmpty(typeData))
                {

                    // A row without a type allows only its kind cell, and only when the row above
                    // already has a type; row 0 is always allowed. With types in rows 0 and 1, row
                    // 2's kind cell can be edited but row 3's cannot, so types are filled from the
                    // top without gaps.
                    if (e.ColumnIndex != dataGridViewComboBoxColumnKind.Index)
                    {
                        e.Cancel = true;
                    }
                    // 上段のデータが空の場合は、表示させない
                    else if (e.RowIndex >0)                        
                    {
                        String upperTypeData = (String)(dataGridViewJoinDetail[dataGridViewComboBoxColumnKind.Index, e.RowIndex-1].Value);
                        if (String.IsNullOrEmpty(upperTypeData))
                        {
                            e.Cancel = true;
                        }
                    }
                }
                else
                {
                    // 現在のカラムタイプの判定
                    TypeConverter convert = GetConverter(PropertyNameJoinType);
                    // The kind text is parsed back into JoinTypes with the UI culture, matching
                    // the culture used to produce the localized names.
                    JoinTypes columnType = (JoinTypes)convert.ConvertFromString(null, CultureInfo.CurrentUICulture, typeData);
                    switch (columnType)
                    {
                        case JoinTypes.Text:
                        case JoinTypes.BinaryData:
                        // Text, BinaryData and ExChar rows carry only a type and a data value, so
                        // the start, length and filling cells are locked.
                        case JoinTypes.ExChar:
                            // 「結合タイプ」と「結合データ」のみが、データ入力可能
                            if (!((e.ColumnIndex == dataGridViewComboBoxColumnKind.Index)
                            || (e.ColumnIndex == dataGridViewComboBoxColumnData.Index)))
                            {
                                e.Cancel = true;
                            }
                            break;
                        case JoinTypes.FieldCopy:
                        case JoinTypes.FieldCopyUserDefinition:
                            // 開始位置の判定
                            if (e.ColumnIndex == dataGridViewTextBoxColumnStart.Index)
                            {
                                // Whether start may be edited is decided by the field for this
                                // row.
                                if (!(itemData.IsEnabledJoinFieldCopyStart(e.RowIndex)))
                                {
                                    e.Cancel = true;
                                }
                                else
                                {
                                    // MaxInputLength limits the number of digits, not the value. A
                                    // maximum of 120 allows three digits, so 999 can still be
                                    // typed.
                                    Int32 length = itemData.GetJoinFieldCopyStartMax(e.RowIndex);
                                    String text = length.ToString(CultureInfo.InvariantCulture);
                                    DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)dataGridViewJoinDetail[dataGridViewTextBoxColumnStart.Index, e.RowIndex];
                                    cell.MaxInputLength = text.Length;
                                }
                            }
                            // 文字数の判定
                            else if (e.ColumnIndex == dataGridViewTextBoxColumnLength.Index)
                            {
                                // The length cell follows the same rule as the start cell, using
                                // the field's length checks.
                                if (!(itemData.IsEnabledJoinFieldCopyLength(e.RowIndex)))
                                {
                                    e.Cancel = true;
                                }
                                else
                                {
                                    // With a maximum length of 8 only one digit may be typed, and
                                    // with 64 two digits.
                                    Int32 length = itemData.GetJoinFieldCopyLengthMax(e.RowIndex);
                                    String text = length.ToString(CultureInfo.InvariantCulture);
                                    DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)dataGridViewJoinDetail[dataGridViewTextBoxColumnLength.Index, e.RowIndex];
                                    cell.MaxInputLength = text.Length;
                                }
                            }
                            // フィリングタイプの判定
                            else if (e.ColumnIndex == dataGridViewComboBoxColumnFilling.Index)
                            {
                                // フィリング設定の可否を調べ、選択不可にする
                                if (!(itemData.IsEnabledJoinFilling(e.RowIndex)))
                                {
                                    // The filling cell needs both the field's permission and a
                                    // length value. After a type change, CellValidating sets the
                                    // length cell to null, so filling stays locked until a source
                                    // is chosen.
                                    e.Cancel = true;
                                }
                                // 文字数が設定されていない場合には、フィリング設定できない
                                else if (dataGridViewJoinDetail[dataGridViewTextBoxColumnLength.Index, e.RowIndex].Value == null)
                                {
                                    e.Cancel = true;
                                }
                            }

                            // For the copy types, the kind and data cells stay editable without
                            // further checks.
                            break;
                        default:
                            // Any other parsed type blocks editing of the cell.
                            e.Cancel = true;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// コントロールのセル検証中の処理を行う。
        /// </summary>
        private void dataGridViewJoinDetail_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // The result flag is reset at every validation, so PreviewKeyDown only sees the
            // outcome of the current pass.
            Event_CellValidating_Ret = false;
            if (mDataLoading) { return; }
            // 処理中途にエラーが発生したときの保険
            String value = null;
            // retflag marks the Text, BinaryData and user definition branches of the data column.
            // If an exception occurs during an Enter-key pass, the typed value is written back
            // into the data cell. formattedValue below is the text about to be committed, while
            // the cell's Value still holds the previous content.
            Boolean retflag = false;
            //---↓
            String formattedValue = Convert.ToString(e.FormattedValue, CultureInfo.InvariantCulture);
                //---↑

            try
            {
                // タイプ変更の判定
                TypeConverter convert = GetConverter(PropertyNameJoinType);
                // The localized names of all five join types let the kind text be matched with
                // plain string equality.
                String typeString = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                         JoinTypes.Text, typeof(String));
                String typeBinary = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                         JoinTypes.BinaryData, typeof(String));
                String typeExChar = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                         JoinTypes.ExChar, typeof(String));
                String typeCopy = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                         JoinTypes.FieldCopy, typeof(String));
                //---↓
                String typeUserDefine = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                         JoinTypes.FieldCopyUserDefinition, typeof(String));

                //---↑

                // コントロールの値を取得
                String data = Convert.ToString(dataGridViewJoinDetail[dataGridViewComboBoxColumnKind.Index, e.RowIndex].Value, CultureInfo.InvariantCulture);

                // 指定項目のアイテムの取得
                LayoutItemField itemData = CurrentObject as LayoutItemField;
                // Nothing is validated when the current object is not a field, and the edit is
                // accepted as typed.
                if (itemData != null)
                {
                    if (e.ColumnIndex == dataGridViewComboBoxColumnKind.Index)
                    {
                        // An empty selection in the kind column changes nothing in the field.
                        if (formattedValue != String.Empty)
                        {
                            // value keeps the old kind text, so the row's other cells are cleared
                            // only when the type really changes.
                            value = Convert.ToString(dataGridViewJoinDetail[e.ColumnIndex, e.RowIndex].Value, CultureInfo.InvariantCulture);
                            if (formattedValue == typeString)
                            {
                                itemData.SetJoinType(e.RowIndex, JoinTypes.Text);
                                DataColumnBackColor(JoinTypes.Text, e.RowIndex, String.Empty);
                            }
                            else if (formattedValue == typeBinary)
                            {
                                itemData.SetJoinType(e.RowIndex, JoinTypes.BinaryData);
                                DataColumnBackColor(JoinTypes.BinaryData, e.RowIndex, String.Empty);
                            }
                            else if (formattedValue == typeExChar)
                            {
                                itemData.SetJoinType(e.RowIndex, JoinTypes.ExChar);
                                DataColumnBackColor(JoinTypes.ExChar, e.RowIndex, String.Empty);
                            }
                            else if (formattedValue == typeCopy)
                            {
                                itemData.SetJoinType(e.RowIndex, JoinTypes.FieldCopy);
                                // For FieldCopy the colour is chosen from the data cell's current
                                // text, which may still hold a value from the previous type.
                                string copyData = Convert.ToString(dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, e.RowIndex].Value, CultureInfo.InvariantCulture);
                                DataColumnBackColor(JoinTypes.FieldCopy, e.RowIndex, copyData);
                            }
                            //---↓
                            else if (formattedValue == typeUserDefine)
                            {
                                itemData.SetJoinType(e.RowIndex, JoinTypes.FieldCopyUserDefinition);
                                // For the user definition type the colour follows the field's
                                // JoinFieldName rather than the grid.
                                string userDefinitionData = itemData.JoinFieldName[e.RowIndex];
                                DataColumnBackColor(JoinTypes.FieldCopyUserDefinition, e.RowIndex, userDefinitionData);
                            }
                            //---↑
                            else
                            {
                                // A text that matches no known type turns the row's join off.
                                itemData.SetJoinEnabled(e.RowIndex, false);
                            }

                            // 結合データをノーマルのセルに戻す。
                            if (formattedValue != typeUserDefine)
                            {
                                // Any type other than the user definition type makes the data cell
                                // writable again, undoing the read-only state set during a row
                                // refresh.
                                dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, e.RowIndex].ReadOnly = false;
                            }


                            // 値が編集前と異なるときのみ
                            if (value != formattedValue)
                            {
                                // 値をクリアする
                                dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, e.RowIndex].Value = null;
                                dataGridViewJoinDetail[dataGridViewTextBoxColumnStart.Index, e.RowIndex].Value = null;
                                dataGridViewJoinDetail[dataGridViewTextBoxColumnLength.Index, e.RowIndex].Value = null;
                                // The four value cells are cleared together so no value from the
                                // old type stays in the row; the field setters for those values
                                // are not called here.
                                dataGridViewJoinDetail[dataGridViewComboBoxColumnFilling.Index, e.RowIndex].Value = null;
                            }
                        }
                    }
                    else if (e.ColumnIndex == dataGridViewComboBoxColumnData.Index)
                    {
                        // コンボボックスの文字列を再作成（重複をなくす）
                        dataGridViewJoinDetail.SetEditingControlAside();
                        // The data list is rebuilt from scratch in a fixed order: field names,
                        // extra characters, fixed strings, user definition names. This runs before
                        // the type branches below, so the list reflects the state before this
                        // edit.
                        dataGridViewComboBoxColumnData.Items.Clear();
                        SetComboBoxFieldItems();
                        SetComboBoxExCharItems();
                        SetComboBoxFixedStringItems();
                        SetComboBoxReferenceUserDefinitionStringItems();
                        if (data == typeString)
                        {
                            retflag = true;
                            // A new text is appended to the column's items only when FiexdListSet
                            // reports it new, so the list holds no duplicates.
                            if (FiexdListSet(formattedValue) == true)
                            {
                                ((DataGridViewComboBoxColumn)dataGridViewJoinDetail.Columns[e.ColumnIndex]).Items.Add(formattedValue);
                            }
                            itemData.SetJoinText(e.RowIndex, formattedValue);
                            dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, e.RowIndex].Value = formattedValue;
                            // The length cell gets the byte count in the field's encoding, as in
                            // the row refresh.
                            dataGridViewJoinDetail[dataGridViewTextBoxColumnLength.Index, e.RowIndex].Value = itemData.Encoding.GetByteCount(formattedValue);
                        }
                        else if (data == typeBinary)
                        {
                            retflag = true;
                            if (FiexdListSet(formattedValue) == true)
                            {
                                ((DataGridViewComboBoxColumn)dataGridViewJoinDetail.Columns[e.ColumnIndex]).Items.Add(formattedValue);
                            }
                            itemData.SetJoinBinaryDataString(e.RowIndex, formattedValue);
                            dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, e.RowIndex].Value = formattedValue;
                            // After SetJoinBinaryDataString the length is read from the field's
                            // byte array, so it shows how the field converted the string.
                            dataGridViewJoinDetail[dataGridViewTextBoxColumnLength.Index, e.RowIndex].Value = itemData.JoinBinaryData[e.RowIndex].Length;
                        }
                        else if (data == typeExChar)
                        {
                            // An empty selection changes neither the field nor the length cell.
                            if (formattedValue != String.Empty)
                            {
                                Int32 exCharNo;
                                try
                                {
                                    PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(CurrentObject, PropertyNameJoinExCharNo, false);
                                    TypeConverter convertchar = GetConverter(PropertyNameJoinExCharNo);
                                    TypeDescriptorContext context = new TypeDescriptorContext(Site, CurrentObject, descriptor);
                                    // The typed name becomes a number through the property's
                                    // converter with a full descriptor context. Any conversion
                                    // failure becomes 0.
                                    Object EdittingExCharNo = convertchar.ConvertFrom(context, CultureInfo.CurrentUICulture, e.FormattedValue);
                                    exCharNo = Convert.ToInt32(EdittingExCharNo, CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                    exCharNo = 0;
                                }
                                // A number of 0 or less blanks the length, and a positive number
                                // shows 2. The number is stored in the field either way.
                                if (exCharNo <= 0)
                                {
                                    dataGridViewJoinDetail[dataGridViewTextBoxColumnLength.Index, e.RowIndex].Value = String.Empty;
                                }
                                else
                                {
                                    dataGridViewJoinDetail[dataGridViewTextBoxColumnLength.Index, e.RowIndex].Value = "2";
                                }
                                itemData.SetJoinExCharNo(e.RowIndex, exCharNo);
                            }
                        }
                        else if (data == typeCopy)
                        {
                            if (formattedValue != String.Empty)
                            {
                                // After the field name is set, the start, length and filling are
                                // read back from the field and written into the cells, so the row
                                // shows whatever the field computed for the new source.
                                itemData.SetJoinFieldName(e.RowIndex, formattedValue,true);
                                DataColumnBackColor(JoinTypes.FieldCopy, e.RowIndex, formattedValue);
                                Int32 start = itemData.JoinFieldCopyStart[e.RowIndex];
                                dataGridViewJoinDetail[dataGridViewTextBoxColumnStart.Index, e.RowIndex].Value = start.ToString(CultureInfo.InvariantCulture);
                                Int32 copyLength = itemData.JoinFieldCopyLength[e.RowIndex];

                                dataGridViewJoinDetail[dataGridViewTextBoxColumnLength.Index, e.RowIndex].Value = copyLength.ToString(CultureInfo.InvariantCulture);
                                FillingTypes filling = itemData.JoinFilling[e.RowIndex];
                                TypeConverter typeConverter = GetConverter(PropertyNameJoinFilling);
                                dataGridViewJoinDetail[dataGridViewComboBoxColumnFilling.Index, e.RowIndex].Value = typeConverter.ConvertToString(filling);
                            }
                        }
                        else if (data == typeUserDefine)
                        {
                            retflag = true;
                            // An empty value changes nothing. retflag is already set, so an
                            // Enter-key failure can still put the text back.
                            if (formattedValue != String.Empty)
                            {
                                // 参照するユーザー定義のリストにあるか確認し、なければ加える
                                if (ReferenceUserDefinitionListSet(formattedValue))
                                {
                                    ((DataGridViewComboBoxColumn)dataGridViewJoinDetail.Columns[e.ColumnIndex]).Items.Add(formattedValue);
                                }

                                // The colour is chosen from JoinFieldName, not from the user
                                // definition name entered here.
                                DataColumnBackColor(JoinTypes.FieldCopyUserDefinition, e.RowIndex, itemData.JoinFieldName[e.RowIndex]);
                                Int32 start = itemData.JoinFieldCopyStart[e.RowIndex];
                                dataGridViewJoinDetail[dataGridViewTextBoxColumnStart.Index, e.RowIndex].Value = start.ToString(CultureInfo.InvariantCulture);
                                Int32 copyLength = itemData.JoinFieldCopyLength[e.RowIndex];

                                dataGridViewJoinDetail[dataGridViewTextBoxColumnLength.Index, e.RowIndex].Value = copyLength.ToString(CultureInfo.InvariantCulture);
                                FillingTypes filling = itemData.JoinFilling[e.RowIndex];
                                TypeConverter typeConverter = GetConverter(PropertyNameJoinFilling);
                                dataGridViewJoinDetail[dataGridViewComboBoxColumnFilling.Index, e.RowIndex].Value = typeConverter.ConvertToString(filling);

                                // The data cell is set explicitly to the entered name after the
                                // other cells are refreshed.
                                retflag = true;

                                // 指定したユーザー定義名をセルにいれると結合データ列に一行表示される問題の修正
                                dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, e.RowIndex].Value = formattedValue;
                            }
                        }
                    }
                    else if (e.ColumnIndex == dataGridViewTextBoxColumnStart.Index)
                    {
                        // Start is stored only for the two copy types and only while an editor is
                        // open. Text that is not an integer is stored as 0.
                        if (((data == typeCopy)||(data == typeUserDefine)) && (dataGridViewJoinDetail.EditingControl != null))
                        {
                            Int32 start;
                            try
                            {
                                start = Convert.ToInt32(e.FormattedValue, CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                start = 0;
                            }
                            itemData.SetJoinFieldCopyStart(e.RowIndex, start);
                        }
                    }
                    else if (e.ColumnIndex == dataGridViewTextBoxColumnLength.Index)
                    {
                        // Length follows the same rules as start: copy types only, open editor
                        // only, and text that is not a number becomes 0.
                        if (((data == typeCopy)||(data == typeUserDefine)) && (dataGridViewJoinDetail.EditingControl != null))
                        {
                            Int32 copyLength;
                            try
                            {
                                copyLength = Convert.ToInt32(e.FormattedValue, CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                copyLength = 0;
                            }
                            itemData.SetJoinFieldCopyLength(e.RowIndex, copyLength);
                        }
                    }
                    else if (e.ColumnIndex == dataGridViewComboBoxColumnFilling.Index)
                    {
                        if ((data == typeCopy)||(data == typeUserDefine))
                        {
                            if (dataGridViewJoinDetail.EditingControl != null)
                            {
                                TypeConverter convertFillingTypes = GetConverter(PropertyNameJoinFilling);
                                // The filling text is converted back with the filling converter.
                                // Results that are not FillingTypes are ignored, and rows whose
                                // copy edit type is NonEdit keep their filling.
                                Object editValue = convertFillingTypes.ConvertFrom(e.FormattedValue);
                                if (editValue is FillingTypes)
                                {
                                    EditTypes  editType = itemData.GetJoinFieldCopyEditType(e.RowIndex);
                                    // 編集不可能行以外にセット
                                    if(!(editType.Equals(EditTypes.NonEdit) ))
                                    {
                                        itemData.SetJoinFilling(e.RowIndex, (FillingTypes)editValue);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported as warnings. Outside an Enter-key pass, e.Cancel keeps the
                // user in the cell. During one, the failure is flagged in
                // Event_CellValidating_Ret, and for the retflag branches the typed text is put
                // back into the data cell.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // コンボボックスの値がもとの戻すために再描画させる
                if (e.ColumnIndex == dataGridViewComboBoxColumnKind.Index)
                {
                    // RefreshEdit reloads the editor from the cell, so a failed type change shows
                    // the previous type again.
                    dataGridViewJoinDetail.RefreshEdit();
                }

                // 現在のコントロールが保存できなかったときに、フィールドが編集可能かしないかのフラグをみて
                // もとの内容に戻す。
                if (Event_CellEnterKey)
                {
                    if (retflag)
                    {
                        dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, e.RowIndex].Value = formattedValue;
                    }
                    Event_CellValidating_Ret = true; 
                }
                else
                {
                    e.Cancel = true;
                }
                //---↑
            }
        }



        /// <summary>
        /// コントロールのセル検証終了後の処理を行う。
        /// </summary>
        private void dataGridViewJoinDetail_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // 警告メッセージを表示する
            Object control = dataGridViewJoinDetail.EditingControl;
            // Runs after a cell has been validated and its editor is still attached. Simple-style
            // combo editors, used for Text, BinaryData and user definitions, are re-enabled and
            // lose the key handlers EditingControlShowing attached. Removing a delegate that was
            // never attached changes nothing.
            if (control != null && control is DataGridViewComboBoxEditingControl)
            {
                if (((DataGridViewComboBoxEditingControl)control).DropDownStyle == ComboBoxStyle.Simple)
                {
                    // 確定前にコントロール使用禁止処理を戻す
                    DataGridViewComboBoxEditingControl comboBox = control as DataGridViewComboBoxEditingControl;
                    comboBox.Enabled = true;

                    ((DataGridViewComboBoxEditingControl)control).PreviewKeyDown -= JoinDetailDialog_PreviewKeyDown;
                    ((DataGridViewComboBoxEditingControl)control).KeyDown -= JoinDetailDialog_KeyDown;
                }
                else if (((DataGridViewComboBoxEditingControl)control).DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    // For editors in DropDownList style, all layout items are scanned. A warning
                    // is shown if the chosen name belongs to a sequence, to a real-time date item,
                    // or to a field such a date item directly feeds, and the condition table has
                    // an entry naming the current object.
                    bool isConditionTableReference = false;
                    string message = "";
                    LayoutItemField field = CurrentObject as LayoutItemField;
                    Layout layout = field.LayoutFinder.Layout;
                    DataGridViewComboBoxEditingControl comboBox = control as DataGridViewComboBoxEditingControl;
                    //---↓部分修正欄
                    foreach (LayoutItem item in layout.AllItems)
                    {
                        //シーケンスのリネーム通知
                        if (item is LayoutItemSequence)
                        {
                            //変更されるシーケンス名が一致した場合
                            if (comboBox.EditingControlFormattedValue.Equals(item.Name))
                            {
                                // Condition table entries are compared with the current object's
                                // ToString, not with the chosen name.
                                foreach (LayoutConditionTableItem tableItems in layout.GetConditionTable().Items)
                                {
                                    //出力条件テープルが、変更通知をしたシーケンス名を参照している場合
                                    if (tableItems.GetFieldNameWithoutConfermExistField.Equals(CurrentObject.ToString()))
                                    {
                                        //目的：　出力条件テーブルを参照しているものをリネームして出力条件テーブルが参照出来なくなる事への警告
                                        message = String.Format(CultureInfo.InvariantCulture, MessageString.ConditionTableReferenceSequenceWarning, new object[] { });
                                        isConditionTableReference = true;
                                        break;
                                    }
                                }
                            }
                        }

                        //日時のリネーム通知
                        else if (item is LayoutItemDateTime)
                        {
                            LayoutItemDateTime dateItem = (LayoutItemDateTime)item;

                            //日時のリアルタイムデータが有効な場合
                            if (dateItem.RealTimeData == true)                                                    
                            {
                                // The special fields of the date item supply more direct
                                // destinations, so choosing any field fed by the date's print
                                // conditions also triggers the check.
                                IList<LayoutItemSpecialField> specialFields;
                                //印字データの取得
                                if (dateItem == null)
                                {
                                    specialFields = new List<LayoutItemSpecialField>();
                                }
                                else
                                {
                                    specialFields = dateItem.SpecialFields;
                                }

                                List<LayoutItemField> DirectFields = new List<LayoutItemField>();

                                //Reamルへの通知：　ラベルフォーマットの項目が直参照している場合
                                if (dateItem != null)
                                {
                                    // The direct destination fields of the date item and of its
                                    // special fields are collected so the chosen name can be
                                    // matched against all of them.
                                    IList<LayoutItemField> dateFields = dateItem.GetDataDestinationDirectFields();
                                    DirectFields.AddRange(dateFields);
                                }

                                //Reamルへの通知：    //日時の印字条件で直参照している場合
                                foreach (LayoutItemSpecialField item2 in specialFields)
                                {
                                    IList<LayoutItemField> specialDateFields = item2.GetDataDestinationDirectFields();
                                    DirectFields.AddRange(specialDateFields);
                                }

                                //目的：　日時の変更通知をし直参照している事への警告
                                if (comboBox.EditingControlFormattedValue.Equals(dateItem.Name))
                                {
                                    // A chosen name equal to the date item's own name uses the
                                    // date warning text, like a direct destination.
                                    foreach (LayoutConditionTableItem category in layout.GetConditionTable().Items)
                                    {
                                        if (category.GetFieldNameWithoutConfermExistField.Equals(CurrentObject.ToString()))
                                        {
                                            message = String.Format(CultureInfo.InvariantCulture, MessageString.ConditionTableReferenceDateWarning, new object[] { });
                                            isConditionTableReference = true;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    //Reamルへの通知
                                    //目的：　日時の変更通知をした場合に直参照している事への警告
                                    foreach (LayoutItemField directField in DirectFields)
                                    {
                                        if (comboBox.EditingControlFormattedValue.Equals(directField.Name))
                                        {
                                            foreach (LayoutConditionTableItem category in layout.GetConditionTable().Items)
                                            {
                                                if (category.GetFieldNameWithoutConfermExistField.Equals(CurrentObject.ToString()))
                                                {
                                                    message = String.Format(CultureInfo.InvariantCulture, MessageString.ConditionTableReferenceDateWarning, new object[] { });
                                                    isConditionTableReference = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The first match shows one warning and ends the scan of layout items, so
                        // at most one warning appears per validation.
                        if (isConditionTableReference)
                        {
                            MessageBox.Show(message,
                                            Settings.Default.ApplicationTitle,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning,
                                            MessageBoxDefaultButton.Button2);
                            break;

                        }
                    }
                    //---↑部分修正欄完了
                }
            }
        }

        /// <summary>
        /// コントロールのセル編集コントロール表示時の処理を行う。
        /// </summary>
        private void dataGridViewJoinDetail_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Reshapes the editor before it appears. The data column gets a style and item list
            // chosen by the row's type, and the filling column gets a filtered list. Failures are
            // shown as warnings and the editor keeps its default setup.
            if (mDataLoading) { return; }
            try
            {
                DataGridViewComboBoxEditingControl comboBox = e.Control as DataGridViewComboBoxEditingControl;
                if (comboBox != null)
                {
                    // oldStringData is the cell's current text, put back into the editor after its
                    // items are replaced.
                    String oldStringData = Convert.ToString(dataGridViewJoinDetail.CurrentCell.Value, CultureInfo.InvariantCulture);

                    if (dataGridViewJoinDetail.CurrentCell.ColumnIndex == dataGridViewComboBoxColumnData.Index)
                    {
                        // コンボボックスの属性を文字入力可能に再設定
                        TypeConverter convert = GetConverter(PropertyNameJoinType);
                        String typeString = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                                      JoinTypes.Text, typeof(String));
                        String typeBinary = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                                      JoinTypes.BinaryData, typeof(String));
                        String typeExChar = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                                      JoinTypes.ExChar, typeof(String));
                        String typeCopy = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                                    JoinTypes.FieldCopy, typeof(String));
                        //---↓
                        String typeUserDefine = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                                        JoinTypes.FieldCopyUserDefinition, typeof(String));
                        //---↑



                        // セルの行位置を取得
                        Int32 rowIndex = dataGridViewJoinDetail.EditingControlRowIndex;
                        // タイプ判別
                        String columnType = Convert.ToString(dataGridViewJoinDetail[dataGridViewComboBoxColumnKind.Index, rowIndex].Value);

                        if (columnType == typeString)
                        {
                            // Simple style turns the combo into a free text box, and a single
                            // empty item replaces the shared column list.
                            comboBox.DropDownStyle = ComboBoxStyle.Simple;

                            comboBox.Items.Clear();
                            comboBox.Items.Add(String.Empty);
                            comboBox.Text = oldStringData;

                            // 文字数チェック
                            LayoutItemField field = CurrentObject as LayoutItemField; 
                            // The typing limit is the row's maximum copy length, and 0 is raised
                            // to 1, so the limit set here is at least one character.
                            Int32 length = field.GetJoinFieldCopyLengthMax(rowIndex);
                            if(length == 0)
                            {
                                length = 1;
                            }
                            comboBox.MaxLength = length;
                            // KeyDown時に編集を終わらないようにイベント設定
                            comboBox.PreviewKeyDown+=JoinDetailDialog_PreviewKeyDown;
                            // Both key handlers are removed again in CellValidated when the editor
                            // is Simple-style.
                            comboBox.KeyDown += JoinDetailDialog_KeyDown;

                        }
                        else if (columnType == typeBinary)
                        {
                            comboBox.DropDownStyle = ComboBoxStyle.Simple;

                            comboBox.Items.Clear();
                            comboBox.Items.Add(String.Empty);
                            comboBox.Text = oldStringData;

                            // バイナリーなので文字数チェック*2
                            LayoutItemField field = CurrentObject as LayoutItemField; 
                            // Binary input allows twice the byte limit in characters: a maximum of
                            // 4 gives MaxLength 8, and a maximum of 0 gives 1.
                            Int32 length = field.GetJoinFieldCopyLengthMax(rowIndex) * 2;
                            if(length == 0)
                            {
                                length = 1;
                            }
                            comboBox.MaxLength = length;

                            // KeyDown時に編集を終わらないようにイベント設定
                            comboBox.PreviewKeyDown+=JoinDetailDialog_PreviewKeyDown;
                            comboBox.KeyDown += JoinDetailDialog_KeyDown;

                        }
                        else if (columnType == typeExChar)
                        {
                            // Extra characters are picked from a list that cannot be typed into.
                            // It is built the same way as SetComboBoxExCharItems, but straight
                            // into the editor.
                            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

                            // 文字種アイテム取得（プロジェクト）
                            var standardValues = GetStandardValues(PropertyNameJoinExCharNo);
                            var itemData = CurrentObject as LayoutItem;
                            var finder = itemData == null ? null : itemData.ProjectFinder;
                            comboBox.Items.Clear();
                            if (standardValues != null && finder != null)
                            {
                                // 文字種リスト用コンボボックスのアイテム取得
                                var items = comboBox.Items;
                                // 文字種リスト用コンボボックスの内容を再作成
                                foreach (object item in standardValues)
                                {
                                    var exChar = item is Int32 ? finder.GetProjectExChar((Int32)item) : null;
                                    if (exChar != null)
                                    {
                                        items.Add(exChar.ToString());
                                    }
                                }
                            }
                            // Setting Text after filling the list selects the matching entry when
                            // the old value is present.
                            comboBox.Text = oldStringData;

                        }
                        else if (columnType == typeCopy)
                        {
                            // Field copies offer only the source field names from the property's
                            // standard values, not the shared column list.
                            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

                            comboBox.Items.Clear();
                            var standardValues = GetStandardValues(PropertyNameJoinFieldName);
                            if (standardValues != null)
                            {
                                foreach (var item in standardValues)
                                {
                                    comboBox.Items.Add(item);
                                }
                            }
                            comboBox.Text = oldStringData;
                        }
                            //---↓
                        else if (columnType == typeUserDefine)
                        {
                            // User definitions are not typed into the cell. The editor is
                            // disabled, and the value is chosen in the window opened by a click or
                            // the space key.
                            comboBox.DropDownStyle = ComboBoxStyle.Simple;
                            comboBox.Enabled = false;
                            comboBox.Items.Clear();
                            comboBox.Items.Add(String.Empty);
                            comboBox.Text = oldStringData;
                        }
                        //---↑

                    }
                    else if (dataGridViewJoinDetail.CurrentCell.ColumnIndex == dataGridViewComboBoxColumnFilling.Index)
                    {
                        // カレントアイテムと充填可能状況を取得
                        LayoutItemField itemData = CurrentObject as LayoutItemField;
                        Boolean IsEnabledJoinSpaceFilling;
                        Boolean IsAvailableJoinNotFill;
                        if (itemData == null)
                        {
                            IsEnabledJoinSpaceFilling = true;
                            // Without a field, space filling is allowed and NotFill is not.
                            IsAvailableJoinNotFill = false;
                        }
                        else
                        {
                            IsEnabledJoinSpaceFilling = itemData.IsEnabledJoinSpaceFilling;
                            IsAvailableJoinNotFill = itemData.IsAvailableJoinNotFill;
                        }

                        // 属性コンバータからリストを再作成
                        // 現在のデータも設定する
                        // なければ追加設定
                        // 再度アイテムを設定する
                        TypeConverter convertFillingTypes = GetConverter(PropertyNameJoinFilling);
                        var standardValues = GetStandardValues(PropertyNameJoinFilling);
                        // The list is rebuilt only when both the converter and the standard values
                        // exist. Otherwise the editor keeps the column's list.
                        if (convertFillingTypes != null && standardValues != null)
                        {
                            // 現在のリストのアイテムをクリアー
                            comboBox.Items.Clear();

                            // 現在が空でないなら追加
                            if (!String.IsNullOrEmpty(oldStringData))
                            {
                                // The current value is listed first, then moved to its place in
                                // the standard order if it appears there as well.
                                comboBox.Items.Add(oldStringData);
                            }

                            // リストの再構成
                            foreach (var item in standardValues)
                            {
                                // 文字列を取得する
                                String itemString = convertFillingTypes.ConvertToString(item);

                                // 現在の文字列と同文字なら追加、それ以外は充填可能状況で判定
                                Boolean isAdd;
                                // The current value is always kept, even when the rules below
                                // would exclude it, so an existing setting stays visible and
                                // selectable.
                                if (oldStringData == itemString)
                                {
                                    isAdd = true;
                                }
                                else if ((item is FillingTypes)
                                && (((FillingTypes)item == FillingTypes.AlignLeftWithSpace)
                                || ((FillingTypes)item == FillingTypes.AlignRightWithSpace))
                                && (!(IsEnabledJoinSpaceFilling)))
                                {
                                    // Space filling choices are dropped when the field disallows
                                    // them, and NotFill when the field does not offer it.
                                    isAdd = false;
                                }
                                else if ((item is FillingTypes)
                                && ((FillingTypes)item == FillingTypes.NotFill)
                                && (!(IsAvailableJoinNotFill)))
                                {
                                    isAdd = false;
                                }
                                else
                                {
                                    isAdd = true;
                                }

                                if (isAdd)
                                {
                                    // A duplicate is moved to the end, so the list follows the
                                    // standard order except for values no standard entry matches.
                                    if (comboBox.Items.Contains(itemString))
                                    {
                                        comboBox.Items.Remove(itemString);
                                    }
                                    comboBox.Items.Add(itemString);
                                }
                            }

                            // 現在値を選択する
                            comboBox.Text = oldStringData;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// データエラーイベントハンドラ
        /// </summary>
        private void dataGridViewJoinDetail_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // エラー例外を無視
            e.ThrowException = false;

            // 値をブランクに強制プロット
            dataGridViewJoinDetail.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = String.Empty;
        }

        /// <summary>
        /// Control.KeyDown イベントハンドラ
        /// 上下キーでのデータ値選択変更を抑止するための処理（ComboBox）
        /// </summary>
        private void JoinDetailDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Simple-style editors are affected. Up and Down are marked handled so they do
            // not change the selected item while the user types free text.
            if ((sender is DataGridViewComboBoxEditingControl)
            && (((DataGridViewComboBoxEditingControl)sender).DropDownStyle == ComboBoxStyle.Simple))
            {
                switch (e.KeyCode)
                {
                    case Keys.Up:
                    case Keys.Down:
                        // 入力フィールドで上下キーが押された場合はイベントを無視する
                        e.Handled = true;
                        break;
                }
            }
        }
        
        /// <summary>
        /// Enterキーが押されたときに、指定したセルにカーソルを移動させる。データの修正も可能にする。
        /// </summary>
        private void JoinDetailDialog_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter in the data column of a Text, BinaryData or user definition row selects the
            // start cell of the same row with Event_CellEnterKey raised. If a validation fails in
            // between, CellValidating sets Event_CellValidating_Ret instead of cancelling, and the
            // data cell is selected again.
            if ((sender is DataGridViewComboBoxEditingControl) && (e.KeyData==Keys.Return))
            {
                if (dataGridViewJoinDetail.CurrentCell.ColumnIndex == dataGridViewComboBoxColumnData.Index)
                {
                    // 結合タイプの属性を文字入力可能に再設定
                    TypeConverter convert = GetConverter(PropertyNameJoinType);
                    String typeString = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                                  JoinTypes.Text, typeof(String));
                    String typeBinary = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                                  JoinTypes.BinaryData, typeof(String));
                    String  typeUserDefine = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                                  JoinTypes.FieldCopyUserDefinition, typeof(String));

                    // セルの行位置を取得
                    Int32 rowIndex = dataGridViewJoinDetail.CurrentCell.RowIndex;
                    // タイプ判別
                    String columnType = Convert.ToString(dataGridViewJoinDetail[dataGridViewComboBoxColumnKind.Index, rowIndex].Value,CultureInfo.InvariantCulture);
                    if (columnType == typeString)
                    {
                        // The flag is raised only for the selection change and lowered right
                        // after, so later validations cancel as usual.
                        Event_CellEnterKey = true;
                        this.dataGridViewJoinDetail[dataGridViewTextBoxColumnStart.Index, rowIndex].Selected = true;
                        if (Event_CellValidating_Ret)
                        {
                            this.dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex].Selected = true;
                        }
                        Event_CellEnterKey = false;
                    }
                    else if (columnType == typeBinary)
                    {
                        Event_CellEnterKey = true;
                        this.dataGridViewJoinDetail[dataGridViewTextBoxColumnStart.Index, rowIndex].Selected = true;
                        if (Event_CellValidating_Ret)
                        {
                            this.dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex].Selected = true;
                        }
                        Event_CellEnterKey = false;
                    }     
                    else if (columnType == typeUserDefine)
                    {
                        Event_CellEnterKey = true;
                        this.dataGridViewJoinDetail[dataGridViewTextBoxColumnStart.Index, rowIndex].Selected = true;
                        if (Event_CellValidating_Ret)
                        {
                            this.dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex].Selected = true;
                        }
                        Event_CellEnterKey = false;
                    }
                }
            }
        }
        


        /// <summary>
        /// ハイコンストラクタモード判定のためのイベントハンドラ。
        /// </summary>
        private void JoinDetailDialog_SystemColorsChanged(object sender, EventArgs e)
        {
            try
            {
                // コントロールの更新
                Int32 rowCount = dataGridViewJoinDetail.RowCount;
                // Refreshing every row reapplies DataColumnBackColor, which switches between
                // system colours and type colours by the high-contrast setting.
                for (Int32 row = 0; row < rowCount; ++row)
                {
                    UpdateDataGridViewJoinData(row);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// DataGridViewの選択変更イベントハンドラ。
        /// </summary>
        private void dataGridViewJoinDetail_SelectionChanged(object sender, EventArgs e)
        {
            // The button states follow the selected row, so they are recomputed on each selection
            // change.
            try
            {
                // ボタンの状態を更新する
                UpdateRowOperationButtons();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }

        /// <summary>
        /// 指定した行の結合タイプがデータ列の結合タイプか判定する。
        /// </summary>
        /// <param name="rowIndex">判定を行う行番号</param>
        /// <returns>結合タイプがデータのときはtrue、データ以外のとき（空欄を含む）false</returns>
        private bool IsRowDataEnabled(Int32 rowIndex)
        {
            // タイプ変更の判定
            Boolean ret;
            // A row counts as having data when its kind text matches one of the five localized
            // type names. A blank or unknown text gives false.
            TypeConverter convert = GetConverter(PropertyNameJoinType);
            var join = (String)dataGridViewJoinDetail[dataGridViewComboBoxColumnKind.Index, rowIndex].Value;
            if (join == (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                     JoinTypes.Text, typeof(String)))
            {
                ret = true;
            }
            else if (join == (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                          JoinTypes.BinaryData, typeof(String)))
            {
                ret = true;
            }
            else if (join == (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                          JoinTypes.ExChar, typeof(String)))
            {
                ret = true;
            }
            else if (join == (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                          JoinTypes.FieldCopy, typeof(String)))
            {
                ret = true;
            }
            //---↓
            else if (join == (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                          JoinTypes.FieldCopyUserDefinition, typeof(String)))
            {
                ret = true;
            }
            //---↑
            else
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 指定した行より上に行に有効な結合データがあるか判定する。
        /// </summary>
        /// <param name="rowIndex">判定を行う行番号</param>
        /// <returns>指定した行より上に有効なデータがあるときはtrue、ないときfalse</returns>
        private bool IsUpperRowDataEnabled(Int32 rowIndex)
        {
            Boolean ret = false;
            // Walks upward from the row above and stops at the first typed row. Row 0 has nothing
            // above it, so it gives false.
            for (Int32 index = rowIndex - 1; (index >= 0) && (ret == false); index--)
            {
                if (IsRowDataEnabled(index))
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// 指定した行より下の行に有効な結合データがあるか判定する。
        /// </summary>
        /// <param name="rowIndex">判定を行う行番号</param>
        /// <returns>指定した行より下に有効なデータがあるときはtrue、ないときfalse</returns>
        private bool IsLowerRowDataEnabled(Int32 rowIndex)
        {
            Boolean ret = false;
            // Here index holds the row count and i walks down from the next row. The last row has
            // nothing below it, so it gives false.
            for (Int32 index = dataGridViewJoinDetail.RowCount, i = rowIndex + 1; (i < index) && (ret == false); i++)
            {
                if (IsRowDataEnabled(i))
                {
                    ret = true;
                }
            }
            return ret;
        }


        /// <summary>
        /// 上へボタンのハンドラ
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            try
            {
                // 選択行を取得（無効なアイテムのときと行依存データがないときは戻る）
                DataGridViewSelectedRowCollection rows = dataGridViewJoinDetail.SelectedRows;
                // MultiSelect is off, so the first selected row is the only one. Without a
                // selection nothing happens.
                if (rows.Count <= 0)
                {
                    return;
                }
                Int32 index = rows[0].Index;

                // 移動前行を決定
                Int32 oldIndex = index - 1;
                // Row 0 cannot move up.
                if (oldIndex < 0)
                {
                    return;
                }

                // 結合文字列テーブルの変更と履歴追加
                LayoutItemField field = CurrentObject as LayoutItemField;
                // The field changes first and the whole grid is rebuilt from it, so the grid never
                // holds an order the field does not have.
                field.SetUpper(index);

                // 再描画
                UpdateDataGridViewJoinData();
                // 行（セル）を選択する
                this.dataGridViewJoinDetail[1, oldIndex].Selected = true;
                // After the rebuild, the moved row is selected at its new index, first its column
                // 1 cell and then the whole row.
                this.dataGridViewJoinDetail.Rows[oldIndex].Selected = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 下へボタンのハンドラ
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            try
            {
                // 選択行を取得（無効なアイテムのときと行依存データがないときは戻る）
                DataGridViewSelectedRowCollection rows = dataGridViewJoinDetail.SelectedRows;
                if (rows.Count <= 0)
                {
                    return;
                }
                Int32 index = rows[0].Index;

                // 移動先行を決定
                Int32 newIndex = index + 1;

                // The last row cannot move down, so the click does nothing there.
                if (newIndex < this.dataGridViewJoinDetail.RowCount)
                {
                    // 結合文字列テーブルの変更と履歴追加
                    LayoutItemField field = CurrentObject as LayoutItemField;
                    field.SetLower(index);

                    // 再描画
                    UpdateDataGridViewJoinData();
                    // 行（セル）を選択する
                    this.dataGridViewJoinDetail[1, newIndex].Selected = true;
                    this.dataGridViewJoinDetail.Rows[newIndex].Selected = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 追加ボタンのハンドラ
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // 選択行を取得（無効なアイテムのときと行依存データがないときは戻る）
                DataGridViewSelectedRowCollection rows = dataGridViewJoinDetail.SelectedRows;
                if (rows.Count <= 0)
                {
                    return;
                }
                Int32 index = rows[0].Index;


                // 結合文字列テーブル行の追加
                LayoutItemField field = CurrentObject as LayoutItemField;
                // AddJoin receives the selected index. After the rebuild the row at that index is
                // selected through its kind cell.
                field.AddJoin(index);

                // 再描画
                
                UpdateDataGridViewJoinData();
                // 行（セル）を選択する
                this.dataGridViewJoinDetail[0, index].Selected = true;
                this.dataGridViewJoinDetail.Rows[index].Selected = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 削除ボタンのハンドラ
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // 選択行を取得（無効なアイテムのときと行依存データがないときは戻る）
                DataGridViewSelectedRowCollection rows = dataGridViewJoinDetail.SelectedRows;
                if (rows.Count <= 0)
                {
                    return;
                }
                Int32 index = rows[0].Index;

                // 結合文字列テーブル行の削除
                LayoutItemField field = CurrentObject as LayoutItemField;
                // After the removal the grid is rebuilt, and the selection is placed on a row that
                // still has data where possible.
                field.RemoveJoin(index);

                // 再描画
                UpdateDataGridViewJoinData();

                // 表示行を補正
                if ((IsRowDataEnabled(index) == false) && (IsLowerRowDataEnabled(index) == false))
                {
                    Boolean find = false;
                    // If the row now at this index is blank and nothing below has data, the
                    // selection walks up to the nearest typed row, stopping at 0. With typed rows
                    // 0 and 1 and blanks after, deleting row 1 leaves index 1 blank, so row 0 is
                    // selected.
                    while ((index > 0) && (find == false))
                    {
                        if (IsRowDataEnabled(index))
                        {
                            find = true;
                        }
                        else
                        {
                            index--;
                        }
                    }
                }

                // 行（セル）を選択する
                this.dataGridViewJoinDetail[0, index].Selected = true;
                this.dataGridViewJoinDetail.Rows[index].Selected = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 閉じるボタンのハンドラ
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            try
            {

                // Close raises FormClosing, which can still cancel the close.
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ウィンドウを閉じようとしているときのハンドラ
        /// </summary>
        private void JoinDetailDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Closing first removes blank rows that lie above a typed row. It then checks
                // every typed row and cancels the close at the first one the user keeps
                // incomplete.
                LayoutItemField field = CurrentObject as LayoutItemField;

                // 行を下から調べて結合タイプが空の行をデータ（データに依存した行）も含めて削除
                // （途中に結合タイプが空でない行が来たら、行のデータを削除するのをやめる）
                Int32 rowCount = dataGridViewJoinDetail.RowCount;
                // useRow turns true at the first typed row seen from the bottom. Example: types
                // [Text, blank, Text, blank] lose only the blank at index 1 and become [Text,
                // Text, blank, blank]; trailing blanks stay.
                Boolean useRow = false;
                for (Int32 rowIndex = rowCount - 1; rowIndex >= 0; rowIndex--)
                {
                    String type = Convert.ToString(dataGridViewJoinDetail[dataGridViewComboBoxColumnKind.Index, rowIndex].Value, CultureInfo.InvariantCulture);
                    if (String.IsNullOrEmpty(type))
                    {
                        if (useRow)
                        {
                            //---↓
                            field.RemoveJoin(rowIndex);
                            // The grid row is removed and the old row count restored, which
                            // appends a fresh blank row at the end. Headers from the removed
                            // position down are renumbered, and the new last row is filled from
                            // the field.
                            Int32 oldRowCount = dataGridViewJoinDetail.Rows.Count;
                            dataGridViewJoinDetail.Rows.RemoveAt(rowIndex);
                            dataGridViewJoinDetail.RowCount = oldRowCount;
                            UpdateDataGridViewJoinData(oldRowCount - 1);
                            for (Int32 index = rowIndex; index < oldRowCount - 1; index++)
                            {
                                var oldHeaderCell = dataGridViewJoinDetail.Rows[index].HeaderCell;
                                oldHeaderCell.Value = (index + 1).ToString(CultureInfo.InvariantCulture);
                            }
                            UpdateDataGridViewJoinData(oldRowCount - 1);
                            //---↑
                        }
                    }
                    else
                    {
                        useRow = true;
                    }
                }

                // 結合情報の中のデータの存在チェック開始

                // タイプ変更の判定
                TypeConverter convert = GetConverter(PropertyNameJoinType);
                // The type names are computed after the first pass. The second pass uses the
                // original row count, which is valid because each removal restores the grid's row
                // count.
                String typeString = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                         JoinTypes.Text, typeof(String));
                String typeBinary = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                         JoinTypes.BinaryData, typeof(String));
                String typeExChar = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                         JoinTypes.ExChar, typeof(String));
                String typeCopy = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                         JoinTypes.FieldCopy, typeof(String));
                //---↓
                String typeUserDefine = (String)convert.ConvertTo(null, CultureInfo.CurrentUICulture,
                                                         JoinTypes.FieldCopyUserDefinition, typeof(String));
                //---↑

                // データ文字列リスト用コンボボックスの値を取得
                for (Int32 rowIndex = 0; rowIndex < rowCount; rowIndex++)
                {
                    // question becomes false when the user keeps an incomplete row or a required
                    // filling is missing. The close is then cancelled at that row.
                    Boolean question = true;

                    String type = Convert.ToString(dataGridViewJoinDetail[dataGridViewComboBoxColumnKind.Index, rowIndex].Value, CultureInfo.InvariantCulture);
                    if (!(String.IsNullOrEmpty(type)))
                    {
                        // データを取得する
                        String data = Convert.ToString(dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex].Value, CultureInfo.InvariantCulture);

                        // Fixed text and binary data need something in the data column. An empty
                        // value asks the user whether to drop the row. The default button is No,
                        // so pressing Enter keeps the row.
                        if ((type == typeString) || (type == typeBinary))
                        {
                            //空文字が入っている場合には、ユーザーに確認する
                            if (String.IsNullOrEmpty(data))
                            {
                                // The data cell is selected before the question so the user can
                                // see which row is meant.
                                dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex].Selected = true;
                                // Yes deletes the row from the field and the grid. rowIndex is
                                // stepped back so the loop checks the row that has moved up into
                                // this position.
                                DialogResult result = MessageBox.Show(MessageString.JoinDataNotInputConfirmation, Settings.Default.ApplicationTitle,
                                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                if (result == DialogResult.Yes)             
                                {
                                    field.RemoveJoin(rowIndex);
                                    Int32 oldRowCount = dataGridViewJoinDetail.Rows.Count;
                                    dataGridViewJoinDetail.Rows.RemoveAt(rowIndex);
                                    dataGridViewJoinDetail.RowCount = oldRowCount;

                                    // ローカライズ
                                    for (Int32 index = rowIndex; index < oldRowCount - 1; index++)
                                    {
                                        DataGridViewRowHeaderCell oldHeaderCell = dataGridViewJoinDetail.Rows[index].HeaderCell;
                                        oldHeaderCell.Value = (index + 1).ToString(CultureInfo.InvariantCulture);
                                    }
                                   UpdateDataGridViewJoinData(oldRowCount - 1);
                                    // Rowを進めて空白がなくかチェック
                                    rowIndex--;
                                }
                                else
                                {
                                    // No keeps the row, returns focus to the grid and stops the
                                    // close.
                                    dataGridViewJoinDetail.Select();
                                    question = false;
                                }
                            }
                        }
                        else if (type == typeExChar)
                        {
                            // dataGridViewComboBoxColumnData(データ列）が空の場合、データ列の右隣(文字数セル）に「１」か「２」を入力し、入力した文字種を元に結合文字種テーブルを参照して、値を取得し、データ列に再表示させる。
                            Int32 exCharNo;
                            try
                            {
                                PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(CurrentObject, PropertyNameJoinExCharNo, false);
                                TypeConverter convertchar = GetConverter(PropertyNameJoinExCharNo);
                                TypeDescriptorContext context = new TypeDescriptorContext(Site, CurrentObject, descriptor);
                                // The data text is converted as in CellValidating. The length cell
                                // is reset to blank or 2 from the result, even when no question
                                // follows.
                                Object EdittingExCharNo = convertchar.ConvertFrom(context, CultureInfo.CurrentUICulture, data);
                                exCharNo = Convert.ToInt32(EdittingExCharNo, CultureInfo.InvariantCulture);
                            }
                            catch
                            {
                                exCharNo = 0;
                            }

                            if (exCharNo <= 0)
                            {
                                dataGridViewJoinDetail[dataGridViewTextBoxColumnLength.Index, rowIndex].Value = String.Empty;
                            }
                            else
                            {
                                dataGridViewJoinDetail[dataGridViewTextBoxColumnLength.Index, rowIndex].Value = "2";
                            }

                            // 結合文字で"なし"が選択されているか結合文字種が空で結合データを空にしている場合にユーザに確認する
                            if (exCharNo == 0 && String.IsNullOrEmpty(data.Trim()))
                            {
                                dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex].Selected = true;
                                DialogResult result = MessageBox.Show(MessageString.JoinExCharItemNotSelectedConfirmation, Settings.Default.ApplicationTitle,
                                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                if (result == DialogResult.Yes)
                                {
                                    field.RemoveJoin(rowIndex);
                                    Int32 oldRowCount = dataGridViewJoinDetail.Rows.Count;
                                    dataGridViewJoinDetail.Rows.RemoveAt(rowIndex);
                                    dataGridViewJoinDetail.RowCount = oldRowCount;

                                    // ローカライズ
                                    for (Int32 index = rowIndex; index < oldRowCount - 1; index++)
                                    {
                                        DataGridViewRowHeaderCell oldHeaderCell = dataGridViewJoinDetail.Rows[index].HeaderCell;
                                        oldHeaderCell.Value = (index + 1).ToString(CultureInfo.InvariantCulture);
                                    }
                                    UpdateDataGridViewJoinData(oldRowCount - 1);

                                    // Rowを進めて空白がなくかチェック
                                    rowIndex--;
                                }
                                else
                                {
                                    dataGridViewJoinDetail.Select();
                                    question = false;
                                }
                            }
                        }
                        else if (type == typeCopy)
                        {
                            // The copy source is looked up by the data text. A found item must
                            // also have a filling chosen; otherwise an error is shown and the
                            // close is cancelled without asking.
                            LayoutItem item = field.LayoutFinder.GetLayoutItem(data);

                            // 結合元項目が存在しているか
                            if (item != null)
                            {
                                //存在している場合、充填指定されていることをチェック
                                String fae = Convert.ToString(dataGridViewJoinDetail[dataGridViewComboBoxColumnFilling.Index,
                                                              rowIndex].Value, CultureInfo.InvariantCulture);
                                if (String.IsNullOrEmpty(fae))
                                {
                                    MessageBox.Show(ErrorMessage.JoinCopyFillingNotSelected,
                                                    Settings.Default.ApplicationTitle,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    dataGridViewJoinDetail[dataGridViewComboBoxColumnFilling.Index, rowIndex].Selected = true;

                                    dataGridViewJoinDetail.Select();
                                    question = false;
                                }
                            }
                            else
                            {
                                // A data text that names no layout item, including a blank one,
                                // leads to the question whether to delete the row.
                                dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex].Selected = true;
                                DialogResult result = MessageBox.Show(MessageString.JoinCopyItemNotSelectedConfirmation, Settings.Default.ApplicationTitle,
                                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                if (result == DialogResult.Yes)
                                {
                                    field.RemoveJoin(rowIndex);
                                    Int32 oldRowCount = dataGridViewJoinDetail.Rows.Count;
                                    dataGridViewJoinDetail.Rows.RemoveAt(rowIndex);
                                    dataGridViewJoinDetail.RowCount = oldRowCount;

                                    // ローカライズ
                                    for (Int32 index = rowIndex; index < oldRowCount - 1; index++)
                                    {
                                        DataGridViewRowHeaderCell oldHeaderCell = dataGridViewJoinDetail.Rows[index].HeaderCell;
                                        oldHeaderCell.Value = (index + 1).ToString(CultureInfo.InvariantCulture);
                                    }
                                    UpdateDataGridViewJoinData(oldRowCount - 1);

                                    // Rowを進めて空白がなくかチェック
                                    rowIndex--;
                                }
                                else
                                {
                                    dataGridViewJoinDetail.Select();
                                    question = false;
                                }
                            }
                        }
                        //---↓
                        else if (type == typeUserDefine)
                        {
                            // For user definition rows the source item is looked up from
                            // JoinFieldName, while the blank check uses the data cell, which shows
                            // the user definition name.
                            String userData = field.JoinFieldName[rowIndex];
                            LayoutItem item = field.LayoutFinder.GetLayoutItem(userData);

                            if (String.IsNullOrEmpty(data))
                            {
                                dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex].Selected = true;
                                DialogResult result = MessageBox.Show(MessageString.JoinDataNotInputConfirmation, Settings.Default.ApplicationTitle,
                                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                if (result == DialogResult.Yes)
                                {
                                    field.RemoveJoin(rowIndex);
                                    Int32 oldRowCount = dataGridViewJoinDetail.Rows.Count;
                                    dataGridViewJoinDetail.Rows.RemoveAt(rowIndex);
                                    dataGridViewJoinDetail.RowCount = oldRowCount;

                                    // ローカライズ
                                    for (Int32 index = rowIndex; index < oldRowCount - 1; index++)
                                    {
                                        DataGridViewRowHeaderCell oldHeaderCell = dataGridViewJoinDetail.Rows[index].HeaderCell;
                                        oldHeaderCell.Value = (index + 1).ToString(CultureInfo.InvariantCulture);
                                    }
                                    UpdateDataGridViewJoinData(oldRowCount - 1);
                                    // Rowを進めて空白がなくかチェック
                                    rowIndex--;
                                }
                                else
                                {
                                    dataGridViewJoinDetail.Select();
                                    question = false;
                                }
                            }
                            // 所参照のユーザー定義が存在しているか
                            else if (item != null)
                            {
                                //存在している場合、充填指定されていることをチェック
                                String fae = Convert.ToString(dataGridViewJoinDetail[dataGridViewComboBoxColumnFilling.Index,
                                                              rowIndex].Value, CultureInfo.InvariantCulture);
                                // A found source without a filling stops the close with an error,
                                // the same as for FieldCopy rows.
                                if (String.IsNullOrEmpty(fae))
                                {
                                    MessageBox.Show(ErrorMessage.JoinCopyFillingNotSelected,
                                                    Settings.Default.ApplicationTitle,
                                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    dataGridViewJoinDetail[dataGridViewComboBoxColumnFilling.Index, rowIndex].Selected = true;

                                    dataGridViewJoinDetail.Select();
                                    question = false;
                                }
                            }
                            else
                            {
                                dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex].Selected = true;
                                // A user definition whose field name resolves to no layout item is
                                // handled like an unselected copy source.
                                DialogResult result = MessageBox.Show(MessageString.JoinCopyItemNotSelectedConfirmation, Settings.Default.ApplicationTitle,
                                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                if (result == DialogResult.Yes)
                                {
                                    field.RemoveJoin(rowIndex);
                                    Int32 oldRowCount = dataGridViewJoinDetail.Rows.Count;
                                    dataGridViewJoinDetail.Rows.RemoveAt(rowIndex);
                                    dataGridViewJoinDetail.RowCount = oldRowCount;

                                    // ローカライズ
                                    for (Int32 index = rowIndex; index < oldRowCount - 1; index++)
                                    {
                                        DataGridViewRowHeaderCell oldHeaderCell = dataGridViewJoinDetail.Rows[index].HeaderCell;
                                        oldHeaderCell.Value = (index + 1).ToString(CultureInfo.InvariantCulture);
                                    }
                                    UpdateDataGridViewJoinData(oldRowCount - 1);
                    
                                    // Rowを進めて空白がなくかチェック
                                    rowIndex--;
                                }
                                else
                                {
                                    dataGridViewJoinDetail.Select();
                                    question = false;
                                }
                            }
                        }
                        //---↑

                    }
                    // The loop ends at the first row that blocks closing, so the later rows are
                    // not checked.
                    if (!question)
                    {
                        e.Cancel = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any exception also keeps the dialog open.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// プロパティを読み込みのメソッド
        /// </summary>
        public override void LoadProperty()
        {
            // オブジェクトの変更中は、抜ける
            if (mCurrentObjectChanging)
            { return; }

            // LoadProperty is skipped while CurrentObject is being replaced. The lists are
            // recreated on every load and refilled by UpdateDataGridViewJoinData. That call runs
            // before the data column items are built, so the fixed strings and user definitions
            // found in the rows are included.
            try
            {
                // データロード中フラグ開始
                mDataLoading = true;

                mFiexdList = new List<string>();
                mFiexdList.Clear();

                mReferenceUserDefinitionList = new List<string>();
                mReferenceUserDefinitionList.Clear();

                // The kind and filling lists are built before the rows are filled, so each row's
                // kind and filling text can be found in its column's list.
                InitializeDataGridView();
                UpdateDataGridViewJoinData();

                // 結合フィールドのコンボボックスの中身入れ替え
                // 各行に反映させる必要はない。
                dataGridViewComboBoxColumnData.Items.Clear();
                SetComboBoxFieldItems();
                SetComboBoxExCharItems();
                SetComboBoxFixedStringItems();
                SetComboBoxReferenceUserDefinitionStringItems();
                // The total is refreshed last, after the field's rows have been read.
                UpdateTotalLength();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The flag is lowered here rather than restored, so handlers that run after a load
                // always see it down.
                mDataLoading = false;
            }
        }

        /// <summary>
        /// 行操作用ボタンの状態を更新する。
        /// </summary>
        private void UpdateRowOperationButtons()
        {
            // 選択行を取得 （データを持っていない行が選択されている場合には -1 かつ
            // ボタンを有効にしない。）
            Boolean allEnabled;
            Boolean lowerEnabled;
            Int32 index;
            // Up and Down need a selected row that has a type, plus a neighbour in that direction.
            // Add is enabled only when the last row is blank, so a free row exists. Delete needs a
            // typed selected row or any typed row below it. Example: with 5 typed rows and row 2
            // selected, Up, Down and Delete are on and Add is off.
            System.Windows.Forms.DataGridViewSelectedRowCollection rows = dataGridViewJoinDetail.SelectedRows;
            if (rows.Count == 0)
            {
                // Without a selection, index -1 stands for no row and every button is disabled.
                index = -1;
                allEnabled = false;
                lowerEnabled = false;
            }


            else
            {
                index = rows[0].Index;
                allEnabled = IsRowDataEnabled(index);
                // lowerEnabled lets Add and Delete work from a blank row that still has typed rows
                // beneath it.
                lowerEnabled = IsLowerRowDataEnabled(index);
            }

            // 見えるボタンを有効にする。
            if (allEnabled)
            {
                // 上へ
                this.buttonUp.Enabled = (index > 0);

                // 下へ
                this.buttonDown.Enabled = (index < (dataGridViewJoinDetail.RowCount - 1));

            }
            else
            {
                // 上へ
                this.buttonUp.Enabled = false;

                // 下へ
                this.buttonDown.Enabled = false;
            }


            // 見えないボタンを有効にするか判断する。     常に見えぅボタンを操作できるようにする。
            if (allEnabled || lowerEnabled)
            {
                // 追加
                this.buttonAdd.Enabled = !(IsRowDataEnabled(dataGridViewJoinDetail.RowCount - 1));

                // 削除
                this.buttonDelete.Enabled = true;
            }
            else
            {
                // 追加
                this.buttonAdd.Enabled = false;

                // 削除
                this.buttonDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Returns the standard values of the named property on CurrentObject. It returns null when
        /// the property or its converter is missing, or when the converter reports no standard
        /// values.
        /// </summary>
        private System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(string propertyName)
        {
            TypeConverter converter;
            PropertyDescriptor property = TypeDescriptorUtility.GetProperty(CurrentObject, propertyName, false);
            converter = property == null ? null : property.Converter;
            TypeConverter.StandardValuesCollection result;
            if (converter == null)
            {
                result = null;
            }
            else
            {
                // The context carries the form's Site, the current object and the descriptor, so a
                // converter can build its list from the object being edited.
                TypeDescriptorContext context = new TypeDescriptorContext(Site, CurrentObject, property);
                result = converter.GetStandardValuesSupported(context) ? converter.GetStandardValues(context) : null;
            }
            return result;
        }

        /// <summary>
        /// Returns the property's converter, or null when CurrentObject has no such property. Most
        /// callers use the result without checking for null.
        /// </summary>
        private TypeConverter GetConverter(string propertyName)
        {
            TypeConverter result;
            PropertyDescriptor property = TypeDescriptorUtility.GetProperty(CurrentObject, propertyName, false);
            result = property == null ? null : property.Converter;
            return result;
        }

        /// <summary>
        /// ヘルプボタンがクリックされたときに発生するイベント。
        /// </summary>
        private void JoinDetailDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {

                // Cancelling the event stops the form's own help handling, and ShowHelp shows the
                // topic instead.
                e.Cancel = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// F1ボタンが押下されたときに発生するイベント。
        /// </summary>
        private void JoinDetailDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {

                // Marking the request handled keeps it from being passed on to parent controls.
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ヘルプを表示する。
        /// </summary>
        private void ShowHelp()
        {
            Object value = CurrentObject;
            // The topic is chosen by the current object's type. Any other type shows no help.
            if (value is LayoutItemText)
            {
                HelpInfo.ShowHelp("JoinDetailDialogText");
            }
            else if (value is LayoutItemBarcode)
            {
                HelpInfo.ShowHelp("JoinDetailDialogBarcode");
            }
            else if (value is LayoutItemSequence)
            {
                HelpInfo.ShowHelp("JoinDetailDialogSequence");
            }
            //---↓
            else if (value is LayoutItemGraphicField)
            {
                HelpInfo.ShowHelp("JoinDetailDialogGraphicField");
            }
            //---↑
        }

        /// <summary>
        /// 結合データをクリックした際の処理
        /// </summary>
        private void dataGridViewJoinDetail_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Clicks on the column header row have a negative row index and are ignored. The
                // checks below use mField, the field given to the constructor, not CurrentObject.
                if (e.RowIndex < 0)
                {
                    return;
                }

                //結合の有無をチェック
                Boolean isEnable = mField.JoinEnabled[e.RowIndex];
                if (!isEnable)
                {
                    return;
                }

                //結合タイプをチェック
                JoinTypes type = mField.JoinType[e.RowIndex];
                if (type != JoinTypes.FieldCopyUserDefinition)
                {
                    return;
                }

                //結合データである場合
                if (e.ColumnIndex == dataGridViewComboBoxColumnData.Index)
                {
                    // Only the data cell of an enabled user definition row opens the data window.
                    showUserDefinitionDialog(e.RowIndex);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        //結合データを押下した際のキーイベント--
        private void dataGridViewJoinDetail_KeyUp(object sender, KeyEventArgs e)
        {
            // Space on the current cell is the keyboard path to the same window a click opens.
            if (e.KeyData == Keys.Space)
            {
                try
                {

                    //フォーカスのある座標を表すセルを設定
                    int currentRow = dataGridViewJoinDetail.CurrentCell.RowIndex;
                    int currentColumn = dataGridViewJoinDetail.CurrentCell.ColumnIndex;
                    // A negative row index means there is no usable current row.
                    if (currentRow < 0)
                    {
                        return;
                    }

                    //結合の有無をチェック
                    Boolean isEnable = mField.JoinEnabled[currentRow];
                    if (!isEnable)
                    {
                        return;
                    }

                    //結合タイプをチェック
                    JoinTypes type = mField.JoinType[currentRow];
                    if (type != JoinTypes.FieldCopyUserDefinition)
                    {
                        return;
                    }

                    //結合データである場合
                    if (currentColumn == dataGridViewComboBoxColumnData.Index)
                    {
                        showUserDefinitionDialog(currentRow);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion
        /// <summary>
        /// Opens the data window modally for one row, then refreshes that row and reloads the whole
        /// dialog, leaving the data cell selected and read-only. The window is disposed when the
        /// using block ends.
        /// </summary>
        private void showUserDefinitionDialog(int rowIndex)
        {
            using (JoinDetailDialogDataWindow dataWindow = new JoinDetailDialogDataWindow(mField, mDataWindowNotify, rowIndex))
            {
                DataGridViewRow dataGridRow = dataGridViewJoinDetail.Rows[rowIndex];
                // The header is renumbered 1-based before the window opens, in the same decimal
                // form as the other row headers.
                dataGridRow.HeaderCell.Value = (rowIndex + 1).ToString("D", CultureInfo.InvariantCulture);
                DialogResult result = dataWindow.ShowDialog(this);
                if (result == DialogResult.Cancel)
                {
                    // When the window is cancelled, the row height is fitted to its cell contents
                    // again before the refresh.
                    dataGridViewJoinDetail.AutoResizeRow(rowIndex, DataGridViewAutoSizeRowMode.AllCells);
                }

                //再描画
                if (!mField.JoinFieldName[rowIndex].Equals(""))
                {
                    UpdateDataGridViewJoinData(rowIndex);
                    // LoadProperty rebuilds the grid and every list, so the single-row refresh
                    // just before it is followed by a full refresh.
                    LoadProperty();
                    dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex].Selected = true;
                    dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex].ReadOnly = true;
                }
                else
                {
                    UpdateDataGridViewJoinData(rowIndex);
                    LoadProperty();
                    dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex].Selected = true;
                    dataGridViewJoinDetail[dataGridViewComboBoxColumnData.Index, rowIndex].ReadOnly = true;
                }
            }
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components is checked for null before being disposed, then the base form disposes
            // its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JoinDetailDialog));
            this.dataGridViewJoinDetail = new SylaRio.PropertyDataDialog.DataGridViewExJoinDetail();
            this.dataGridViewComboBoxColumnKind = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewComboBoxColumnData = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumnStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumnLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumnFilling = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.labelTotalLengthUnit = new System.Windows.Forms.Label();
            this.labelTotalLength = new System.Windows.Forms.Label();
            this.labelTotalLengthTitle = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewJoinDetail)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewJoinDetail
            // 
            this.dataGridViewJoinDetail.AllowUserToAddRows = false;
            this.dataGridViewJoinDetail.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dataGridViewJoinDetail, "dataGridViewJoinDetail");
            this.dataGridViewJoinDetail.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewJoinDetail.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewComboBoxColumnKind,
            this.dataGridViewComboBoxColumnData,
            this.dataGridViewTextBoxColumnStart,
            this.dataGridViewTextBoxColumnLength,
            this.dataGridViewComboBoxColumnFilling});
            this.dataGridViewJoinDetail.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewJoinDetail.MultiSelect = false;
            this.dataGridViewJoinDetail.Name = "dataGridViewJoinDetail";
            this.dataGridViewJoinDetail.RowTemplate.Height = 21;
            this.dataGridViewJoinDetail.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewJoinDetail_CellBeginEdit);
            this.dataGridViewJoinDetail.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewJoinDetail_CellClick);
            this.dataGridViewJoinDetail.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewJoinDetail_CellValidated);
            this.dataGridViewJoinDetail.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewJoinDetail_CellValidating);
            this.dataGridViewJoinDetail.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewJoinDetail_DataError);
            this.dataGridViewJoinDetail.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewJoinDetail_EditingControlShowing);
            this.dataGridViewJoinDetail.SelectionChanged += new System.EventHandler(this.dataGridViewJoinDetail_SelectionChanged);
            //---↓
            this.dataGridViewJoinDetail.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridViewJoinDetail_KeyUp);
            //---↑
            // 
            // dataGridViewComboBoxColumnKind
            // 
            this.dataGridViewComboBoxColumnKind.AutoComplete = false;
            this.dataGridViewComboBoxColumnKind.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumnKind.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.dataGridViewComboBoxColumnKind, "dataGridViewComboBoxColumnKind");
            this.dataGridViewComboBoxColumnKind.Name = "dataGridViewComboBoxColumnKind";
            this.dataGridViewComboBoxColumnKind.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewComboBoxColumnData
            // 
            this.dataGridViewComboBoxColumnData.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            resources.ApplyResources(this.dataGridViewComboBoxColumnData, "dataGridViewComboBoxColumnData");
            this.dataGridViewComboBoxColumnData.Name = "dataGridViewComboBoxColumnData";
            this.dataGridViewComboBoxColumnData.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dataGridViewTextBoxColumnStart
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnStart, "dataGridViewTextBoxColumnStart");
            this.dataGridViewTextBoxColumnStart.Name = "dataGridViewTextBoxColumnStart";
            this.dataGridViewTextBoxColumnStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumnLength
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnLength, "dataGridViewTextBoxColumnLength");
            this.dataGridViewTextBoxColumnLength.Name = "dataGridViewTextBoxColumnLength";
            this.dataGridViewTextBoxColumnLength.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewComboBoxColumnFilling
            // 
            this.dataGridViewComboBoxColumnFilling.AutoComplete = false;
            this.dataGridViewComboBoxColumnFilling.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.dataGridViewComboBoxColumnFilling.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.dataGridViewComboBoxColumnFilling, "dataGridViewComboBoxColumnFilling");
            this.dataGridViewComboBoxColumnFilling.Name = "dataGridViewComboBoxColumnFilling";
            this.dataGridViewComboBoxColumnFilling.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // labelTotalLengthUnit
            // 
            resources.ApplyResources(this.labelTotalLengthUnit, "labelTotalLengthUnit");
            this.labelTotalLengthUnit.Name = "labelTotalLengthUnit";
            // 
            // labelTotalLength
            // 
            resources.ApplyResources(this.labelTotalLength, "labelTotalLength");
            this.labelTotalLength.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelTotalLength.Name = "labelTotalLength";
            // 
            // labelTotalLengthTitle
            // 
            resources.ApplyResources(this.labelTotalLengthTitle, "labelTotalLengthTitle");
            this.labelTotalLengthTitle.Name = "labelTotalLengthTitle";
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonDown
            // 
            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonUp
            // 
            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // JoinDetailDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewJoinDetail);
            this.Controls.Add(this.labelTotalLengthUnit);
            this.Controls.Add(this.labelTotalLength);
            this.Controls.Add(this.labelTotalLengthTitle);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonAdd);
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JoinDetailDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.JoinDetailDialog_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JoinDetailDialog_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.JoinDetailDialog_HelpRequested);
            this.SystemColorsChanged += new System.EventHandler(this.JoinDetailDialog_SystemColorsChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewJoinDetail)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private System.ComponentModel.IContainer components;
        
        //---↓
        private DataGridViewExJoinDetail dataGridViewJoinDetail;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonUp;
        private System.Windows.Forms.Button buttonDown;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelTotalLengthTitle;
        private System.Windows.Forms.Label labelTotalLength;
        private System.Windows.Forms.Label labelTotalLengthUnit;
        /// <summary>
        /// The grid's columns are, in order: kind, data, start, length, filling. Column index 0,
        /// used by the add and delete buttons, is the kind cell, and index 1, used by Up and Down,
        /// is the data cell.
        /// </summary>
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumnKind;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumnData;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnStart;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnLength;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumnFilling;
        //---↑
        #endregion

    }
}
