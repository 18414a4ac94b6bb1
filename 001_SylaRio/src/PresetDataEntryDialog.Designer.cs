using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Projects;
using SylaRio.Events;

namespace SylaRio
{
    partial class PresetDataEntryDialog
    {
        #region フィールド
        /// <summary>
        /// プロジェクト
        /// </summary>
        private Project mProject;

        /// <summary>
        /// 進捗表示
        /// </summary>
        private IProgress mProgress;

        /// <summary>
        /// 編集中のプリセット データ
        /// </summary>
        private ProjectPreset mProjectPreset;

        /// <summary>
        /// 編集中のプリセット データのレイアウト プリセット
        /// </summary>
        private LayoutPreset mLayoutPreset;

        /// <summary>
        /// プリセット データのデータセット
        /// </summary>
        private DataSet mDataSetPreset;

        /// <summary>
        /// 編集前の入力モード
        /// </summary>
        private ImeMode mImeMode;

        /// <summary>
        /// 表示データのソート順序
        /// </summary>
        private SortOrder mGridSortOrder;

        /// <summary>
        /// 表示データのソート列
        /// </summary>
        private int mGridSortColumnIndex;

        /// <summary>
        /// ユーザーが指定した行の高さ
        /// </summary>
        private Dictionary<DataRow, int> mUserRowHeights;

        /// <summary>
        /// 検索ウィンドウ
        /// </summary>
        private SearchWindow mSearchWindow;

        /// <summary>
        /// ツールストリップの代替ツールチップ
        /// </summary>
        private IList<AlternativeToolTipOnToolStrip> mAlternativeToolTips;

        /// <summary>
        /// バインディング ナビゲータに関連付けるデータ ビュー
        /// </summary>
        private DataView mCurrentView;

        /// <summary>
        /// プリセット データの変更フラグ
        /// </summary>
        private bool mPresetDataChanged;

        /// <summary>
        /// 最後に表示した件数
        /// </summary>
        private int mPreviousRecordCount;

        /// <summary>
        /// コンテナ マスタの文字列
        /// </summary>
        private Dictionary<int, string> mContainerMasterStrings;

        /// <summary>
        /// 直前に検索したバーコード
        /// </summary>
        private string mLastSearchBarcode;

        /// <summary>
        /// 編集開始時の検索名称
        /// </summary>
        private string mInitialSearchName;

        /// <summary>
        /// レイアウト名称 (カナ)
        /// </summary>
        private string mLayoutNameKana;

        /// <summary>
        /// このダイアログでレイアウトを作成したかどうか
        /// </summary>
        private bool mLayoutCreated;

        /// <summary>
        /// 行の高さを自動調整中かどうか
        /// </summary>
        private bool mAutoResizingRowHeight;

        /// <summary>
        /// CloseLayoutFormRequest イベント
        /// </summary>
        private EventHandler<CloseLayoutFormEventArgs> mCloseLayoutFormRequestHandler;

        /// <summary>
        /// LayoutCreated イベント
        /// </summary>
        private EventHandler mLayoutCreatedHandler;
        #endregion

        /// <summary>
        /// レイアウトが作成された時に発生します。
        /// </summary>
        public event EventHandler LayoutCreated
        {
            add { this.mLayoutCreatedHandler += value; }
            remove { this.mLayoutCreatedHandler -= value; }
        }

        /// <summary>
        /// データの取り込みを始めます (データの取込ボタンと同じ。データ > 外部データの取り込み)。
        /// </summary>
        internal void StartImport()
        {
            this.buttonImport_Click(this.buttonImport, EventArgs.Empty);
        }

        /// <summary>
        /// プロジェクトのテーブルの番号
        /// </summary>
        protected enum TableSummaryTables
        {
            /// <summary>
            /// コンテナ マスタ (文字列テーブル)
            /// </summary>
            StringContainer = 94,
        }

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// コントロールを作成し、配置して、イベントハンドラを結び付けます。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStripPreset = new ToolStrip();
            this.toolStripButtonList = new ToolStripButton();
            this.toolStripButtonPage = new ToolStripButton();
            this.toolStripLabelDataCount = new ToolStripLabel();
            this.labelTemplate = new Label();
            this.comboBoxTemplate = new ComboBox();
            this.buttonTemplate = new Button();
            this.dataGridViewPresetData = new DataGridViewPreset();
            this.contextMenuPreset = new ContextMenuStrip(this.components);
            this.toolStripMenuItemCut = new ToolStripMenuItem();
            this.toolStripMenuItemCopy = new ToolStripMenuItem();
            this.toolStripMenuItemPaste = new ToolStripMenuItem();
            this.toolStripMenuItemDelete = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripMenuItemWordWrap = new ToolStripMenuItem();
            this.bindingSource = new BindingSource(this.components);
            this.panelNavigator = new Panel();
            this.bindingNavigator = new BindingNavigator(true);
            this.groupBoxEdit = new GroupBox();
            this.buttonCut = new Button();
            this.buttonCopy = new Button();
            this.buttonPaste = new Button();
            this.buttonDelete = new Button();
            this.buttonSearch = new Button();
            this.buttonImport = new Button();
            this.buttonExport = new Button();
            this.buttonPreview = new Button();
            this.buttonHelp = new Button();
            this.checkBoxChangeOnly = new CheckBox();
            this.checkBoxCommandOutput = new CheckBox();
            this.buttonCreateLayout = new Button();
            this.buttonClose = new Button();
            this.toolStripPreset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPresetData)).BeginInit();
            this.contextMenuPreset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.panelNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).BeginInit();
            this.groupBoxEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripPreset
            // 
            this.toolStripPreset.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonList,
            this.toolStripButtonPage,
            this.toolStripLabelDataCount});
            this.toolStripPreset.Name = "toolStripPreset";
            this.toolStripButtonList.Name = "toolStripButtonList";
            this.toolStripButtonList.Text = "toolStripButtonList";
            this.toolStripButtonList.Click += new EventHandler(this.toolStripButtonList_Click);
            this.toolStripButtonPage.Name = "toolStripButtonPage";
            this.toolStripButtonPage.Text = "toolStripButtonPage";
            this.toolStripButtonPage.Click += new EventHandler(this.toolStripButtonPage_Click);
            this.toolStripLabelDataCount.Alignment = ToolStripItemAlignment.Right;
            this.toolStripLabelDataCount.Name = "toolStripLabelDataCount";
            // 
            // labelTemplate / comboBoxTemplate / buttonTemplate
            // 
            this.labelTemplate.AutoSize = true;
            this.labelTemplate.Location = new System.Drawing.Point(12, 35);
            this.labelTemplate.Name = "labelTemplate";
            this.labelTemplate.Text = "labelTemplate";
            this.comboBoxTemplate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTemplate.Location = new System.Drawing.Point(150, 32);
            this.comboBoxTemplate.Name = "comboBoxTemplate";
            this.comboBoxTemplate.Size = new System.Drawing.Size(300, 20);
            this.comboBoxTemplate.TabIndex = 1;
            this.comboBoxTemplate.SelectionChangeCommitted += new EventHandler(this.comboBoxTemplate_SelectionChangeCommitted);
            this.buttonTemplate.Location = new System.Drawing.Point(460, 30);
            this.buttonTemplate.Name = "buttonTemplate";
            this.buttonTemplate.Size = new System.Drawing.Size(120, 25);
            this.buttonTemplate.TabIndex = 2;
            this.buttonTemplate.Text = "buttonTemplate";
            this.buttonTemplate.UseVisualStyleBackColor = true;
            this.buttonTemplate.Click += new EventHandler(this.buttonTemplate_Click);
            // 
            // dataGridViewPresetData
            // 
            this.dataGridViewPresetData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewPresetData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPresetData.ContextMenuStrip = this.contextMenuPreset;
            this.dataGridViewPresetData.Location = new System.Drawing.Point(12, 62);
            this.dataGridViewPresetData.Name = "dataGridViewPresetData";
            this.dataGridViewPresetData.RowHeadersWidth = 60;
            this.dataGridViewPresetData.Size = new System.Drawing.Size(798, 458);
            this.dataGridViewPresetData.TabIndex = 3;
            this.dataGridViewPresetData.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewPresetData_CellEndEdit);
            this.dataGridViewPresetData.CellEnter += new DataGridViewCellEventHandler(this.dataGridViewPresetData_CellEnter);
            this.dataGridViewPresetData.CellLeave += new DataGridViewCellEventHandler(this.dataGridViewPresetData_CellLeave);
            this.dataGridViewPresetData.CellPainting += new DataGridViewCellPaintingEventHandler(this.dataGridViewPresetData_CellPainting);
            this.dataGridViewPresetData.CellValidated += new DataGridViewCellEventHandler(this.dataGridViewPresetData_CellValidated);
            this.dataGridViewPresetData.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridViewPresetData_CellValidating);
            this.dataGridViewPresetData.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridViewPresetData_ColumnHeaderMouseClick);
            this.dataGridViewPresetData.ColumnWidthChanged += new DataGridViewColumnEventHandler(this.dataGridViewPresetData_ColumnWidthChanged);
            this.dataGridViewPresetData.DataError += new DataGridViewDataErrorEventHandler(this.dataGridViewPresetData_DataError);
            this.dataGridViewPresetData.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataGridViewPresetData_EditingControlShowing);
            this.dataGridViewPresetData.RowHeightChanged += new DataGridViewRowEventHandler(this.dataGridViewPresetData_RowHeightChanged);
            this.dataGridViewPresetData.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.dataGridViewPresetData_RowPostPaint);
            this.dataGridViewPresetData.RowStateChanged += new DataGridViewRowStateChangedEventHandler(this.dataGridViewPresetData_RowStateChanged);
            this.dataGridViewPresetData.SelectionChanged += new EventHandler(this.dataGridViewPresetData_SelectionChanged);
            // 
            // contextMenuPreset
            // 
            this.contextMenuPreset.Items.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemCut,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemPaste,
            this.toolStripMenuItemDelete,
            this.toolStripSeparator1,
            this.toolStripMenuItemWordWrap});
            this.contextMenuPreset.Name = "contextMenuPreset";
            this.contextMenuPreset.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuPreset_Opening);
            this.toolStripMenuItemCut.Name = "toolStripMenuItemCut";
            this.toolStripMenuItemCut.Text = "toolStripMenuItemCut";
            this.toolStripMenuItemCut.Click += new EventHandler(this.toolStripMenuItemCut_Click);
            this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            this.toolStripMenuItemCopy.Text = "toolStripMenuItemCopy";
            this.toolStripMenuItemCopy.Click += new EventHandler(this.toolStripMenuItemCopy_Click);
            this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            this.toolStripMenuItemPaste.Text = "toolStripMenuItemPaste";
            this.toolStripMenuItemPaste.Click += new EventHandler(this.toolStripMenuItemPaste_Click);
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            this.toolStripMenuItemDelete.Text = "toolStripMenuItemDelete";
            this.toolStripMenuItemDelete.Click += new EventHandler(this.toolStripMenuItemDelete_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripMenuItemWordWrap.Name = "toolStripMenuItemWordWrap";
            this.toolStripMenuItemWordWrap.Text = "toolStripMenuItemWordWrap";
            this.toolStripMenuItemWordWrap.Click += new EventHandler(this.toolStripMenuItemWordWrap_Click);
            // 
            // bindingSource
            // 
            this.bindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.bindingSource_ListChanged);
            this.bindingSource.PositionChanged += new EventHandler(this.bindingSource_PositionChanged);
            // 
            // panelNavigator / bindingNavigator (ページ表示で使う)
            // 
            this.panelNavigator.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.panelNavigator.Controls.Add(this.bindingNavigator);
            this.panelNavigator.Location = new System.Drawing.Point(12, 530);
            this.panelNavigator.Name = "panelNavigator";
            this.panelNavigator.Size = new System.Drawing.Size(420, 58);
            this.panelNavigator.TabIndex = 4;
            this.panelNavigator.Visible = false;
            this.bindingNavigator.BindingSource = this.bindingSource;
            this.bindingNavigator.Dock = DockStyle.Fill;
            this.bindingNavigator.Name = "bindingNavigator";
            // 
            // groupBoxEdit (一覧表示で使う)
            // 
            this.groupBoxEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.groupBoxEdit.Location = new System.Drawing.Point(12, 530);
            this.groupBoxEdit.Name = "groupBoxEdit";
            this.groupBoxEdit.Size = new System.Drawing.Size(420, 58);
            this.groupBoxEdit.TabIndex = 5;
            this.groupBoxEdit.TabStop = false;
            this.groupBoxEdit.Text = "groupBoxEdit";
            Button[] editButtons = new Button[] { this.buttonCut, this.buttonCopy, this.buttonPaste, this.buttonDelete };
            string[] editButtonNames = new string[] { "buttonCut", "buttonCopy", "buttonPaste", "buttonDelete" };
            for (int i = 0; i < editButtons.Length; i++)
            {
                editButtons[i].Location = new System.Drawing.Point(8 + i * 102, 22);
                editButtons[i].Name = editButtonNames[i];
                editButtons[i].Size = new System.Drawing.Size(96, 25);
                editButtons[i].TabIndex = i;
                editButtons[i].Text = editButtonNames[i];
                editButtons[i].UseVisualStyleBackColor = true;
                editButtons[i].Click += new EventHandler(this.buttonEdit_Click);
            }
            this.groupBoxEdit.Controls.AddRange(editButtons);
            // 
            // 右側のボタン
            // 
            Button[] rightButtons = new Button[] { this.buttonSearch, this.buttonImport, this.buttonExport, this.buttonPreview, this.buttonHelp };
            string[] rightButtonNames = new string[] { "buttonSearch", "buttonImport", "buttonExport", "buttonPreview", "buttonHelp" };
            for (int i = 0; i < rightButtons.Length; i++)
            {
                rightButtons[i].Anchor = AnchorStyles.Top | AnchorStyles.Right;
                rightButtons[i].Location = new System.Drawing.Point(822, 62 + i * 32);
                rightButtons[i].Name = rightButtonNames[i];
                rightButtons[i].Size = new System.Drawing.Size(150, 25);
                rightButtons[i].TabIndex = 6 + i;
                rightButtons[i].Text = rightButtonNames[i];
                rightButtons[i].UseVisualStyleBackColor = true;
            }
            this.buttonSearch.Click += new EventHandler(this.buttonSearch_Click);
            this.buttonImport.Click += new EventHandler(this.buttonImport_Click);
            this.buttonExport.Click += new EventHandler(this.buttonExport_Click);
            this.buttonPreview.Click += new EventHandler(this.buttonPreview_Click);
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            // 
            // checkBoxChangeOnly / checkBoxCommandOutput / buttonCreateLayout / buttonClose
            // (fixed width: an auto-sized box anchored right grows to the left, over the grid)
            // 
            this.checkBoxChangeOnly.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.checkBoxChangeOnly.Location = new System.Drawing.Point(822, 420);
            this.checkBoxChangeOnly.Size = new System.Drawing.Size(150, 24);
            this.checkBoxChangeOnly.Name = "checkBoxChangeOnly";
            this.checkBoxChangeOnly.TabIndex = 11;
            this.checkBoxChangeOnly.Text = "checkBoxChangeOnly";
            this.checkBoxCommandOutput.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.checkBoxCommandOutput.Location = new System.Drawing.Point(822, 446);
            this.checkBoxCommandOutput.Size = new System.Drawing.Size(150, 24);
            this.checkBoxCommandOutput.Name = "checkBoxCommandOutput";
            this.checkBoxCommandOutput.TabIndex = 12;
            this.checkBoxCommandOutput.Text = "checkBoxCommandOutput";
            this.buttonCreateLayout.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCreateLayout.Location = new System.Drawing.Point(822, 480);
            this.buttonCreateLayout.Name = "buttonCreateLayout";
            this.buttonCreateLayout.Size = new System.Drawing.Size(150, 25);
            this.buttonCreateLayout.TabIndex = 13;
            this.buttonCreateLayout.Text = "buttonCreateLayout";
            this.buttonCreateLayout.UseVisualStyleBackColor = true;
            this.buttonCreateLayout.Click += new EventHandler(this.buttonCreateLayout_Click);
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(822, 555);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(150, 25);
            this.buttonClose.TabIndex = 14;
            this.buttonClose.Text = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // PresetDataEntryDialog
            // 
            this.ClientSize = new System.Drawing.Size(984, 600);
            this.Controls.Add(this.dataGridViewPresetData);
            this.Controls.Add(this.labelTemplate);
            this.Controls.Add(this.comboBoxTemplate);
            this.Controls.Add(this.buttonTemplate);
            this.Controls.Add(this.panelNavigator);
            this.Controls.Add(this.groupBoxEdit);
            this.Controls.AddRange(rightButtons);
            this.Controls.Add(this.checkBoxChangeOnly);
            this.Controls.Add(this.checkBoxCommandOutput);
            this.Controls.Add(this.buttonCreateLayout);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.toolStripPreset);
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "PresetDataEntryDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "PresetDataEntryDialog";
            this.Activated += new EventHandler(this.PresetDataEntryDialog_Activated);
            this.FormClosing += new FormClosingEventHandler(this.PresetDataEntryDialog_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.PresetDataEntryDialog_FormClosed);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.PresetDataEntryDialog_HelpButtonClicked);
            this.Load += new EventHandler(this.PresetDataEntryDialog_Load);
            this.SystemColorsChanged += new EventHandler(this.PresetDataEntryDialog_SystemColorsChanged);
            this.HelpRequested += new HelpEventHandler(this.PresetDataEntryDialog_HelpRequested);
            this.KeyDown += new KeyEventHandler(this.PresetDataEntryDialog_KeyDown);
            this.Move += new EventHandler(this.PresetDataEntryDialog_Move);
            this.Resize += new EventHandler(this.PresetDataEntryDialog_Resize);
            this.toolStripPreset.ResumeLayout(false);
            this.toolStripPreset.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPresetData)).EndInit();
            this.contextMenuPreset.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigator)).EndInit();
            this.panelNavigator.ResumeLayout(false);
            this.panelNavigator.PerformLayout();
            this.groupBoxEdit.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private ToolStrip toolStripPreset;
        private ToolStripButton toolStripButtonList;
        private ToolStripButton toolStripButtonPage;
        private ToolStripLabel toolStripLabelDataCount;
        private Label labelTemplate;
        private ComboBox comboBoxTemplate;
        private Button buttonTemplate;
        private DataGridViewPreset dataGridViewPresetData;
        private ContextMenuStrip contextMenuPreset;
        private ToolStripMenuItem toolStripMenuItemCut;
        private ToolStripMenuItem toolStripMenuItemCopy;
        private ToolStripMenuItem toolStripMenuItemPaste;
        private ToolStripMenuItem toolStripMenuItemDelete;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItemWordWrap;
        private BindingSource bindingSource;
        private Panel panelNavigator;
        private BindingNavigator bindingNavigator;
        private GroupBox groupBoxEdit;
        private Button buttonCut;
        private Button buttonCopy;
        private Button buttonPaste;
        private Button buttonDelete;
        private Button buttonSearch;
        private Button buttonImport;
        private Button buttonExport;
        private Button buttonPreview;
        private Button buttonHelp;
        private CheckBox checkBoxChangeOnly;
        private CheckBox checkBoxCommandOutput;
        private Button buttonCreateLayout;
        private Button buttonClose;
    }
}
