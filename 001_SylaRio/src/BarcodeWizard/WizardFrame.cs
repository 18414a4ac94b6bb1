/*
 * Hosts a sequence of page controls in one fixed dialog, showing one page at a time inside
 * panelPage and moving between pages with the Back, Next, Finish and Cancel buttons. Pages are
 * registered with AddPage before the form loads, and the Load handler then shows the first page.
 * Each move asks the current page through OnWizardPageBack or OnWizardPageNext, and the page can
 * refuse the move by returning false. ShowPage alone changes mCurrentIndex and the button states.
 * Closing without DialogResult OK asks the user to confirm and lets the current page refuse the
 * cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SylaRio.BarcodeWizard
{
    /// <summary>
    /// ウィザードのページを順に表示する枠のフォームです。
    /// </summary>
    public class WizardFrame : Form
    {
        private Panel panelHeader;
        private Label labelTitle;
        private Label labelDescription;
        private Panel panelPage;
        private Button buttonBack;
        private Button buttonNext;
        private Button buttonFinish;
        private Button buttonCancel;

        /// <summary>
        /// ページの一覧
        /// </summary>
        private List<IWizardPage> mPages;

        /// <summary>
        /// 表示中のページの番号
        /// </summary>
        private int mCurrentIndex;

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        public WizardFrame()
        {
            InitializeComponent();
            mPages = new List<IWizardPage>();
            // -1 means no page is shown yet, so the first ShowPage has no previous page to hide.
            mCurrentIndex = -1;
        }

        private void InitializeComponent()
        {
            this.panelHeader = new Panel();
            this.labelTitle = new Label();
            this.labelDescription = new Label();
            this.panelPage = new Panel();
            this.buttonBack = new Button();
            this.buttonNext = new Button();
            this.buttonFinish = new Button();
            this.buttonCancel = new Button();
            this.panelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = SystemColors.Window;
            this.panelHeader.Controls.Add(this.labelTitle);
            this.panelHeader.Controls.Add(this.labelDescription);
            this.panelHeader.Dock = DockStyle.Top;
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new Size(484, 56);
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
            this.labelTitle.Location = new Point(12, 6);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(460, 18);
            this.labelTitle.Text = "labelTitle";
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new Point(24, 26);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new Size(448, 28);
            this.labelDescription.Text = "labelDescription";
            // 
            // panelPage
            // 
            this.panelPage.Location = new Point(0, 60);
            this.panelPage.Name = "panelPage";
            this.panelPage.Size = new Size(484, 260);
            this.panelPage.TabIndex = 0;
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new Point(154, 330);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new Size(75, 23);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.Text = "buttonBack";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new EventHandler(this.buttonBack_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new Point(235, 330);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(75, 23);
            this.buttonNext.TabIndex = 2;
            this.buttonNext.Text = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
            // 
            // buttonFinish
            // 
            this.buttonFinish.Location = new Point(316, 330);
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.Size = new Size(75, 23);
            this.buttonFinish.TabIndex = 3;
            this.buttonFinish.Text = "buttonFinish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new EventHandler(this.buttonFinish_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new Point(397, 330);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // $this
            // 
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(484, 361);
            this.Controls.Add(this.panelHeader);
            this.Controls.Add(this.panelPage);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.buttonNext);
            this.Controls.Add(this.buttonFinish);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardFrame";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.WizardFrame_Load);
            this.FormClosing += new FormClosingEventHandler(this.WizardFrame_FormClosing);
            this.panelHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// ページを追加します。ページはコントロールである必要があります。
        /// </summary>
        /// <param name="page">追加するページ</param>
        public void AddPage(IWizardPage page)
        {
            // The cast throws InvalidCastException if the page is not a Control. Pages start
            // hidden and fill the panel, so ShowPage only has to toggle Visible.
            Control control = (Control)page;
            control.Visible = false;
            control.Dock = DockStyle.Fill;
            this.panelPage.Controls.Add(control);
            // When a page raises Finished, the wizard moves on as if Next were pressed, or Finish
            // on the last page.
            page.Finished += new EventHandler(this.Page_Finished);
            mPages.Add(page);
        }

        #region イベント·ハンドラ

        private void WizardFrame_Load(object sender, EventArgs e)
        {
            try
            {
                ShowPage(0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // The page can refuse to go back by returning false, and index 0 has no previous page.
            if (mCurrentIndex > 0 && mPages[mCurrentIndex].OnWizardPageBack())
            {
                ShowPage(mCurrentIndex - 1);
            }
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            GoNext();
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            // 完了は表示中のページに終了処理をさせてから閉じる
            if (mCurrentIndex >= 0 && mPages[mCurrentIndex].OnWizardPageNext(true))
            {
                // Setting DialogResult on a modal form closes it, and FormClosing then sees OK and
                // skips the cancel prompt.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closing with Cancel still passes through FormClosing, which may set e.Cancel and
            // keep the dialog open.
            this.DialogResult = DialogResult.Cancel;
        }

        private void WizardFrame_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                return;
            }
            // キャンセル (閉じるボタンを含む) は確認してからページに取り消しをさせる
            DialogResult result = MessageBox.Show(Language.Strings.MessageBarcodeWizardCancel, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // The close is stopped if the user answers No, or if the current page's
            // OnWizardPageCancel returns false. When no page is shown, only the user's answer
            // counts.
            if (result != DialogResult.Yes || (mCurrentIndex >= 0 && !mPages[mCurrentIndex].OnWizardPageCancel()))
            {
                e.Cancel = true;
            }
        }

        private void Page_Finished(object sender, EventArgs e)
        {
            // ページが操作を終えたときは次のページへ進む (最後のページなら完了する)
            if (mCurrentIndex == mPages.Count - 1)
            {
                buttonFinish_Click(sender, e);
            }
            else
            {
                GoNext();
            }
        }

        #endregion イベント·ハンドラ

        private void GoNext()
        {
            // Passing false marks this as a Next step, unlike buttonFinish_Click, which passes
            // true.
            if (mCurrentIndex < mPages.Count - 1 && mPages[mCurrentIndex].OnWizardPageNext(false))
            {
                ShowPage(mCurrentIndex + 1);
            }
        }

        private void ShowPage(int index)
        {
            if (mCurrentIndex >= 0)
            {
                ((Control)mPages[mCurrentIndex]).Visible = false;
            }
            mCurrentIndex = index;
            IWizardPage page = mPages[index];
            this.labelTitle.Text = page.Title;
            this.labelDescription.Text = page.Description;
            Control control = (Control)page;
            control.Visible = true;
            control.Select();
            // The buttons follow the index. With 3 pages, index 0 enables only Next, while index 2
            // enables Back and Finish and makes Enter press Finish.
            this.buttonBack.Enabled = index > 0;
            this.buttonNext.Enabled = index < mPages.Count - 1;
            this.buttonFinish.Enabled = index == mPages.Count - 1;
            this.AcceptButton = (index < mPages.Count - 1) ? this.buttonNext : this.buttonFinish;
        }
    }
}
