/*
 * Edits the import setting passed to the constructor (LayoutTextMerge). The constructor gathers
 * the fixed items that exist, then the data set items, into mItems, and adds one grid row per item
 * in the same order, so row i always stands for mItems[i]. SetImportFile gives the file and
 * encoding, and the preview then parses up to 20 lines with TextFieldParser, again each time a
 * different format is checked. OK checks that the three number columns are integers and only then
 * writes every value back into the setting. The undo part is hooked up last in the constructor, so
 * only the user's later changes are recorded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Projects;
using Microsoft.VisualBasic.FileIO;
using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// 外部ファイルを取り込むときの設定 (区切りの形式、項目名の行、既存データの扱い、自動採番、
    /// 取り込み先の項目とファイルの項目の対応) を編集するダイアログ。
    /// OK で閉じたときに、渡された取り込み設定 (LayoutTextMerge) に書き込みます。
    /// </summary>
    public partial class ImportSettingsDialog : Form
    {
        /// <summary>
        /// 取り込みの種類
        /// </summary>
        public enum SettingType
        {
            /// <summary>
            /// プリセット データの取り込み
            /// </summary>
            PresetDataImport,

            /// <summary>
            /// プリセット テーブルの取り込み
            /// </summary>
            PresetTableImport,
        }

        #region 定数
        /// <summary>
        /// プレビューに表示する行数
        /// </summary>
        private const int PreviewLineCount = 20;
        #endregion

        #region フィールド
        private readonly Project mProject;
        private readonly LayoutTextMerge mImportSetting;
        private readonly ProjectTemplate mTemplate;
        private readonly SettingType mSettingType;
        /// <summary>
        /// The row order of dataGridViewItems follows this list, and buttonOK writes row i back
        /// into element i.
        /// </summary>
        private readonly List<LayoutTextMergeItem> mItems = new List<LayoutTextMergeItem>();
        private string mFilePath;
        /// <summary>
        /// Stays the system default until SetImportFile passes an encoding.
        /// </summary>
        private Encoding mEncoding = Encoding.Default;

        /// <summary>
        /// true while the dialog sets its controls itself (not the user), so no undo step is recorded
        /// </summary>
        private bool mUndoSuspended;

        private Label labelFile;
        private RadioButton radioButtonFixed;
        private RadioButton radioButtonTab;
        private RadioButton radioButtonComma;
        private CheckBox checkBoxUseHeader;
        private CheckBox checkBoxAutomaticNumbering;
        private GroupBox groupBoxExistingData;
        private RadioButton radioButtonRemove;
        private RadioButton radioButtonUpdate;
        private DataGridView dataGridViewPreview;
        private DataGridView dataGridViewItems;
        private Button buttonOK;
        private Button buttonCancel;
        #endregion

        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        /// <param name="project">プロジェクト</param>
        /// <param name="importSetting">編集する取り込み設定</param>
        /// <param name="template">プリセット データのテンプレート (プリセット テーブルでは null)</param>
        /// <param name="settingType">取り込みの種類</param>
        public ImportSettingsDialog(Project project, LayoutTextMerge importSetting, ProjectTemplate template, SettingType settingType)
        {
            this.mProject = project;
            this.mImportSetting = importSetting;
            this.mTemplate = template;
            this.mSettingType = settingType;
            this.InitializeComponent();
            // Example: PresetTableImport with a null template gives the title "PresetTableImport -
            // ImportSettingsDialog".
            this.Text = (template == null ? settingType.ToString() : template.Name) + " - " + this.Name;

            // Fixed items that are null are skipped below, so the grid only has rows for items
            // this setting has.
            LayoutTextMergeItem[] fixedItems = new LayoutTextMergeItem[] {
                importSetting.LayoutNo, importSetting.LayoutName, importSetting.SearchName,
                importSetting.CategoryLarge, importSetting.CategoryMiddle, importSetting.CategorySmall,
                importSetting.ContainerMaster };
            foreach (LayoutTextMergeItem item in fixedItems)
            {
                if (item != null)
                {
                    this.mItems.Add(item);
                }
            }
            this.mItems.AddRange(importSetting.DataSetItems);
            foreach (LayoutTextMergeItem item in this.mItems)
            {
                // The five values fill the five grid columns in order. Column 0 holds the target
                // field and is read-only.
                this.dataGridViewItems.Rows.Add(item.ItemFieldName, item.ItemName, item.ItemNumber, item.StartPos, item.Count);
            }

            this.checkBoxUseHeader.Checked = importSetting.UseHeader;
            this.checkBoxAutomaticNumbering.Checked = importSetting.AutomaticNumbering;
            // 自動採番はプリセット データ (レイアウト番号) だけ
            this.checkBoxAutomaticNumbering.Visible = (settingType == SettingType.PresetDataImport);
            // Any stored value other than this screen's update value leaves the replacing button
            // checked.
            this.radioButtonUpdate.Checked = (importSetting.ExistingDataHandling == ImportExistingDataHandlingDialog.GetUpdateValue(this.Usage));
            this.radioButtonRemove.Checked = !this.radioButtonUpdate.Checked;
            // This fires TextMergeType_CheckedChanged. With no file set yet, UpdatePreview only
            // sets which item columns are visible and returns.
            this.SetTextMergeType(importSetting.Type);
            this.InitializeUndo();
        }

        /// <summary>
        /// Hooks the undo history to the controls (ImportSettingsDialog.Undo.cs); the changes made
        /// by the constructor are not undo steps.
        /// </summary>
        partial void InitializeUndo();

        /// <summary>
        /// 取り込むファイルを設定し、その先頭をプレビューに表示します。
        /// </summary>
        /// <param name="filePath">取り込むファイル</param>
        /// <param name="textMergeType">ファイルの区切りの形式</param>
        /// <param name="useHeader">先頭の行を項目名として使うかどうか</param>
        /// <param name="encoding">ファイルのエンコーディング</param>
        /// <param name="existingDataHandlingEnabled">既存データの扱いを選べるようにするかどうか</param>
        public void SetImportFile(string filePath, TextMergeType textMergeType, bool useHeader, Encoding encoding, bool existingDataHandlingEnabled)
        {
            this.mFilePath = filePath;
            // A null encoding falls back to the system default.
            this.mEncoding = encoding ?? Encoding.Default;
            this.labelFile.Text = filePath;
            // The format and header given by the caller are applied without becoming undo steps.
            // The finally block turns recording back on even if a handler throws.
            this.mUndoSuspended = true;
            try
            {
                this.SetTextMergeType(textMergeType);
                this.checkBoxUseHeader.Checked = useHeader;
            }
            finally
            {
                this.mUndoSuspended = false;
            }
            this.groupBoxExistingData.Enabled = existingDataHandlingEnabled;
            // Runs again even when the format did not change, so the preview always shows the new
            // file.
            this.UpdatePreview();
        }

        /// <summary>
        /// 選ばれている区切りの形式
        /// </summary>
        private TextMergeType SelectedTextMergeType
        {
            get
            {
                // If no format button is checked (a type that matches none of the three), the
                // getter reports TabSeparated.
                if (this.radioButtonFixed.Checked)
                {
                    return TextMergeType.Fixed;
                }
                return this.radioButtonComma.Checked ? TextMergeType.CommaSeparated : TextMergeType.TabSeparated;
            }
        }

        /// <summary>
        /// 区切りの形式のラジオボタンを設定します。
        /// </summary>
        private void SetTextMergeType(TextMergeType type)
        {
            // Each button is set from the type. For example, CommaSeparated unchecks Fixed and Tab
            // and checks Comma.
            this.radioButtonFixed.Checked = (type == TextMergeType.Fixed);
            this.radioButtonTab.Checked = (type == TextMergeType.TabSeparated);
            this.radioButtonComma.Checked = (type == TextMergeType.CommaSeparated);
        }

        /// <summary>
        /// ファイルの先頭の行を、選ばれている形式で分けてプレビューに表示します。
        /// </summary>
        private void UpdatePreview()
        {
            // Columns are rebuilt each time, because their count depends on the format and the
            // file.
            this.dataGridViewPreview.Rows.Clear();
            this.dataGridViewPreview.Columns.Clear();
            bool isFixed = this.radioButtonFixed.Checked;
            // 固定長では位置と長さで、区切りでは項目番号で対応させる
            this.dataGridViewItems.Columns[2].Visible = !isFixed;
            this.dataGridViewItems.Columns[3].Visible = isFixed;
            this.dataGridViewItems.Columns[4].Visible = isFixed;
            // With no file, or a missing one, the preview stays empty.
            if (string.IsNullOrEmpty(this.mFilePath) || !File.Exists(this.mFilePath))
            {
                return;
            }

            List<string[]> lines = new List<string[]>();
            using (TextFieldParser parser = new TextFieldParser(this.mFilePath, this.mEncoding))
            {
                if (isFixed)
                {
                    parser.TextFieldType = FieldType.FixedWidth;
                    // A width of -1 makes a single field that runs to the end of each line, so
                    // fixed-width lines are previewed whole.
                    parser.SetFieldWidths(-1);
                }
                else
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(this.radioButtonComma.Checked ? "," : "\t");
                    // Quoted fields are only recognized in comma-separated files.
                    parser.HasFieldsEnclosedInQuotes = this.radioButtonComma.Checked;
                }
                // Stops at PreviewLineCount lines or at the end of the file, whichever comes
                // first.
                while (!parser.EndOfData && lines.Count < PreviewLineCount)
                {
                    lines.Add(parser.ReadFields());
                }
            }

            // The widest line sets the column count. Lines with 3 and 5 fields give 5 columns, and
            // the shorter line leaves its last two cells empty.
            int columnCount = 0;
            foreach (string[] fields in lines)
            {
                columnCount = Math.Max(columnCount, fields.Length);
            }
            for (int i = 0; i < columnCount; i++)
            {
                // Headers are numbered from 1. Column index 0 is shown as field 1.
                int index = this.dataGridViewPreview.Columns.Add("column" + i, string.Format(CultureInfo.CurrentCulture, Strings.FieldNumberName, i + 1));
                this.dataGridViewPreview.Columns[index].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            foreach (string[] fields in lines)
            {
                this.dataGridViewPreview.Rows.Add(fields);
            }
        }

        private void TextMergeType_CheckedChanged(object sender, EventArgs e)
        {
            // Only the button that becomes checked rebuilds the preview, so one switch parses the
            // file once.
            if (((RadioButton)sender).Checked)
            {
                this.UpdatePreview();
            }
        }

        /// <summary>
        /// 入力された対応を確かめて、取り込み設定に書き込みます。
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited, so its text is part of the check.
            this.dataGridViewItems.EndEdit();
            // One row per item with three numbers: item number, start position and length, taken
            // from grid columns 2 to 4.
            int[,] values = new int[this.mItems.Count, 3];
            for (int i = 0; i < this.mItems.Count; i++)
            {
                DataGridViewRow row = this.dataGridViewItems.Rows[i];
                for (int j = 0; j < 3; j++)
                {
                    string text = Convert.ToString(row.Cells[2 + j].Value, CultureInfo.InvariantCulture);
                    int value = 0;
                    // An empty cell counts as 0. Text that is not an integer shows a warning,
                    // moves to that cell and leaves the dialog open. Columns hidden for the
                    // current format are checked as well. Only a leading sign is allowed, so "-3"
                    // passes, while " 3" and "3.5" fail.
                    if (!string.IsNullOrEmpty(text) && (!int.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value)))
                    {
                        MessageBox.Show(ErrorMessage.MessageInvalidNumber, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.dataGridViewItems.CurrentCell = row.Cells[2 + j];
                        return;
                    }
                    values[i, j] = value;
                }
            }

            // Nothing is written until every row has passed the check, so a failed check leaves
            // the setting as it was.
            this.mImportSetting.Type = this.SelectedTextMergeType;
            this.mImportSetting.UseHeader = this.checkBoxUseHeader.Checked;
            this.mImportSetting.AutomaticNumbering = this.checkBoxAutomaticNumbering.Visible && this.checkBoxAutomaticNumbering.Checked;
            this.mImportSetting.ExistingDataHandling = this.ExistingDataHandling;
            for (int i = 0; i < this.mItems.Count; i++)
            {
                // mItems holds the item objects read from the setting in the constructor, so these
                // assignments change the setting's own items.
                this.mItems[i].ItemName = Convert.ToString(this.dataGridViewItems.Rows[i].Cells[1].Value, CultureInfo.InvariantCulture);
                this.mItems[i].ItemNumber = values[i, 0];
                this.mItems[i].StartPos = values[i, 1];
                this.mItems[i].Count = values[i, 2];
            }
            // IsChanged is set on every OK, even when no value differs.
            this.mImportSetting.IsChanged = true;
            // The OK button has no DialogResult of its own, so the dialog only returns OK once the
            // values are saved.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The three format buttons belong to the form and Remove and Update belong to the group
        /// box, so each set is mutually exclusive on its own. There is no AcceptButton, so Enter
        /// does not run the OK check.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelFile = new Label();
            this.radioButtonFixed = new RadioButton();
            this.radioButtonTab = new RadioButton();
            this.radioButtonComma = new RadioButton();
            this.checkBoxUseHeader = new CheckBox();
            this.checkBoxAutomaticNumbering = new CheckBox();
            this.groupBoxExistingData = new GroupBox();
            this.radioButtonRemove = new RadioButton();
            this.radioButtonUpdate = new RadioButton();
            this.dataGridViewPreview = new DataGridView();
            this.dataGridViewItems = new DataGridView();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewItems)).BeginInit();
            this.groupBoxExistingData.SuspendLayout();
            this.SuspendLayout();

            this.labelFile.AutoEllipsis = true;
            this.labelFile.Location = new Point(12, 12);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new Size(660, 16);
            RadioButton[] typeButtons = new RadioButton[] { this.radioButtonFixed, this.radioButtonTab, this.radioButtonComma };
            string[] typeNames = new string[] { "radioButtonFixed", "radioButtonTab", "radioButtonComma" };
            for (int i = 0; i < typeButtons.Length; i++)
            {
                typeButtons[i].AutoSize = true;
                typeButtons[i].Location = new Point(12 + i * 170, 36);
                typeButtons[i].Name = typeNames[i];
                typeButtons[i].TabIndex = i;
                typeButtons[i].Text = typeNames[i];
                typeButtons[i].CheckedChanged += new EventHandler(this.TextMergeType_CheckedChanged);
            }
            this.checkBoxUseHeader.AutoSize = true;
            this.checkBoxUseHeader.Location = new Point(12, 64);
            this.checkBoxUseHeader.Name = "checkBoxUseHeader";
            this.checkBoxUseHeader.TabIndex = 3;
            this.checkBoxUseHeader.Text = "checkBoxUseHeader";
            this.checkBoxAutomaticNumbering.AutoSize = true;
            this.checkBoxAutomaticNumbering.Location = new Point(12, 88);
            this.checkBoxAutomaticNumbering.Name = "checkBoxAutomaticNumbering";
            this.checkBoxAutomaticNumbering.TabIndex = 4;
            this.checkBoxAutomaticNumbering.Text = Strings.ImportAutomaticNumbering;

            this.groupBoxExistingData.Location = new Point(400, 58);
            this.groupBoxExistingData.Name = "groupBoxExistingData";
            this.groupBoxExistingData.Size = new Size(272, 56);
            this.groupBoxExistingData.TabIndex = 5;
            this.groupBoxExistingData.TabStop = false;
            this.groupBoxExistingData.Text = "groupBoxExistingData";
            this.radioButtonRemove.AutoSize = true;
            this.radioButtonRemove.Location = new Point(10, 22);
            this.radioButtonRemove.Name = "radioButtonRemove";
            this.radioButtonRemove.Text = "radioButtonRemove";
            this.radioButtonUpdate.AutoSize = true;
            this.radioButtonUpdate.Location = new Point(140, 22);
            this.radioButtonUpdate.Name = "radioButtonUpdate";
            this.radioButtonUpdate.Text = "radioButtonUpdate";
            this.groupBoxExistingData.Controls.Add(this.radioButtonRemove);
            this.groupBoxExistingData.Controls.Add(this.radioButtonUpdate);

            this.dataGridViewPreview.AllowUserToAddRows = false;
            this.dataGridViewPreview.AllowUserToDeleteRows = false;
            this.dataGridViewPreview.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewPreview.Location = new Point(12, 122);
            this.dataGridViewPreview.Name = "dataGridViewPreview";
            this.dataGridViewPreview.ReadOnly = true;
            this.dataGridViewPreview.Size = new Size(660, 160);
            this.dataGridViewPreview.TabIndex = 6;

            this.dataGridViewItems.AllowUserToAddRows = false;
            this.dataGridViewItems.AllowUserToDeleteRows = false;
            this.dataGridViewItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewItems.Columns.Add("columnField", "columnField");
            this.dataGridViewItems.Columns.Add("columnItemName", "columnItemName");
            this.dataGridViewItems.Columns.Add("columnItemNumber", "columnItemNumber");
            this.dataGridViewItems.Columns.Add("columnStartPos", "columnStartPos");
            this.dataGridViewItems.Columns.Add("columnCount", "columnCount");
            this.dataGridViewItems.Columns[0].ReadOnly = true;
            this.dataGridViewItems.Location = new Point(12, 290);
            this.dataGridViewItems.Name = "dataGridViewItems";
            this.dataGridViewItems.Size = new Size(660, 190);
            this.dataGridViewItems.TabIndex = 7;

            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new Point(486, 492);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(90, 25);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(582, 492);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(90, 25);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "buttonCancel";

            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(684, 529);
            this.Controls.Add(this.labelFile);
            this.Controls.AddRange(typeButtons);
            this.Controls.Add(this.checkBoxUseHeader);
            this.Controls.Add(this.checkBoxAutomaticNumbering);
            this.Controls.Add(this.groupBoxExistingData);
            this.Controls.Add(this.dataGridViewPreview);
            this.Controls.Add(this.dataGridViewItems);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(700, 560);
            this.Name = "ImportSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewItems)).EndInit();
            this.groupBoxExistingData.ResumeLayout(false);
            this.groupBoxExistingData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
