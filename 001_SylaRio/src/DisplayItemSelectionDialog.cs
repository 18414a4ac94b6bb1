/*
 * Lists the given fields by name and lets the user pick one, confirmed by OK, Enter or a
 * double-click. The caller then reads SelectedItemName.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalleTro.Elements;

namespace SylaRio
{
    /// <summary>
    /// 入力画面に表示する項目を選ぶダイアログ
    /// </summary>
    public class DisplayItemSelectionDialog : Form
    {
        private ListBox listBoxItems;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="items">選べる項目</param>
        public DisplayItemSelectionDialog(IList<LayoutItemField> items)
        {
            InitializeComponent();
            foreach (LayoutItemField item in items)
            {
                this.listBoxItems.Items.Add(item.Name);
            }
            // The first item starts selected, so OK has a selection from the start. With no items,
            // OK is disabled and only Cancel can close the dialog.
            if (this.listBoxItems.Items.Count > 0)
            {
                this.listBoxItems.SelectedIndex = 0;
            }
            this.buttonOK.Enabled = this.listBoxItems.Items.Count > 0;
        }

        /// <summary>
        /// 選んだ項目の名前
        /// </summary>
        public string SelectedItemName
        {
            // Returns null when nothing is selected, because the as cast yields null.
            get { return this.listBoxItems.SelectedItem as string; }
        }

        private void InitializeComponent()
        {
            this.listBoxItems = new ListBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // listBoxItems
            // 
            this.listBoxItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBoxItems.IntegralHeight = false;
            this.listBoxItems.Location = new Point(8, 8);
            this.listBoxItems.Name = "listBoxItems";
            this.listBoxItems.Size = new Size(256, 200);
            this.listBoxItems.TabIndex = 0;
            this.listBoxItems.DoubleClick += new EventHandler(this.listBoxItems_DoubleClick);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(108, 216);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(189, 216);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // DisplayItemSelectionDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(272, 247);
            this.Controls.Add(this.listBoxItems);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DisplayItemSelectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "DisplayItemSelectionDialog";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A double-click closes the dialog as OK only when an item is selected; otherwise the
        /// dialog stays open.
        /// </summary>
        private void listBoxItems_DoubleClick(object sender, EventArgs e)
        {
            if (this.listBoxItems.SelectedItem != null)
            {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
