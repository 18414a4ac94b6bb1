/*
 * Lets the user reorder a template's data set items. The items are copied at construction into a
 * one-column DataTable, and the list box mirrors that table. Each up or down move is applied to
 * the table by a DataSetOrderUndoOperation and recorded in mUndo. Every change redraws the list
 * through ShowOrder, which also refreshes the undo and redo buttons. Nothing reaches the template
 * until Save hands the table's row order to the text merge settings through
 * SavingProjectHelper.SaveTemplate. mChanged tracks whether that save is still pending, so OK and
 * closing know whether to save or to ask.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Projects;
using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// テンプレートのデータセットの項目の並び順 (プリセット データの列の順) を定義するダイアログ。
    /// 項目を上下に移動し (DataSetOrderUndo で元に戻す/やり直す)、保存すると並び順をテンプレートの
    /// 取り込み設定 (LayoutTextMerge) に書き、テンプレートを保存します。
    /// </summary>
    public class DataSetOrderDialog : Form
    {
        #region フィールド
        /// <summary>
        /// プロジェクト
        /// </summary>
        private readonly Project mProject;

        /// <summary>
        /// データセットの順を定義するテンプレート
        /// </summary>
        private readonly ProjectTemplate mTemplate;

        /// <summary>
        /// テンプレートの取り込み設定
        /// </summary>
        private readonly LayoutTextMerge mTextMerge;

        /// <summary>
        /// データセットの項目の名前を並び順に持つ表
        /// </summary>
        private readonly DataTable mDataSetTable;

        /// <summary>
        /// 並び順の変更の元に戻す/やり直し
        /// </summary>
        private readonly DataSetOrderUndo mUndo = new DataSetOrderUndo();

        /// <summary>
        /// 保存していない変更があるかどうか
        /// </summary>
        private bool mChanged;

        private ListBox listBoxDataSet;
        private Button buttonUp;
        private Button buttonDown;
        private Button buttonUndo;
        private Button buttonRedo;
        private Button buttonOK;
        private Button buttonClose;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        /// <param name="project">プロジェクト</param>
        /// <param name="template">データセットの順を定義するテンプレート</param>
        /// <exception cref="InvalidOperationException">テンプレートにデータセットの項目が無い</exception>
        public DataSetOrderDialog(Project project, ProjectTemplate template)
        {
            this.mProject = project;
            this.mTemplate = template;
            this.mTextMerge = template.GetLayout().GetTextMerge();
            if (this.mTextMerge.DataSetItems.Count == 0)
            {
                throw new InvalidOperationException(ErrorMessage.NoDatasetItem);
            }
            // The table holds one row per data set item in the current order, with the field name
            // in its only column. The undo operations move these rows, and Save reads them back in
            // row order.
            this.mDataSetTable = new DataTable("DataSetOrder");
            this.mDataSetTable.Locale = CultureInfo.InvariantCulture;
            this.mDataSetTable.Columns.Add("Name", typeof(string));
            foreach (LayoutTextMergeItem item in this.mTextMerge.DataSetItems)
            {
                this.mDataSetTable.Rows.Add(item.ItemFieldName);
            }
            this.InitializeComponent();
            // This must follow InitializeComponent, which sets this.Name, so the title reads as
            // the template name, then " - ", then "DataSetOrderDialog".
            this.Text = template.Name + " - " + this.Name;
            this.ShowOrder(0);
        }
        #endregion

        #region メソッド(内部)
        /// <summary>
        /// 表の並び順をリストに表示し、指定の行を選びます。
        /// </summary>
        private void ShowOrder(int selectedIndex)
        {
            this.listBoxDataSet.Items.Clear();
            foreach (DataRow row in this.mDataSetTable.Rows)
            {
                this.listBoxDataSet.Items.Add(row[0]);
            }
            // Clamps the requested row into range. For example, 5 with three items gives Min(5, 2)
            // = 2, and Max(0, ...) turns a negative index into 0. The constructor guarantees at
            // least one row, so the result is never -1.
            this.listBoxDataSet.SelectedIndex = Math.Max(0, Math.Min(selectedIndex, this.listBoxDataSet.Items.Count - 1));
            this.buttonUndo.Enabled = this.mUndo.CanUndoOperation();
            this.buttonRedo.Enabled = this.mUndo.CanRedoOperation();
        }

        /// <summary>
        /// 選ばれている項目を offset だけ移動します。
        /// </summary>
        private void MoveSelected(int offset)
        {
            // With no selection, SelectedIndex is -1. Moves past the top or bottom are ignored, so
            // the undo history holds only moves that really happened.
            int from = this.listBoxDataSet.SelectedIndex;
            int to = from + offset;
            if (from < 0 || to < 0 || to >= this.mDataSetTable.Rows.Count)
            {
                return;
            }
            DataSetOrderUndoOperation operation = new DataSetOrderUndoOperation(this.mDataSetTable, from, to);
            // The operation performs the move itself before it is recorded, so a later undo
            // reverses exactly this from/to pair. ShowOrder(to) keeps the moved item selected, so
            // repeated clicks keep moving the same item.
            operation.RedoOperation();
            this.mUndo.AddUndoOperation(operation);
            this.mChanged = true;
            this.ShowOrder(to);
        }

        /// <summary>
        /// 並び順をテンプレートに書いて保存します。プロジェクトが未保存のときは、プロジェクトの保存を確かめます。
        /// </summary>
        /// <returns>保存したときは true</returns>
        private bool Save()
        {
            List<string> names = new List<string>();
            foreach (DataRow row in this.mDataSetTable.Rows)
            {
                names.Add((string)row[0]);
            }
            // The new order is written only inside the delegate given to SaveTemplate. When
            // SaveTemplate returns false, mChanged stays true and the user is still asked about
            // the unsaved order. The owner is passed as the progress sink only if it implements
            // IProgress; otherwise null is passed.
            if (!SavingProjectHelper.SaveTemplate(this.mProject, this.mTemplate, MessageString.SaveProjectForDefinitionOfDatasetOrder,
                delegate { this.mTextMerge.SetDataSetOrder(names); }, this.Owner as DalleTro.IProgress))
            {
                return false;
            }
            // 読み込んであるプリセット データの列を新しい順にする
            foreach (ProjectPreset preset in this.mTemplate.Presets)
            {
                // Only presets whose data table is already loaded are rebuilt, so their columns
                // follow the new order.
                if (preset.LayoutPresetReference != null)
                {
                    preset.LayoutPresetReference.RecreateDataTable();
                }
            }
            this.mChanged = false;
            return true;
        }
        #endregion

        #region イベント
        /// <summary>
        /// 上へボタン
        /// </summary>
        private void buttonUp_Click(object sender, EventArgs e)
        {
            this.MoveSelected(-1);
        }

        /// <summary>
        /// 下へボタン
        /// </summary>
        private void buttonDown_Click(object sender, EventArgs e)
        {
            this.MoveSelected(1);
        }

        /// <summary>
        /// 元に戻すボタン
        /// </summary>
        private void buttonUndo_Click(object sender, EventArgs e)
        {
            if (this.mUndo.CanUndoOperation())
            {
                // mChanged is set on every undo or redo, so returning to the saved order still
                // leaves a save pending. The returned index is where the moved row now sits, so
                // the selection follows it.
                this.mChanged = true;
                this.ShowOrder(this.mUndo.UndoOperation());
            }
        }

        /// <summary>
        /// やり直しボタン
        /// </summary>
        private void buttonRedo_Click(object sender, EventArgs e)
        {
            if (this.mUndo.CanRedoOperation())
            {
                this.mChanged = true;
                this.ShowOrder(this.mUndo.RedoOperation());
            }
        }

        /// <summary>
        /// OKボタン: 変更があれば保存して閉じます。
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With no change, the dialog closes as OK without saving. When Save fails,
            // DialogResult is left unset and the dialog stays open.
            if (!this.mChanged || this.Save())
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// 保存していない変更があれば、閉じる前に保存するかどうかを確かめます。
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The prompt is skipped for OK, because buttonOK_Click sets OK only after a successful
            // save or when nothing changed. Yes saves and closes, No closes and discards the new
            // order, and Cancel or a failed save keeps the dialog open.
            if (this.mChanged && this.DialogResult != DialogResult.OK)
            {
                DialogResult result = MessageBox.Show(MessageString.SaveChangeToDatasetOrder, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                e.Cancel = (result == DialogResult.Cancel) || (result == DialogResult.Yes && !this.Save());
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Ctrl+Z で元に戻し、Ctrl+Y でやり直します。
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.Z))
            {
                // Returning true consumes the keystroke so the list box does not also handle it.
                // The click handlers check for themselves whether undo or redo is possible.
                this.buttonUndo_Click(this, EventArgs.Empty);
                return true;
            }
            if (keyData == (Keys.Control | Keys.Y))
            {
                this.buttonRedo_Click(this, EventArgs.Empty);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region 初期化

        /// <summary>
        /// The four side buttons share one layout loop. The formula y = 12 + i * 31 + (i / 2) * 16
        /// gives 12 and 43 for up and down, then 90 and 121 for undo and redo, leaving an extra
        /// 16-pixel gap between the pairs. buttonClose is the CancelButton, so Escape closes the
        /// dialog through OnFormClosing's check.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBoxDataSet = new ListBox();
            this.buttonUp = new Button();
            this.buttonDown = new Button();
            this.buttonUndo = new Button();
            this.buttonRedo = new Button();
            this.buttonOK = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            this.listBoxDataSet.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBoxDataSet.IntegralHeight = false;
            this.listBoxDataSet.Location = new Point(12, 12);
            this.listBoxDataSet.Name = "listBoxDataSet";
            this.listBoxDataSet.Size = new Size(300, 230);
            this.listBoxDataSet.TabIndex = 0;
            Button[] sideButtons = new Button[] { this.buttonUp, this.buttonDown, this.buttonUndo, this.buttonRedo };
            string[] sideNames = new string[] { "buttonUp", "buttonDown", "buttonUndo", "buttonRedo" };
            EventHandler[] sideClicks = new EventHandler[] { this.buttonUp_Click, this.buttonDown_Click, this.buttonUndo_Click, this.buttonRedo_Click };
            for (int i = 0; i < sideButtons.Length; i++)
            {
                sideButtons[i].Anchor = AnchorStyles.Top | AnchorStyles.Right;
                sideButtons[i].Location = new Point(320, 12 + i * 31 + (i / 2) * 16);
                sideButtons[i].Name = sideNames[i];
                sideButtons[i].Size = new Size(90, 25);
                sideButtons[i].TabIndex = 1 + i;
                sideButtons[i].Text = sideNames[i];
                sideButtons[i].Click += sideClicks[i];
            }
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new Point(224, 254);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(90, 25);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new Point(320, 254);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(90, 25);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "buttonClose";
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(422, 291);
            this.Controls.Add(this.listBoxDataSet);
            this.Controls.AddRange(sideButtons);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(360, 240);
            this.Name = "DataSetOrderDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
