/*
 * Edits an external character as a grid of dots for each size, then writes it back to the project.
 * The size list joins the printer's external-character font sizes with the sizes already stored in
 * the character, without duplicates. A size's pattern is loaded into mPatterns the first time it
 * is painted, clicked or cleared, and edits change that array in place. OK copies each loaded
 * pattern into the character, adds the character to the project if it is absent, and saves it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace SylaRio
{
    /// <summary>
    /// 外字のドットパターンを編集し、プロジェクトに登録するダイアログ
    /// </summary>
    /// <remarks>
    /// プリンタの外字に対応するフォントのサイズごとにパターンを持ちます。
    /// [OK] でパターンを外字に書き込み、まだプロジェクトにない外字は追加して保存します。
    /// </remarks>
    public class frmRegisterExChar : Form
    {
        private Label labelSize;
        private ComboBox comboBoxSize;
        private Panel panelDots;
        private Button buttonClear;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// 編集する外字
        /// </summary>
        private ProjectExChar mExChar;

        /// <summary>
        /// サイズごとの編集中のパターン
        /// </summary>
        private Dictionary<Size, bool[,]> mPatterns;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="exChar">編集する外字</param>
        public frmRegisterExChar(ProjectExChar exChar)
        {
            mExChar = exChar;
            // Filled only through CurrentPattern. OK writes back only these sizes, so sizes never
            // viewed keep their stored data.
            mPatterns = new Dictionary<Size, bool[,]>();
            InitializeComponent();

            // Without a project finder or printer info, only the sizes already in the character
            // are offered.
            PrinterInfo printerInfo = exChar.ProjectFinder == null ? null : exChar.ProjectFinder.PrinterInfo;
            if (printerInfo != null)
            {
                foreach (int fontNo in printerInfo.ExCharInfo.FontNos)
                {
                    PrinterFontInfo font = printerInfo.GetFont(fontNo);
                    // A missing font or a zero dimension is skipped; a grid with no dots would
                    // make GetCellSize divide by zero.
                    if (font != null && font.Width > 0 && font.Height > 0)
                    {
                        Size size = new Size(font.Width, font.Height);
                        // Size compares by width and height, so two fonts of equal size give one
                        // entry.
                        if (!this.comboBoxSize.Items.Contains(size))
                        {
                            this.comboBoxSize.Items.Add(size);
                        }
                    }
                }
            }
            // プリンタにないサイズのパターンも編集できるようにする
            foreach (ExCharItem item in exChar.GetExChar().Items)
            {
                if (!this.comboBoxSize.Items.Contains(item.Bitmap.Size))
                {
                    this.comboBoxSize.Items.Add(item.Bitmap.Size);
                }
            }
            if (this.comboBoxSize.Items.Count > 0)
            {
                // With no sizes nothing is selected, and painting, clicking and Clear then do
                // nothing.
                this.comboBoxSize.SelectedIndex = 0;
            }
            this.Text = exChar.Name ?? this.Name;
        }

        private void InitializeComponent()
        {
            this.labelSize = new Label();
            this.comboBoxSize = new ComboBox();
            this.panelDots = new Panel();
            this.buttonClear = new Button();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelSize
            // 
            this.labelSize.Location = new Point(12, 15);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new Size(80, 18);
            this.labelSize.Text = "labelSize";
            // 
            // comboBoxSize
            // 
            this.comboBoxSize.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSize.Location = new Point(98, 12);
            this.comboBoxSize.Name = "comboBoxSize";
            this.comboBoxSize.Size = new Size(120, 21);
            this.comboBoxSize.TabIndex = 0;
            this.comboBoxSize.SelectedIndexChanged += new EventHandler(this.comboBoxSize_SelectedIndexChanged);
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new Point(224, 11);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new Size(75, 23);
            this.buttonClear.TabIndex = 1;
            this.buttonClear.Text = "buttonClear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new EventHandler(this.buttonClear_Click);
            // 
            // panelDots
            // 
            this.panelDots.BackColor = Color.White;
            this.panelDots.BorderStyle = BorderStyle.FixedSingle;
            this.panelDots.Location = new Point(12, 42);
            this.panelDots.Name = "panelDots";
            this.panelDots.Size = new Size(288, 288);
            this.panelDots.TabIndex = 2;
            this.panelDots.Paint += new PaintEventHandler(this.panelDots_Paint);
            this.panelDots.MouseDown += new MouseEventHandler(this.panelDots_MouseDown);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(144, 338);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(225, 338);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // frmRegisterExChar
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(312, 373);
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.comboBoxSize);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.panelDots);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRegisterExChar";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 選択中のサイズのパターン (初めて選んだときは外字から読み込む)
        /// </summary>
        private bool[,] CurrentPattern
        {
            get
            {
                if (!(this.comboBoxSize.SelectedItem is Size))
                {
                    return null;
                }
                Size size = (Size)this.comboBoxSize.SelectedItem;
                bool[,] pattern;
                if (!mPatterns.TryGetValue(size, out pattern))
                {
                    ExCharItem item = mExChar.GetExChar().GetItem(size);
                    // A size with no stored item starts blank, indexed [x, y] with width first.
                    // Otherwise the array returned by item.Data is cached and edited.
                    pattern = (item == null) ? new bool[size.Width, size.Height] : item.Data;
                    mPatterns.Add(size, pattern);
                }
                return pattern;
            }
        }

        /// <summary>
        /// 1ドットの表示の大きさ (ピクセル)
        /// </summary>
        private int GetCellSize(bool[,] pattern)
        {
            // The larger dimension sets the scale; for a client width of 286 and a 24×24 pattern,
            // (286 - 1) / 24 gives 11 pixels per dot.
            int dots = Math.Max(pattern.GetLength(0), pattern.GetLength(1));
            // At least 1, so the division in panelDots_MouseDown never divides by zero.
            return Math.Max(1, (this.panelDots.ClientSize.Width - 1) / dots);
        }

        private void comboBoxSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.panelDots.Invalidate();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            bool[,] pattern = CurrentPattern;
            if (pattern != null)
            {
                // Clears the cached array in place, so OK writes a blank pattern for this size.
                Array.Clear(pattern, 0, pattern.Length);
                this.panelDots.Invalidate();
            }
        }

        private void panelDots_Paint(object sender, PaintEventArgs e)
        {
            bool[,] pattern = CurrentPattern;
            if (pattern == null)
            {
                return;
            }
            int cell = GetCellSize(pattern);
            int width = pattern.GetLength(0);
            int height = pattern.GetLength(1);
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    Rectangle rectangle = new Rectangle(x * cell, y * cell, cell, cell);
                    if (pattern[x, y])
                    {
                        e.Graphics.FillRectangle(Brushes.Black, rectangle);
                    }
                    // Cells of 3 pixels or less get no grid lines.
                    if (cell > 3)
                    {
                        e.Graphics.DrawRectangle(Pens.LightGray, rectangle);
                    }
                }
            }
        }

        private void panelDots_MouseDown(object sender, MouseEventArgs e)
        {
            bool[,] pattern = CurrentPattern;
            if (pattern == null)
            {
                return;
            }
            int cell = GetCellSize(pattern);
            // Integer division maps the click to a cell. Clicks past the grid's right or bottom
            // edge fail the bounds check and are ignored.
            int x = e.X / cell;
            int y = e.Y / cell;
            if (x < pattern.GetLength(0) && y < pattern.GetLength(1))
            {
                // 左ボタンで印字、右ボタンで消去
                pattern[x, y] = (e.Button != MouseButtons.Right);
                this.panelDots.Invalidate();
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                ExChar exChar = mExChar.GetExChar();
                foreach (KeyValuePair<Size, bool[,]> pair in mPatterns)
                {
                    // A size the character lacks gets a new item from CreateExChar before the
                    // pattern is assigned.
                    ExCharItem item = exChar.GetItem(pair.Key) ?? exChar.CreateExChar(pair.Key);
                    item.Data = pair.Value;
                }
                Project project = mExChar.ProjectFinder.Project;
                if (!project.ExChars.Contains(mExChar))
                {
                    project.AddExChar(mExChar, false);
                }
                project.SaveExChar(mExChar, true);
                // buttonOK has no DialogResult, so the dialog closes only here, after saving
                // succeeds. An exception shows its message and leaves the dialog open.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
