namespace LorveVelEmu
{
    partial class TestPrintingDialog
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
            this.components = new System.ComponentModel.Container();
            this.labelStatus = new System.Windows.Forms.Label();
            this.progressBarPages = new System.Windows.Forms.ProgressBar();
            this.labelPages = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.timerStatus = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(12, 12);
            this.labelStatus.Name = "labelStatus";
            // 
            // progressBarPages
            // 
            this.progressBarPages.Location = new System.Drawing.Point(12, 36);
            this.progressBarPages.Name = "progressBarPages";
            this.progressBarPages.Size = new System.Drawing.Size(300, 20);
            // 
            // labelPages
            // 
            this.labelPages.AutoSize = true;
            this.labelPages.Location = new System.Drawing.Point(12, 64);
            this.labelPages.Name = "labelPages";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(237, 86);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // timerStatus
            // 
            this.timerStatus.Interval = 100;
            this.timerStatus.Tick += new System.EventHandler(this.timerStatus_Tick);
            // 
            // TestPrintingDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 121);
            this.ControlBox = false;
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.progressBarPages);
            this.Controls.Add(this.labelPages);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TestPrintingDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TestPrintingDialog_FormClosing);
            this.Shown += new System.EventHandler(this.TestPrintingDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        System.Windows.Forms.Label labelStatus;
        System.Windows.Forms.ProgressBar progressBarPages;
        System.Windows.Forms.Label labelPages;
        System.Windows.Forms.Button buttonCancel;
        System.Windows.Forms.Timer timerStatus;
    }
}
