/*
 * Lists the barcode's enabled join entries in a grid and writes the edited values back when the
 * user goes to the next page. Each time the page becomes visible, LoadJoins rebuilds the rows from
 * the barcode's parallel Join arrays and stores each array index in row.Tag. Field-reference rows
 * get a combo box of field names from the layout, and other rows a plain text cell.
 * OnWizardPageNext reads each row back through its Tag and calls SetJoinFieldName or SetJoinText
 * only where the value changed. Errors go to a message box and keep the wizard on this page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Files;

namespace SylaRio.BarcodeWizard
{
    /// <summary>
    /// 選択したフォーマットの各項目に、データの参照元または固定値を設定するページです。
    /// </summary>
    public class FormatDetailPage : UserControl, IWizardPage
    {
        private DataGridView dataGridViewFormatItem;
        private DataGridViewTextBoxColumn columnName;
        private DataGridViewTextBoxColumn columnJoinType;
        private DataGridViewTextBoxColumn columnData;

        /// <summary>
        /// 編集対象のバーコード
        /// </summary>
        private LayoutItemBarcode mBarcode;

        /// <summary>
        /// 終了イベント
        /// </summary>
        public event EventHandler Finished;

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="barcode">編集対象のバーコード</param>
        public FormatDetailPage(LayoutItemBarcode barcode)
        {
            mBarcode = barcode;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.dataGridViewFormatItem = new DataGridView();
            this.columnName = new DataGridViewTextBoxColumn();
            this.columnJoinType = new DataGridViewTextBoxColumn();
            this.columnData = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFormatItem)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewFormatItem
            // 
            this.dataGridViewFormatItem.AllowUserToAddRows = false;
            this.dataGridViewFormatItem.AllowUserToDeleteRows = false;
            this.dataGridViewFormatItem.Columns.AddRange(new DataGridViewColumn[] { this.columnName, this.columnJoinType, this.columnData });
            this.dataGridViewFormatItem.Dock = DockStyle.Fill;
            this.dataGridViewFormatItem.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewFormatItem.Name = "dataGridViewFormatItem";
            this.dataGridViewFormatItem.RowHeadersVisible = false;
            this.dataGridViewFormatItem.TabIndex = 0;
            // 
            // columnName
            // 
            this.columnName.HeaderText = "columnName";
            this.columnName.Name = "columnName";
            this.columnName.ReadOnly = true;
            this.columnName.Width = 150;
            // 
            // columnJoinType
            // 
            this.columnJoinType.HeaderText = "columnJoinType";
            this.columnJoinType.Name = "columnJoinType";
            this.columnJoinType.ReadOnly = true;
            this.columnJoinType.Width = 120;
            // 
            // columnData
            // 
            this.columnData.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.columnData.HeaderText = "columnData";
            this.columnData.Name = "columnData";
            // 
            // FormatDetailPage
            // 
            this.Controls.Add(this.dataGridViewFormatItem);
            this.Name = "FormatDetailPage";
            this.Size = new Size(484, 260);
            this.VisibleChanged += new EventHandler(this.FormatDetailPage_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFormatItem)).EndInit();
            this.ResumeLayout(false);
        }

        #region 実装したインターフェイスの動作

        /// <summary>
        /// ページタイトル
        /// </summary>
        public string Title
        {
            get { return Language.Strings.FormatDetailPageTitle; }
        }

        /// <summary>
        /// ページ説明
        /// </summary>
        public string Description
        {
            get { return Language.Strings.FormatDetailPageDescription; }
        }

        /// <summary>
        /// ページ[戻る]ボタンクリック
        /// </summary>
        public bool OnWizardPageBack()
        {
            return true;
        }

        /// <summary>
        /// ページ[次へ]ボタンクリック。各項目の設定をバーコードに反映します。
        /// </summary>
        public bool OnWizardPageNext(bool finish)
        {
            try
            {
                // Commits the cell still being edited; without this the last typed value would not
                // be in Value yet.
                this.dataGridViewFormatItem.EndEdit();
                foreach (DataGridViewRow row in this.dataGridViewFormatItem.Rows)
                {
                    // Disabled entries get no row, so the row number and the array index can
                    // differ: with entries 0 and 2 enabled, the second row has Tag 2.
                    int index = (int)row.Tag;
                    // A null cell value becomes an empty string here, so an untouched text cell is
                    // compared as "".
                    string data = Convert.ToString(row.Cells[this.columnData.Index].Value);
                    if (IsFieldReference(mBarcode.JoinType[index]))
                    {
                        // The blank first item of the combo box means no field was chosen, which
                        // blocks the next page through the catch below.
                        if (string.IsNullOrEmpty(data))
                        {
                            throw new InvalidOperationException(Language.ErrorMessage.BarcodeWizardReferenceFieldNotSelected);
                        }
                        if (data != mBarcode.JoinFieldName[index])
                        {
                            mBarcode.SetJoinFieldName(index, data, true);
                        }
                    }
                    else if (data != mBarcode.JoinText[index])
                    {
                        mBarcode.SetJoinText(index, data);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Any exception, including one thrown by the barcode setters, becomes a message,
                // and false keeps the wizard on this page.
                return false;
            }
        }

        /// <summary>
        /// ページ[キャンセル]ボタンクリック
        /// </summary>
        public bool OnWizardPageCancel()
        {
            return true;
        }

        #endregion 実装したインターフェイスの動作

        private void FormatDetailPage_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // The handler runs on hide as well as show, but only a show reloads, so the rows
                // reflect what earlier pages changed on the barcode.
                if (this.Visible)
                {
                    LoadJoins();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 有効な結合項目を一覧に読み込みます。参照項目の行は同じレイアウトの項目から選びます。
        /// </summary>
        private void LoadJoins()
        {
            // Clearing first stops repeated showings from adding the rows again.
            this.dataGridViewFormatItem.Rows.Clear();
            bool[] enabled = mBarcode.JoinEnabled;
            JoinTypes[] joinTypes = mBarcode.JoinType;
            string[] names = mBarcode.JoinName;
            string[] fieldNames = mBarcode.JoinFieldName;
            string[] texts = mBarcode.JoinText;
            // JoinType, JoinName, JoinFieldName and JoinText are read with the same index i as
            // JoinEnabled, so they must be at least as long as it.
            for (int i = 0; i < enabled.Length; i++)
            {
                if (!enabled[i])
                {
                    continue;
                }
                int rowIndex = this.dataGridViewFormatItem.Rows.Add(names[i], joinTypes[i].ToString(), null);
                DataGridViewRow row = this.dataGridViewFormatItem.Rows[rowIndex];
                row.Tag = i;
                if (IsFieldReference(joinTypes[i]))
                {
                    var cell = new DataGridViewComboBoxCell();
                    // The blank item stands for no field selected and matches the empty check in
                    // OnWizardPageNext.
                    cell.Items.Add(string.Empty);
                    if (mBarcode.LayoutFinder != null)
                    {
                        foreach (LayoutItemField field in mBarcode.LayoutFinder.AllFields)
                        {
                            // The barcode itself is left out, and a name shared by several fields
                            // is listed once.
                            if (field != mBarcode && !cell.Items.Contains(field.Name))
                            {
                                cell.Items.Add(field.Name);
                            }
                        }
                    }
                    // The current name is added even when no layout field has it, because a combo
                    // box cell's value has to be among its Items or the grid raises DataError;
                    // null becomes the blank item.
                    string fieldName = fieldNames[i] ?? string.Empty;
                    if (!cell.Items.Contains(fieldName))
                    {
                        cell.Items.Add(fieldName);
                    }
                    // The combo box cell replaces the text cell first, and the value is set once
                    // the cell is in the row.
                    row.Cells[this.columnData.Index] = cell;
                    cell.Value = fieldName;
                }
                else
                {
                    row.Cells[this.columnData.Index].Value = texts[i];
                }
            }
        }

        private static bool IsFieldReference(JoinTypes joinType)
        {
            // Only FieldCopy and FieldCopyUserDefinition take a field name; every other join type
            // takes fixed text.
            return joinType == JoinTypes.FieldCopy || joinType == JoinTypes.FieldCopyUserDefinition;
        }
    }
}
