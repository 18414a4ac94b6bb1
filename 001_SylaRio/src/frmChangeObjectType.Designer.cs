namespace SylaRio
{
    partial class frmChangeObjectType
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 使用中的任何資源清除。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需之方法 - 請勿使用程式碼編輯器
        /// 修改此方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChangeObjectType));
            this.labelDescription = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.radioButtonString = new System.Windows.Forms.RadioButton();
            this.radioButtonPrice = new System.Windows.Forms.RadioButton();
            this.radioButtonDateTime = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // radioButtonString
            // 
            resources.ApplyResources(this.radioButtonString, "radioButtonString");
            this.radioButtonString.Name = "radioButtonString";
            this.radioButtonString.TabStop = true;
            this.radioButtonString.UseVisualStyleBackColor = true;
            this.radioButtonString.Click += new System.EventHandler(this.radioButtonObjectType_Click);
            // 
            // radioButtonPrice
            // 
            resources.ApplyResources(this.radioButtonPrice, "radioButtonPrice");
            this.radioButtonPrice.Name = "radioButtonPrice";
            this.radioButtonPrice.TabStop = true;
            this.radioButtonPrice.UseVisualStyleBackColor = true;
            this.radioButtonPrice.Click += new System.EventHandler(this.radioButtonObjectType_Click);
            // 
            // radioButtonDateTime
            // 
            resources.ApplyResources(this.radioButtonDateTime, "radioButtonDateTime");
            this.radioButtonDateTime.Name = "radioButtonDateTime";
            this.radioButtonDateTime.TabStop = true;
            this.radioButtonDateTime.UseVisualStyleBackColor = true;
            this.radioButtonDateTime.Click += new System.EventHandler(this.radioButtonObjectType_Click);
            // 
            // frmChangeObjectType
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.radioButtonDateTime);
            this.Controls.Add(this.radioButtonPrice);
            this.Controls.Add(this.radioButtonString);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangeObjectType";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmChangeObjectType_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmChangeObjectType_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.RadioButton radioButtonString;
        private System.Windows.Forms.RadioButton radioButtonPrice;
        private System.Windows.Forms.RadioButton radioButtonDateTime;
    }
}
