/*
 * A detail dialog for a layout frame offers the frame's line pattern as an owner-drawn drop-down.
 * LoadProperty, called from the constructor, fills the list with the standard values supplied by
 * the TypeConverter of the frame's Pattern property and selects the entry equal to the current
 * pattern. When the user commits a choice, the handler writes it to the frame, reads back what the
 * frame kept, and raises OnPropertyValueChanged only if the bytes differ. Patterns are byte
 * arrays, so equality is tested by comparing their Base64 text. The mDataLoading flag blocks the
 * selection handler while the list is being rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro;
using System.Drawing;
using DalleTro.Help;

namespace SylaRio.PropertyDataDialog
{
    /// <summary>
    /// Every method here reads the edited object through CurrentObject as a LayoutItemFrame and
    /// leaves the frame untouched when that cast fails.
    /// </summary>
    public class FrameDetailDialog : DetailForm
    {
        #region Constructors
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FrameDetailDialog(LayoutItemFrame frame, INotifyPropertyValueChanged notify)
            : base(frame, notify)
        {
            this.InitializeComponent();
            this.MinimumSize = base.Size;
            // LoadProperty must run after InitializeComponent because it fills comboBoxPattern.
            this.LoadProperty();
        }
        #endregion

        #region Component designer
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBoxPattern;
        private System.Windows.Forms.ComboBox comboBoxPattern;
        private System.Windows.Forms.Button buttonClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrameDetailDialog));
            this.groupBoxPattern = new System.Windows.Forms.GroupBox();
            this.comboBoxPattern = new System.Windows.Forms.ComboBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxPattern.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxPattern
            // 
            resources.ApplyResources(this.groupBoxPattern, "groupBoxPattern");
            this.groupBoxPattern.Controls.Add(this.comboBoxPattern);
            this.groupBoxPattern.Name = "groupBoxPattern";
            this.groupBoxPattern.TabStop = false;
            // 
            // comboBoxPattern
            // 
            resources.ApplyResources(this.comboBoxPattern, "comboBoxPattern");
            this.comboBoxPattern.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxPattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPattern.FormattingEnabled = true;
            this.comboBoxPattern.Name = "comboBoxPattern";
            this.comboBoxPattern.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxPattern_DrawItem);
            this.comboBoxPattern.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPattern_SelectionChangeCommitted);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // FrameDetailDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxPattern);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrameDetailDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FrameDetailDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FrameDetailDialog_HelpRequested);
            this.groupBoxPattern.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Fields
        /// <summary>
        /// データロード中かどうか
        /// </summary>
        private bool mDataLoading;
        #endregion

        #region Methods
        /// <summary>
        /// ヘルプボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrameDetailDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling skips question-mark help mode and opens the help at once.
                e.Cancel = true;
                ShowHelp();
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// ヘルプボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        private void FrameDetailDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the event handled keeps F1 from being passed on to the parent.
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// コンボボックスの項目を描画する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxPattern_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            try
            {
                // The index is negative when there is no item to draw, and drawing stops before
                // even the background is painted.
                if (e.Index < 0)
                {
                    return;
                }
                e.DrawBackground();

                // パターンを取得
                byte[] pattern;
                pattern = this.comboBoxPattern.Items[e.Index] as byte[];

                // パターンを括る長方形を編集
                Rectangle patternRect;
                Rectangle rect = e.Bounds;
                int w;
                // Each side is inset by half the item height. For example, bounds of X 0, Y 0,
                // width 200 and height 16 give w = 8, so the 2-pixel line spans X 8 with width 184
                // and starts at Y 0 + 8 - 1 = 7.
                w = rect.Height / 2;
                patternRect = new Rectangle();
                patternRect.X = rect.X + w;
                patternRect.Width = rect.Width - w * 2;
                patternRect.Height = 2;
                patternRect.Y = e.Bounds.Y + (e.Bounds.Height / 2) - (patternRect.Height / 2);

                // パターンを描画
                using (SolidBrush brush = new SolidBrush(e.ForeColor))
                {
                    LayoutItemLine.DrawPattern(e.Graphics, brush, pattern, 0, patternRect, DalleTro.Files.LineDirectionTypes.Horizontal, false);
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// パターンのキーコード一覧で選択肢が変更された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxPattern_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // This flag is set only in the catch, so the reload after a failure runs outside that
            // try and its own failure gets a separate message.
            bool invalidated = false;
            try
            {
                // LoadProperty sets this guard while it refills and reselects the list.
                if (this.mDataLoading)
                {   // データロード中
                    return;
                }
                // 選んだ内容を元にパターンを生成
                LayoutItemFrame frame = this.CurrentObject as LayoutItemFrame;
                byte[] pattern = this.comboBoxPattern.SelectedItem as byte[];
                if (frame == null || pattern == null)
                {   // 生成できない
                    // A non-frame object or a non-pattern item triggers a reload, so the shown
                    // choice matches the object again.
                    this.LoadProperty();
                    return;
                }

                // 値に変更があるかどうか
                byte[] oldPattern = frame.Pattern;
                // 値を設定してもらう
                frame.Pattern = pattern;
                // 設定された値を取得
                pattern = frame.Pattern;
                // 扁平化して値を比較する
                string oldText = Convert.ToBase64String(oldPattern);
                string text = Convert.ToBase64String(pattern);
                // Arrays compare by reference, so their Base64 texts are compared instead;
                // choosing the entry already in effect raises no change notification.
                if (oldText != text)
                {
                    this.OnPropertyValueChanged();
                }
            }
            catch (Exception error)
            {
                invalidated = true;
                MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // After any failure the list is rebuilt from the frame, so it shows the stored pattern
            // again.
            if (invalidated)
            {
                try
                {
                    this.LoadProperty();
                }
                catch (Exception error)
                {
                    MessageBox.Show(error.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// ヘルプを表示する
        /// </summary>
        private void ShowHelp()
        {
            HelpInfo.ShowHelp("FrameDetailDialog");
        }
        #endregion

        #region Overrides
        /// <summary>
        /// プロパティデータをロードする
        /// </summary>
        public override void LoadProperty()
        {
            try
            {
                this.mDataLoading = true;
                LayoutItemFrame frame = this.CurrentObject as LayoutItemFrame;
                if (frame != null)
                {
                    // コレクションを取得する
                    System.ComponentModel.TypeConverter converter;
                    System.ComponentModel.TypeConverter.StandardValuesCollection collection;
                    System.ComponentModel.PropertyDescriptor property;
                    property = DalleTro.TypeDescriptorUtility.GetProperty(frame, "Pattern", false);
                    converter = property == null ? null : property.Converter;
                    // Without a converter, or when the converter has no standard-value support,
                    // the collection stays null.
                    if (converter == null
                        || converter.GetStandardValuesSupported() == false)
                    {
                        collection = null;
                    }
                    else
                    {
                        TypeDescriptorContext context;
                        // The context gives the converter this form's Site, the frame and the
                        // property descriptor.
                        context = new TypeDescriptorContext(this.Site, frame, property);
                        collection = converter.GetStandardValues(context);
                    }
                    if (collection == null)
                    {   // 取得できない場合は描画しない
                        List<byte[]> list;
                        list = new List<byte[]>();
                        // An empty collection lets the fill loop run unchanged; the box is then
                        // empty but still enabled.
                        collection = new System.ComponentModel.TypeConverter.StandardValuesCollection(list);
                    }

                    // 選べるものを設定する
                    ComboBox.ObjectCollection items;
                    items = this.comboBoxPattern.Items;
                    // Clearing first means a repeated call, such as the reload after a failed
                    // selection, does not duplicate entries.
                    items.Clear();
                    foreach (object o in collection)
                    {
                        items.Add(o);
                    }

                    // 現在の設定を選択状態にする
                    string patternText;
                    patternText = Convert.ToBase64String(frame.Pattern);
                    // Each item is cast to byte[] and the first one whose Base64 text matches the
                    // frame's pattern is selected; if none matches, the box is left with no
                    // selection after the clear.
                    foreach (byte[] bar in items)
                    {
                        string barText;
                        barText = Convert.ToBase64String(bar);
                        if (patternText == barText)
                        {
                            this.comboBoxPattern.SelectedItem = bar;
                            break;
                        }
                    }
                    this.comboBoxPattern.Enabled = true;
                }
                else
                {
                    // With no frame, the box is disabled but keeps whatever items it already had.
                    this.comboBoxPattern.Enabled = false;
                }
            }
            finally
            {
                // The finally block clears the guard even if loading throws, so later user
                // selections are still handled.
                this.mDataLoading = false;
            }
        }
        #endregion
    }
}
