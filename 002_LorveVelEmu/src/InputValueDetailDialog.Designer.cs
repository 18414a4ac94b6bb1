namespace LorveVelEmu
{
    partial class InputValueDetailDialog
    {
        System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.labelPrinterNo = new System.Windows.Forms.Label();
            this.textBoxPrinterNo = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelPrinterNo
            // 
            this.labelPrinterNo.AutoSize = true;
            this.labelPrinterNo.Location = new System.Drawing.Point(12, 15);
            this.labelPrinterNo.Name = "labelPrinterNo";
            // 
            // textBoxPrinterNo
            // 
            this.textBoxPrinterNo.Location = new System.Drawing.Point(120, 12);
            this.textBoxPrinterNo.MaxLength = 9;
            this.textBoxPrinterNo.Name = "textBoxPrinterNo";
            this.textBoxPrinterNo.Size = new System.Drawing.Size(80, 20);
            this.textBoxPrinterNo.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(44, 46);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(125, 46);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // InputValueDetailDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(212, 81);
            this.Controls.Add(this.labelPrinterNo);
            this.Controls.Add(this.textBoxPrinterNo);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputValueDetailDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        System.Windows.Forms.Label labelPrinterNo;
        System.Windows.Forms.TextBox textBoxPrinterNo;
        System.Windows.Forms.Button buttonOK;
        System.Windows.Forms.Button buttonCancel;
    }
}
