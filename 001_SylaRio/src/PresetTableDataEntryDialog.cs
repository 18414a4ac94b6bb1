/*
 * Lets the user edit a working copy of a preset table's data, held as the single table in
 * mDataSetPresetTableData, with stored numbers turned into display names. The constructor builds
 * that copy and fills the layout and delivery-destination combo boxes. CurrentView derives a
 * filtered DataView from those two selections and caches it in mCurrentView. Load then fills the
 * grid and, when a path was given, imports a file. FormClosing commits any open cell edit, stores
 * the display and window state, and asks whether to save. Replacing the table through
 * PresetTableDataTable resets the cached view and the per-row heights.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Projects;
using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// 出力データ一括登録ダイアログクラス
    /// </summary>
    public partial class PresetTableDataEntryDialog : Form, ISearchReplace
    {
        #region フィールド
        /// <summary>
        /// プロジェクト出力データテーブル
        /// </summary>
        ProjectPresetTable mProjectPresetTable;

        /// <summary>
        /// プリセットテーブル
        /// </summary>
        PresetTable mPresetTable;

        /// <summary>
        /// プリセットテーブルデータセット
        /// </summary>
        DataSet mDataSetPresetTableData;

        /// <summary>
        /// プリセットテーブルデータ変更フラグ
        /// </summary>
        bool mPresetTableDataChanged;

        /// <summary>
        /// テキストインポートファイルパス
        /// </summary>
        string mImportFilePass = null;

        /// <summary>
        /// プログレスインターフェース
        /// </summary>
        IProgress mProgress = null;

        /// <summary>
        /// 編集前入力モード
        /// </summary>
        ImeMode mImeMode;

        /// <summary>
        /// 選択中のレイアウト
        /// </summary>
        ProjectPresetLayout mSelectedLayout;

        /// <summary>
        /// 選択中の収容先マスタテーブルのレコード
        /// </summary>
        StringTableRecord mSelectedStringTableRecord;

        /// <summary>
        /// バインディングナビゲータに関連付けるデータビュー
        /// </summary>
        DataView mCurrentView;

        /// <summary>
        /// 最後にバインディングナビゲータに登録された件数
        /// </summary>
        int mPreviousRecordCount;

        /// <summary>
        /// 検索ダイアログが開かれたときに、あらかじめ表示する氏名
        /// </summary>
        string mInitialSearchName;

        /// <summary>
        /// レイアウト名称（カナ）
        /// </summary>
        string mLayoutNameKana;

        /// <summary>
        /// 検索バーコードの後方一致検索用フラグ
        /// </summary>
        bool mSearchNameChanging;

        /// <summary>
        /// 直前に検索したバーコード
        /// </summary>
        string mLastSearchBarcode = null;

        /// <summary>
        /// 表示データソート順序
        /// </summary>
        SortOrder mGridSortOrder;

        /// <summary>
        /// 表示データソート列
        /// </summary>
        int mGridSortColumnIndex;

        /// <summary>
        /// 行の高さを内容に合わせて自動でサイズ変更しているかどうか
        /// </summary>
        bool mAutoResizingRowHeight = false;

        /// <summary>
        /// ユーザー指定の行の高さを保存するテーブル
        /// </summary>
        Dictionary<DataRow, Int32> mUserRowHeights = null;

        /// <summary>
        /// プリセットレイアウト文字列
        /// </summary>
        Dictionary<int, string> mPresetLayoutStrings;

        /// <summary>
        /// 収容先文字列
        /// </summary>
        Dictionary<int, StringTableRecord> mStoreTableStrings;

        /// <summary>
        /// コンテナタイプマスタ文字列
        /// </summary>
        Dictionary<int, string> mContainerMasterStrings;

        /// <summary>
        /// プロジェクト出力データレイアウトとレイアウトデータとの参照
        /// </summary>
        Dictionary<ProjectPresetLayout, Layout> mLayoutReferences;

        /// <summary>
        /// 最大件数
        /// </summary>
        int mRecordCountMax;

        /// <summary>
        /// 編集データ字数制限ツールチップの参照
        /// </summary>
        IList<AlternativeToolTipOnToolStrip> mAlternativeToolTips;

        /// <summary>
        /// 検索ウィンドウ
        /// </summary>
        SearchWindow mSearchWindow;

        /// <summary>
        /// プロジェクトデータの参照
        /// </summary>
        Project mProject; 
        #endregion

        bool mIsInitializeImportError;

        /// <summary>
        /// 取込・チェックでエラーになったセル (行インデックス → 列インデックスのリスト)
        /// </summary>
        Dictionary<int, List<int>> mImportErrorDictionary = new Dictionary<int, List<int>>();

        /// <summary>
        /// プリセット名称列の既定の幅
        /// </summary>
        int mDefaultPresetNameColumnWidth = 120;

        /// <summary>
        /// 検索名称列の既定の幅
        /// </summary>
        int mDefaultSearchNameColumnWidth = 120;

        #region コンストラクタ
        /// <summary>
        /// 売出品情報入力ダイアログを初期化する。
        /// </summary>
        /// <param name="projectPresetTable">プロジェクトのプリセットテーブル</param>
        /// <param name="importFilePath">開いたときに取り込むファイル (なければ null)</param>
        /// <param name="progress">進捗表示</param>
        public PresetTableDataEntryDialog(ProjectPresetTable projectPresetTable, string importFilePath, IProgress progress)
        {
            // Controls must exist before the constructor fills the combo boxes and sets label
            // visibility below.
            this.InitializeComponent();
            this.InitializeWindowPosition();

            this.mProjectPresetTable = projectPresetTable;
            this.mPresetTable = projectPresetTable.GetPresetTable();
            this.mProject = projectPresetTable.ProjectFinder.Project;
            this.mImportFilePass = importFilePath;
            this.mProgress = progress;
            this.mImeMode = ImeMode.Off;
            this.mGridSortOrder = SortOrder.None;
            this.mUserRowHeights = new Dictionary<DataRow, int>();
            // Read once here; the RecordCountMax property only returns this cached value.
            this.mRecordCountMax = this.mPresetTable.RecordCountMax;

            this.mDataSetPresetTableData = new DataSet();
            // The invariant locale keeps the DataSet's string comparison and sorting independent
            // of the user's regional settings.
            this.mDataSetPresetTableData.Locale = System.Globalization.CultureInfo.InvariantCulture;

            // 保存されている番号を表示用の名称に変換して編集する (保存時に PrepareToSave で番号に戻す)
            DataTable dataTable = this.mPresetTable.Data.Copy();
            // The conversions run on the copy, so mPresetTable.Data itself keeps the stored
            // numbers.
            this.ConvertPresetLayoutNumberToName(dataTable);
            this.ConvertContainMasterRegNoToName(dataTable);
            this.ConvertStoreTableNumberToName(dataTable);
            // Accepting changes marks the converted rows Unchanged, so the number-to-name
            // conversion is not recorded as a user edit.
            dataTable.AcceptChanges();
            // The setter moves the copy into the dataset and hooks TableNewRow on it.
            this.PresetTableDataTable = dataTable;
            if (this.mPresetTable.ImportErrorDictionary != null)
            {
                // The copy constructor copies only the key/value pairs, so each List<int> is the
                // same instance the preset table holds.
                this.mImportErrorDictionary = new Dictionary<int, List<int>>(this.mPresetTable.ImportErrorDictionary);
            }

            // 表示するレイアウト (先頭はすべてのレイアウト)
            this.comboBoxLayout.Items.Add(Strings.PresetTableAllLayout);
            // Sorting a new list leaves the finder's collection in its own order; Sort uses
            // ProjectPresetLayout's default comparer.
            List<ProjectPresetLayout> layouts = new List<ProjectPresetLayout>(projectPresetTable.ProjectFinder.PresetLayouts);
            layouts.Sort();
            foreach (ProjectPresetLayout layout in layouts)
            {
                this.comboBoxLayout.Items.Add(layout);
            }
            // Index 0 is a plain string, so CurrentView's "as ProjectPresetLayout" cast yields
            // null for the all-layouts choice.
            this.comboBoxLayout.SelectedIndex = 0;

            // 表示する納品先 (先頭はすべての納品先)
            this.comboBoxDeliveryDestination.Items.Add(new cmbStoreTableRecodeObject(Strings.PresetTableAllStoreTable, null));
            foreach (StringTableRecord record in this.StoreTableStrings.Values)
            {
                this.comboBoxDeliveryDestination.Items.Add(new cmbStoreTableRecodeObject(record.RegistrationNoAndDataString(0), record));
            }
            this.comboBoxDeliveryDestination.SelectedIndex = 0;
            // When the table does not use delivery destinations, both controls are hidden but stay
            // on the all-destinations entry.
            bool useDeliveryDestination = this.mPresetTable.IsUseDeliveryDestination;
            this.labelDeliveryDestination.Visible = useDeliveryDestination;
            this.comboBoxDeliveryDestination.Visible = useDeliveryDestination;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 入力画面モード (一覧/ページ) を取得または設定する。
        /// </summary>
        public PresetTableDataInputModes InputMode
        {
            get
            {
                // Page wins only when its button is checked; in every other case, including
                // neither checked, List is reported.
                return this.toolStripButtonPage.Checked ? PresetTableDataInputModes.Page : PresetTableDataInputModes.List;
            }
            set
            {
                // Both flags are set from the one value, which keeps the two buttons mutually
                // exclusive.
                this.toolStripButtonList.Checked = (value == PresetTableDataInputModes.List);
                this.toolStripButtonPage.Checked = (value == PresetTableDataInputModes.Page);
                // The search window may not have been created yet, so this is skipped until it
                // exists.
                if (this.mSearchWindow != null)
                {
                    // 検索は一覧モードでのみ使える
                    this.mSearchWindow.SearchEnabled = (value == PresetTableDataInputModes.List);
                }
            }
        }

        /// <summary>
        /// 編集中のプリセットテーブルデータ
        /// </summary>
        protected DataTable PresetTableDataTable
        {
            get
            {
                // Returns null before any table is set, and after the setter was given null.
                if (this.mDataSetPresetTableData == null || this.mDataSetPresetTableData.Tables.Count <= 0)
                {
                    return null;
                }
                return this.mDataSetPresetTableData.Tables[0];
            }
            set
            {
                DataTableCollection tables = this.mDataSetPresetTableData.Tables;
                // Handlers are removed from the outgoing tables so they stop calling this form's
                // TableNewRow handler.
                foreach (DataTable table in tables)
                {
                    table.TableNewRow -= new DataTableNewRowEventHandler(this.PresetTableDataTable_TableNewRow);
                }
                tables.Clear();
                if (value != null)
                {
                    // A DataTable can belong to only one DataSet, and adding it while it still
                    // belongs to another throws, so it is detached first.
                    if (value.DataSet != null)
                    {
                        value.DataSet.Tables.Remove(value);
                    }
                    tables.Add(value);
                    value.TableNewRow += new DataTableNewRowEventHandler(this.PresetTableDataTable_TableNewRow);
                }
                // Dropping the cached view makes the next CurrentView read build one over the new
                // table.
                this.mCurrentView = null;
                if (this.mUserRowHeights != null)
                {
                    // Saved heights are keyed by DataRow objects of the old table, which no longer
                    // appear in the grid.
                    this.mUserRowHeights.Clear();
                }
            }
        }

        /// <summary>
        /// 選択中のレイアウトと納品先で絞り込んだデータビュー
        /// </summary>
        protected DataView CurrentView
        {
            get
            {
                DataTable dataTable = this.PresetTableDataTable;
                if (dataTable == null)
                {
                    return null;
                }
                ProjectPresetLayout layout = this.comboBoxLayout.SelectedItem as ProjectPresetLayout;
                cmbStoreTableRecodeObject destination = this.comboBoxDeliveryDestination.SelectedItem as cmbStoreTableRecodeObject;
                StringTableRecord record = destination == null ? null : destination.Key;
                // 絞り込みが変わったときだけ作り直す
                if (this.mCurrentView == null || this.mCurrentView.Table != dataTable
                    || this.mCurrentView.RowFilter != this.GetViewRowFilter(layout, record))
                {
                    this.mCurrentView = this.GetLayoutView(dataTable, layout, record);
                }
                return this.mCurrentView;
            }
        }

        /// <summary>
        /// 登録されているレコード数
        /// </summary>
        protected int RecordCount
        {
            get
            {
                DataTable dataTable = this.PresetTableDataTable;
                if (dataTable == null)
                {
                    return 0;
                }
                // A fresh unfiltered view counts all current rows, whatever layout or destination
                // is selected.
                DataView dataView = new DataView(dataTable);
                // CurrentRows includes added, modified and unchanged rows but not deleted ones: 5
                // rows with one deleted and not yet accepted gives 4.
                dataView.RowStateFilter = DataViewRowState.CurrentRows;
                dataView.RowFilter = string.Empty;
                return dataView.Count;
            }
        }

        /// <summary>
        /// 登録できる最大レコード数 (0 以下なら無制限)
        /// </summary>
        protected int RecordCountMax
        {
            get { return this.mRecordCountMax; }
        }

        /// <summary>
        /// 一覧で行が選択されていれば編集できる。
        /// </summary>
        private bool IsEnabledEdit
        {
            get { return this.dataGridViewPresetTableData.SelectedRowsCount > 0; }
        }

        /// <summary>
        /// 切り取りできるかどうか (一覧モードのみ)
        /// </summary>
        private bool IsEnabledCut
        {
            // Cutting needs both list mode and a selection.
            get { return this.InputMode == PresetTableDataInputModes.List && this.IsEnabledEdit; }
        }

        /// <summary>
        /// コピーできるかどうか
        /// </summary>
        private bool IsEnabledCopy
        {
            get
            {
                switch (this.InputMode)
                {
                    case PresetTableDataInputModes.List:
                        return this.IsEnabledEdit;
                    case PresetTableDataInputModes.Page:
                        // In page mode a single selected cell is enough to copy.
                        return this.dataGridViewPresetTableData.SelectedCells.Count > 0;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// 貼り付けできるかどうか (クリップボードに文字列があるか)
        /// </summary>
        private bool IsEnabledPaste
        {
            // Enabled only when GetClipboard returns at least one entry.
            get { return DataGridViewPreset.GetClipboard().Count > 0; }
        }

        /// <summary>
        /// 削除できるかどうか
        /// </summary>
        private bool IsEnabledDelete
        {
            get { return this.IsEnabledCut; }
        }

        /// <summary>
        /// 選択されているセルを含む列 (列の順)
        /// </summary>
        private IList<DataGridViewColumn> SelectedColumns
        {
            get
            {
                List<DataGridViewColumn> result = new List<DataGridViewColumn>();
                foreach (DataGridViewCell cell in this.dataGridViewPresetTableData.SelectedCells)
                {
                    DataGridViewColumn column = this.dataGridViewPresetTableData.Columns[cell.ColumnIndex];
                    // Contains drops the repeats that come from several selected cells in one
                    // column.
                    if (!result.Contains(column))
                    {
                        result.Add(column);
                    }
                }
                // Ordered by Index, the position in Columns, not DisplayIndex: cells in columns 4,
                // 1 and 4 give [1, 4].
                result.Sort(delegate(DataGridViewColumn x, DataGridViewColumn y) { return x.Index - y.Index; });
                return result;
            }
        }
        #endregion

        #region フォームのイベント
        /// <summary>
        /// フォームが表示される前に、データをグリッドに表示し、指定されたファイルを取り込む。
        /// </summary>
        private void PresetTableDataEntryDialog_Load(object sender, EventArgs e)
        {
            try
            {
                this.mAlternativeToolTips = AlternativeToolTipOnToolStrip.CreateFromControl(this);
                // A cell cleared in the grid writes an empty string into the DataTable instead of
                // DBNull.
                this.dataGridViewPresetTableData.DefaultCellStyle.DataSourceNullValue = string.Empty;
                this.SetDataToGrid();
                // The import runs only after SetDataToGrid and only when a non-empty path was
                // passed to the constructor.
                if (!string.IsNullOrEmpty(this.mImportFilePass))
                {
                    this.LoadImportFile(this.mImportFilePass);
                }
            }
            catch (Exception ex)
            {
                // Any failure during loading is only reported, and the dialog stays open.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// フォームを閉じる前に、編集を確定し、変更があれば保存するかどうかを確認する。
        /// </summary>
        private void PresetTableDataEntryDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Another handler has already canceled the close, so nothing is saved or asked.
                if (e.Cancel)
                {
                    return;
                }
                // An open editor whose value fails validation keeps the form open.
                if (this.dataGridViewPresetTableData.EditingControl != null
                    && !this.dataGridViewPresetTableData.EndEditWithValidating())
                {
                    e.Cancel = true;
                    return;
                }
                this.SaveDisplayStatus();
                // Bounds are stored only in the Normal state, so maximized or minimized bounds do
                // not replace the restored ones; the state itself is always stored.
                if (this.WindowState == FormWindowState.Normal)
                {
                    Properties.Settings.Default.PresetTableDataWindowLocation = this.Location;
                    Properties.Settings.Default.PresetTableDataWindowSize = this.Size;
                }
                Properties.Settings.Default.PresetTableDataWindowState = this.WindowState;

                // With no changes, or when the owner is closing, the result is No and unsaved
                // edits are dropped without a prompt.
                if (!this.IsChanged || e.CloseReason == CloseReason.FormOwnerClosing)
                {
                    this.DialogResult = DialogResult.No;
                    return;
                }
                DialogResult result = MessageBox.Show(MessageString.SaveChangeToPresetTable, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                switch (result)
                {
                    case DialogResult.Yes:
                        // A failed save cancels the close, so the user's edits stay on screen.
                        if (this.Save())
                        {
                            this.DialogResult = DialogResult.Yes;
                        }
                        else
                        {
                            e.Cancel = true;
                        }
                        break;
                    case DialogResult.No:
                        this.DialogResult = DialogResult.No;
                        break;
                    // Cancel in the prompt keeps the dialog open.
                    default:
                        e.Cancel = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception thrown before e.Cancel is set lets the close continue after the
                // message.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Goes through FormClosing, which sets the final DialogResult or cancels the close.
            this.Close();
        }

        /// <summary>
        /// ヘルプボタン
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
