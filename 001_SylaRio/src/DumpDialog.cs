/*
 * A modal dialog that lets the user preview or test-print either all items or only the selected
 * items of a project, where the items are either layouts or preset-table rows. Each constructor
 * fills one pair of lists and leaves the other pair null, and the handlers branch on which lists
 * are present. On load, the radio button texts are formatted from their resource strings, the
 * printer list is filled, and the buttons are enabled from the input device's function info.
 * Preview and print collect the chosen set. Layouts take priority over preset rows, and preset
 * rows must pass CheckPresetData before a PreviewWindow or DumpPrintingDialog opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using LorveVelEmu;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Help;
using DalleTro.Projects;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
    /// <summary>コマンド出力互換性確認ダイアログクラス。</summary>
    public class DumpDialog : Form
    {
        #region フィールドの定義...

        /// <summary>コンポーネント。</summary>
        private System.ComponentModel.IContainer components;

        /// <summary>プリンタコンボボックス。</summary>
        private ComboBox comboBoxPrinters;

        /// <summary>プリンターラベル。</summary>
        private Label labelPrinter;

        /// <summary>出力対象グループボックス。</summary>
        private GroupBox groupBoxOutputTarget;

        /// <summary>「選択データ」ラジオボタン。</summary>
        private RadioButton radioButtonSelected;

        /// <summary>「すべて」ラジオボタン。</summary>
        private RadioButton radioButtonAll;

        /// <summary>「閉じる」ボタン。</summary>
        private Button buttonClose;

        /// <summary>「印刷確認」ボタン。</summary>
        private Button buttonPrint;

        /// <summary>「プレビュー」ボタン。</summary>
        private Button buttonPreview;

        /// <summary>プロジェクト。</summary>
        private Project mProject;

        /// <summary>すべてのレイアウト一覧。</summary>
        private IList<ProjectLayout> mAllLayouts;

        /// <summary>選択レイアウト一覧。</summary>
        private IList<ProjectLayout> mSelectedLayouts;

        /// <summary>すべてのプリセットデータ一覧。</summary>
        private IList<DataRow> mAllPresetData;

        /// <summary>選択プリセットデータ一覧。</summary>
        private IList<DataRow> mSelectedPresetData;

        /// <summary>制限オブジェクト。</summary>
        private Object mLimitedObject;

        #endregion

        #region リソース管理...

        /// <summary>
        /// 使用しているすべてのリソースを解放します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            // The container is null when the designer registered no components, so it is disposed
            // only during an explicit dispose that also has one.
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Windows フォーム デザイナで生成されたコードです。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DumpDialog));
            this.comboBoxPrinters = new System.Windows.Forms.ComboBox();
            this.labelPrinter = new System.Windows.Forms.Label();
            this.groupBoxOutputTarget = new System.Windows.Forms.GroupBox();
            this.radioButtonSelected = new System.Windows.Forms.RadioButton();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.buttonPreview = new System.Windows.Forms.Button();
            this.groupBoxOutputTarget.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxPrinters
            // 
            this.comboBoxPrinters.AccessibleDescription = null;
            this.comboBoxPrinters.AccessibleName = null;
            resources.ApplyResources(this.comboBoxPrinters, "comboBoxPrinters");
            this.comboBoxPrinters.BackgroundImage = null;
            this.comboBoxPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrinters.Font = null;
            this.comboBoxPrinters.FormattingEnabled = true;
            this.comboBoxPrinters.Name = "comboBoxPrinters";
            this.comboBoxPrinters.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrinters_SelectionChangeCommitted);
            // 
            // labelPrinter
            // 
            this.labelPrinter.AccessibleDescription = null;
            this.labelPrinter.AccessibleName = null;
            resources.ApplyResources(this.labelPrinter, "labelPrinter");
            this.labelPrinter.Font = null;
            this.labelPrinter.Name = "labelPrinter";
            // 
            // groupBoxOutputTarget
            // 
            this.groupBoxOutputTarget.AccessibleDescription = null;
            this.groupBoxOutputTarget.AccessibleName = null;
            resources.ApplyResources(this.groupBoxOutputTarget, "groupBoxOutputTarget");
            this.groupBoxOutputTarget.BackgroundImage = null;
            this.groupBoxOutputTarget.Controls.Add(this.radioButtonSelected);
            this.groupBoxOutputTarget.Controls.Add(this.radioButtonAll);
            this.groupBoxOutputTarget.Font = null;
            this.groupBoxOutputTarget.Name = "groupBoxOutputTarget";
            this.groupBoxOutputTarget.TabStop = false;
            // 
            // radioButtonSelected
            // 
            this.radioButtonSelected.AccessibleDescription = null;
            this.radioButtonSelected.AccessibleName = null;
            resources.ApplyResources(this.radioButtonSelected, "radioButtonSelected");
            this.radioButtonSelected.BackgroundImage = null;
            this.radioButtonSelected.Font = null;
            this.radioButtonSelected.Name = "radioButtonSelected";
            this.radioButtonSelected.UseVisualStyleBackColor = true;
            // 
            // radioButtonAll
            // 
            this.radioButtonAll.AccessibleDescription = null;
            this.radioButtonAll.AccessibleName = null;
            resources.ApplyResources(this.radioButtonAll, "radioButtonAll");
            this.radioButtonAll.BackgroundImage = null;
            this.radioButtonAll.Checked = true;
            this.radioButtonAll.Font = null;
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.TabStop = true;
            this.radioButtonAll.UseVisualStyleBackColor = true;
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleDescription = null;
            this.buttonClose.AccessibleName = null;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.BackgroundImage = null;
            this.buttonClose.CausesValidation = false;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Font = null;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonPrint
            // 
            this.buttonPrint.AccessibleDescription = null;
            this.buttonPrint.AccessibleName = null;
            resources.ApplyResources(this.buttonPrint, "buttonPrint");
            this.buttonPrint.BackgroundImage = null;
            this.buttonPrint.Font = null;
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // buttonPreview
            // 
            this.buttonPreview.AccessibleDescription = null;
            this.buttonPreview.AccessibleName = null;
            resources.ApplyResources(this.buttonPreview, "buttonPreview");
            this.buttonPreview.BackgroundImage = null;
            this.buttonPreview.Font = null;
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.UseVisualStyleBackColor = true;
            this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
            // 
            // DumpDialog
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.comboBoxPrinters);
            this.Controls.Add(this.labelPrinter);
            this.Controls.Add(this.groupBoxOutputTarget);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.buttonPreview);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DumpDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DumpDialog_Load);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.DumpDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.DumpDialog_HelpRequested);
            this.groupBoxOutputTarget.ResumeLayout(false);
            this.groupBoxOutputTarget.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region パブリックメソッド...

        /// <summary>
        /// コマンド出力互換性確認ダイアログクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="project">プロジェクト。</param>
        /// <param name="allLayouts">すべてのレイアウト一覧。</param>
        /// <param name="selectedLayouts">選択レイアウト一覧。</param>
        public DumpDialog(Project project, IList<ProjectLayout> allLayouts, IList<ProjectLayout> selectedLayouts)
        {
            // Layout mode: the preset-data fields stay null, and a null limit object means no
            // suffix is appended to the "all" radio text on load.
            this.InitializeComponent();
            this.mProject = project;
            this.mAllLayouts = allLayouts;
            this.mSelectedLayouts = selectedLayouts;
            this.mLimitedObject = null;
        }

        /// <summary>
        /// コマンド出力互換性確認ダイアログクラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="project">プロジェクト。</param>
        /// <param name="allPresetData">すべてのプリセットデータ一覧。</param>
        /// <param name="selectedPresetData">選択プリセットデータ一覧</param>
        /// <param name="limitedObject">制限オブジェクト。</param>
        public DumpDialog(Project project, IList<DataRow> allPresetData, IList<DataRow> selectedPresetData, Object limitedObject)
        {
            // Preset mode: the layout fields stay null. CheckPresetData looks rows up in
            // allPresetData, so this constructor must be used whenever preset rows are checked.
            this.InitializeComponent();
            this.mProject = project;
            this.mAllPresetData = allPresetData;
            this.mSelectedPresetData = selectedPresetData;
            this.mLimitedObject = limitedObject;
        }

        /// <summary>
        /// プレビュー使用可否を取得します。
        /// </summary>
        private bool PreviewEnabled
        {
            // Every link up to InputDeviceInfo is null-checked, but FunctionInfo is read without a
            // check. Any null link disables preview.
            get { return (mProject != null && mProject.LayoutSettings != null && mProject.LayoutSettings.InputDeviceInfo != null && mProject.LayoutSettings.InputDeviceInfo.FunctionInfo.IsAvailablePreview); }
        }

        /// <summary>
        /// テスト印刷使用可否を取得します。
        /// </summary>
        private bool TestPrintEnabled
        {
            // A maximum sheet count of zero or less means the device has no test printing. That
            // disables both the printer list in SetPrinters and the print button.
            get { return (mProject != null && mProject.LayoutSettings != null && mProject.LayoutSettings.InputDeviceInfo != null && mProject.LayoutSettings.InputDeviceInfo.FunctionInfo.TestPrintSheetCountMax > 0); }
        }
        #endregion

        #region イベントハンドラ...

        /// <summary>フォームロード時のイベントを処理します。</summary>
        private void DumpDialog_Load(object sender, EventArgs e)
        {
            try {
                // The resource text may hold a '|' that separates the base label from a format
                // string for the limit object. For example, "All|(max {0})" with a limit of 100
                // becomes "All(max 100)". Split always returns at least one element.
                string[] strs = this.radioButtonAll.Text.Split('|');
                if (strs.Length >= 1) {
                    this.radioButtonAll.Text = strs[0];
                }
                // The suffix is added only when both a format part and a limit object exist, so in
                // layout mode the label is just the part before '|'.
                if (strs.Length >= 2 && mLimitedObject != null) {
                    this.radioButtonAll.Text += string.Format(CultureInfo.InvariantCulture, strs[1], mLimitedObject);
                }

                // Only one of the two selected lists is non-null per constructor, so n is the
                // count for the active mode. For example, 3 selected layouts give n = 3, which
                // fills the {0} placeholder of the "selected" label.
                Int32 n = 0;
                if (mSelectedLayouts != null) {
                    n += mSelectedLayouts.Count;
                }
                if (mSelectedPresetData != null) {
                    n += mSelectedPresetData.Count;
                }
                string str = string.Format(CultureInfo.InvariantCulture, this.radioButtonSelected.Text, n);
                this.radioButtonSelected.Text = str;
                // With nothing selected, the dialog is forced to "all" and the "selected" option
                // is disabled, so the handlers never run with an empty selection by choice.
                if (n <= 0) {
                    this.radioButtonAll.Checked = true;
                    this.radioButtonSelected.Checked = false;
                    this.radioButtonSelected.Enabled = false;
                }

                // The inner try keeps a printer enumeration failure from skipping the button
                // updates below. The error is shown and the cursor is restored in finally.
                Cursor cursor = Cursor.Current;
                try {
                    Cursor.Current = Cursors.WaitCursor;
                    this.SetPrinters();
                }
                catch (Exception ex) {
                    MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally {
                    Cursor.Current = cursor;
                }

                this.buttonPreview.Enabled = this.PreviewEnabled;
                // Printing also needs a printer entry. When the list is empty or disabled,
                // SelectedIndex is -1 and the button stays off.
                this.buttonPrint.Enabled = (this.TestPrintEnabled && this.comboBoxPrinters.SelectedIndex >= 0);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>プリンタコンボボックス変更時のイベントを処理します。</summary>
        private void comboBoxPrinters_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try {
                // Re-evaluated when the user commits a new printer choice, using the same rule as
                // on load.
                this.buttonPrint.Enabled = (this.TestPrintEnabled && this.comboBoxPrinters.SelectedIndex >= 0);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>「プレビュー」ボタンクリック時のイベントを処理します。</summary>
        private void buttonPreview_Click(object sender, EventArgs e)
        {
            try {
                PreviewWindow window;

                Cursor cursor = Cursor.Current;
                try {
                    Cursor.Current = Cursors.WaitCursor;

                    // Both lists start empty, so the Count checks below fall through to a null
                    // window when neither radio button is checked or the active lists are null.
                    List<PreviewLayout> layouts = new List<PreviewLayout>();
                    List<DataRow> presetData = new List<DataRow>();
                    if (this.radioButtonAll.Checked) {
                        if (mAllLayouts != null) {
                            layouts = this.GetPreviewLayout(mAllLayouts);
                        }
                        if (mAllPresetData != null) {
                            presetData.AddRange(mAllPresetData);
                        }
                    }
                    else if (this.radioButtonSelected.Checked) {
                        if (mSelectedLayouts != null) {
                            layouts = this.GetPreviewLayout(mSelectedLayouts);
                        }
                        if (mSelectedPresetData != null) {
                            presetData.AddRange(mSelectedPresetData);
                        }
                    }
                    // Layouts win over preset rows. Because each constructor fills only one kind,
                    // at most one branch has data in practice.
                    if (layouts.Count > 0) {
                        // mProject is dereferenced here without a null check.
                        // SelectMultipleLayoutValue is passed through to the preview window.
                        window = new PreviewWindow(layouts, LayoutItem.EditMode.DumpPreview, mProject.SelectMultipleLayoutValue);
                    }
                    else if (presetData.Count > 0) {
                        // CheckPresetData shows its own warning and error list when it fails. The
                        // window then stays null and nothing more is shown.
                        if (this.CheckPresetData(presetData) && mProject.PresetTable != null && mProject.PresetTable.PresetTableReference != null) {
                            window = new PreviewWindow(mProject.PresetTable.PresetTableReference, presetData, LayoutItem.EditMode.DumpPreview, 0);
                        }
                        else {
                            window = null;
                        }
                    }
                    else {
                        window = null;
                    }
                }
                finally {
                    Cursor.Current = cursor;
                }

                // The cursor has already been restored by this point, so the wait cursor is not
                // held while the modal preview is open. The using block disposes the window after
                // it closes.
                if (window != null) {
                    using (window) {
                        window.ShowInTaskbar = false;
                        window.MinimizeBox = false;
                        window.StartPosition = FormStartPosition.CenterParent;
                        window.ShowDialog();
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>「印刷確認」ボタンクリック時のイベントを処理します。</summary>
        private void buttonPrint_Click(object sender, EventArgs e)
        {
            try {
                // SelectedItem is null when no printer is selected, so the cast yields null and
                // the handler returns without any message.
                string printerName = this.comboBoxPrinters.SelectedItem as string;
                if (string.IsNullOrEmpty(printerName)) {
                    return;
                }

                DumpPrintingDialog dialog;

                Cursor cursor = Cursor.Current;
                try {
                    Cursor.Current = Cursors.WaitCursor;

                    List<ProjectLayout> layouts = new List<ProjectLayout>();
                    List<DataRow> presetData = new List<DataRow>();
                    if (this.radioButtonAll.Checked) {
                        if (mAllLayouts != null) {
                            layouts.AddRange(mAllLayouts);
                        }
                        if (mAllPresetData != null) {
                            presetData.AddRange(mAllPresetData);
                        }
                    }
                    else if (this.radioButtonSelected.Checked) {
                        if (mSelectedLayouts != null) {
                            layouts.AddRange(mSelectedLayouts);
                        }
                        if (mSelectedPresetData != null) {
                            presetData.AddRange(mSelectedPresetData);
                        }
                    }
                    if (layouts.Count > 0) {
                        // Unlike preview, the print dialog receives the ProjectLayout list
                        // directly, without wrapping each layout in a PreviewLayout.
                        dialog = new DumpPrintingDialog(layouts, printerName);
                    }
                    else if (presetData.Count > 0) {
                        if (this.CheckPresetData(presetData) && mProject.PresetTable != null && mProject.PresetTable.PresetTableReference != null) {
                            dialog = new DumpPrintingDialog(mProject.PresetTable.PresetTableReference, presetData, printerName);
                        }
                        else {
                            dialog = null;
                        }
                    }
                    else {
                        dialog = null;
                    }
                }
                finally {
                    Cursor.Current = cursor;
                }

                if (dialog != null) {
                    using (dialog) {
                        DialogResult result = dialog.ShowDialog();

                        // A Cancel result means the user stopped printing. Any other result reads
                        // ErrorTable, and a grid is shown only when that table has at least one
                        // row.
                        if (result == DialogResult.Cancel) {
                            MessageBox.Show(MessageString.DumpPrintingCanceled, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else {
                            DataTable table = dialog.ErrorTable;
                            if (table.Rows.Count > 0) {
                                using (MessageGridDialog error = new MessageGridDialog()) {
                                    error.Text = this.Text;
                                    error.DataSource = table;
                                    error.RowHeadersVisible = true;
                                    error.ShowDialog();
                                }
                            }
                        }
                        // The printer name is saved after either outcome, so SetPrinters
                        // preselects it the next time the dialog opens.
                        Settings.Default.LastOutputPrinterName = printerName;
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>「ヘルプ」ボタンクリック時のイベントを処理します。</summary>
        private void DumpDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try {
                // Cancelling the event suppresses the default help-cursor mode of the caption help
                // button and opens the help page directly.
                e.Cancel = true;
                this.ShowHelp();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>「ヘルプ」キー押下時のイベントを処理します。</summary>
        private void DumpDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try {
                // Marking the event handled stops it from bubbling to the parent form, which would
                // otherwise also show help.
                hlpevent.Handled = true;
                this.ShowHelp();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region プライベートメソッド...

        /// <summary>プリンタリストを設定します。</summary>
        private void SetPrinters()
        {
            // When test printing is unavailable, the list is left empty and disabled, which in
            // turn keeps the print button disabled.
            if (this.TestPrintEnabled) {
                this.comboBoxPrinters.Enabled = true;
                ComboBox.ObjectCollection items = this.comboBoxPrinters.Items;

                // Only the printers returned by PrinterDriver are offered. They are appended to
                // whatever the combo box already holds.
                System.Collections.Specialized.StringCollection list = PrinterDriver.GetInstalledTelriviaPrinters();
                foreach (string name in list) {
                    items.Add(name);
                }

                string s = Settings.Default.LastOutputPrinterName;
                // The last used printer is restored only if it is still among the listed names.
                // Otherwise the first entry is selected below, and with no entries the index stays
                // -1.
                if (!string.IsNullOrEmpty(s) && comboBoxPrinters.Items.Contains(s)) {
                    this.comboBoxPrinters.SelectedItem = s;
                }
                if (this.comboBoxPrinters.SelectedIndex < 0 && items.Count > 0) {
                    this.comboBoxPrinters.SelectedIndex = 0;
                }
            }
            else {
                this.comboBoxPrinters.Enabled = false;
            }
        }

        /// <summary>プリセットデータが正しいかどうか検査します。</summary>
        protected bool CheckPresetData(IList<DataRow> presetData)
        {
            // A missing preset table returns false without any message. The callers also check
            // PresetTableReference before using it.
            PresetTable presetTable = (mProject.PresetTable == null) ? null : mProject.PresetTable.PresetTableReference;
            if (presetTable == null) {
                return false;
            }

            // Rows are keyed by their position in mAllPresetData, so a row not found there is
            // silently left out. For example, selected rows at positions 2 and 5 give keys 2 and
            // 5. This step needs mAllPresetData to be non-null.
            Dictionary<int, DataRow> rows = new Dictionary<int, DataRow>();
            foreach (DataRow row in presetData) {
                Int32 index = this.mAllPresetData.IndexOf(row);
                if (index >= 0) {
                    rows[index] = row;
                }
            }

            // 保存先移行のデータチェック時に使用する文字列を設定する
            this.SetCheckDataReplaceValue(presetTable);

            // Any reported error produces a warning box followed by the detailed error dialog, and
            // returns false so the caller opens no preview or print dialog.
            IList<PresetTableDataException> errorList = presetTable.CheckData(rows);
            if (errorList.Count > 0) {
                MessageBox.Show(ErrorMessage.CommandPresetTableDataCheckError, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                PresetTableDataEntryDialog.ShowErrorDialog(errorList, true, true);
                return false;
            }
            else {
                return true;
            }
        }

        /// <summary>ヘルプを表示します。</summary>
        private void ShowHelp()
        {
            // The help topic is chosen by the fixed key "DumpDialog", shared by the caption button
            // and the help key.
            HelpInfo.ShowHelp("DumpDialog");
        }

        /// <summary>プレビュー用のレイアウト一覧を取得します。</summary>
        /// <param name="layouts">レイアウト一覧。</param>
        /// <returns>プレビュー用のレイアウト一覧。</returns>
        private List<PreviewLayout> GetPreviewLayout(IEnumerable<ProjectLayout> layouts)
        {
            // The list may be empty when the input is empty. The preview caller then falls through
            // to preset data or a null window.
            List<PreviewLayout> previewLayouts = new List<PreviewLayout>();
            foreach (ProjectLayout layout in layouts) {
                // Each layout gets its own PreviewLayout with 0 as the first argument, so every
                // layout is previewed as a separate single-layout entry.
                previewLayouts.Add(new PreviewLayout(0, new List<ProjectLayout>() { layout }));
            }
            return previewLayouts;
        }

        /// <summary>データチェック時の文字列を設定します。</summary>
        /// <param name="presetTable">プリセットテーブル。</param>
        private void SetCheckDataReplaceValue(PresetTable presetTable)
        {
            PresetTableDefinition definition = null;
            if (presetTable != null) {
                // A definition of the DeliveryDestination type is built from the table. Its name
                // then gets the all-store-table string as the replacement value used by CheckData,
                // with an empty string as the third argument.
                definition = new PresetTableDefinition(presetTable, PresetTableDefinitionTypes.DeliveryDestination);
                if (definition != null) {
                    presetTable.SetCheckDataReplaceValue(definition.Name, Strings.PresetTableTargetAllStoreTable, "");
                }
            }
        }
        #endregion
    }
}
